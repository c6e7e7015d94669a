/*
 * Drops pre-rolled loot from the owning character each time the effect triggers. Init resolves the
 * loot key, then fetches and shuffles the matching list from the combat start data. Trigger reads
 * an optional attacker and calls SpawnNextLoot, which walks the list one entry per drop. Each drop
 * adds that entry's content to the additional dropped loot, spawns the visual pickups and plays
 * the optional special VFX. After the last entry the index wraps to 0 and the list is shuffled
 * again, so every entry drops once per pass.
 */
namespace PELVAVIO.Combat.CharacterBehaviour
{
	using PELVAVIO.Shared.vLatest.BalancingData;
	using PELVAVIO.Shared.vLatest.Generic;
	using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
	using UnityEngine;
	using System.Collections.Generic;

	/// <summary>
	/// Balancing param:
	/// IgnoreFinalHit: ability will also work if the target will be killed by it
	/// PlayerOnly: Will only spawn if it the target killed by player
	/// DropLootAlias: PreRolledLoot key, if it is null uses the attack config name nameID
	/// TriggerSpecialVFX: True if we want to use special VFX, it will also change who plays the effect, it will be the attacker
	/// if there is one, otherwise the controller of the skill
	/// </summary>
	public class DropLootAttackEffect : EmptyAttackEffect
	{
		private bool m_spawnOnDeath;
		private bool m_playerOnly;

		private CoreGamePlayBase m_coreGame;
		private CharacterLootDropHandler m_lootDropHandler;
		private List<LootDropContainer> m_lootList;
		private int m_nextDrop;
		private string m_lootKey = string.Empty;
		private bool m_triggerSpecialVFX;

		public DropLootAttackEffect() : base()
		{
		}

		public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
		{
			base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

			m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

			m_spawnOnDeath = GetFlagFromParameters("IgnoreFinalHit", balancingData.Parameters, skillBalancing.Parameters);
			m_playerOnly = GetFlagFromParameters("PlayerOnly", balancingData.Parameters, skillBalancing.Parameters);
			// Without DropLootAlias, the key falls back to the skill's NameId, or to empty when
			// there is no skill balancing, and an empty key leaves the list null.
			if (!TryGetStringFromParameters("DropLootAlias", out m_lootKey, balancingData.Parameters, skillBalancing.Parameters))
			{
				m_lootKey = skillBalancing != null ? skillBalancing.NameId : string.Empty;
			}

			// Unlike the other flags, this one is read from the effect's parameters only.
			m_triggerSpecialVFX = GetFlagFromParameters("TriggerSpecialVFX", balancingData.Parameters, null);

			if (m_coreGame != null)
			{
				GetLootList(m_lootKey);
			}

			m_nextDrop = 0;
		}

		public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
		{
			if (!CanTrigger(trigger))
			{
				return false;
			}
			FlockerCharacterController attacker = null;
			object attackerObj = null;
			if (parameters.TryGetValue("attacker", out attackerObj))
			{
				// Attackers that are not flockers end up as null and are handled like a missing
				// attacker.
				attacker = attackerObj as FlockerCharacterController;
			}

			SpawnNextLoot(attacker);

			return true;
		}

		private void GetLootList(string skill)
		{
			m_lootList = null;
			if (!string.IsNullOrEmpty(skill) && m_coreGame.m_persistentCombatContainer.CombatStartSharedDataObject.PreRolledLoot.ContainsKey(skill))
			{
				// The list kept here is the same object stored in PreRolledLoot, not a copy.
				m_lootList = m_coreGame.m_persistentCombatContainer.CombatStartSharedDataObject.PreRolledLoot[skill];
			}
			if (m_lootList != null && m_lootList.Count > 1)
			{
				m_lootList.Shuffle<LootDropContainer>();
			}
		}

		private void SpawnNextLoot(FlockerCharacterController attacker)
		{
			if (m_lootList == null || m_nextDrop < 0 || m_nextDrop >= m_lootList.Count)
			{
				return;
			}

			// A pig owner at zero health or below drops nothing unless IgnoreFinalHit was set.
			if (!m_spawnOnDeath && Character is PigCharacterController && ((PigCharacterController)Character).CurrentHealth <= 0)
			{
				return;
			}

			if (m_playerOnly)
			{
				// With no attacker, the drop still counts for the player if it happens during the
				// player's turn.
				if (attacker == null)
				{
					if (!m_coreGame.IsPlayerTurn)
					{
						DebugLog.Log(GetType(), "Aborted Skill execution, because the killer was null and the pig was killed in the opponents turn");
						return;
					}
				}
				else if (m_coreGame.GetTeamForFlocker(attacker).m_IsOpponent)
				{
					DebugLog.Log(GetType(), "Aborted Skill execution, because the killer was not from the player team");
					return;
				}
			}

			var loot = m_lootList[m_nextDrop].Content;
			m_coreGame.m_persistentCombatContainer.CombatStartSharedDataObject.AdditionalDroppedLoot.AddRange(loot);

			if (m_lootDropHandler == null)
			{
				m_lootDropHandler = Character.GetAssetController().GetComponent<CharacterLootDropHandler>();
			}

			var visualLoot = DIContainerLogic.LootService.GetItemsFromLoot(loot, false);
			// Visual loot spawns at the loot anchor when the asset has a CharacterLootDropHandler,
			// and at the character's position otherwise, with the capsule radius passed along.
			m_coreGame.CreateVisualLoot(m_lootDropHandler != null ? m_lootDropHandler.LootAnchor.position : Character.transform.position, Character.GetCapsuleCollider().radius, visualLoot, false);
			TriggerSpecialVFX(attacker);

			m_nextDrop++;

			// With three entries, drops use indices 0, 1 and 2, after which the index resets to 0
			// and the order is reshuffled.
			if (m_nextDrop >= m_lootList.Count)
			{
				m_nextDrop = 0;
				m_lootList.Shuffle<LootDropContainer>();
			}
		}

		private void TriggerSpecialVFX(FlockerCharacterController attacker)
		{
			if (!m_triggerSpecialVFX)
			{
				return;
			}
			// The attacker plays the effect when known and the owner plays it otherwise, while the
			// owner's game object is always the target.
			BaseCharacterController baseCharacter = (attacker != null ? attacker : Character);
			baseCharacter.TriggerVisualEffect(VFXTrigger.Special,
				 new List<GameObject> { Character.gameObject },
				new Dictionary<GameObject, Vector3>(), Skill);
		}
	}
}
