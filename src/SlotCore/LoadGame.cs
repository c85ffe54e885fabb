/*
 * Lays out the slot scene for the screen shape, then builds and starts the slot game. OnEnable
 * picks an iPhone or iPad layout and records the mode. Start runs after OnEnable in Unity. It
 * builds the model and data controller from that mode and the current user, hands them to a new
 * SlotController, and publishes that controller on GameCore until this object is destroyed.
 */
namespace SlotCore
{
	using System;
	using UnityEngine;

	[Serializable]
	public class WinBoxItem
	{
		public string Name;
		public Vector3 postition;
		public string text;
	}

	public class LoadGame : MonoBehaviour
	{
		private ScreenMode mode;
		public WinBoxItem[] winBoxes;

		public float iPadMask = 9.83f;
		public float iPhoneMask = 8.83f;

		public Transform mask;
		public Transform slot;

		public Scenes currentScenes;

		public RiskGame risk;

		private void OnEnable()
		{
			// The long side is divided by the short side, so orientation does not matter.
			// 1920×1080 gives 1.78 and takes the iPhone branch; 2048×1536 gives 1.33 and takes the
			// iPad branch.
			float aspectRatio = Screen.width <= Screen.height ? Screen.height / (float)Screen.width : Screen.width / (float)Screen.height;

			if (aspectRatio > 1.6f)
			{
				mask.position = new Vector3(-0.05f, iPhoneMask, 0f);

				mask.localScale = new Vector3(1.16f, 1.18f, 0f);
				slot.position = new Vector3(0f, 4.87f, 0);
				slot.localScale = new Vector3(1.2f, 1.2f, 0f);

				mode = ScreenMode.IPHONE;
			}
			else
			{
				mask.position = new Vector3(-0.05f, iPadMask, 0);
				mask.localScale = new Vector3(0.97f, 0.97f, 0f);
				slot.position = new Vector3(0, 5.28f, 0f);
				slot.localScale = new Vector3(1f, 1f, 0f);

				mode = ScreenMode.IPAD;
			}
		}

		private void Start()
		{
			SlotController controller = new SlotController();

			SlotModel model = new SlotModel();

			model.MaxLine = 9;

			model.MinLine = 1;

			model.BetsList = GameCore.Instance.User.LevelInfo.BetList;

			model.StepLine = 2;

			SlotDataController dataController = new SlotDataController(FindObjectOfType<Slot>(), model, GameCore.Instance.User, mode, currentScenes, risk);

			controller.Initizalization(dataController, FindObjectOfType<SlotView>());

			// Element 0 is the iPhone win box and element 1 the iPad one, so winBoxes needs at
			// least two entries.
			controller.SetWinBox(mode != ScreenMode.IPAD ? winBoxes[0] : winBoxes[1]);

			controller.StartGame();

			GameCore.Instance.slotController = controller;
		}

		private void OnDestroy()
		{
			GameCore.Instance.slotController = null;
		}
	}
}
