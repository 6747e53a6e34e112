/*
 * A serializable pair of an item and how many of it.
 */
using System;

[Serializable]
public class Cost
{
    public Item_Base item;
    public int amount;

    public Cost(Item_Base item, int amount)
    {
        this.item = item;
        this.amount = amount;
    }
}
