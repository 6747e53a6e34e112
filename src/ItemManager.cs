/*
 * Awake copies the inspector's item array into a shared static list. A lookup by UniqueIndex
 * returns the first match, or null if there is none.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The item assets that the game has loaded.
/// </summary>
public class ItemManager : MonoBehaviour
{
    [SerializeField] private Item_Base[] items = new Item_Base[0];

    private static List<Item_Base> allAvailableItems = new List<Item_Base>();

    private void Awake()
    {
        // Each new ItemManager replaces the shared list with its own items.
        allAvailableItems = items.ToList();
    }

    public static Item_Base GetItemByIndex(int index)
    {
        return allAvailableItems.Find(item => item.UniqueIndex == index);
    }
}
