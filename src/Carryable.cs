using System;
using UnityEngine;

/// <summary>
/// Makes its object one that a player can carry.
/// </summary>
public class Carryable : MonoBehaviour
{
    public Action<Network_Player> OnStartCarry;

    public Network_Player Carrier { get; private set; }

    private void Awake()
    {
        OnStartCarry = player =>
        {
            Carrier = player;
            player.CarryingComponent.StartCarry(this);
        };
    }

    public void Drop()
    {
        if (Carrier != null)
        {
            Carrier.CarryingComponent.StopCarry();
        }
        Carrier = null;
    }
}
