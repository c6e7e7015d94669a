using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	/// <summary>
	/// Heal a character based upon incoming damage.
	/// </summary>
	public class HealByDamageAttackEffect : HealTargetAttackEffect
	{
		#region overrides

		/// <summary>
		/// Adds the localization tags which this effect depends on. Those tags and their
		/// values will be used to create the final tool tip.
		/// </summary>
		/// <param name="tags">Tags.</param>
		public override void GetLocaTags (ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false) {
			// The indexer overwrites the tag, so this works even when a key is already present;
			// the base tags are not added.
			if (m_healPercentage * 100f >= 1f) {
				tags["{heal_percentage}"] = DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_healPercentage * 100f);
			}
			else {
				tags["{heal_percentage}"] = DIContainer.NumberFormatProvider.GetBattleStatsFractionalFormat(m_healPercentage * 100f, 1);
			}
		}

		/// <summary>
		/// Triggers this instance.
		/// </summary>
		/// <param name='trigger'>
		/// The trigger describing this effect call.
		/// </param>
		/// <param name='parameters'>
		/// Named Parameters which are send depending on the caller context.
		/// </param>
		/// <returns>
		/// true, in case this whole effect might be removed from the list of currently active effects,
		///  false, otherwise.
		/// </returns>
		public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters) {
			// ignore non-healing calls
			if(!CanTrigger(trigger)) {
				return false;
			}

			GameObject target = GetTargetObject(parameters);
			if (target == null) {
				// healing only works for characters
				return false;
			}

			// The healing is a share of the damage dealt: 200 damage at 0.1 heals 20.
			float damage = GetDamageDealt(target, parameters);

			return HealSelf(damage);
		}


		#endregion

		/// <summary>
		/// Heals the self.
		/// </summary>
		/// <param name="damageDealt">Damage dealt.</param>
		protected bool HealSelf(float damageDealt) {
			// apply healing only to a flocker
			FlockerCharacterController flocker = Character as FlockerCharacterController;
			if (flocker != null) {
				// Flocker healing goes to the team pool; pig healing goes to the pig itself.
				ApplyFlockerHealing(flocker, damageDealt * m_healPercentage);
				return true;
			}
			PigCharacterController pig = Character as PigCharacterController;
			if (pig != null) {
				ApplyPigHealing(pig, damageDealt * m_healPercentage);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Calculates and gets the damage dealt during an attack.
		/// </summary>
		/// <returns>The damage dealt.</returns>
		/// <param name="target">Target.</param>
		/// <param name="parameters">Parameters.</param>
		protected float GetDamageDealt(GameObject target, Dictionary<string, object> parameters) {
			// Missing arguments default to zero damage, no critical and the attacker's own
			// position as hit point.
			float modifiedDamage = parameters.ContainsKey("damage") ? (float)parameters["damage"] : 0f;
			bool isCritical = parameters.ContainsKey("isCritical") ? (bool)parameters["isCritical"] : false;
			Vector3 hitPoint = parameters.ContainsKey("lastHitPoint") ? (Vector3)parameters["lastHitPoint"] : Character.transform.position; 
			// calculate the damage against another pig
			PigCharacterController pig = target.GetComponent<PigCharacterController>();
			// Against a pig, the critical factor, intake modifier and the pig's defense estimate
			// are applied in this order.
			if (pig != null) {
				AttackDirectionType direction = pig.GetIncomingAttackDirection(hitPoint);
				float damage = isCritical ? modifiedDamage * Character.CriticalDamageFactor : modifiedDamage;
				// The intake modifier is additive, so 0.2 turns 100 damage into 120.
				damage = damage + damage * pig.GetDamageIntakeModifier(Character);
				damage = pig.GetEstimatedReceivedDamage(damage, Character, isCritical, direction);
				return damage;
			}
			// in any other case
			return isCritical ? modifiedDamage * Character.CriticalDamageFactor : modifiedDamage;
		}
	}
}
