/*
 * Runs a self-affecting skill that can span two Execute calls: a normal run starts the skill,
 * applies its effects after the delay and waits out the duration, and a later run whose
 * "behaviourtrigger" matches the configured finish trigger ends the effects. Init chooses whether
 * effects hit self, target or both. The m_started flag persists between runs, so start setup
 * happens only once until a finish run resets it.
 */
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Causes an effect on _Self_. 
    /// Shared parameters across characters and skills:
    /// <see cref="AffectSelfBehaviour"/>
    /// Extended behaviour parameters: 
    /// - FinishTrigger characterTrigger, the trigger which will finish the skill.
    /// </summary>
    public class AffectSelfExtendedBehaviour : AffectSelfBehaviour
    {
        private BehaviourTriggers m_finishTrigger;
        private bool m_affectSelf = false, m_affectTarget = false, m_started = false;

        public AffectSelfExtendedBehaviour() : base()
        {
        }

        /// <summary>
        /// Sets the parameters for the behaviour.
        /// <see cref="AffectSelfExtendedBehaviour"/> for the list of parameters;
        /// </summary>
        public override ICombatBehaviour Init(BaseCharacterController characterController,
            CombatSkillBalancingData skillBalancing)
        {
            // The base Init fills m_duration and m_delay from AffectDuration and AffectDelay; its
            // return value is ignored because this method returns this itself.
            base.Init(characterController, skillBalancing);

            if (!TryGetEnumFromParameters("FinishTrigger", out m_finishTrigger, skillBalancing.Parameters))
            {
                m_finishTrigger = BehaviourTriggers.None;
            }

            // Only the presence of these keys matters; their values are never read.
            m_affectSelf = skillBalancing.Parameters.ContainsKey("AffectSelf");
            m_affectTarget = skillBalancing.Parameters.ContainsKey("AffectTarget");
            //Affects only self by default
            if(!m_affectSelf && !m_affectTarget)
            {
                m_affectSelf = true;
            }

            return this;
        }

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            m_attackFinished = false;

            CharacterController.HasUsedSkill = true;

            // The trigger values are compared as ints. A finish run skips both animation triggers
            // and both waits.
            if (parameters != null && parameters.ContainsKey("behaviourtrigger") &&
               ((int)parameters["behaviourtrigger"]) == ((int) m_finishTrigger))
            {
                TriggerVisualEffect(VFXTrigger.Finish);
                FinishAttackEffects(parameters);

                m_started = false;
            }
            else
            {

                if (parameters == null) parameters = new System.Collections.Generic.Dictionary<string, object>();

                // Repeat runs before a finish still replay the animation and AffectTarget, but
                // skip the start effect and PrepareAttackEffects.
                if (!m_started)
                {
                    TriggerVisualEffect(VFXTrigger.Start);

                    // Add speed to use it for calculation of applying knockback for enemies.
                    parameters.Add("speed", speed);

                    parameters.Add("lastAttackInTurn", lastAttackInTurn);

                    PrepareAttackEffects(speed, lastAttackInTurn, parameters);

                    m_started = true;
                }

                CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimStart);

                if (m_delay > 0) yield return new WaitForSeconds(m_delay);

                AffectTarget(parameters);

                // With duration 2 and delay 0.5 this waits 1.5 seconds; with delay 3 it becomes 0
                // and no wait is yielded.
                float delay = Mathf.Max(0, m_duration - m_delay);
                if(delay > 0) yield return new WaitForSeconds(delay);
        
                CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimEnd);
            }

            m_attackFinished = true;
        }

        /// <summary>
        /// Each call gets its own copy, so the "target" entry set by the base method does not reach
        /// the AffectTarget dictionary.
        /// </summary>
        protected override void AffectTarget(Dictionary<string, object> parameters)
        {
            if(m_affectSelf)
                base.AffectTarget(new Dictionary<string, object>(parameters));

            if (m_affectTarget)
                TriggerAttackEffects(AttackEffectTriggers.AffectTarget, new Dictionary<string, object>(parameters));
        }
    }
}
