/*
 * Keeps item counts keyed by unique name. A name never added reads as 0. Removing never drops a
 * count below zero: 2 minus 5 stores 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item counts by unique name.
/// </summary>
public class Inventory : MonoBehaviour
{
    private readonly Dictionary<string, int> counts = new Dictionary<string, int>();

    public int GetItemCount(string uniqueName)
    {
        counts.TryGetValue(uniqueName, out int count);
        return count;
    }

    public void AddItem(string uniqueName, int amount)
    {
        counts[uniqueName] = GetItemCount(uniqueName) + amount;
    }

    public void RemoveItem(string uniqueName, int amount)
    {
        // Removing a name that was never added stores it with a count of 0.
        counts[uniqueName] = Mathf.Max(0, GetItemCount(uniqueName) - amount);
    }
}
