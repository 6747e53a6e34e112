using UnityEngine;

/// <summary>
/// Holds the cost boxes of a panel.
/// </summary>
public class CostCollection : MonoBehaviour
{
}
