/*
 * Turns a dungeon chest into loot and then ends the combat. Collect runs once and starts
 * SpawnLoot. SpawnLoot reads the 'loot' parameter of the ArenaProp balancing, generates drops for
 * the player's progression level, appends them to the combat start data's collected chest loot,
 * and disables input. It then spawns combat item assets at m_lootRoot, one every 0.1 seconds for
 * each unit of an item's value. After waiting 4.5 seconds it defeats every pig and has the PvE
 * gameplay check for the game end.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Chimera.Library.Components;

using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;

using PELVAVIO.Client.Loot;

public class DungeonChestItem : BasicCombatItemDisplay
{
	[SerializeField]
	private Animator m_spawnAnimator = null;

	[SerializeField]
	private Transform m_lootRoot = null;

	private bool m_isCollected = false;

	public override void Collect()
	{
		if(m_isCollected)
		{
			return;
		}

		// Set before the coroutine starts, so repeated calls, including the inherited auto-collect
		// timer, spawn loot only once; unlike the base Collect, this neither destroys the object
		// nor hands the item to a collector.
		m_isCollected = true;

		StartCoroutine("SpawnLoot");
	}

	private IEnumerator SpawnLoot()
	{
		List<string> lootStrings = new List<string>();

		foreach (KeyValuePair<string, string> param in GetComponent<ArenaProp>().GetBalancing().Parameters)
		{
			if (param.Key == "loot") 
			{
				lootStrings.Add(param.Value);
			}
		}

		List<LootDropTable> loot = new List<LootDropTable>();

		foreach (String s in lootStrings)
		{
			// Each collected 'loot' value becomes its own drop table with an amount of 1.
			LootDropTable table = new LootDropTable();
			table.NameId = s;
			table.Amount = 1;
			loot.Add(table);
		}

		List<LootDropResult> result = DIContainerLogic.LootService.GenerateLoot(loot, DIContainer.Player.GetProgressionLevel(DIContainerLogic.InventoryService), DIContainer.Player);

		// Populate combat start datasources with dropped loot!!!
		CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>() as CoreGamePlayBase;
		if (core == null)
		{
			DebugLog.Error ("CoreGamePlayBase IS NULL");
		}

		(core as CoreGamePlayPvE).SetForcedGameEnd(true);

		PersistentCombatContainer container = core.m_persistentCombatContainer;
		if (container == null)
		{
			DebugLog.Error ("PersistentCombatContainer IS NULL");
		}

		CombatStartSharedDataObject combatStart = container.CombatStartSharedDataObject;
		if (combatStart == null)
		{
			DebugLog.Error ("CombatStartSharedDataObject IS NULL");
		}

		List<LootDropResult> collected = combatStart.CollectedChestLoot;
		if (collected == null)
		{
			DebugLog.Error ("LootDropResult IS NULL");
		}

		collected.AddRange (result);

		InputManager manager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<InputManager>();
		if (manager != null) 
		{
			manager.gameObject.SetActive(false);
		}

		List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData> items = DIContainerLogic.LootService.GetItemsFromLoot(result, false, EquipmentSource.Loot);
		foreach (PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData item in items)
		{
			// A fresh single-unit item with the same level and name is shown, spawned ItemValue
			// times; a value of 3 spawns three copies 0.1 seconds apart.
			PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData itemToShow = DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(item.ItemData.Level, item.ItemBalancing.NameId, 1, EquipmentSource.Loot);
			int spawnCount = item.ItemValue;
			for (int i = 0; i < spawnCount; i++)
			{
				yield return new WaitForSeconds(0.1f);

				BaseItemAsset go = DIContainer.ItemAssetFactory.LoadItemAsset(itemToShow, ItemVisualizationType.Combat);
				if (go == null)
				{
					continue;
				}

				go.transform.parent = core.transform;
				go.transform.position = m_lootRoot.position;
			}
		}

		yield return new WaitForSeconds(4.5f);

		List<PigCharacterController> list = core.GetPigList();
		// Iterating from the end keeps the indices valid if DefeatPig removes entries from the
		// list.
		for (int i = list.Count - 1; i >= 0; i-- )
		{
			list[i].CurrentHealth = 0;
			list[i].DefeatPig(null);
		}

		(core as CoreGamePlayPvE).State = GameLoopStates.PlayerMovement;
		(core as CoreGamePlayPvE).CheckForGameEnd();

		yield return null;
	}
}
