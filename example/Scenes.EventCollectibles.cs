// The event's collectibles on the island: the island's CollectibleSpawner with two slots, the
// prefab of its EventCollectable (a blank object, kept out of the scenes) and the CollectibleCache the
// event collectibles job counts its changes in. Hooked in by Scenes.Map.cs (BuildIslandMap).
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		private static void EventCollectibles(Transform island)
		{
			Host.Obj("CollectibleCache", island).AddComponent<CollectibleCache>();

			CollectibleSpawner spawner = Host.Child<CollectibleSpawner>("IslandCollectibleSpawner", island);
			spawner.m_spawnObjectType = EventSpawnObjectType.IslandCollectibles;
			spawner.m_collectablePrefab = EngineHost.CreateAsset("EventCollectable").AddComponent<EventCollectable>();
			spawner.m_slots = new List<CollectibleSlot>();
			for (int i = 1; i <= 2; i++)
			{
				spawner.m_slots.Add(Host.Child<CollectibleSlot>("CollectibleSlot" + i, spawner.transform));
			}
		}
	}
}
