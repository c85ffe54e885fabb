// Stand-in for DOTween (DG.Tweening): transform tweens over frames with ease, SetRelative and OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only InBack is defined in this stub, while DOTween's Ease has many more values.
    /// </summary>
    public enum Ease
    {
        InBack
    }

    /// <summary>
    /// Steps the running tweens of both tween libraries once a frame; each step returns true when its tween has ended.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner instance;
        private static readonly List<Func<float, bool>> steps = new List<Func<float, bool>>();

        public static void Add(Func<float, bool> step)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("TweenRunner");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            steps.Add(step);
        }

        private void Update()
        {
            // A copy, since a callback may start new tweens.
            foreach (Func<float, bool> step in steps.ToArray())
            {
                if (step(Time.deltaTime))
                {
                    steps.Remove(step);
                }
            }
        }
    }

    public class Tweener
    {
        private readonly Transform target;
        private readonly float duration;
        private readonly Func<Vector3> getter;
        private readonly Action<Vector3> setter;
        private Vector3 startValue, endValue;
        private float elapsed;
        private bool started, relative;
        private Action onComplete;

        /// <summary>
        /// Every tween here eases with InBack even if SetEase is never called, whereas DOTween's
        /// default ease is OutQuad.
        /// </summary>
        internal Tweener(Transform target, float duration, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue)
        {
            this.target = target;
            this.duration = duration;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            TweenRunner.Add(Step);
        }

        public Tweener SetEase(Ease ease)
        {
            // InBack, the only ease, is the one Step applies.
            return this;
        }

        public Tweener SetRelative()
        {
            relative = true;
            return this;
        }

        public Tweener OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        private bool Step(float deltaTime)
        {
            if (target == null)
            {
                return true;
            }
            if (!started)
            {
                // The start is taken on the first step, so settings chained after creation still apply.
                started = true;
                startValue = getter();
                if (relative)
                {
                    endValue = startValue + endValue;
                }
            }
            elapsed += deltaTime;
            if (elapsed < duration)
            {
                // Dips below 0 near the start before rising to 1.
                float t = elapsed / duration;
                setter(startValue + (endValue - startValue) * (t * t * (2.70158f * t - 1.70158f)));
                return false;
            }
            setter(endValue);
            if (onComplete != null)
            {
                onComplete();
            }
            return true;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () => new Vector3(target.position.x, 0f, 0f),
                v => target.position = new Vector3(v.x, target.position.y, target.position.z), new Vector3(endValue, 0f, 0f));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () => new Vector3(0f, target.position.y, 0f),
                v => target.position = new Vector3(target.position.x, v.y, target.position.z), new Vector3(0f, endValue, 0f));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }
    }
}
