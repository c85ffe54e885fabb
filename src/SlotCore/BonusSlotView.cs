/*
 * Base view for bonus slot screens: it exposes serialized buttons and texts, and hides the win
 * display whenever the spin button is clicked. SetTimer stores a UTimer, which Update then writes
 * as HH:MM every frame. Passing null stops those updates and shows "ready". Subclasses that
 * override Awake or OnDestroy must call the base versions to keep the spin subscription paired.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SlotCore
{
	public class BonusSlotView : MonoBehaviour 
	{
		[SerializeField, TooltipAttribute("Buttons lobby")] protected SlotButton btnLobby;
		[SerializeField, TooltipAttribute("Button for start spin")] protected SlotButton btnSpin;
		[SerializeField, TooltipAttribute("Button for bet change")] protected SlotButton btnTable;
		[SerializeField, TooltipAttribute("Buttons bank")] protected SlotButton btnBank;
		[SerializeField, TooltipAttribute("Text for show count Free Spin")] protected TextMesh txtFreeTimer;
		[SerializeField, TooltipAttribute("Animator for #Win# object")] protected Animator goWin;
		[SerializeField, TooltipAttribute("TextMesh for #Win# object")] protected TextMesh txtWin;
		[SerializeField, TooltipAttribute("FreeGame amount")] protected TextMesh txtCountSpin;
		protected UTimer _timer = null;

		public SlotButton buttonLobby
		{
			get { return btnLobby; }
		}
		public SlotButton buttonSpin 
		{
			get { return btnSpin; }
		}
		public SlotButton buttonTable 
		{
			get { return btnTable; }
		}
		public SlotButton buttonBank 
		{
			get { return btnBank; }
		}
		public TextMesh textFreeTimer 
		{
			get { return txtFreeTimer; }
		}
		public TextMesh textCountSpin 
		{
			get { return txtCountSpin; }
		}

		protected virtual void Awake ()
		{
			// The handler is removed again in OnDestroy, so the spin button does not call into
			// this view after it is destroyed.
			btnSpin.OnClick += DisableWin;
		}
		
		protected virtual void OnDestroy()
		{
			btnSpin.OnClick -= DisableWin;
		}
		
		public virtual void ShowWin(int count)
		{
			// Enabling the Animator starts the win animation; DisableWin switches it off and
			// resets the text to 0.
			goWin.enabled = true;
			txtWin.text = count.ToString();
		}
		
		public virtual void SetTimer(UTimer timer)
		{
			_timer = timer;
			if (_timer == null)
			{
				txtFreeTimer.text = "ready";
			}
		}
		
		protected virtual void DisableWin()
		{
			goWin.enabled = false;
			txtWin.text = "0";
		}

		protected virtual void Update ()
		{
			if (_timer != null)
			{
				txtFreeTimer.text = _timer.GetTimeString("HH:MM");
			}
		}
	}
}
