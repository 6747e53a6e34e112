/*
 * When this machine is the host, after a save finishes loading, it grants two fixed blueprints to
 * the research table. Each is granted only if its landmark's frequency note is unlocked and the
 * table reports it can research that blueprint.
 */
using UnityEngine;

public class EarlyAccessBlueprintFixer : MonoBehaviour
{
	private void Start()
	{
		// Only the host subscribes. The unconditional unsubscribe in OnDestroy is a no-op for
		// delegates that were never added.
		if (Raft_Network.IsHost)
		{
			SaveAndLoad.LoadComplete += OnLoadComplete;
		}
	}

	private void OnDestroy()
	{
		SaveAndLoad.LoadComplete -= OnLoadComplete;
	}

	private void OnLoadComplete()
	{
		Inventory_ResearchTable researchTable = ComponentManager<Inventory_ResearchTable>.Value;
        // Nothing happens if no research table is registered when loading completes.
        if (!researchTable)
        {
			return;
		}
		if (NoteBook.HasUnlockedFrequencyNoteAtDestination(ChunkPointType.Landmark_RadioTower))
		{
			Item_Base blueprint = ItemManager.GetItemByIndex(372);
			if (researchTable.CanResearchBlueprint(blueprint))
			{
				researchTable.ResearchBlueprint(blueprint);
			}
		}
		if (NoteBook.HasUnlockedFrequencyNoteAtDestination(ChunkPointType.Landmark_CaravanIsland))
		{
			Item_Base blueprint = ItemManager.GetItemByIndex(373);
			if (researchTable.CanResearchBlueprint(blueprint))
			{
				researchTable.ResearchBlueprint(blueprint);
			}
		}
	}
}
