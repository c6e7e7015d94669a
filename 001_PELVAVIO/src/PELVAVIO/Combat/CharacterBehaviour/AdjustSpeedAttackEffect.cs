/*
 * Switches a hit target's CharacterSpeedHandler to its slower or faster settings when the effect
 * fires, with the direction fixed once at Init. Trigger returns false when it gets no "target"
 * GameObject or the target has no handler.
 */
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class AdjustSpeedAttackEffect : EmptyAttackEffect
    {
        private bool m_decreaseSpeed;

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);
            // Only the presence of the "Decrease" key matters, and its value is ignored; when it
            // is absent, the effect always speeds the target up.
            m_decreaseSpeed = balancingData.Parameters.ContainsKey("Decrease");
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if(!CanTrigger(trigger))
            {
                return false;
            }

            object obj = null;
            if (!parameters.TryGetValue("target", out obj))
            {
                return false;
            }

            GameObject target = obj as GameObject;
            if (target == null)
            {
                return false;
            }

            // The handler is looked up on the target first and then in its children, so it may sit
            // on a child object.
            CharacterSpeedHandler speedHandler = target.GetComponent<CharacterSpeedHandler>();
            if (speedHandler == null)
            {
                speedHandler = target.GetComponentInChildren<CharacterSpeedHandler>();
            }

            if(speedHandler == null)
            {
                return false;
            }

            if(m_decreaseSpeed)
            {
                speedHandler.UseSlowerSettings();
            }
            else
            {
                speedHandler.UseFasterSettings();
            }

            return true;
        }
    }
}
