/*
 * Spawns the configured arena prop at the effect's character only after a set number of accepted
 * triggers, with an optional cap on spawns per attack. Init reads Condition, ExecutionLimit and
 * RestartAfterTrigger from the effect or skill parameters. Prepare zeroes both counters at the
 * start of each attack. Trigger counts and decides, then hands over to the base SpawnArenaProp,
 * whose own prop cap still applies.
 */
using System.Collections.Generic;

using UnityEngine;

using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.Generic;


namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class SpawnArenaPropByConditionAttackEffect : SpawnArenaPropAttackEffect
    {
        /// <summary>
        /// Triggers needed before a spawn; 0 or 1 lets every accepted trigger spawn.
        /// </summary>
        private int  m_conditionLimit;
        private int  m_triggerCount;
        
        /// <summary>
        /// With this flag the trigger count restarts after each spawn, so Condition 3 spawns on
        /// triggers 3, 6 and 9. Without it, every trigger from the third on spawns.
        /// </summary>
        private bool m_resetOnTrigger;
        
        /// <summary>
        /// Spawns so far in this attack, and their cap; a limit of 0 means no cap.
        /// </summary>
        private int  m_executionCount;
        private int  m_executionLimit;
        
        #region IAttackEffect implementation

        public SpawnArenaPropByConditionAttackEffect()
        {
        }

        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            tags.Add("{condition}", m_conditionLimit.ToString());
            tags.Add("{execution_limit}", m_executionLimit.ToString());
            
            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }
        
        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);
            
            if (!TryGetIntFromParameters("Condition", out m_conditionLimit, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_conditionLimit = 0;
            }
            
            if (!TryGetIntFromParameters("ExecutionLimit", out m_executionLimit, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_executionLimit = 0;
            }
            
            m_resetOnTrigger = GetFlagFromParameters("RestartAfterTrigger", balancingData.Parameters, skillBalancing.Parameters);
        }

        public override void Prepare(Vector3 speed, bool lastAttackInTurn)
        {
            base.Prepare(speed, lastAttackInTurn);
            
            m_triggerCount = 0;
            m_executionCount = 0;
        }
        
        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }
            
            // Checked before counting, so triggers past the limit do not advance m_triggerCount.
            if(m_executionLimit > 0 && m_executionCount >= m_executionLimit)
            {
                return false;
            }
            
            m_triggerCount++;   
            if(m_triggerCount < m_conditionLimit)
            {
                return false;
            }
            
            if (m_resetOnTrigger)
            {
                m_triggerCount = 0;
            }

            m_executionCount++;
            
            // Returns true even when the base prop cap stops the spawn.
            this.SpawnArenaProp(Character.transform, false, m_participant);
            
            return true;
        }

        #endregion
    }
}
