/*
 * Extends the default damage effect so that a hit on a player flocker can also exhaust it.
 * Exhausting clears the flocker's turn and jumps it to the exhausted position, with a chance read
 * from the parameters. Special VFX can optionally be played on the exhausted flocker.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class DamageAndExaustAttackEffect : DamageDefaultAttackEffect
    {
        private bool m_triggerSpecialVFX;
        /// <summary>
        /// The initializer is replaced in Init by the parameter or by the default of 100 percent.
        /// </summary>
        private float m_probability = 1.0f;

        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            // The stored fraction is turned back into a percentage for display, so 0.3 shows as
            // 30.
            tags.Add("{exhaust_chance}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(this.m_probability * 100.0f));
            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            if (!this.TryGetFloatFromParameters("ExhaustProbability", out m_probability, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_probability = 100.0f;
            }
            // ExhaustProbability is a percentage, so 30 becomes 0.3 and a missing value gives 1.0.
            m_probability /= 100.0f;

            // This flag is read only from the effect parameters, since no skill parameters are
            // passed.
            m_triggerSpecialVFX = this.GetFlagFromParameters("TriggerSpecialVFX", balancingData.Parameters, null);
        }

        protected override void UpdateHitImpactPlayer(float damage, bool lastAttack, FlockerCharacterController target, Vector3 hitPoint)
        {
            base.UpdateHitImpactPlayer(damage, lastAttack, target, hitPoint);

            // Only flockers that still have their turn can be exhausted; at 1.0 every such hit
            // exhausts.
            if(target != null && target.TurnAvailable && UnityEngine.Random.Range(0.0f, 1.0f) <= m_probability)
            {
                // Clearing the turn first makes later hits in the same attack fail the
                // TurnAvailable check, so a flocker is exhausted only once.
                target.TurnAvailable = false;
                CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
                // The jump runs as a coroutine on the core gameplay object and is carried out by
                // the player flocker team.
                core.StartCoroutine(core.m_PlayerFlockerTeam.JumpFlockerToExhaustedPosition(target));

                this.TriggerSpecialVFX(target.gameObject);
            }
        }

        /// <summary>
        /// Plays the skill's special VFX on the exhausted flocker only when TriggerSpecialVFX was
        /// set, passing no hit-point positions.
        /// </summary>
        private void TriggerSpecialVFX(GameObject target)
        {
            if (!m_triggerSpecialVFX)
            {
                return;
            }

            this.Character.TriggerVisualEffect(VFXTrigger.Special, new List<GameObject>() { target }, new Dictionary<GameObject, Vector3>(), this.Skill);
        }
    }
}
