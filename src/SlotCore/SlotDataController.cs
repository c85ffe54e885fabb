/*
 * Bundles what SlotController.Initizalization needs into one object: slot engine, model, balance
 * source, screen mode, scene and risk game type. Its values are fixed at construction and exposed
 * through read-only properties.
 */
namespace SlotCore
{
    using UnityEngine;

    public class SlotDataController
    {
        private Slot _slot;

        private SlotModel _modelGame;

        private IGame _balance;

        private ScreenMode _screenMode;

        private Scenes _scene;

        private RiskGame _riskGame;

        /// <summary>
        /// scene defaults to Scenes.None and riskGame to RiskGame.CARD. The scene's name is passed
        /// to the risk controller, and RiskCard2Controller uses it to load its resources.
        /// </summary>
        public SlotDataController(Slot slot, SlotModel modelGame,IGame balance, ScreenMode screenMode , Scenes scene = Scenes.None , RiskGame riskGame = RiskGame.CARD)
        {
            _slot = slot;

            _modelGame = modelGame;

            _balance = balance;

            _screenMode = screenMode;

            _scene = scene;

            _riskGame = riskGame;
        }

        public Slot slot
        {
            get
            {
                return _slot;
            }
        }

        public SlotModel modelGame
        {
            get
            {
                return _modelGame;
            }
        }

        public IGame balance
        {
            get
            {
                return _balance;
            }
        }

        public ScreenMode screenMode
        {
            get
            {
                return _screenMode;
            }
        }

        public Scenes scene
        {
            get
            {
                return _scene;
            }
        }

        public RiskGame riskGame
        {
            get
            {
                return _riskGame;
            }
        }
    }
}
