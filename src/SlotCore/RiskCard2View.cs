/*
 * Card-pick gamble screen: one face-up main card, a row of face-down cards to choose from, and a
 * step counter. LoadResources fetches the base art and the four suit sprite lists through
 * ResourcesManager callbacks, and subscribes ClickToCard on every field card. Show then resets the
 * row and stores the picked and remaining card values that the caller supplies. A click reveals
 * the picked card at once and the others half a second later; after one second the row turns face
 * down again and eCloseCard is raised.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SlotCore
{
    public class RiskCard2View : MonoBehaviour
    {
        [SerializeField] private List<Sprite> clubsCards = new List<Sprite>();
        [SerializeField] private List<Sprite> diamondsCards = new List<Sprite>();
        [SerializeField] private List<Sprite> heartsCards = new List<Sprite>();
        [SerializeField] private List<Sprite> peaksCards = new List<Sprite>();

        [SerializeField] private List<RiskCardItem> cardsInField;
        [SerializeField] private SlotButton btnClose;
        [SerializeField] private TextMesh txtRiskStep;


        [SerializeField] private SpriteRenderer srMainBack;
        [SerializeField] private SpriteRenderer srDealer;
        [SerializeField] private SpriteRenderer srPick;
        [SerializeField] private SpriteRenderer srMainCard;

        private int mainCardIndex;
        private int pickCardIndex;
        private List<int> anotherCard;

        public System.Action eCloseCard;

        public List<RiskCardItem> CardsInField
        {
            get { return cardsInField; }
        }

        public SlotButton buttonClose
        {
            get { return btnClose; }
        }

        public TextMesh textRiskStep
        {
            get { return txtRiskStep; }
        }

        /// <summary>
        /// Filled by the LoadResources callback; until that callback runs, the name lookups in
        /// SetMainArt and DisableCard find nothing and return null.
        /// </summary>
        List<Sprite> baseArt = new List<Sprite>();

        public void LoadResources(string NameBaseGame)
        {
            ResourcesManager.Instance.GetBaseArtByGame(NameBaseGame, (obj) =>
            {
                // Each LoadResources call appends to these lists and adds another ClickToCard
                // handler to every card, so one click then runs ClickToCard once per call.
                baseArt.AddRange(obj);
                SetMainArt();
            });

            SetList(CardType.Clubs, NameBaseGame, clubsCards);
            SetList(CardType.Diamonds, NameBaseGame, diamondsCards);
            SetList(CardType.Hearts, NameBaseGame, heartsCards);
            SetList(CardType.Peaks, NameBaseGame, peaksCards);


            cardsInField.ForEach(x => x.onClick += ClickToCard);
        }

        private void SetMainArt()
        {
            srMainBack.sprite = baseArt.Find(i => i.name == "back");
            srDealer.sprite = baseArt.Find(i => i.name == "btnDealer");
            srPick.sprite = baseArt.Find(i => i.name == "btnPick");
        }

        private void SetList(CardType type, string name, List<Sprite> outList)
        {
            ResourcesManager.Instance.GetCardByGame(type, name, (obj) =>
            {
                outList.AddRange(obj);
            });
        }

        public void Show(int mainIndex, int pickIndex, List<int> anotherCards, int step)
        {
            // Hides the pick marker left over from the previous round; SetPick shows it again on
            // the next click.
            srPick.enabled = false;
            gameObject.SetActive(true);
            // Every field card gets state true and the backCard sprite.
            cardsInField.ForEach(DisableCard);
            srMainCard.sprite = ConvertIntToSprite(mainIndex);
            pickCardIndex = pickIndex;
            // The list is kept by reference and read later in the delayed reveal, so it needs at
            // least one entry for each field card other than the picked one.
            anotherCard = anotherCards;

            txtRiskStep.text = step.ToString();
        }

        private void DisableCard(RiskCardItem item)
        {
            item.state = true;
            item.SetSprite(baseArt.Find(i => i.name == "backCard"));
        }

        /// <summary>
        /// Locks all cards and the close button, reveals the rest after 0.5 s, then turns
        /// everything face down at 1 s and raises eCloseCard.
        /// </summary>
        private void ClickToCard(RiskCardItem item)
        {
            SetPick(item);
            // Close stays locked until CloseCards turns it back on, and state is cleared on every
            // card here until DisableCard sets it again in CloseCards.
            btnClose.activate = false;
            item.SetSprite(ConvertIntToSprite(pickCardIndex));
            cardsInField.ForEach(x =>
            {
                x.state = false;
            });

            UTimer.SetTimeout(() =>
            {
                // itemIndex counts only the cards that were not picked: with cards A, B and C and
                // B picked, A gets anotherCard[0] and C gets anotherCard[1].
                int itemIndex = 0;
                foreach (var card in cardsInField)
                {
                    if (card == item) continue;
                    card.SetSprite(ConvertIntToSprite(anotherCard[itemIndex]));
                    itemIndex++;
                }

            }, 0.5f);
            // Both timeouts count from the click, so all faces stay visible for about 0.5 s before
            // CloseCards runs.
            UTimer.SetTimeout(CloseCards, 1f);
        }

        private void CloseCards()
        {
            cardsInField.ForEach(DisableCard);
            btnClose.activate = true;

            if (eCloseCard != null)
            {
                eCloseCard();
            }
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }

        //************************************************

        private Sprite ConvertIntToSprite(int index)
        {
            // Random.Range with float arguments returns a float between 1 and 4.99, which the cast
            // truncates to 1 to 4, so a random CardType is drawn on every call, whatever the card
            // value.
            var type = (CardType)UnityEngine.Random.Range(1, 4.99f);

            // 14 becomes 15 when the cast gives 1, and 15 is drawn as the A sprite; otherwise it
            // stays 14 and shows as joker, so the two outcomes come up about equally often.
            if (index == 14)
            {
                var flip = (int)UnityEngine.Random.Range(0, 1.99f);
                index = flip == 0 ? 14 : 15;
            }

            if (index <= 10 || index == 15)
            {
                // Values up to 10 look up the sprite with that number as its name, so 7 finds "7",
                // while 15 finds "A", all through ResourcesManager.
                return ResourcesManager.Instance.GetBaseCardByType(type).Find(item => item.name == (index == 15 ? "A" : index.ToString()));
            }

            // 11 to 14 are looked up in this view's own suit lists through ConvertIntToString; any
            // other value above 10 gives an empty name, and Find returns null.
            return
                GetBaseCardByType(type).Find(item => item.name == ConvertIntToString(index));
        }

        private string ConvertIntToString(int index)
        {
            string result = string.Empty;
            switch (index)
            {
                case 11:
                    result = "J";
                    break;

                case 12:
                    result = "Q";
                    break;

                case 13:
                    result = "K";
                    break;

                case 14:
                    result = "joker";
                    break;
            }

            return result;
        }

        public void SetPick(RiskCardItem item)
        {
            var tr = srPick.transform;
            // Only x follows the clicked card; the marker keeps its own y and z.
            tr.localPosition = new Vector3(item.transform.localPosition.x, tr.localPosition.y, tr.localPosition.z);
            srPick.enabled = true;
        }

        List<Sprite> GetBaseCardByType(CardType type)
        {
            switch (type)
            {
                case CardType.Clubs:
                    return clubsCards;
                case CardType.Diamonds:
                    return diamondsCards;
                case CardType.Hearts:
                    return heartsCards;
                case CardType.Peaks:
                    return peaksCards;
            }
            return null;
        }
    }
}
