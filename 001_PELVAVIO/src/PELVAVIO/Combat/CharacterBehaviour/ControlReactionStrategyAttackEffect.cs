/*
 * Runs one character reaction strategy when this timed effect is applied and another when it is
 * removed. Init reads both trigger and value pairs, and the DurationAttackEffect base decides when
 * ApplyEffect and RemoveEffect are called.
 */
using UnityEngine;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class ControlReactionStrategyAttackEffect : DurationAttackEffect
    {
        /// <summary>
        /// The start pair runs on apply and the stop pair on removal.
        /// </summary>
        private ReactionStrategyTrigger m_startTrigger;
        private string m_startValue;
        private ReactionStrategyTrigger m_stopTrigger;
        private string m_stopValue;

        private int m_removeCount;

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            // A missing trigger parameter falls back to the enum's default value, and a missing
            // value parameter falls back to an empty string.
            this.GetEnumFromParameters<ReactionStrategyTrigger>("StrategyStartTrigger", out m_startTrigger, default(ReactionStrategyTrigger), balancingData.Parameters, skillBalancing.Parameters);
            if (!TryGetStringFromParameters("StrategyStartValue", out m_startValue, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_startValue = string.Empty;
            }

            this.GetEnumFromParameters<ReactionStrategyTrigger>("StrategyStopTrigger", out m_stopTrigger, default(ReactionStrategyTrigger), balancingData.Parameters, skillBalancing.Parameters);
            if (!TryGetStringFromParameters("StrategyStopValue", out m_stopValue, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_stopValue = string.Empty;
            }
        }

        /// <summary>
        /// The originator is not used, so the strategy runs the same way whoever applied the
        /// effect.
        /// </summary>
        protected override void ApplyEffect(BaseCharacterController character, BaseCharacterController originator)
        {
            character.ExecuteReactionStrategies(m_startTrigger, m_startValue);
        }

        /// <summary>
        /// The removal key is ignored, and the stop pair always runs on the affected character.
        /// </summary>
        protected override void RemoveEffect(BaseCharacterController character, string key)
        {
            character.ExecuteReactionStrategies(m_stopTrigger, m_stopValue);
        }
    }
}
