/*
 * Drives the free bonus slot. Initizalization takes the slot, model, view and play counter from
 * the data and loads the counter into the slot's credits. StartGame wires the view buttons, the
 * slot's static win callback and the game events for timer and count changes, and CloseGame
 * removes all of them and loads the lobby scene. Each spin needs a positive play count and
 * consumes one play once the slot accepts it. Wins are scaled tenfold and credited to the counter,
 * and with no plays left the bank popup opens on the counter so purchases top it up.
 */
using IxriRex.AlteaSlots;
using UnityEngine.SceneManagement;
using UnityEngine;

namespace SlotCore
{
    public class BonusSlotController : BaseSlotController
    {
        private BonusSlotView _slotView;
        private int _currentWin;

        public override void Initizalization(SlotDataController data, object slotView)
        {
            _mainSlot = data.slot;
            _modelGame = data.modelGame;
            _slotView = slotView as BonusSlotView;
            _currentBalance = data.balance;

            // The bet per line is the model's first bet, and LoadBonusGame supplies a single bet
            // of 1.
            _mainSlot.refs.credits.betPerLine = data.modelGame.BetsList[0];
            _mainSlot.refs.credits.depositCredits(_currentBalance.GetBalance());
        }

        public override void StartGame()
        {
            _slotView.buttonSpin.OnClick += ClickSpin;
            _slotView.buttonBank.OnClick += ClickBank;
            _slotView.buttonLobby.OnClick += ClickLobby;
            _slotView.buttonTable.OnClick += ClickTable;

            // The counter must be a DailyGame here, because its bonus timer is read immediately.
            DailyGame _daily = _currentBalance as DailyGame;
            _slotView.SetTimer(_daily.BonusTimer);
            
            // Shows the current count at once instead of waiting for the first count event.
            ChangeCountSpin(_currentBalance.GetBalance());
            // This event is static, so it must be removed in CloseGame or the handler stays
            // attached after the scene changes.
            Slot.OnAllWinsComputed += OnAllWinsComputed;

            GameEvents.addListener(GameEvents.RESPAWN_FREE_BONUS, SetTimer);
            GameEvents.addListener(GameEvents.START_TIMER_BONUS, SetTimer);
            GameEvents.addListener(GameEvents.CHANGE_COUNT_BONUS, ChangeCountSpin);
        }

        public override void CloseGame()
        {
            _slotView.buttonSpin.OnClick -= ClickSpin;
            _slotView.buttonBank.OnClick -= ClickBank;
            _slotView.buttonLobby.OnClick -= ClickLobby;
            _slotView.buttonTable.OnClick -= ClickTable;

            Slot.OnAllWinsComputed -= OnAllWinsComputed;

            GameEvents.removeListener(GameEvents.RESPAWN_FREE_BONUS, SetTimer);
            GameEvents.removeListener(GameEvents.START_TIMER_BONUS, SetTimer);
            GameEvents.removeListener(GameEvents.CHANGE_COUNT_BONUS, ChangeCountSpin);

            SceneManager.LoadScene(Globals.CurrentLobby.ToString());
        }

        private void ClickSpin()
        {
            Spin();
        }

        private void ClickLobby()
        {
            // CloseGame also loads the lobby scene, so this leaves the game.
            CloseGame();
        }

        private void ClickTable()
        {
            GameCore.Instance.windowControlManager.GetControl(Windows.BonusTable).Show();
        }

        private void ClickBank()
        {
            // The bank controller reads the counter from its first argument and adds purchased
            // plays to it.
            GameCore.Instance.windowControlManager.GetControl(Windows.BonusBank).Show(_currentBalance);
        }

        //Слушатель коллбэка подсчета выигрыша
        private void OnAllWinsComputed(SlotWinSpin data, int count)
        {
            // Runs when the slot has computed a spin's wins, and a spin that won nothing changes
            // no state.
            if (data.totalWon == 0)
                return;

            // Wins pay ten times the slot total, so a totalWon of 3 adds 30 through AddBalance.
            _currentWin = data.totalWon * 10;
            _currentBalance.AddBalance(_currentWin);
            if (GameCore.Instance.gSound != null)
            {
              GameCore.Instance.gSound.PlaySound(SoundEnums.WIN);
            }
            _slotView.ShowWin(_currentWin);
        }

        private void ChangeCountSpin(object data)
        {
            int countSpin = (int)data;

            // Sets the slot's credits to the new count each time it changes.
            _mainSlot.refs.credits.setCredits(countSpin);
            _slotView.textCountSpin.text = countSpin.ToString();
        }

        private void SetTimer(object data)
        {
            // Timer events carry a UTimer, and any other payload gives null.
            _slotView.SetTimer(data as UTimer);
        }

        private void Spin()
        {
            
            if (AvalaibleSpin())
            {
                // spin returns whether the slot started. Only then is a play consumed and the pick
                // event sent; otherwise the sound stops.
                if (_mainSlot.spin())
                {
                    GameEvents.Dispatch(GameEvents.PICK_FREE_BONUS);
                    _currentBalance.AddGameCount(-1);
                    if (GameCore.Instance.gSound != null)
                    {
                      GameCore.Instance.gSound.PlaySound(SoundEnums.BARABAN);
                    }
                }
                else if (GameCore.Instance.gSound != null)
                {
                  GameCore.Instance.gSound.StopSound();
                }
            }
            else
            {
                // With no plays left, the shop opens on this counter instead of spinning.
                GameCore.Instance.windowControlManager.GetControl(Windows.BonusBank).Show(_currentBalance);
            }
        }

        private bool AvalaibleSpin()
        {
            // A count of zero or less blocks spinning.
            if (_currentBalance.GetBalance() > 0)
            {
                return true;
            }

            return false;
        }
    }
}
