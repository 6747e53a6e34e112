using UnityEngine;

/// <summary>
/// Marks an object that the player's look ray interacts with.
/// </summary>
public class RaycastInteractable : MonoBehaviour
{
}
