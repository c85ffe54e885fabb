/*
 * Drives the safe mini game. Initizalization keeps the view and play counter and builds
 * SafeGameLogic on them. StartGame wires five view buttons plus the safe timer and count events,
 * and CloseGame removes them and loads the lobby scene. Each start needs a positive count, spends
 * one play, sends the pick event and hands over to the game logic. With no plays left, the bank
 * popup opens on the counter instead.
 */
using IxriRex.AlteaSlots;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SlotCore
{
    public class SafeGameController : BaseSlotController
    {
        private SafeGameView _slotView;
        private SafeGameLogic _gamelogic;

        public override void Initizalization(SlotDataController data, object slotView)
        {
            _slotView = slotView as SafeGameView;
            // Only data.balance is read, which is why LoadSafeGame can pass null for the slot and
            // model.
            _currentBalance = data.balance;

            _gamelogic = new SafeGameLogic(_slotView, _currentBalance);            
        }

        public override void StartGame()
        {
            _slotView.buttonSpin.OnClick += ClickStart;
            _slotView.buttonBank.OnClick += ClickBank;
            _slotView.buttonLobby.OnClick += ClickLobby;
            _slotView.buttonTable.OnClick += ClickTable;
            _slotView.buttonInfo.OnClick += ClickInfo;

            // The counter must be a DailyGame, because its bonus timer is read straight away.
            DailyGame _daily = _currentBalance as DailyGame;
            _slotView.SetTimer(_daily.BonusTimer);
            
            // Fills the label immediately; later changes arrive through CHANGE_COUNT_BONUS_SAFE.
            ChangeCountSpin(_currentBalance.GetBalance());

            GameEvents.addListener(GameEvents.RESPAWN_FREE_BONUS_SAFE, SetTimer);
            GameEvents.addListener(GameEvents.START_TIMER_BONUS_SAFE, SetTimer);
            GameEvents.addListener(GameEvents.CHANGE_COUNT_BONUS_SAFE, ChangeCountSpin);
        }

        public override void CloseGame()
        {
            _slotView.buttonSpin.OnClick -= ClickStart;
            _slotView.buttonBank.OnClick -= ClickBank;
            _slotView.buttonLobby.OnClick -= ClickLobby;
            _slotView.buttonTable.OnClick -= ClickTable;
            _slotView.buttonInfo.OnClick -= ClickInfo;

            GameEvents.removeListener(GameEvents.RESPAWN_FREE_BONUS_SAFE, SetTimer);
            GameEvents.removeListener(GameEvents.START_TIMER_BONUS_SAFE, SetTimer);
            GameEvents.removeListener(GameEvents.CHANGE_COUNT_BONUS_SAFE, ChangeCountSpin);

            SceneManager.LoadScene(Globals.CurrentLobby.ToString());
        }

        private void ClickStart()
        {
            StartGameLogic();
        }

        private void ClickLobby()
        {
            CloseGame();
        }

        private void ClickTable()
        {
            GameCore.Instance.windowControlManager.GetControl(Windows.SafeTable).Show();
        }

        private void ClickInfo()
        {
            GameCore.Instance.windowControlManager.GetControl(Windows.SafeInfo).Show();
        }

        private void ClickBank()
        {
            // This is the same bank popup the bonus slot uses, fed with this game's counter so
            // purchases add safe plays.
            GameCore.Instance.windowControlManager.GetControl(Windows.BonusBank).Show(_currentBalance);
        }

        private void ChangeCountSpin(object data)
        {
            int countSpin = (int)data;

            // There are no slot credits to sync here, so only the label changes.
            _slotView.textCountSpin.text = countSpin.ToString();
        }

        private void SetTimer(object data)
        {
            _slotView.SetTimer(data as UTimer);
        }

        private void StartGameLogic()
        {
            if (AvalaibleGame())
            {
                // The play is spent before the logic starts, so every start that passes the count
                // check costs exactly one play.
                _currentBalance.AddGameCount(-1);
                GameEvents.Dispatch(GameEvents.PICK_FREE_BONUS_SAFE);
                _gamelogic.StartGame();
            }
            else
            {
                GameCore.Instance.windowControlManager.GetControl(Windows.BonusBank).Show(_currentBalance);
            }
        }

        private bool AvalaibleGame()
        {
            // A count of zero or less blocks the game.
            if (_currentBalance.GetBalance() > 0)
                return true;

            return false;
        }
    }
}
