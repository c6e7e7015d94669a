using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;

/// <summary>
/// Shows the event's collectibles of one spawn type (the island's or the town's) as EventCollectable
/// objects in its slots. CronJobInvoker finds it by its spawn type and hands it the changes to show.
/// </summary>
public class CollectibleSpawner : MonoBehaviour
{
	public EventSpawnObjectType m_spawnObjectType = EventSpawnObjectType.IslandCollectibles;
	public EventCollectable m_collectablePrefab;
	public List<CollectibleSlot> m_slots = new List<CollectibleSlot>();

	public int GetCollectableCount()
	{
		int count = 0;
		foreach (CollectibleSlot slot in m_slots)
		{
			if (slot.m_collectable != null)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Spawns into free slots and removes from taken ones, counting down the changes as they are
	/// made; what finds no free (or taken) slot stays in the changes.
	/// </summary>
	public void ApplyChanges(CollectibleCache.CollectibleChanges changes)
	{
		foreach (CollectibleSlot slot in m_slots)
		{
			if (slot.m_collectable == null && changes.toAdd > 0)
			{
				slot.m_collectable = Instantiate(m_collectablePrefab, slot.transform);
				slot.m_collectable.Init(this);
				changes.toAdd--;
			}
			else if (slot.m_collectable != null && changes.toRemove > 0)
			{
				Remove(slot.m_collectable);
				changes.toRemove--;
			}
		}
	}

	public void Remove(EventCollectable collectable)
	{
		foreach (CollectibleSlot slot in m_slots)
		{
			if (slot.m_collectable == collectable)
			{
				slot.m_collectable = null;
			}
		}
		Destroy(collectable.gameObject);
	}
}
