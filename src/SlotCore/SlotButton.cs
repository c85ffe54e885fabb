/*
 * Clickable sprite button driven by Unity's OnMouseDown, which needs a collider on the same
 * object. While activate is true, a click invokes OnClick and plays typeSound. It then either
 * flips between two sprites, when changeState is set, or runs a 0.1 s press animation while
 * activate is held false for delayClick seconds. clickState holds the normal sprite at index 0 and
 * the pressed one at index 1.
 */
using System;
using System.Collections;
using UnityEngine;

namespace SlotCore
{
    public class SlotButton : MonoBehaviour
    {
        public bool animState = true;
        public SoundEnums typeSound;
        public bool activate = true;
        public Action OnClick = null;
        public Sprite[] clickState;
        public bool toggle = false;
        [SerializeField]
        public bool changeState = false;
        public float delayClick = 0;

        private Transform mainTransform;
        private SpriteRenderer render;
        private Vector3 baseScale;
        private Vector3 clickScale;

        private bool stateActive = true;

        void Awake()
        {
            mainTransform = transform;
            render = GetComponent<SpriteRenderer>();
            baseScale = mainTransform.localScale;
            clickScale = baseScale * .9f;
        }

        void OnMouseDown()
        {
            if (!activate)
            {
                return;
            }

            if (OnClick != null)
            {
                // Handlers run even when animState is false; only the visual feedback depends on
                // that flag.
                OnClick();
            }

            if (GameCore.Instance.gSound != null)
            {
                GameCore.Instance.gSound.PlaySound(typeSound);
            }

            if (!animState)
            {
                return;
            }

            if (changeState)
            {
                ChangeState();
                return;
            }

            StartCoroutine(ShowAnimation());
            StartCoroutine(DisableButton());
        }

        IEnumerator ShowAnimation()
        {
            activate = false;
            mainTransform.localScale = clickScale;
            render.sprite = clickState[1];
            yield return new WaitForSeconds(0.1f);
            if (!toggle)
            {
                render.sprite = clickState[0];
            }
            mainTransform.localScale = baseScale;

            // When delayClick is nonzero, DisableButton turns input back on: with 0.5, the scale
            // resets at 0.1 s but clicks are accepted again only at 0.5 s.
            if (delayClick == 0)
            {
                activate = true;
            }
        }

        IEnumerator DisableButton()
        {
            activate = false;
            yield return new WaitForSeconds(delayClick);
            activate = true;
        }

        public void Activate()
        {
            render.sprite = clickState[1];

        }

        public void Disable()
        {
            render.sprite = clickState[0];

        }

        public void ChangeState()
        {
            // stateActive starts true, so the first toggle shows clickState[1] and the next one
            // shows clickState[0].
            stateActive = !stateActive;
            if (stateActive)
            {
                Disable();
            }
            else
            {
                Activate();
            }
        }

        public void ChangeMainIcon(Sprite ico)
        {
            render.sprite = ico;
            // Putting the same sprite in both slots means later presses and toggles no longer
            // change the look.
            clickState[0] = ico;
            clickState[1] = ico;
        }
    }
}
