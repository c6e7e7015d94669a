/*
 * Heals the player's team from a dungeon heart and then ends the combat. Collect runs once and
 * starts CollectHeart. CollectHeart stops early with a logged error when the story progression
 * balancing, the ArenaProp balancing or a parseable 'Heal' parameter is missing. Otherwise it
 * disables input, plays the Heal effect on each flocker, adds the heal to the team's health and
 * refreshes the health bar. After one frame it defeats every pig and forces the game-end check.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Chimera.Library.Components;

using PELVAVIO.Shared.vLatest.BalancingData;

using PELVAVIO.Client.Loot;

public class DungeonHeartItem : BasicCombatItemDisplay
{
	private bool m_isCollected = false;

	public override void Collect ()
	{
		if(m_isCollected)
		{
			return;
		}
		m_isCollected = true;

		StartCoroutine ("CollectHeart");
	}

	public IEnumerator CollectHeart ()
	{
		DebugLog.Error("CollectHeart");
		PigProgressionBalancingData progression = PELVAVIO.Shared.vLatest.Logic.BalancingHelper.GetBalancingDataOfTypeAndLevel(DIContainerBalancing.PigProgressionBalancingDataProvider, "StoryProgression", DIContainer.Player.GetProgressionLevel(DIContainerLogic.InventoryService), DIContainer.Logger);
		if (progression == null)
		{
			DIContainer.Logger.Error(GetType(), "Unable to restore health because no valid PigProgressionBalancingData could be found!");
			yield break;
		}

		ArenaProp prop = GetComponent<ArenaProp>();
		if (prop == null || prop.GetBalancing() == null)
		{
			DIContainer.Logger.Error(GetType(), "Unable to restore health because no ArenaProp component could be found or its balancing is missing!");
			yield break;
		}
	
		float healAmount = 0.0f;
		string value;
		// A missing key and a value that float.TryParse rejects both end the coroutine before any
		// input change or effect.
		if (!prop.GetBalancing().Parameters.TryGetValue("Heal", out value) || !float.TryParse(value, out healAmount))
		{
			DIContainer.Logger.Error(GetType(), "Unable to restore health because no valid percentage has been specified in the prop's parameters (use parameter 'Heal')!");
			yield break;
		}
	
		InputManager manager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<InputManager>();
		if (manager != null) 
		{
			manager.gameObject.SetActive(false);
		}
		
		List<FlockerCharacterController> flockerList = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetPlayerFlockerTeam().GetFlockerList();
		foreach(FlockerCharacterController flocker in flockerList)
		{
			VisualEffectPlayData data = new VisualEffectPlayData(this.gameObject, new List<GameObject>() { flocker.gameObject }, null);
			DIContainer.GetVisualEffectPlayer().TryPlayEffectSetting(data, "Heal", VFXTrigger.Start, string.Empty, 0, false);
		}
		// 'Heal' is a percentage of PigTeamPowerNormal: with a power of 200 and a Heal of 25,
		// health rises by 200 * 0.25 = 50.
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_PlayerFlockerTeam.Health += progression.PigTeamPowerNormal * (healAmount / 100.0f);
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().m_playerHealthBar.UpdateHealth();

		yield return null;

		List<PigCharacterController> list = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetPigList();
		// Counting down keeps the indices valid if defeating a pig removes it from the list.
		for (int i = list.Count - 1; i >= 0; i-- )
		{
			list[i].CurrentHealth = 0;
			list[i].DefeatPig(null);
		}

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().State = GameLoopStates.PlayerMovement;

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvE>().SetForcedGameEnd(true);
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().CheckForGameEnd();
	}
}
