/*
 * Attack effect that puts a lasting effect on an arena prop when it hits one. The callback the
 * prop receives switches an object's CharacterSpeedHandler to its faster or slower settings. Init
 * takes the effect type and turn count from a parameter key containing "Effect" and the VFX name
 * from a key containing "VFX". Trigger finds the ArenaProp on the target GameObject, and
 * AddLastingEffect picks the callback that matches the configured type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class AddPropLastingEffectAttackEffect : EmptyAttackEffect
    {
        /// <summary>
        /// Stays at one turn when no Effect key is present.
        /// </summary>
        private int m_durationInTurns = 1;
        private string m_effectType = string.Empty;
        private string m_vfxName = string.Empty;
        
        public AddPropLastingEffectAttackEffect() { }
	    
        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);
            
            var parameters = new List<string>(balancingData.Parameters.Keys);
            
            // Every key is scanned, and the last key containing "Effect" wins. For the key
            // "Effect:IncreaseSpeed" with value 3, the type is IncreaseSpeed and the duration is 3
            // turns. Such keys must contain ':', because the text after the first ':' is taken.
            for (int i = 0; i < parameters.Count; i++)
            {
                if (parameters[i].Contains("Effect"))
                {
                    m_effectType = parameters[i].Split(':')[1];
                    m_durationInTurns = (int) balancingData.Parameters[parameters[i]];
                }
            }
            
            // VFX keys follow the same pattern, "VFX:<name>", and the last match wins.
            for (int i = 0; i < parameters.Count; i++)
            {
                if (parameters[i].Contains("VFX"))
                {
                    m_vfxName = parameters[i].Split(':')[1];
                }
            }
        }
        
        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
	        if (!CanTrigger(trigger))
	        {
		        return false;
	        }
	        
            object obj = null;
            if (!parameters.TryGetValue("target", out obj))
            {
                return false;
            }
            
            UnityEngine.GameObject gameObject = obj as UnityEngine.GameObject;
            if (gameObject == null)
            {
                return false;
            }
			
            // Only props are affected; a target without an ArenaProp returns false.
            ArenaProp prop = gameObject.GetComponent<ArenaProp>();
            if (prop == null)
            {
                return false;
            }

            AddLastingEffect(prop);

            return true;
        }

        protected void AddLastingEffect(ArenaProp prop)
        {
            // With no effect type configured nothing is added, yet Trigger still returns true.
            if (string.IsNullOrEmpty(m_effectType))
            {
                return;
            }

            switch (m_effectType)
            {
                case "IncreaseSpeed":
                    // The callback acts on the object the prop passes to it, and does nothing if
                    // that object has no CharacterSpeedHandler.
                    prop.AddLastingEffect(m_effectType, m_durationInTurns, null, obj =>
                                                                          {
                                                                              var speedHandler = obj.GetComponent<CharacterSpeedHandler>();
                                                                              if (speedHandler == null)
                                                                              {
                                                                                  return;
                                                                              }
                                                                              speedHandler.UseFasterSettings();
                                                                          },
                                          true, m_vfxName);
                    break;
                case "DecreaseSpeed":
                    prop.AddLastingEffect(m_effectType, m_durationInTurns, null, obj =>
                                                                          {
                                                                              var speedHandler = obj.GetComponent<CharacterSpeedHandler>();
                                                                              if (speedHandler == null)
                                                                              {
                                                                                  return;
                                                                              }
                                                                              speedHandler.UseSlowerSettings();
                                                                          },
                                          true, m_vfxName);
                    break;

                // Any other type name throws ArgumentOutOfRangeException when the effect triggers,
                // not during Init.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
