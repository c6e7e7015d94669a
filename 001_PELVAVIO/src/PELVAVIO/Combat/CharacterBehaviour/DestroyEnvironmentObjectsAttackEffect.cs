/*
 * Destroys arena props around the owning character whenever the effect triggers. Init caches the
 * core gameplay object and the radius. Trigger checks the trigger and hands the character's
 * current position to DestroyPropsInRange. That method asks the core game for the props within the
 * radius and destroys each one instantly, credited to the character.
 */
namespace PELVAVIO.Combat.CharacterBehaviour
{
	using System.Collections.Generic;
	using PELVAVIO.Shared.vLatest.BalancingData;
	using PELVAVIO.Shared.vLatest.Generic;
	using UnityEngine;

	/// <summary>
	/// Destroys Environment props in a given range. <see cref="Trigger"/>
	/// used parameters are:
	/// DestructionRadius : radius around the attacker in which to destroy props.
	/// </summary>
	public class DestroyEnvironmentObjectsAttackEffect : EmptyAttackEffect
	{
		private CoreGamePlayBase m_coreGame;
		private float m_distance;

		public DestroyEnvironmentObjectsAttackEffect() : base()
		{
		}

		public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
		{
			// The radius tag is added before the base tags, and Dictionary.Add throws if the key
			// is already present.
			tags.Add("{destruction_radius}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_distance));
			base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
		}

		public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
		{
			base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

			// Looked up once here, and DestroyPropsInRange dereferences it on every trigger.
			m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

			m_distance = 0f;

			// Only the effect's own parameters are read, not the skill's, so without
			// DestructionRadius the radius stays 0.
			if (balancingData.Parameters.ContainsKey("DestructionRadius"))
			{
				m_distance = balancingData.Parameters["DestructionRadius"];
			}
		}

		public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
		{
			if (!CanTrigger(trigger))
			{
				return false;
			}

			// get all props in range around me
			DestroyPropsInRange(Character.transform.position);
			return true;
		}

		protected void DestroyPropsInRange(Vector3 center)
		{
			var inRange = m_coreGame.GetAllArenaPropsWithinDistance(center, m_distance, null);

			foreach (var item in inRange)
			{
				item.DestroyInstantly(Character);
			}
		}
	}
}
