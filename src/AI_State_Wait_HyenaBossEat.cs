using UnityEngine;

/// <summary>
/// The hyena boss waiting to eat: where the meat is thrown.
/// </summary>
public class AI_State_Wait_HyenaBossEat
{
    public Transform meatTargetPoint;
}
