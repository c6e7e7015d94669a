using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Moves nearby pigs towards its position.
    /// </summary>
    public class MovePigsTowardsAttackEffect : EmptyAttackEffect
    {
        /// <summary>
        /// Range of application, around attack position, in cm.
        /// </summary>
        protected float m_pullRange;

        /// <summary>
        /// Power used to pull enemies, in cm.
        /// </summary>
        protected float m_pullPower;

        /// <summary>
        /// Duration of push, in seconds.
        /// </summary>
        protected float m_pullDuration;

        /// <summary>
        /// If true, pigs will add to their position.
        /// </summary>
        protected bool m_addRotation;

        /// <summary>
        /// Defines rotation around arena center, only relevant if pigs are added in <see cref="m_addRotation"/>.
        /// </summary>
        protected bool m_clockwise;

        public MovePigsTowardsAttackEffect() : base()
        {
        }

        /// <summary>
        /// <para>Gets localization tags for description and fun fact.</para>
        /// Add or remove tags what should be localized for this object.
        /// </summary>
        /// <param name="combatant">Data of combater of skill/passive skills with this attack effect.</param>
        /// <param name="tags">Tags to use for localization.</param>
        /// <param name="controller">Current character controller, null if character is not known yet.</param>
        /// <param name="recursionLevel"><para>Number of times this function has been called recursively.</para>
        /// To prevent infinite loops.</param>
        /// <param name="obfuscate">If true, the fun fact will be grey and unreadable.</param>
        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            tags.Add("{pull_range}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_pullRange));
            tags.Add("{pull_power}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_pullPower));
            tags.Add("{pull_duration}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_pullDuration));
            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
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
            // The defaults are 100 cm of range, 100 cm of power and 1 second of duration. Only the
            // attack effect balancing is read here, not the skill balancing.
            m_pullRange = 100.0f;
            if (balancingData.Parameters.ContainsKey("PullRange"))
            {
                m_pullRange = balancingData.Parameters["PullRange"];
            }

            m_pullPower = 100.0f;
            if(balancingData.Parameters.ContainsKey("PullPower"))
            {
                m_pullPower = balancingData.Parameters["PullPower"];
            }

            m_pullDuration = 1.0f;
            if(balancingData.Parameters.ContainsKey("PullDuration"))
            {
                m_pullDuration = balancingData.Parameters["PullDuration"];
            }

            m_addRotation = false;
            m_clockwise = true;
            // Either key turns rotation on. If both keys are present, CounterClockwise wins
            // because it is checked last.
            if(balancingData.Parameters.ContainsKey("Clockwise"))
            {
                m_clockwise = true;
                m_addRotation = true;
            }
            if (balancingData.Parameters.ContainsKey("CounterClockwise"))
            {
                m_clockwise = false;
                m_addRotation = true;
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
            // The pull is centred on the executing character. The derived class passes the hit
            // target's position instead.
            PullTowards(Character.transform.position);
            return true;
        }

        /// <summary>
        /// Pull pigs around a given point.
        /// </summary>
        /// <param name="center">Point to pull pigs around.</param>
        protected void PullTowards(Vector3 center)
        {
            var core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

            // Every enemy found in range is affected; an empty result does nothing, but Trigger
            // still returns true.
            var pigs = core.GetAllEnemiesWithinDistance(center, m_pullRange, false);
            // The radius stays 0 unless rotation is enabled. A radius of 0 is what CircleAround
            // receives for a straight pull towards the centre.
            var radius = 0.0f;
            for (int i = 0; i < pigs.Count; i++)
            {
                if (m_addRotation)
                {
                    // With rotation enabled, each pig keeps its current distance to the centre, so
                    // it orbits the centre instead of being pulled in.
                    radius = (pigs[i].transform.position - center).magnitude;
                }
                // Each coroutine runs on its own pig, so it stops if that pig is destroyed, not
                // when this effect ends.
                pigs[i].StartCoroutine(pigs[i].CircleAround(center, m_clockwise, radius, m_pullPower, m_pullDuration));
            }
        }
    }
}
