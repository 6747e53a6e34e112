using UnityEngine;

/// <summary>
/// A zone spanning its transform's unit box, from local 0 to 1 on each axis.
/// </summary>
public class AreaZone : MonoBehaviour
{
}
