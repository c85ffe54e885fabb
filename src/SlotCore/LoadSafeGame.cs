/*
 * Starts the safe game scene by building a SafeGameController on the scene's SafeGameView and the
 * user's StrongBoxGame counter. It passes no slot or model and a fixed IPHONE mode, and registers
 * the controller as the current slot controller until the object is destroyed.
 */
using IxriRex.AlteaSlots;
using UnityEngine;

namespace SlotCore
{
    public class LoadSafeGame : MonoBehaviour
    {
        void Start()
        {
            SafeGameController _controller = new SafeGameController();
            SlotDataController _data = new SlotDataController(null, null, GameCore.Instance.User.StrongBoxGame, ScreenMode.IPHONE);

            _controller.Initizalization(_data, FindObjectOfType<SafeGameView>());
            _controller.StartGame();

            GameCore.Instance.slotController = _controller;
        }

        void OnDestroy()
        {
            GameCore.Instance.slotController = null;
        }
    }
}
