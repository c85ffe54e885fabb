// Stand-in for HOTween (Holoville.HOTween): tweens a named number field of an object over frames.
using System;
using System.Reflection;
using DG.Tweening;

namespace Holoville.HOTween
{
    public enum EaseType
    {
        EaseOutQuad
    }

    public class TweenParms
    {
        internal string propName;
        internal object endValue;
        internal Action onUpdate;

        public TweenParms Prop(string propName, object endValue)
        {
            this.propName = propName;
            this.endValue = endValue;
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            // EaseOutQuad, the only ease, is the one HOTween.To applies.
            return this;
        }

        public TweenParms OnUpdate(Action onUpdate)
        {
            this.onUpdate = onUpdate;
            return this;
        }
    }

    public static class HOTween
    {
        public static void To(object target, float duration, TweenParms parms)
        {
            // Only a public field is looked up, so a property name leaves field null and the next
            // line throws, while HOTween also tweens properties; To here also returns no Tweener.
            FieldInfo field = target.GetType().GetField(parms.propName);
            double start = Convert.ToDouble(field.GetValue(target));
            double end = Convert.ToDouble(parms.endValue);
            float elapsed = 0f;
            TweenRunner.Add(deltaTime =>
            {
                if (target is UnityEngine.Object && (UnityEngine.Object)target == null)
                {
                    return true;
                }
                elapsed = Math.Min(elapsed + deltaTime, duration);
                double t = elapsed / duration;
                field.SetValue(target, Convert.ChangeType(start + (end - start) * t * (2 - t), field.FieldType));
                if (parms.onUpdate != null)
                {
                    parms.onUpdate();
                }
                return elapsed >= duration;
            });
        }
    }
}
