using System;
using UnityEngine;

/// <summary>
/// The game's side of an Animator: triggers, and the animation events the Animator sends.
/// </summary>
public class AnimatorController : MonoBehaviour
{
    [SerializeField] private Animator animator;

    public Action<string> OnAnimationEvent;

    public void SetTrigger(string name)
    {
        animator.SetTrigger(name);
    }

    /// <summary>
    /// Called by the animation events.
    /// </summary>
    public void AnimationEventCallback(string eventName)
    {
        OnAnimationEvent?.Invoke(eventName);
    }
}
