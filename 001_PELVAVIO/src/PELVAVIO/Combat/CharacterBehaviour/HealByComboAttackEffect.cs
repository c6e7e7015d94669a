using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	public class HealByComboAttackEffect : EmptyAttackEffect
	{
		/// <summary>
		/// Reference to the core game play instance.
		/// </summary>
		protected CoreGamePlayBase m_coreGame;

		/// <summary>
		/// Reference to the combo meter.
		/// </summary>
		protected ComboMeter m_comboMeter;

		protected float m_healPerHit;

		protected bool m_consumeHits = true;

		#region EmptyAttackEffect overrides

		public override void GetLocaTags (ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false) {
			// Values of at least one percent use the whole-number format, smaller values one
			// fractional digit, so 0.5 percent does not show as 0.
			if (m_healPerHit * 100f >= 1f) {
				tags.Add("{heal_per_hit}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_healPerHit * 100f));
			}
			else {
				tags.Add("{heal_per_hit}", DIContainer.NumberFormatProvider.GetBattleStatsFractionalFormat(m_healPerHit * 100f, 1));
			}

			base.GetLocaTags (combatant, ref tags, controller, recursionLevel, obfuscate);
		}

		public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill) {
			base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);
			if (!TryGetFloatFromParameters("HealPercentagePerHit", out m_healPerHit, balancingData.Parameters, skillBalancing.Parameters)) {
				DIContainer.Logger.Error(GetType(), "No HealPerHit parameter defined, effect will not heal at all!");
				m_healPerHit = 0f;
			}
			// The balancing value is a percentage, so 2 becomes 0.02 per combo hit.
			m_healPerHit /= 100f;
			// ConsumeHits is only true when the key is present, so the initializer value true is
			// always overwritten here.
			m_consumeHits = GetFlagFromParameters("ConsumeHits", balancingData.Parameters, skillBalancing.Parameters);
			// get core game instance
			m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
			m_comboMeter = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ComboMeter>();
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
			if(!CanTrigger(trigger) || m_healPerHit <= 0f) {
				return false;
			}

			if (!(Character is FlockerCharacterController)) {
				return false;
			}
			// apply healing only for flockers
			FlockerTeam flockerTeam = m_coreGame.GetTeamForFlocker(Character as FlockerCharacterController);
			if (flockerTeam == null) {
				return false;
			}

			int hits = m_comboMeter.GetComboHits();
			if (hits > 0) {
				// Example: 5 hits, max group health 1000 and rate 0.02 heal 5 * 20 = 100. Healing
				// goes to the team pool, not the individual.
				flockerTeam.Health += hits * (flockerTeam.m_maxGroupHealth * m_healPerHit);
				// Combo hits are reset only when this effect consumes them; otherwise other
				// effects can still read them.
				if (m_consumeHits) {
					m_comboMeter.SetComboHits(0);
				}
			}
			// True is returned even when no hits were present.
			return true;
		}

		#endregion
	}
}
