/*
 * Forwards each collider entering its trigger to OnTriggerAction.
 */
using System;
using UnityEngine;

public class TriggerBoxAction : MonoBehaviour
{
    public Action<Collider> OnTriggerAction;

    private void OnTriggerEnter(Collider other)
    {
        OnTriggerAction?.Invoke(other);
    }
}
