/*
 * Runs a red-or-black double-up. Show opens the view with the stake and the history of revealed
 * colours. Each guess is decided by a streak-based chance, and the revealed colour follows from
 * that outcome. A win doubles the stake and reopens the view after one second. A loss zeroes the
 * stake and closes after one second. Closing at any time passes currentMoney to the callback from
 * Show.
 */
namespace SlotCore
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class RiskCardController : RiskBaseController
    {
        private RiskView _riskView;

        private Action < int > _closeView;

        private int currentMoney;

        private int currentStreak;

        /// <summary>
        /// Win chance in percent by streak: 66, then 40, then 25 for every later guess.
        /// </summary>
        private int[] chance = new int[] { 66, 40, 25 };

        /// <summary>
        /// Holds revealed colours (1 red, 2 black) for the view; Show does not clear it, so it
        /// keeps growing across risk sessions.
        /// </summary>
        private List < int > lastCards = new List<int>();

        /// <summary>
        /// Cleared by a guess and set again by the timer callback, so clicks made while a result is
        /// showing are ignored.
        /// </summary>
        private bool click = true;

        public override void Initialization(RiskGame type, string NameBaseGame, params object [] list)
        {
            base.Initialization(type, NameBaseGame, list);

            _riskView = GetView < RiskView > ();

            _riskView.Close();

            _riskView.buttonRedCard.OnClick += ClickRed;

            _riskView.buttonBlackCard.OnClick += ClickBlack;

            _riskView.buttonClose.OnClick += Close;
        }

        public override void DisposeConntroller()
        {
            _riskView.buttonRedCard.OnClick -= ClickRed;

            _riskView.buttonBlackCard.OnClick -= ClickBlack;

            _riskView.buttonClose.OnClick -= Close;
        }

        public override void Show(int countMonet, Action<int> closeView)
        {
            currentStreak = 0;

            currentMoney = countMonet;

            _closeView = closeView;

            _riskView.Show(countMonet, lastCards);
        }

        private void ClickRed()
        {
            if (!click)
                return;

            ClickCard(1);
        }

        private void ClickBlack()
        {
            if (!click)
                return;

            ClickCard(2);
        }

        private void Close()
        {
            _riskView.Close();

            _closeView(currentMoney);
        }

        private void ClickCard(int card)
        {
            click = false;

            int cardResult = 0;

            bool isWin = false;

            // roll is 0–99, so at streak 0 a guess wins on 66 of 100 rolls; a loss reveals the
            // opposite colour.
            int roll = UnityEngine.Random.Range(0, 100);

            if (roll < GetChance())
            {
                currentStreak++;

                cardResult = card;

                isWin = true;
            } else
            {
                cardResult = card == 2 ? 1 : 2;
            }

            lastCards.Add(cardResult);

            // Closing is blocked during the delay, so the player cannot collect before the result
            // is shown.
            _riskView.buttonClose.activate = false;

            if (isWin)
            {
                currentMoney *= 2;

                GameCore.Instance.gSound.PlaySound(SoundEnums.RISK_WIN);

                UTimer.SetTimeout(delegate
                {
                    click = true;

                    _riskView.Show(currentMoney, lastCards);

                    _riskView.buttonClose.activate = true;
                }, 1);
            } else
            {
                currentMoney = 0;

                UTimer.SetTimeout(delegate
                {
                    Close();

                    click = true;

                    _riskView.buttonClose.activate = true;
                }, 1);
            }

            // The card is revealed right away; the timers above only schedule the follow-up.
            _riskView.ShowCard(cardResult);
        }

        private int GetChance()
        {
            if (currentStreak + 1 > chance.Length)
                return chance [chance.Length - 1];

            return chance [currentStreak];
        }
    }
}
