/*
 * Holds a slot screen's top and bottom panels. Initizalization reparents the two given transforms
 * under their anchors, resets their position and scale, caches their TopView and BotView, and
 * wires the info and shop buttons. The other methods forward to BotView, so Initizalization must
 * run first or they hit null fields. The shop button opens the bank when InternetChecker reports a
 * connection, and the no-internet window otherwise.
 */
using UnityEngine;

namespace SlotCore
{
	public class SlotView : MonoBehaviour 
	{
		private BotView _botView = null;
		private TopView _topView = null;

		[SerializeField, TooltipAttribute("parent for BottomView object")] private Transform parentBotView;
		[SerializeField, TooltipAttribute("parent for TopView object")] private Transform parentTopView;
        public Transform parentRiskView;

        [SerializeField] private SlotInfoView _slotInfoView;
		
		public BotView BotView
		{
			get { return _botView; }
		}
		
		public TopView TopView
		{
			get { return _topView; }
		}
		
		public void Initizalization(Transform botView, Transform topView)
		{
			botView.parent = parentBotView;
			topView.parent = parentTopView;
			botView.localPosition = Vector3.zero;
			topView.localPosition = Vector3.zero;
			botView.localScale = Vector3.one;
			topView.localScale = Vector3.one;

			_botView = botView.GetComponent<BotView>();
			_topView = topView.GetComponent<TopView>();

			_topView.buttonInfo.OnClick += _slotInfoView.ShowWindow;
            _topView.buttonShop.OnClick += ClickShop;
		}

		void OnDestroy()
		{
			// This relies on Initizalization having run; while _topView is still null, this line
			// throws.
			_topView.buttonInfo.OnClick -= _slotInfoView.ShowWindow;
            _topView.buttonShop.OnClick -= ClickShop;
        }

        public void SetWinBox(WinBoxItem param)
		{
			_botView.SetWinBox(param);
		}

        void ClickShop()
        {
            if (InternetChecker.IsInternet())
            {
                // Invoking the bank Button's onClick runs the listener that TopView adds in Awake,
                // which shows the bank window.
                _topView.buttonBank.onClick.Invoke();
            }
            else
            {
                GameCore.Instance.windowControlManager.GetControl(Windows.NoInternet).Show();
            }
        }

		/// <summary>
		/// line should be one of the BotView keys 1, 3, 5, 7 or 9: SetLine(5) activates btnLine5
		/// and disables the other four, and any other value disables all five.
		/// </summary>
		public void SetLine(int line)
		{
			foreach (var i in _botView.buttonsLines)
			{
				if (i.Key != line)
				{
					i.Value.Disable();
				}
				else
				{
					i.Value.Activate();
				}
			}
		}

		public void SetActiveAutoSpin(bool state)
		{
			_botView.SetActiveAutoSpin(state);
		}
		
		public void ShowWin(int countsCoins)
		{
			_botView.ShowWin(countsCoins);
		}
	}
}
