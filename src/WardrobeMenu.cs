using UnityEngine;

public class WardrobeMenu : MonoBehaviour
{
    /// <summary>
    /// The wardrobe whose menu is open.
    /// </summary>
    public static Block_Wardrobe wardrobeOpened;
}
