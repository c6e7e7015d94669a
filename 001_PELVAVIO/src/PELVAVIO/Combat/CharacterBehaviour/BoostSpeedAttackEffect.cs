/*
 * Adds a decaying speed boost along the character's current movement direction each time the
 * effect fires. A counter of applications, reset by Prepare and Finish, lowers each later boost by
 * a fixed fraction of the initial one until it reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class BoostSpeedAttackEffect : EmptyAttackEffect
    {
        private float m_initialBoost;
        private float m_decay;
        private int m_applications;

        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            // m_decay is reported as stored, which after Init is the fraction and not the
            // percentage from the data.
            tags.Add("{speed_boost}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(this.m_initialBoost));
            tags.Add("{speed_boost_decay}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(this.m_decay));
            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            if(!this.TryGetFloatFromParameters("InitialBoost", out m_initialBoost, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_initialBoost = 0.0f;
            }

            if (!this.TryGetFloatFromParameters("BoostDecay", out m_decay, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_decay = 0.0f;
            }
            // BoostDecay is given as a percentage per application, so 25 becomes 0.25.
            m_decay /= 100.0f;

            m_applications = 0;
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if(!CanTrigger(trigger))
            {
                return false;
            }

            // The boost keeps the direction and only changes the magnitude; with InitialBoost 2
            // and BoostDecay 25, successive triggers add 2, 1.5, 1, 0.5 and then 0, because the
            // clamp stops the factor from going negative. A zero MoveSpeed normalizes to zero, so
            // nothing is added.
            Character.MoveSpeed += Character.MoveSpeed.normalized * m_initialBoost * Mathf.Clamp01(1.0f - m_decay * m_applications);
            m_applications++;

            return true;
        }

        /// <summary>
        /// Resetting here and in Finish makes each new attack start again at the full boost.
        /// </summary>
        public override void Prepare(Vector3 speed, bool lastAttackInTurn)
        {
            base.Prepare(speed, lastAttackInTurn);

            m_applications = 0;
        }

        public override void Finish()
        {
            base.Finish();

            m_applications = 0;
        }
    }
}
