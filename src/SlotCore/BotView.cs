/*
 * Bottom control panel of a slot screen: it exposes its serialized buttons and texts, and gathers
 * the line-selection buttons by scene name into a map keyed by line count. The win box swaps
 * between two states. ShowWin hides the box's MeshRenderer and starts its Animator with the text
 * "WIN : n". DisableWin, run on every spin click, shows the renderer again, stops the Animator and
 * hides the win text's renderer. SetWinBox moves the box and can replace its label, and
 * SetActiveAutoSpin switches the spin locker object on or off.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SlotCore
{
    public class BotView : MonoBehaviour
    {
        [SerializeField, TooltipAttribute("Button set 1 lines")] private SlotButton btnMaxbet;
        [SerializeField, TooltipAttribute("Button for Spin")] private SlotButton btnSpin;
        [SerializeField, TooltipAttribute("Button For Bet")] private SlotButton btnBet;
        [SerializeField, TooltipAttribute("Button For Autospin")] private SlotButton btnAutoSpin;
        [SerializeField] private SlotButton btnRisk;
        [SerializeField, TooltipAttribute("Animator for #Win# object")] private MeshRenderer goWin;
        [SerializeField, TooltipAttribute("TextMesh for #Win# object")] public TextMesh txtWin;
        [SerializeField, TooltipAttribute("Text for count current Bet")] private TextMesh txtBet;
        [SerializeField, TooltipAttribute("Text for count current Bet")] private TextMesh txtMaxBet;
        [SerializeField] private GameObject _SpinLocker;

        private Dictionary<int, SlotButton> btnLines = new Dictionary<int, SlotButton>();



        public Dictionary<int, SlotButton> buttonsLines
        {
            get { return btnLines; }
        }
        public SlotButton buttonMaxber
        {
            get { return btnMaxbet; }
        }
        public SlotButton buttonSpin
        {
            get { return btnSpin; }
        }
        public SlotButton buttonBet
        {
            get { return btnBet; }
        }
        public SlotButton buttonAutoSpin
        {
            get { return btnAutoSpin; }
        }

        public SlotButton buttonRisk
        {
            get { return btnRisk; }
        }
        public TextMesh textBet
        {
            get { return txtBet; }
        }
        public TextMesh textMaxBet
        {
            get { return txtMaxBet; }
        }

        protected void Awake()
        {
            // GameObject.Find only finds active objects by name, so all five line buttons must
            // exist and be active when Awake runs, or GetComponent on the null result throws. The
            // keys 1, 3, 5, 7 and 9 are the values SlotView.SetLine compares against.
            btnLines.Add(1, GameObject.Find("btnLine1").GetComponent<SlotButton>());
            btnLines.Add(3, GameObject.Find("btnLine3").GetComponent<SlotButton>());
            btnLines.Add(5, GameObject.Find("btnLine5").GetComponent<SlotButton>());
            btnLines.Add(7, GameObject.Find("btnLine7").GetComponent<SlotButton>());
            btnLines.Add(9, GameObject.Find("btnLine9").GetComponent<SlotButton>());

            btnSpin.OnClick += DisableWin;
        }

        private void OnDestroy()
        {
            btnSpin.OnClick -= DisableWin;
        }

        public void ShowWin(int countsCoins)
        {
            iShowWin(countsCoins);
        }

        public void SetWinBox(WinBoxItem param)
        {
            goWin.transform.localPosition = param.postition;

            // An empty text keeps the current label, so a WinBoxItem can move the box without
            // changing what it says.
            if (param.text != string.Empty)
            {
                goWin.GetComponent<TextMesh>().text = param.text;
            }
        }

        private void iShowWin(int countsCoins)
        {
            Animator animator = goWin.GetComponent<Animator>();
            goWin.enabled = false;
            animator.enabled = true;

            txtWin.text = "WIN : " + countsCoins;
        }

        public void DisableWin()
        {
            Animator animator = goWin.GetComponent<Animator>();
            goWin.enabled = true;
            animator.enabled = false;
            // Only the win text's renderer is hidden; its string keeps the last value.
            txtWin.GetComponent<MeshRenderer>().enabled = false;
        }

        public void SetActiveAutoSpin(bool state)
        {
            _SpinLocker.SetActive(state);
        }
    }
}
