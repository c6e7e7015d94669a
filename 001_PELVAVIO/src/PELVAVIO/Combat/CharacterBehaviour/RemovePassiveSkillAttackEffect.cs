using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// <para>Used by DIKEtective</para>
    /// Removes a specific pig skill.<br/>
    /// Check out "down" attack.
    /// </summary>
    public class RemovePassiveSkillAttackEffect : EmptyAttackEffect
    {
        /// <summary>
        /// Name of passive skill that should be removed.
        /// </summary>
        private string m_skillName;

        public RemovePassiveSkillAttackEffect() : base()
        {

        }

        /// <summary>
        /// Used internally to initialize the attack effect.
        /// Reads the parameters from the balancing data.
        /// </summary>
        /// <param name="index">Index of attack effect.</param>
        /// <param name="characterController">Character that executes this skill.</param>
        /// <param name="skillBalancing">Balancing data of skill.</param>
        /// <param name="balancingData">Balancing data of attack effect.</param>
        /// <param name="skillLevel">Level of skill that uses this attack effect.</param>
        /// <param name="skill">Skill that uses this attack effect.</param>
        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            m_skillName = string.Empty;
            // The first key of the form "Skill...:Name" wins. The order depends on how Parameters
            // enumerates, so only one such key should be defined.
            foreach (var stat in balancingData.Parameters)
            {
                if (!stat.Key.StartsWith("Skill"))
                {
                    continue;
                }
                var splitted = stat.Key.Split(':');
                if (splitted.Length < 2)
                {
                    continue;
                }
                m_skillName = splitted[1];
                break;
            }

            // Falls back to the skill balancing, where "Skill" holds the name as its value rather
            // than after a colon in the key.
            if(string.IsNullOrEmpty(m_skillName))
            {
                if (!skillBalancing.Parameters.TryGetValue("Skill", out m_skillName))
                {
                    m_skillName = string.Empty;
                }
            }
        }

        /// <summary>
        /// Attack Effect logic. Change variables, trigger other attack effects, change trigger states, etc.<br/>
        /// Changes should not be in <see cref="Init(int, BaseCharacterController, CombatSkillBalancingData, AttackEffectBalancingData, int, ICombatBehaviour)"/> or <see cref="Prepare(Vector3, bool)"/>, as those methods are only called once and all AttackEffects have to be initialized first.
        /// </summary>
        /// <param name="trigger">Attack effect trigger.</param>
        /// <param name="arguments">Additional parameters for trigger.</param>
        /// <returns>True if attack effect logic was executed, false if conditions weren't met or an error occured.</returns>
        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> arguments)
        {
            // An empty name disables the effect entirely, so Trigger always returns false.
            if (string.IsNullOrEmpty(m_skillName) || !CanTrigger(trigger))
            {
                return false;
            }

            object targetObj = null;
            if (!arguments.TryGetValue("target", out targetObj))
            {
                return false;
            }

            var go = targetObj as GameObject;
            if (go == null)
            {
                return false;
            }
            var target = go.GetComponent<BaseCharacterController>();
            if (target == null)
            {
                return false;
            }
            // The effect reports true whenever the target is a character, whether or not that
            // character actually had the skill.
            RemovePassiveSkill(target);
            return true;
        }

        /// <summary>
        /// Removes a passive skill from given character.
        /// </summary>
        /// <param name="character">Character to remove passive skill from.</param>
        private void RemovePassiveSkill(BaseCharacterController character)
        {
            character.RemovePassiveSkill(m_skillName);
        }
    }
}
