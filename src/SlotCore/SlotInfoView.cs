/*
 * Info window that hides itself at Start, opens through ShowWindow, and closes through its close
 * button; the button subscription is removed in OnDestroy.
 */
using UnityEngine;

namespace SlotCore
{
	public class SlotInfoView : MonoBehaviour
	{
		[SerializeField, TooltipAttribute("Button for close the window")] private SlotButton btnClose;
	
		public SlotButton buttonClose
		{
			get { return btnClose; }
		}

		void Start()
		{
			gameObject.SetActive(false);
			buttonClose.OnClick += Close;
		}

		private void OnDestroy()
		{
			buttonClose.OnClick -= Close;
		}
		
		void Close()
		{
			gameObject.SetActive(false);
		}
		
		public void ShowWindow()
		{
			gameObject.SetActive(true);
		}
	}
}
