using UnityEngine;

/// <summary>
/// On the player: the object it carries, if any.
/// </summary>
public class CarryingComponent : MonoBehaviour
{
    public Carryable Carried { get; private set; }

    public bool IsCarrying
    {
        get { return Carried != null; }
    }

    public void StartCarry(Carryable carryable)
    {
        Carried = carryable;
    }

    public void StopCarry()
    {
        Carried = null;
    }
}
