using UnityEngine;

/// <summary>
/// A launched rocket; -1 is unpainted.
/// </summary>
public class FireworkRocket : MonoBehaviour
{
    public int colorIndex = -1;
}
