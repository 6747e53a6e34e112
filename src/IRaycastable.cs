/// <summary>
/// What the local player's look ray calls on the object it points at.
/// </summary>
public interface IRaycastable
{
    void OnIsRayed();

    void OnRayEnter();

    void OnRayExit();
}
