/*
 * Attack effect that registers a combo hit multiplier on the shared combo meter when it triggers
 * and removes it when the effect finishes. Init gives each instance its own GUID as the key, so
 * several instances can add and remove their modifiers independently.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class AddComboHitModifierAttackEffect : EmptyAttackEffect
    {
        private ComboMeter m_comboMeter;
        private string m_guid = string.Empty;
        private float m_comboModifier = 1.0f;

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);
            // Falls back to 1 when ComboModifier is in neither the effect nor the skill
            // parameters.
            if (!TryGetFloatFromParameters("ComboModifier", out m_comboModifier, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_comboModifier = 1f;
            }
            m_guid = System.Guid.NewGuid().ToString();
            m_comboMeter = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ComboMeter>();
            
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            m_comboMeter.AddComboHitModifier(m_guid, m_comboModifier);
            return true;
        }

        /// <summary>
        /// Removes the modifier under the same GUID that Trigger used, undoing only this instance's
        /// contribution.
        /// </summary>
        public override void Finish()
        {
            base.Finish();
            m_comboMeter.RemoveComboHitModifier(m_guid);
        }
    }
}
