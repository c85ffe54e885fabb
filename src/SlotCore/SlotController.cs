/*
 * Connects the player's buttons, the Slot engine, the balance and the risk game on the main slot
 * screen. Initizalization takes the slot, model and balance from the data controller, builds the
 * top and bottom views and the risk controller, and seeds the bet and line count. StartGame
 * subscribes every handler, and CloseGame removes the same set before loading the lobby. A spin
 * first banks any pending win, then charges bet × lines. A computed win waits in _currentWin,
 * where the risk game can stake it, until CloseRisk banks it.
 */
namespace SlotCore
{
    using System;
    using System.Collections;
    using UnityEngine;
    using TMPro;
    using DG.Tweening;
    using UnityEngine.SceneManagement;

    public class SlotController : BaseSlotController
    {
        private IRiskGame _riskCntroller;

        private SlotView _slotView;

        /// <summary>
        /// Holds the last spin's win not yet added to the balance. A nonzero value keeps the risk
        /// button blinking and counts towards whether a spin is affordable.
        /// </summary>
        private int _currentWin;

		/// <summary>
		/// Position of the current bet in _modelGame.BetsList.
		/// </summary>
		private int currentIndex;

        private TypeGame typeSpin;

        private Coroutine autoSpinRoutine;

        private SState currentState;

        public override void Initizalization(SlotDataController data, object slotView)
        {
            _mainSlot = data.slot;

            _modelGame = data.modelGame;

            _slotView = slotView as SlotView;

            _currentBalance = data.balance;

            GameObject PrefabBot = data.screenMode == ScreenMode.IPAD ? Resources.Load<GameObject>(Paths.BOT_VIEW_IPAD) : Resources.Load<GameObject>(Paths.BOT_VIEW_IPHONE);

            GameObject PrefabTop = data.screenMode == ScreenMode.IPAD ? Resources.Load<GameObject>(Paths.TOP_VIEW_IPAD) : Resources.Load<GameObject>(Paths.TOP_VIEW_IPHONE);

            _slotView.Initizalization(GameObject.Instantiate(PrefabBot).transform, GameObject.Instantiate(PrefabTop).transform);

            currentState = new SState();

            _riskCntroller = RiskGameFabric.GetController(data.riskGame);

            // The SlotView goes in as the first extra argument, which RiskBaseController needs to
            // find its parent transform.
            _riskCntroller.Initialization(data.riskGame, data.scene.ToString(), new object [] { _slotView } );

            currentState.currentLineCount = _mainSlot.refs.credits.linesPlayed;

            // The bet starts at the first entry of the bet list, matching currentIndex 0 below.
            _mainSlot.refs.credits.betPerLine = data.modelGame.BetsList[0];

            currentState.currentBet = _mainSlot.refs.credits.betPerLine;

			currentIndex = 0;

            _mainSlot.refs.credits.setCredits(_currentBalance.GetBalance());
        }

        public void SetWinBox(WinBoxItem param)
        {
            _slotView.SetWinBox(param);
        }

        public override void StartGame()
        {
            _slotView.TopView.textBank.text = _currentBalance.GetBalance().ToString();

            _slotView.SetLine (currentState.currentLineCount);

            _slotView.BotView.textMaxBet.text = currentState.currentBet.ToString();

            _slotView.TopView.buttonLobby.OnClick += CloseGame;

            _slotView.BotView.buttonSpin.OnClick += Spin;

            _slotView.BotView.buttonBet.OnClick += IncBetPerLine;

            _slotView.BotView.buttonMaxber.OnClick += setMaxBet;

            _slotView.BotView.buttonAutoSpin.OnClick += AutoSpin;

            _slotView.BotView.buttonRisk.OnClick += PlayRisk;

            _slotView.TopView.buttonSetting.OnClick += ClickSound;

            _currentBalance.eChangeCount += ChangeBalance;

            GameEvents.addListener(GameEvents.INC_EXP, setExp);

            GameEvents.addListener(GameEvents.LEVEL_INFO_CHANGE, UpdateBetList);

            Slot.OnLineWinDisplayed += OnShowWins;

            Slot.OnAllWinsComputed += OnAllWinsComputed;

            InitizalizationLineButton();

            setViewLines();

            setViewBet();

            setExp();

            if (!GameCore.Instance.User.Settings.Sound)
            {
                _slotView.TopView.buttonSetting.ChangeState();
            }
        }

        private void InitizalizationLineButton()
        {
            foreach (var item in _slotView.BotView.buttonsLines)
            {
                // Copied into a local so each click handler keeps its own line count.
                int idx = item.Key;

                // Assigned rather than added, so it replaces any earlier handler; ClearLineButton
                // sets these back to null.
                item.Value.OnClick = new Action (
                    delegate
                    {
                        IncLinesPlayed(idx);

                        _slotView.SetLine(idx);

                    }
                );
            }
        }

        private void ClearLineButton()
        {
            foreach (var item in _slotView.BotView.buttonsLines)
            {
                item.Value.OnClick = null;
            }
        }

        public override void CloseGame()
        {
            // Any pending win is banked before leaving, so it is not lost with the scene.
            CloseRisk(_currentWin);

            _slotView.TopView.buttonLobby.OnClick -= CloseGame;

            _slotView.BotView.buttonSpin.OnClick -= Spin;

            _slotView.BotView.buttonBet.OnClick -= IncBetPerLine;

            _slotView.BotView.buttonMaxber.OnClick -= setMaxBet;

            _slotView.BotView.buttonAutoSpin.OnClick -= AutoSpin;

            _slotView.BotView.buttonRisk.OnClick -= PlayRisk;

            _slotView.TopView.buttonSetting.OnClick -= ClickSound;

            _currentBalance.eChangeCount -= ChangeBalance;

            GameEvents.removeListener(GameEvents.INC_EXP, setExp);

            GameEvents.removeListener(GameEvents.LEVEL_INFO_CHANGE, UpdateBetList);

            Slot.OnLineWinDisplayed -= OnShowWins;

            Slot.OnAllWinsComputed -= OnAllWinsComputed;

            ClearLineButton();

            _riskCntroller.DisposeConntroller();

            SceneManager.LoadScene(Globals.CurrentLobby.ToString());
        }

        private void ActivateAutoSpin()
        {
            typeSpin = TypeGame.AUTOSPIN;

            // The coroutine is hosted by the Slot component, which is also where DisableAutoSpin
            // stops it.
            autoSpinRoutine = _mainSlot.StartCoroutine(AutoSpinStarted());

            _slotView.BotView.buttonAutoSpin.Activate();

            _slotView.SetActiveAutoSpin(true);
        }

        private void DisableAutoSpin()
        {
            typeSpin = TypeGame.STANDART;

            // Null when the first autospin stops itself before StartCoroutine has returned.
            if (autoSpinRoutine != null)
            {
                _mainSlot.StopCoroutine(autoSpinRoutine);
            }

            _slotView.BotView.buttonAutoSpin.Disable();

            _slotView.SetActiveAutoSpin(false);
        }

        private IEnumerator AutoSpinStarted()
        {
            // Spins every three seconds while a spin is affordable, and turns autospin off the
            // first time it is not.
            while (typeSpin == TypeGame.AUTOSPIN)
            {
                if (AvalaibleSpin())
                {
                    Spin();

                    yield return new WaitForSeconds(3);
                } else
                {
                    DisableAutoSpin();

                    yield break;
                }
            }
        }

        private IEnumerator AutoRiskStarted()
        {
            // Blinks the risk button every 0.3 s until CloseRisk sets _currentWin to 0.
            while (_currentWin > 0)
            {
                yield return new WaitForSeconds(0.3f);

                _slotView.BotView.buttonRisk.Activate();

                yield return new WaitForSeconds(0.3f);

                _slotView.BotView.buttonRisk.Disable();
            }
		
            yield return null;
        }

        private bool AvalaibleSpin()
        {
            // The pending win counts as funds. With a balance of 40, a pending win of 60 and a bet
            // of 10 on 9 lines, 100 ≥ 90, so the spin is allowed.
            if (_currentBalance.GetBalance() + _currentWin >= currentState.currentBet * currentState.currentLineCount)
                return true;

            return false;
        }

        /// <summary>
        /// Also serves as the callback given to the risk game, which passes the amount it ends with
        /// (0 after a loss). Adding it and zeroing _currentWin ends the blinking coroutine.
        /// </summary>
        public void CloseRisk(int countMoney)
        {
            _currentBalance.AddBalance(countMoney);

            _slotView.TopView.textBank.text = _currentBalance.GetBalance().ToString();

            _slotView.BotView.DisableWin();

            _currentWin = 0;
        }

        private void ChangeBalance()
        {
            _mainSlot.refs.credits.setCredits(_currentBalance.GetBalance());
        }

        /// <summary>
        /// Only the bet list is replaced; currentIndex and the current bet keep their values.
        /// </summary>
        public void UpdateBetList(object data)
        {
            var levelInfo = data as LevelInfo;

            _modelGame.BetsList = levelInfo.BetList;
        }

        public void setExp(object data = null)
        {
            _slotView.TopView.ShowProgress(GameCore.Instance.User.Level, GameCore.Instance.User.GetProgress());
        }

        private void OnAllWinsComputed(SlotWinSpin data , int count)
        {
            // Spins that win nothing are ignored, so the risk button does not start blinking for
            // them.
            if (data.totalWon == 0)
                return;

            _currentWin = data.totalWon;

            _slotView.StartCoroutine(AutoRiskStarted());

            GameCore.Instance.gSound.PlaySound(SoundEnums.WIN);

            _slotView.ShowWin(_currentWin);
        }
        
        private void OnShowWins(SlotWinData obj , bool first)
        {
            _mainSlot.refs.lines.displayLine(obj.lineNumber);

            // Each displayed win line is hidden again one second later.
            UTimer.SetTimeout(delegate { _mainSlot.refs.lines.hideLines(); }, 1);
        }

        private void Spin()
        {
            if (AvalaibleSpin())
            {
                if (_mainSlot.state == SlotState.snapping)
                    return;

                // Money moves only when the engine accepts the spin. The pending win is banked
                // first, then the stake of bet × lines is deducted and reported as experience,
                // e.g. 10 × 9 = 90.
                if (_mainSlot.spin(false))
                {
                    CloseRisk(_currentWin);

                    _currentBalance.AddBalance(-currentState.currentBet * currentState.currentLineCount);

                    GameEvents.Dispatch(GameEvents.INC_EXP, currentState.currentBet * currentState.currentLineCount);

                    _slotView.TopView.textBank.text = _currentBalance.GetBalance().ToString();

                    GameCore.Instance.gSound.PlaySound(SoundEnums.BARABAN);
                } else
                {
                    GameCore.Instance.gSound.StopSound();
                }
            } else
            {
                // Without enough funds, the bank button's click is invoked instead of a spin.
                _slotView.TopView.buttonBank.onClick.Invoke();
            }
        }

        private void ClickSound()
        {
            // Toggles the stored sound preference; StartGame reads it to set the settings button's
            // first state.
            GameCore.Instance.User.Settings.Sound = !GameCore.Instance.User.Settings.Sound;
        }

        private void AutoSpin()
        {
            if (typeSpin == TypeGame.STANDART)
            {
                ActivateAutoSpin();
            } else
            {
                DisableAutoSpin();
            }
        }

        public void PlayRisk()
        {
            if (_currentWin == 0)
                return;

            _mainSlot.ResetWin();

            // The risk game stakes the whole pending win and reports its result back through
            // CloseRisk.
            _riskCntroller.Show(_currentWin, CloseRisk);
        }

        private void IncLinesPlayed(int line)
        {
            // Line and bet changes are accepted only while the slot is idle or playing wins.
            if (_mainSlot.state != SlotState.idle && _mainSlot.state != SlotState.playingwins)
                return;

            currentState.currentLineCount = line;

            // The slot's counter is stepped with incLinesPlayed until it equals line, instead of
            // being assigned.
            while (_mainSlot.refs.credits.linesPlayed != line)
            {
                _mainSlot.refs.credits.incLinesPlayed();
            }

            _mainSlot.refs.lines.displayLines(line);

            setViewLines();
        }

        private void IncBetPerLine()
        {
            if (_mainSlot.state != SlotState.idle && _mainSlot.state != SlotState.playingwins)
                return;

			// Cycles through the bet list and wraps around. With bets [1, 5, 10] and index 2, the
			// next press goes back to index 0 and bet 1.
			if (currentIndex + 1 < _modelGame.BetsList.Length)
            {
                currentIndex ++;
            }
			else
				currentIndex = 0;

			currentState.currentBet = _modelGame.BetsList[currentIndex];

			_mainSlot.refs.credits.betPerLine = _modelGame.BetsList[currentIndex];

			setViewBet();
        }

        private void setMaxBet()
        {
            if (_mainSlot.state != SlotState.idle && _mainSlot.state != SlotState.playingwins)
                return;

            // Max bet takes the last bet list entry and _modelGame.MaxLine. currentIndex is kept
            // in step, so the next bet press wraps to the start.
            currentIndex = _modelGame.BetsList.Length - 1;

            currentState.currentBet = _modelGame.BetsList[_modelGame.BetsList.Length - 1];

            currentState.currentLineCount = _modelGame.MaxLine;

            _mainSlot.refs.credits.betPerLine = _modelGame.BetsList[_modelGame.BetsList.Length -1];

            _mainSlot.refs.credits.linesPlayed = _modelGame.MaxLine;

            _slotView.SetLine(_modelGame.MaxLine);

            setViewLines();

            setViewBet();
        }

        private void setViewLines()
        {
            // textMaxBet shows the total stake, bet × lines; setViewBet also updates the per-line
            // bet text.
            _slotView.BotView.textMaxBet.text = (currentState.currentBet * currentState.currentLineCount).ToString();
        }

        private void setViewBet()
        {
            _slotView.BotView.textMaxBet.text = (currentState.currentBet * currentState.currentLineCount).ToString();

            _slotView.BotView.textBet.text = currentState.currentBet.ToString();
        }
    }
}
