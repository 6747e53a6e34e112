using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AnimatorPropertySetting_Legit
{
    public AnimatorPropertyType propertyType;
    public string parameterName;
    public float floatValue;
    public bool boolValue;
    public int intValue;
    public bool lerp;
    public float lerpSpeed = 1f;
    [NonSerialized]
    public Coroutine lerpRoutine;

    /// <summary>
    /// Moves the animator's float toward the target by speed per second, one step each frame.
    /// </summary>
    public IEnumerator LerpFloat(Animator animator, string parameter, float target, float speed)
    {
        float value = animator.GetFloat(parameter);
        while (value != target)
        {
            value = Mathf.MoveTowards(value, target, speed * Time.deltaTime);
            animator.SetFloat(parameter, value);
            yield return null;
        }
        lerpRoutine = null;
    }
}
