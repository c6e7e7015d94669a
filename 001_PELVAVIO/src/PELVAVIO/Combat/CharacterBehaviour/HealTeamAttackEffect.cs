using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	/// <summary>
	/// Heals a flocker's whole team by a share of the team's maximum group health; pigs are never
	/// healed here.
	/// </summary>
	public class HealTeamAttackEffect : EmptyAttackEffect
	{
		/// <summary>
		/// Reference to the core game play instance.
		/// </summary>
		protected CoreGamePlayBase m_coreGame;

		/// <summary>
		/// Determines  to what extent a character will be healed by this effect.
		/// </summary>
		protected float m_healPercentage;

		/// <summary>
		/// Determines if a character can target himself or not
		/// </summary>
		protected bool m_targetSelf;


		#region overrides

		/// <summary>
		/// Adds the localization tags which this effect depends on. Those tags and their
		/// values will be used to create the final tool tip.
		/// </summary>
		/// <param name="tags">Tags.</param>
		public override void GetLocaTags (ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false) {
			tags.Add("{heal_percentage}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_healPercentage * 100f));

			base.GetLocaTags (combatant, ref tags, controller, recursionLevel, obfuscate);
		}

		/// <summary>
		/// Initializes this attack effect depending on the given balancing object.
		/// </summary>
		/// <param name='balancingData'>
		/// The balancing data for this effect.
		/// </param>
		public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill) {
			base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);
			// get core game instance
			m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

			// get healing information from balancing
			if (!TryGetFloatFromParameters("HealPercentage", out m_healPercentage, balancingData.Parameters, skillBalancing.Parameters)) {
				DIContainer.Logger.Error(GetType(), "Attack will not have this effect since no HealPercentage has been specified in the parameters.");
				m_healPercentage = 0f;
			}
			// The balancing value is a percentage, so 10 becomes 0.1 of max group health.
			m_healPercentage /= 100f;
			m_targetSelf = GetFlagFromParameters("TargetSelf", balancingData.Parameters, skillBalancing.Parameters);
		}

		/// <summary>
		/// Triggers this instance.
		/// </summary>
		/// <param name='trigger'>
		/// The trigger describing this effect call.
		/// </param>
		/// <param name='arguments'>
		/// Named Parameters which are send depending on the caller context.
		/// </param>
		/// <returns>
		/// true, in case this whole effect might be removed from the list of currently active effects,
		///  false, otherwise.
		/// </returns>
		public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> arguments) {
			// ignore non-healing calls
			if(!CanTrigger(trigger)) {
				return false;
			}

			GameObject target = null;
			// TargetSelf ignores any target argument and heals the user's team.
			if (!m_targetSelf) {
				object targetValue = null;
				if(!arguments.TryGetValue("target", out targetValue)) {
					return false;
				}
				target = targetValue as GameObject;
			}
			else {
				target = Character.gameObject;
			}
			if(target == null) {
				return false;
			}

			FlockerCharacterController flocker = target.GetComponent<FlockerCharacterController>();
			if (flocker != null) {
				ApplyHealing(flocker, m_healPercentage);
				return true;
			}
			return false;
		}

		#endregion

		/// <summary>
		/// Applies the healing.
		/// </summary>
		/// <param name="flocker">Flocker.</param>
		/// <param name="percentage">Percentage.</param>
		protected void ApplyHealing(FlockerCharacterController flocker, float percentage)
		{
			FlockerTeam flockerTeam = m_coreGame.GetTeamForFlocker(flocker);
			if (flockerTeam == null) {
				return;
			}
			// The percentage argument is not used; the amount always comes from m_healPercentage,
			// for example 1000 max health at 0.1 heals 100.
			flockerTeam.Health += flockerTeam.m_maxGroupHealth * m_healPercentage;
		}
	}
}
