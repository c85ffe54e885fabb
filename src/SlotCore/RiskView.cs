/*
 * Two-choice gamble screen: it shows the stake, double the stake as the possible win, a main card,
 * and a row of earlier results. Show resets the main card to iconsCard[0] and draws the history
 * newest first. ShowCard sets the main card from whatever iconsCard index the caller passes. The
 * back sprite is loaded from a path through ResourcesManager in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SlotCore
{
    public class RiskView : MonoBehaviour
    {
        [SerializeField] private Sprite[] iconsCard;
        [SerializeField] private SpriteRenderer[] cards;
        [SerializeField] private SlotButton btnBlackCard;
        [SerializeField] private SlotButton btnRedCard;
        [SerializeField] private SlotButton btnClose;
        [SerializeField] private SpriteRenderer mainCard;
        [SerializeField] private TextMesh txtCurrentMoney;
        [SerializeField] private TextMesh txtNextMoney;

        [SerializeField] private SpriteRenderer mainBack;

        public SlotButton buttonBlackCard
        {
            get { return btnBlackCard; }
        }

        public SlotButton buttonRedCard
        {
            get { return btnRedCard; }
        }

        public SlotButton buttonClose
        {
            get { return btnClose; }
        }

        public TextMesh textCurrentMoney
        {
            get { return txtCurrentMoney; }
        }

        public TextMesh textNextMoney
        {
            get { return txtNextMoney; }
        }

        void Awake()
        {
            ResourcesManager.Instance.GetSingleSprite(Paths.RISK_BACK_BACK, (obj) =>
            {
                mainBack.sprite = obj;
            });
        }

        void ShowStack(List<int> stack)
        {
            var cardIndex = 0;
            // Walking from the end of the stack puts the last entry in cards[0]; entries beyond
            // the number of slots are dropped, so 7 results with 5 slots show only the newest 5.
            for (int i = stack.Count - 1; i >= 0; i--)
            {
                if (cardIndex + 1 > cards.Length) break;

                // A value of 1 picks iconsCard[1] and any other value picks iconsCard[2], so
                // iconsCard needs at least three sprites.
                cards[cardIndex].sprite = stack[i] == 1 ? iconsCard[1] : iconsCard[2];
                cardIndex++;
            }
        }

        public void Show(int currentMoney, List<int> stack)
        {
            gameObject.SetActive(true);
            txtCurrentMoney.text = "Gamble Amount\n" + currentMoney;
            // A stake of 150 shows 300 here; the doubling is int arithmetic and would overflow for
            // stakes above half of int.MaxValue.
            textNextMoney.text = "Gamble to Win\n" + (currentMoney * 2);
            ShowStack(stack);
            mainCard.sprite = iconsCard[0];
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }

        public void ShowCard(int card)
        {
            mainCard.sprite = iconsCard[card];
        }
    }
}
