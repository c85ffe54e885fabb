/*
 * Base for the mini game controllers. Subclasses fill the shared slot, model and counter fields in
 * Initizalization, hook input in StartGame, and unhook it and leave in CloseGame. SState pairs a
 * bet with a line count.
 */
using IxriRex.AlteaSlots;
using UnityEngine;

namespace SlotCore
{
    public class SState
    {
        public int currentBet;
        public int currentLineCount;
    }

    public class BaseSlotController
    {
        protected SlotModel _modelGame;
        protected Slot _mainSlot;
        /// <summary>
        /// Play counter for the game. GetBalance reads the remaining plays and AddGameCount changes
        /// them.
        /// </summary>
        protected IGame _currentBalance;

        public virtual void Initizalization(SlotDataController data, object slotView)
        {

        }

        public virtual void StartGame()
        {

        }

        public virtual void CloseGame()
        {

        }
    }
}
