/*
 * Safe-picking bonus screen built on BonusSlotView: it adds a list of safes, pickup and info
 * buttons, a round banner, and sprite sets for coin, multiplier and jackpot prizes. ShowRound sets
 * the banner text and starts its Animator, and the animator event callback wired in Awake turns
 * the Animator off again, so each call plays the banner once. GetSprite picks a prize sprite by
 * type and index, and StartSuperGame hides or shows the first and fourth safes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;


namespace SlotCore
{
    public class SafeGameView : BonusSlotView
    {
        [SerializeField] private List<Sprite> coins;
        [SerializeField] private List<Sprite> multi;
        [SerializeField] private List<Sprite> jackpot;

        [SerializeField, TooltipAttribute("List item safe")] protected List<SafeItem> safeItemsList;
        [SerializeField, TooltipAttribute("Button to pickup")] protected SlotButton btnPickup;
        [SerializeField, TooltipAttribute("Button info")] protected SlotButton btnInfo;
        [SerializeField, TooltipAttribute("Animator round item")] protected Animator roundAnimator;
        [SerializeField, TooltipAttribute("Text round")] protected TextMeshPro txtRound;
        [SerializeField, TooltipAttribute("callback round Animator")] protected AnimatorEvent _roundAnimatorEvents;


        public List<SafeItem> SafeItemsList
        {
            get { return safeItemsList; }
        }

        public SlotButton buttonPickup
        {
            get { return btnPickup; }
        }

        public SlotButton buttonInfo
        {
            get { return btnInfo; }
        }

        protected override void Awake()
        {
            // base.Awake keeps the spin-button subscription that hides the win display.
            base.Awake();
            _roundAnimatorEvents.callback += () => { roundAnimator.enabled = false; };
        }

        public Sprite GetSprite(SafePrize type, int index)
        {
            List<Sprite> list = null;
            switch (type)
            {
                case SafePrize.COINS:
                    list = coins;
                    break;
                case SafePrize.MULTIPLIER:
                    list = multi;
                    break;
                case SafePrize.JACKPOT:
                    list = jackpot;
                    break;
            }

            // An index past the end logs and returns null; a negative index throws, and so does a
            // SafePrize value matched by no case, because list is still null.
            if (list.Count > index)
            {
                return list[index];
            }
            else
            {
                Debug.LogError("[SafeGameView][" + type + "] GetSprite Index wasn't found " + index);
            }

            return null;
        }

        public void ShowRound(string txt)
        {
            txtRound.text = txt;
            roundAnimator.enabled = true;
        }

        public void HideWin()
        {
            DisableWin();
        }

        public void StartSuperGame(bool state)
        {
            // Indices 0 and 3 are fixed, so safeItemsList needs at least four entries.
            SafeItemsList[0].gameObject.SetActive(!state);
            SafeItemsList[3].gameObject.SetActive(!state);
        }
    }
}
