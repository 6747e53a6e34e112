using UnityEngine;

public class PlayerItemManager : MonoBehaviour
{
    /// <summary>
    /// True while the local player is busy using an item.
    /// </summary>
    public static bool IsBusy;
}
