using System;
using UnityEngine;

/// <summary>
/// Passes an animation event on to callback.
/// </summary>
public class AnimatorEvent : MonoBehaviour
{
    public Action callback;

    public void OnAnimationEvent()
    {
        if (callback != null)
            callback();
    }
}
