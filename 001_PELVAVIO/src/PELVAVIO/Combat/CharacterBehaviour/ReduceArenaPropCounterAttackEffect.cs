using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// <para>Used by Hunter complaint.</para>
    /// Reduces Counter of a specific type of Arena Prop.
    /// </summary>
    public class ReduceArenaPropCounterAttackEffect : EmptyAttackEffect
    {
        /// <summary>
        /// List of tags of Arena Props that should be affected.
        /// </summary>
        private List<string> m_tags;
        /// <summary>
        /// Amount of counter reduction.
        /// </summary>
        private int m_reduction;

        public ReduceArenaPropCounterAttackEffect() : base()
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

            m_tags = new List<string>();
            // Every parameter key of the form "Tag...:Name" adds Name. A key that starts with
            // "Tag" but has no colon is skipped.
            foreach (var stat in balancingData.Parameters)
            {
                if(!stat.Key.StartsWith("Tag"))
                {
                    continue;
                }
                var splitted = stat.Key.Split(':');
                if(splitted.Length > 1)
                {
                    m_tags.Add(splitted[1]);
                }
            }

            // Only the attack effect balancing is read. Without a "Reduction" key the reduction is
            // 0, so a matching prop still counts as triggered but its counter does not change.
            if(!TryGetIntFromParameters("Reduction", out m_reduction, balancingData.Parameters, null))
            {
                m_reduction = 0;
            }
        }

        /// <summary>
        /// Attack Effect logic. Change variables, trigger other attack effects, change trigger states, etc.<br/>
        /// Changes should not be in <see cref="Init(int, BaseCharacterController, CombatSkillBalancingData, AttackEffectBalancingData, int, ICombatBehaviour)"/> or <see cref="Prepare(Vector3, bool)"/>, as those methods are only called once and all AttackEffects have to be initialized first.
        /// </summary>
        /// <param name="trigger">Attack effect trigger.</param>
        /// <param name="parameters">Additional parameters for trigger.</param>
        /// <returns>True if attack effect logic was executed, false if conditions weren't met or an error occured.</returns>
        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            object targetObj = null;
            if (!parameters.TryGetValue("target", out targetObj))
            {
                return false;
            }

            var go = targetObj as GameObject;
            if (go == null)
            {
                return false;
            }
            var prop = go.GetComponent<ArenaProp>();
            if (prop == null)
            {
                return false;
            }

            var tagHandler = go.GetComponent<TagHandler>();
            // An empty tag list affects every arena prop. Otherwise the prop needs a TagHandler
            // with at least one of the tags, and a prop without a TagHandler is never affected.
            if (m_tags.Count <= 0 || (tagHandler != null && tagHandler.HasAtLeastOneTag(m_tags)))
            {
                prop.ReduceTurnCounter(m_reduction);
                return true;
            }

            return false;
        }
    }
}
