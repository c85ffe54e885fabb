/*
 * Builds and starts the bonus slot scene. OnEnable picks a screen mode from the aspect ratio and
 * places the slot. Start then builds a one-line, one-bet model, wires the scene's Slot and view to
 * a new BonusSlotController with the user's daily game counter, and registers it as the current
 * slot controller, which OnDestroy clears.
 */
using IxriRex.AlteaSlots;
using UnityEngine;

namespace SlotCore
{
    public class LoadBonusGame : MonoBehaviour
    {
        private ScreenMode mode;
        public Transform slot;
        public Vector3 slotPosition = new Vector3(0f, -1.41f, 0f);

        private void OnEnable()
        {
            // Divides the long side by the short side, so 1920x1080 gives about 1.78 and 2048x1536
            // about 1.33.
            float aspectCoeff = Screen.width <= Screen.height ? (float)Screen.height / Screen.width : (float)Screen.width / Screen.height;
            // Ratios above 1.6 count as IPHONE and the rest as IPAD. OnEnable runs before Start,
            // so the mode is already set when the data is built.
            if (aspectCoeff > 1.6f)
            {
                mode = ScreenMode.IPHONE;
            }
            else
            {
                mode = ScreenMode.IPAD;
            }

            slot.position = slotPosition;
        }

        void Start()
        {
            BonusSlotController _controller = new BonusSlotController();
            SlotModel _model = new SlotModel();
            _model.MaxLine = 1;
            _model.MinLine = 1;
            _model.BetsList = new int[] { 1 };
            _model.StepLine = 1;
            SlotDataController _data = new SlotDataController(FindObjectOfType<Slot>(), _model, GameCore.Instance.User.DailyGame, mode);


            _controller.Initizalization(_data, FindObjectOfType<BonusSlotView>());
            _controller.StartGame();

            // Other code reaches the running game through this field, for example the level-up
            // popup's lobby button.
            GameCore.Instance.slotController = _controller;
        }

        void OnDestroy()
        {
            GameCore.Instance.slotController = null;
        }
    }
}
