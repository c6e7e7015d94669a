using System.Collections;
using PELVAVIO.Combat.AI;
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Causes an effect on _Self_.
    /// Shared parameters across characters and skills:
    /// - AffectDuration <who> <skill>
    /// - AffectDelay <who> <skill>
    /// </summary>
    public class AffectSelfBehaviour : BaseAttackBehaviour
    {
        protected float m_duration;
        protected float m_delay;

        public AffectSelfBehaviour()
        {
        }

        /// <summary>
        /// Sets the parameters for the behaviour.
        /// <see cref="AffectSelfBehaviour"/> for the list of parameters;
        /// </summary>
        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            string value = string.Empty;
            // A missing or unparsable AffectDuration falls back to 0, so the skill finishes right
            // after the delay.
            if(!skillBalancing.Parameters.TryGetValue("AffectDuration", out value) || !float.TryParse(value, out m_duration))
            {
                m_duration = 0;
            }

            if (!skillBalancing.Parameters.TryGetValue("AffectDelay", out value) || !float.TryParse(value, out m_delay))
            {
                m_delay = 0;
            }
            
            return base.Init(characterController, skillBalancing);
        }

        /// <summary>
        /// Enumerate over the execution of the skill.
        /// </summary>
        /// <param name="speed">Moving speed of character.</param>
        /// <param name="lastAttackInTurn">Whether this is the last attack in the turn.</param>
        /// <param name="parameters">Parameters passed on to the attack effects.</param>
        /// <returns>IEnumerator</returns>
        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, System.Collections.Generic.Dictionary<string, object> parameters)
        {
            m_attackFinished = false;

            CharacterController.HasUsedSkill = true;

            TriggerVisualEffect(VFXTrigger.Start);

            if (parameters == null) parameters = new System.Collections.Generic.Dictionary<string, object>();

            // Add speed to use it for calculation of applying knockback for enemies.
            parameters.Add("speed", speed);

            parameters.Add("lastAttackInTurn", lastAttackInTurn);

            PrepareAttackEffects(speed, lastAttackInTurn, parameters);

            CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimStart);

            // The effects land only after this delay, while the start animation plays.
            yield return new WaitForSeconds(m_delay);
            
            AffectTarget(parameters);

            // Waits only for the part of the duration left after the delay, clamped at zero. For
            // example, a duration of 2 and a delay of 0.5 wait 1.5 more seconds, and a delay
            // longer than the duration waits nothing.
            yield return new WaitForSeconds(Mathf.Max(0, m_duration-m_delay));
            
            TriggerVisualEffect(VFXTrigger.Finish);
            FinishAttackEffects(parameters);
            
            CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimEnd);

            // Set last, so anything waiting on this flag sees the end trigger and finish effects
            // already fired.
            m_attackFinished = true;
        }

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            // Always passes false for moved, because this skill never moves the character.
            base.CleanUpAttackState(false, callBase);
        }

        protected virtual void AffectTarget(System.Collections.Generic.Dictionary<string, object> parameters)
        {
            // Overwrites any existing "target" with the acting character, so the self effects hit
            // the caster.
            parameters["target"] = CharacterController.gameObject;           
            TriggerAttackEffects(AttackEffectTriggers.AffectSelf, parameters);
        }

        public override void KnockBack(BaseCharacterController other, bool critical)
        {
            // Only pig characters get knocked back, and the push follows their own move direction
            // scaled by FactorSpeedAmount.
            if (!(other is PigCharacterController))
                return;

            (other as PigCharacterController).KnockBack(other.MoveSpeed.normalized*FactorSpeedAmount, critical, true, false);
        }

        public override float GetPushMagnitude(BaseCharacterController other) => FactorSpeedAmount;
    }
}
