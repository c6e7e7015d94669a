/*
 * Turns every enemy within a radius of a point toward or away from that point when the effect
 * fires. Init reads the direction, radius and turn speeds from the effect parameters and looks up
 * the core gameplay object. RotatePigsInRange then starts one rotation coroutine on each enemy
 * found. This base version uses the acting character's position, and a subclass passes another
 * point.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class AlterPigFacingAttackEffect : EmptyAttackEffect
    {
        protected CoreGamePlayBase m_coreGame;

        protected bool m_towards;
        protected float m_range;
        protected float m_speed;

        protected float m_speedMinimum;
        protected float m_speedMaximum;

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            // Facing defaults to toward; only "Away" without "Towards" turns enemies away, and
            // having both keys or neither keeps toward.
            m_towards = true;
            if(balancingData.Parameters.ContainsKey("Towards") && !balancingData.Parameters.ContainsKey("Away"))
            {
                m_towards = true;
            }
            else if(balancingData.Parameters.ContainsKey("Away") && !balancingData.Parameters.ContainsKey("Towards"))
            {
                m_towards = false;
            }

            // Defaults are radius 100 and speed 0.2 when the keys are absent.
            m_range = 100.0f;
            if (balancingData.Parameters.ContainsKey("Radius"))
            {
                m_range = balancingData.Parameters["Radius"];
            }

            m_speed = 0.2f;
            if (balancingData.Parameters.ContainsKey("Speed"))
            {
                m_speed = balancingData.Parameters["Speed"];
            }

            // The minimum and maximum default to Speed, so without them the random range collapses
            // to one value; for example, Speed 0.2 alone gives every pig 0.2.
            m_speedMinimum = m_speed;
            if (balancingData.Parameters.ContainsKey("SpeedMinimum"))
            {
                m_speedMinimum = balancingData.Parameters["SpeedMinimum"];
            }

            m_speedMaximum = m_speed;
            if (balancingData.Parameters.ContainsKey("SpeedMaximum"))
            {
                m_speedMaximum = balancingData.Parameters["SpeedMaximum"];
            }

            m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if(!CanTrigger(trigger))
            {
                return false;
            }

            RotatePigsInRange(this.Character.transform.position);
            return true;
        }

        protected void RotatePigsInRange(Vector3 target)
        {
            // m_coreGame is used without a null check, so Init must have found the gameplay object
            // before any trigger.
            List<BaseCharacterController> pigsInRange = m_coreGame.GetAllEnemiesWithinDistance(target, m_range, false);
            Vector3 targetDirection;
            Quaternion targetDirectionQuaternion;
            for (int i = 0; i < pigsInRange.Count; i++)
            {
                // This is the direction from the pig to the point, so LookRotation of it faces the
                // pig at the point, and negating it faces the pig away.
                targetDirection = (target - pigsInRange[i].transform.position).normalized;
                targetDirectionQuaternion = Quaternion.LookRotation(m_towards ? targetDirection : -targetDirection);
                // Each pig runs its own coroutine with its own random speed between the minimum
                // and maximum, so pigs can finish turning at different times.
                pigsInRange[i].StartCoroutine(pigsInRange[i].RotateToDirection(targetDirectionQuaternion, Random.Range(m_speedMinimum, m_speedMaximum), "default"));
            }
        }
    }
}
