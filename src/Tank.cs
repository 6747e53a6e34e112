/*
 * Holds a fluid amount between 0 and maxCapacity, notifying listeners on each change and
 * separately on player actions.
 */
using System;
using UnityEngine;

public class Tank : MonoBehaviour
{
    [SerializeField] protected float maxCapacity = 100f;

    public Action OnTankAmountChange;
    public Action OnTankPlayerManualInteraction;

    public float CurrentTankAmount { get; private set; }

    public float NormalizedTankAmount
    {
        get { return CurrentTankAmount / maxCapacity; }
    }

    /// <summary>
    /// Fills or drains the tank, by a player's hand or by a machine.
    /// </summary>
    public void ModifyTank(float amount, bool byPlayer)
    {
        // Clamped: 90 plus 20 with a capacity of 100 gives 100, and the excess is lost.
        CurrentTankAmount = Mathf.Clamp(CurrentTankAmount + amount, 0f, maxCapacity);
        // Raised even when clamping leaves the amount unchanged.
        LocalTankAmountChange();
        if (byPlayer)
        {
            OnTankPlayerManualInteraction?.Invoke();
        }
    }

    protected virtual void LocalTankAmountChange()
    {
        OnTankAmountChange?.Invoke();
    }
}
