using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// <para>Used by Deebo</para>
    /// Rotates pigs towards or away from the executing flockers team.
    /// </summary>
    public class RotatePigToTeamAttackEffect : EmptyAttackEffect
    {
        /// <summary>
        /// Reference to CoreGame.
        /// </summary>
        protected CoreGamePlayBase m_coreGame;
        /// <summary>
        /// If true, the pig will rotate towards the executing team.
        /// </summary>
        protected bool m_towards;
        /// <summary>
        /// Duration in seconds, a single rotation should take.
        /// </summary>
        protected float m_duration;
        /// <summary>
        /// Minimum value for duration, if this is given, duration will be randomized between this and maximum.
        /// </summary>
        protected float m_durationMinimum;
        /// <summary>
        /// Maximum value for duration, if this is given, duration will be randomized between minimum and this.
        /// </summary>
        protected float m_durationMaximum;
        /// <summary>
        /// Curve used to animate rotation.
        /// </summary>
        protected string m_curve;
        /// <summary>
        /// How many additional full spins should be included.
        /// </summary>
        protected int m_includeSpin;
        /// <summary>
        /// List of pigs that are already affected by this attack effect.
        /// </summary>
        protected List<PigCharacterController> m_affected;

        public RotatePigToTeamAttackEffect() : base()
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

            // The flag is inverted: rotation goes towards the team unless "Away" is set.
            m_towards = !GetFlagFromParameters("Away", balancingData.Parameters, skillBalancing.Parameters);

            if (!TryGetFloatFromParameters("Duration", out m_duration, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_duration = 0f;
            }

            if (!TryGetFloatFromParameters("DurationMinimum", out m_durationMinimum, balancingData.Parameters, skillBalancing.Parameters))
            {
                // The minimum and maximum fall back to Duration, so with only Duration set the
                // random range collapses to a fixed value.
                m_durationMinimum = m_duration;
            }

            if (!TryGetFloatFromParameters("DurationMaximum", out m_durationMaximum, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_durationMaximum = m_duration;
            }

            if(!TryGetIntFromParameters("IncludeSpin", out m_includeSpin, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_includeSpin = 0;
            }

            if (!TryGetStringFromParameters("RotationCurve", out m_curve, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_curve = "default";
            }

            m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            // m_affected holds the pigs that are rotating right now. It prevents a second rotation
            // from starting on the same pig while one is running.
            m_affected = new List<PigCharacterController>();
        }

        /// <summary>
        /// Prepares the skill for attack.
        /// A skill can have multiple attacks, but nearly all skills have only one.
        /// In this case the attack position is the current character position, not the target position.
        /// </summary>
        /// <param name="speed">Speed of attack.</param>
        /// <param name="lastAttackInTurn">If true, this is the last attack in skill.</param>
        public override void Prepare(Vector3 speed, bool lastAttackInTurn)
        {
            base.Prepare(speed, lastAttackInTurn);
            // Clearing on each Prepare allows pigs to be rotated again by the next attack.
            m_affected.Clear();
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

            if(!(Character is FlockerCharacterController))
            {
                DIContainer.Logger.Error(GetType(), "Executing character is no flocker, unable to rotate character to his team.");
                return false;
            }

            object target = null;
            if (!parameters.TryGetValue("target", out target))
            {
                return false;
            }

            var go = target as GameObject;
            if (go == null)
            {
                return false;
            }

            var pig = go.GetComponent<PigCharacterController>();
            if (pig == null)
            {
                return false;
            }

            RotatePig(pig);

            return true;
        }

        protected void RotatePig(PigCharacterController pig)
        {
            var team = m_coreGame.GetTeamForFlocker(Character as FlockerCharacterController);
            if (team == null || m_affected.Contains(pig))
            {
                return;
            }

            // The direction points from the pig to the team, or away from it, and its y
            // component is flattened to 0 before the rotation starts.
            var direction = (pig.transform.position - team.transform.position).normalized * (m_towards ? -1f : 1f);
            m_affected.Add(pig);
            m_coreGame.StartCoroutine(ExecutePigRotation(pig, direction));
        }

        protected IEnumerator ExecutePigRotation(PigCharacterController pig, Vector3 direction)
        {
            direction.y = 0;
            direction.Normalize();
            // The sign of this dot product picks the turn direction: a positive value turns right,
            // a negative one turns left.
            var dot = Vector3.Dot(pig.transform.right, direction);
            // For example, a 90 degree gap with one spin gives 450 degrees. A dot product of
            // exactly 0 gives Mathf.Sign(0) = 1, so the pig turns positively.
            var totalAngle = (Vector3.Angle(pig.transform.forward, direction) + 360 * m_includeSpin) * Mathf.Sign(dot);
            var duration = Random.Range(m_durationMinimum, m_durationMaximum);
            var startAngle = pig.transform.localEulerAngles.y;

            var curve = m_coreGame.GetCurve(m_curve);
            var progress = 0.0f;

            var euler = pig.transform.localEulerAngles;
            // A duration of 0 or less skips the loop, so no rotation happens and the pig is just
            // removed from the affected list.
            while (progress < duration)
            {
                progress += Time.deltaTime;
                if(curve == null)
                {
                    // When the curve name is unknown, the loop exits before any rotation is
                    // applied.
                    break;
                }

                // Progress is clamped so the last frame lands exactly on totalAngle, even when
                // deltaTime overshoots the duration.
                var evaluation = Mathf.Clamp01(progress / duration);
                evaluation = curve.Evaluate(evaluation);

                var angle = totalAngle * evaluation;
                euler.y = startAngle + angle;
                pig.transform.localEulerAngles = euler;
                yield return null;
            }

            // The pig is released once the rotation ends, so a later hit in the same attack can
            // rotate it again.
            if (m_affected.Contains(pig))
            {
                m_affected.Remove(pig);
            }
        }
    }
}
