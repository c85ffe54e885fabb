/*
 * Top panel of a slot screen: it exposes its serialized buttons and texts, opens the bank window
 * from its UI Button, and shows the player's level and a progress bar through ShowProgress.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace SlotCore
{
	public class TopView : MonoBehaviour 
	{
		[SerializeField, TooltipAttribute("Buttons shop")] private SlotButton btnShop;
		[SerializeField, TooltipAttribute("Buttons lobby")] private SlotButton btnLobby;
		[SerializeField, TooltipAttribute("Buttons setting")] private SlotButton btnSetting;
		[SerializeField, TooltipAttribute("Buttons info")] private SlotButton btnInfo;
		[SerializeField, TooltipAttribute("button bonus link")] private SlotButton btnBonus;
		[SerializeField, TooltipAttribute("button bonus link")] private Button btnBank;
        [SerializeField] private ProgressBar viewProgress;
		[SerializeField] private TextMesh txtCurrentLevel;
		[SerializeField, TooltipAttribute("User coins")] private TextMeshPro txtBank;

		public SlotButton buttonShop
		{
			get{ return btnShop; }
		}
		
		public SlotButton buttonLobby
		{
			get{ return btnLobby; }
		}
		
		public SlotButton buttonSetting
		{
			get{ return btnSetting; }
		}
		
		public SlotButton buttonInfo
		{
			get{ return btnInfo; }
		}
		
		public SlotButton buttonBonus
		{
			get{ return btnBonus; }
		}
		
		public Button buttonBank
		{
			get { return btnBank; }
		}
        
		public TextMeshPro textBank
		{
			get{ return txtBank; }
		}

		void Awake()
		{
			// The same listener also runs when SlotView's shop handler calls onClick.Invoke on
			// this button.
			btnBank.onClick.AddListener(() => GameCore.Instance.windowControlManager.GetControl(Windows.BANK).Show());
		}

        public void ShowProgress(int level, float progress)
        {
            txtCurrentLevel.text = "Level " + level;
            viewProgress.SetProcent(progress);
        }
    }
}
