/*
 * Runs a card-comparison double-up. Each round deals five distinct card values and decides in
 * advance whether the round wins. It shows a main card, the picked card and the rest. Show starts
 * at streak 0. When the view raises eCloseCard, a win doubles the stake and deals the next round,
 * while a loss zeroes the stake and closes. Closing passes the final amount to the callback given
 * to Show.
 */
namespace SlotCore
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class RiskCard2Controller : RiskBaseController
    {
        private RiskCard2View _riskView;

        private Action < int > _closeView;

        private int currentMoney;

        private int currentStreak;

        private int mainCardIndex;

        private int pickCardIndex;

        private List < int > anotherCard;

        private bool isWin;

        /// <summary>
        /// Win chance in percent by streak: 60 on the first round, 40 on the second, and 20 from
        /// the third on.
        /// </summary>
        private int [] chance = new int [] { 60, 40, 20 };

        private List < int > listCards = new List<int>();

        private bool click = true;

        public override void Initialization (RiskGame type, string NameBaseGame, params object [] list)
        {
            base.Initialization(type, NameBaseGame, list);

            _riskView = GetView < RiskCard2View > ();

            _riskView.LoadResources(NameBaseGame);

            _riskView.Close();

            _riskView.buttonClose.OnClick += Close;

            _riskView.eCloseCard += CloseCards;
        }

        public override void DisposeConntroller ()
        {
            _riskView.buttonClose.OnClick -= Close;

            _riskView.eCloseCard -= CloseCards;
        }

        public override void Show (int countMonet, Action < int > closeView)
        {
            currentStreak = 0;

            currentMoney = countMonet;

            _closeView = closeView;

            GetIndexex();

            _riskView.Show(mainCardIndex, pickCardIndex, anotherCard, currentStreak + 1);

            _slotView.BotView.txtWin.text = "Double to " + currentMoney * 2;
        }

        private void GetIndexex()
        {
            int chance = GetChance();

            // The integer Range excludes its upper bound, so roll is 1–99 and the round wins when
            // roll ≤ chance; at streak 0 that is 60 of 99 rolls.
            int roll = UnityEngine.Random.Range(1, 100);

            isWin = roll <= chance;

            List < int > _listCards = GetListCard();

            _listCards.Sort();

            // The indexes refer to positions in the sorted hand. A win draws the pick from
            // positions at or above the main card's, and a loss from positions below it. With hand
            // [3, 5, 8, 11, 13], a win with main index 1 makes the main card 5 and the pick one of
            // 8, 11 or 13.
            if (isWin)
            {
                mainCardIndex = (int)UnityEngine.Random.Range(0.0f, 3.99f);

                pickCardIndex = (int)UnityEngine.Random.Range(mainCardIndex + 0.99f, 4.99f);
            } else
            {
                mainCardIndex = (int)UnityEngine.Random.Range(1f, 4.99f);

                pickCardIndex = (int)UnityEngine.Random.Range(0f, mainCardIndex - 0.99f);
            }

            mainCardIndex = _listCards [mainCardIndex];

            pickCardIndex = _listCards [pickCardIndex];

            _listCards.Remove(mainCardIndex);

            _listCards.Remove(pickCardIndex);

            // The three values left after removing the main and picked cards are the other cards
            // the view shows.
            anotherCard = _listCards;
        }

        private void Close()
        {
            _riskView.Close();

            _closeView(currentMoney);
        }

        private void CloseCards()
        {
            if (isWin)
            {
                currentStreak++;

                currentMoney *= 2;

                GetIndexex();

                _riskView.Show(mainCardIndex, pickCardIndex, anotherCard, currentStreak + 1);

                _slotView.BotView.txtWin.text = "Double to " + currentMoney * 2;
            } else
            {
                currentMoney = 0;

                Close();
            }
        }

        private int GetChance()
        {
            if (currentStreak + 1 > chance.Length)
                return chance [chance.Length - 1];

            return chance [currentStreak];
        }

        private List < int > GetListCard()
        {
            List < int > cards = new List < int >();

            List < int > deck = new List<int> { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 };

            for (int i = 0; i < 5; i++)
            {
                // The float bound just under deck.Count makes the cast give 0 to Count−1, and
                // removing the drawn value keeps all five cards distinct.
                int index = (int)UnityEngine.Random.Range(0, deck.Count - 0.01f);

                cards.Add(deck[index]);

                deck.RemoveAt(index);
            }

            return cards;
        }
    }
}
