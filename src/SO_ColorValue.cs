/*
 * Color asset matched by unique index; null never matches.
 */
using UnityEngine;

public class SO_ColorValue : ScriptableObject
{
    public uint uniqueColorIndex;

    public bool IsSameColor(SO_ColorValue other)
    {
        return other != null && other.uniqueColorIndex == uniqueColorIndex;
    }
}
