/*
 * Attack effect that starts a named realtime behaviour on the character it hits and passes along
 * extra string parameters. The behaviour name comes from the first effect parameter key of the
 * form "Behaviour:<name>", or else from the skill's Behaviour parameter. Trigger finds the
 * target's BaseCharacterController and hands it the name together with the parameters built from
 * "BehaviourParam:" keys.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class AddRealtimeBehaviourAttackEffect : EmptyAttackEffect
    {
        private string m_behaviourName;
    
        public AddRealtimeBehaviourAttackEffect() { }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            m_behaviourName = string.Empty;
            // The name comes from the key: "Behaviour:Shield" gives Shield, and the value is
            // ignored.
            foreach (var key in balancingData.Parameters)
            {
                if (!key.Key.StartsWith("Behaviour:"))
                {
                    continue;
                }
                m_behaviourName = key.Key.Split(':')[1];
                break;
            }
            // A failed TryGetValue sets the out value to null, so the name is set back to empty.
            if (string.IsNullOrEmpty(m_behaviourName) && !skillBalancing.Parameters.TryGetValue("Behaviour", out m_behaviourName))
            {
                m_behaviourName = string.Empty;
            }
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            object target = null;
            if (!parameters.TryGetValue("target", out target))
            {
                return false;
            }

            UnityEngine.GameObject targetGameObject = target as UnityEngine.GameObject;
            if (targetGameObject == null)
            {
                return false;
            }

            BaseCharacterController targetCharacter = targetGameObject.GetComponent<BaseCharacterController>();
            if (targetCharacter == null)
            {
                return false;
            }
            // The parameter dictionary is rebuilt on every trigger.
            targetCharacter.AddRealtimeBehaviour(m_behaviourName, GetBehaviourParameters());
            return true;
        }

        /// <summary>
        /// Copies the Balancing parameters whose key starts with "BehaviourParam:", strips the
        /// prefix and turns each value into a string: "BehaviourParam:Speed" with value 2 gives
        /// "Speed" mapped to "2".
        /// </summary>
        private Dictionary<string, string> GetBehaviourParameters()
        {
            var tempParams = new Dictionary<string, string>();
            foreach (var parameter in Balancing.Parameters)
            {
                if (!parameter.Key.StartsWith("BehaviourParam:"))
                {
                    continue;
                }
                tempParams.Add(parameter.Key.Replace("BehaviourParam:", string.Empty), parameter.Value.ToString());
            }
            return tempParams;
        }
        
    }
}
