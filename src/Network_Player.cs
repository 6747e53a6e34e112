using UnityEngine;

/// <summary>
/// One on each player; ComponentManager&lt;Network_Player&gt;.Value is the local one.
/// </summary>
public class Network_Player : MonoBehaviour
{
}
