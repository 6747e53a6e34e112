/*
 * Holds a UI Text, a lock Image and an integer limit, editable in Unity's inspector.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

[System.Serializable]
public class TierUnlock
{
    public Text text;
    public Image lockImage;
    public int limit;
}
