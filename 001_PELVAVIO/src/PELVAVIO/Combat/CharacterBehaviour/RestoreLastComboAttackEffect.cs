using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// <para>Used by Glimmer Cobra</para>
    /// Resets last combo hits.
    /// </summary>
    public class RestoreLastComboAttackEffect : EmptyAttackEffect
    {
        /// <summary>
        /// Reference to core gameplay.
        /// </summary>
        protected CoreGamePlayBase m_coreGame;
        /// <summary>
        /// Reference to ComboMeter.
        /// </summary>
        protected ComboMeter m_comboMeter;

        public RestoreLastComboAttackEffect() : base()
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

            m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            m_comboMeter = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ComboMeter>();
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

            // Only flockers belong to a team, so the effect does nothing for other characters.
            if(!(Character is FlockerCharacterController))
            {
                return false;
            }

            // The core may not be registered yet when Init runs, so it is looked up again lazily.
            if (m_coreGame == null)
            {
                m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            }
            var team = m_coreGame.GetTeamForFlocker(Character as FlockerCharacterController);
            if(team == null)
            {
                return false;
            }

            // A team with no hits in its last combo returns true without restoring anything.
            if(m_comboMeter.GetLastComboHitsForTeam(team) > 0)
            {
                m_comboMeter.RestoreLastCombo(team);
            }
            return true;
        }
    }
}
