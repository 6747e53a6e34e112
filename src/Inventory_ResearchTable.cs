/*
 * Keeps the list of researched items and registers itself as the scene's instance. An item can be
 * researched until it has been added.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inventory_ResearchTable : MonoBehaviour
{
    private readonly List<Item_Base> researchedBlueprints = new List<Item_Base>();

    private void Awake()
    {
        ComponentManager<Inventory_ResearchTable>.Value = this;
    }

    public bool CanResearchBlueprint(Item_Base item)
    {
        return !researchedBlueprints.Contains(item);
    }

    public void ResearchBlueprint(Item_Base item)
    {
        researchedBlueprints.Add(item);
    }
}
