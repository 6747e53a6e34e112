using System;

/// <summary>
/// A recipe line: an amount of any of several items.
/// </summary>
[Serializable]
public class CostMultiple
{
    public Item_Base[] items;
    public int amount;
}
