using System;
using UnityEngine;

/// <summary>
/// A carriable item that every peer knows by its object index.
/// </summary>
public class CarryNetworked : MonoBehaviour_ID_Network
{
    public AreaZone ZoneLimitation;
    public Carryable carryScript;
    public Action OnDestroyed;

    public void Initialize(uint objectIndex, Transform parent)
    {
        ObjectIndex = objectIndex;
        transform.SetParentSafe(parent);
    }

    public void StartCarry(Network_Player player)
    {
        carryScript.OnStartCarry(player);
    }

    /// <summary>
    /// A player carrying it lets go.
    /// </summary>
    public void OnPreDestroy()
    {
        carryScript.Drop();
    }

    private void OnDestroy()
    {
        OnDestroyed?.Invoke();
    }
}
