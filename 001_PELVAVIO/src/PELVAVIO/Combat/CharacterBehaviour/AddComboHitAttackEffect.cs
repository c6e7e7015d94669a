/*
 * Attack effect that raises the shared combo meter by a configured number of hits each time it
 * triggers, and can also play the character's special visual effect on the target. Init reads
 * ComboIncrease from the effect or skill parameters, defaulting to 1. It reads the VFX flag from
 * the effect parameters only and looks up the ComboMeter in the registry, so Init must run before
 * Trigger.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class AddComboHitAttackEffect : EmptyAttackEffect
    {
        protected ComboMeter m_comboMeter;
        protected int m_comboIncrease;
        protected bool m_triggerSpecialVFX;

        public AddComboHitAttackEffect()
        {
        }

        /// <summary>
        /// Exposes only {combo_increase}; no base tags are added.
        /// </summary>
        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            tags.Add("{combo_increase}", m_comboIncrease.ToString());
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);
            if (!TryGetIntFromParameters("ComboIncrease", out m_comboIncrease, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_comboIncrease = 1;
            }
            m_comboMeter = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ComboMeter>();
            m_triggerSpecialVFX = GetFlagFromParameters("TriggerSpecialVFX", balancingData.Parameters);
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }
            // check for special VFX
            if (m_triggerSpecialVFX)
            {
                object target = null;

                // The special VFX plays only when a target was passed in; the hit is counted
                // either way.
                if (parameters.TryGetValue("target", out target))
                {
                    var targetGameObject = (GameObject)parameters["target"];
                    if (target != null)
                    {                        
                        Character.TriggerVisualEffect(VFXTrigger.Special, new List<GameObject>() { targetGameObject }, new Dictionary<GameObject, Vector3>(), Skill);
                    }
                }
            }
            // Reached for every allowed trigger, whether or not a target was given.
            m_comboMeter.IncreaseComboHits(m_comboIncrease, true);
            return true;
        }
    }
}
