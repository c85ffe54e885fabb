/*
 * A card that changes its back sprite on request and passes itself to onClick when clicked, but
 * only while the public state field is true.
 */
using System;
using SlotCore;
using UnityEngine;

namespace SlotCore
{
    public class RiskCardItem : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer mainBack;

        public bool state = false;
        public Action<RiskCardItem> onClick;

        public void SetSprite(Sprite s)
        {
            mainBack.sprite = s;
        }

        void OnMouseDown()
        {
            if (!state)
            {
                return;
            }
            if (onClick != null)
            {
                onClick(this);
            }
        }

    }
}
