/*
 * Lets a character pass through targets it would hurt and bounce off everything else.
 * ReflectIfNeeded estimates the damage the hit target would take. It falls back to the base
 * reflection only when that estimate is not positive.
 */
using PELVAVIO.Combat.ArenaProps;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class PierceMovementBehaviour : BaseMovementBehaviour
    {
        protected bool m_ignoreProps = false;

        public override void Init(BaseCharacterController character, MovementBehaviourBalancingData behaviourBalancing)
        {
            base.Init(character, behaviourBalancing);
            // Only the presence of the IgnoreProps key matters, not its value.
            m_ignoreProps = behaviourBalancing.MovementParameters != null && behaviourBalancing.MovementParameters.ContainsKey("IgnoreProps");
        }

        public override void ReflectIfNeeded(RaycastHitInfo hitInfo)
        {
            BaseCharacterController enemyCharacter = null;
            // The collider's parent is searched when it has one, otherwise the collider's own
            // transform; a parented collider's own components are not checked.
            if (hitInfo.collider.transform.parent != null)
            {
                enemyCharacter = hitInfo.collider.transform.parent.GetComponent<BaseCharacterController>();
            }
            else
            {
                enemyCharacter = hitInfo.collider.transform.GetComponent<BaseCharacterController>();
            }
            float estimatedDamage = 0f;
            if (enemyCharacter != null)
            {
                // The estimate uses the attacker's current damage, whether the attack at the hit
                // point counts as critical, and the direction the attack comes from.
                estimatedDamage = enemyCharacter.GetEstimatedReceivedDamage(CharacterController.CurrentDamage, CharacterController, CharacterController.AttackBehaviour.CheckIfCriticalAttack(hitInfo.point, enemyCharacter), enemyCharacter.GetIncomingAttackDirection(hitInfo.point));
            }

            Spectator spectator = null;
            if (hitInfo.collider.transform.parent != null)
            {
                spectator = hitInfo.collider.transform.parent.GetComponent<Spectator>();
            }
            else
            {
                spectator = hitInfo.collider.transform.GetComponent<Spectator>();
            }   

            ArenaProp prop = null;
            ArenaPropForwardCollision arenaPropCollision = null;
            if (m_ignoreProps)
            {
                prop = hitInfo.collider.transform.GetComponent<ArenaProp>();
                arenaPropCollision = hitInfo.collider.transform.GetComponent<ArenaPropForwardCollision>();
            }

            // Spectators, and props when IgnoreProps is set, get a damage of at least 1, so the
            // character pierces them.
            if (spectator != null || prop != null || arenaPropCollision != null)
            {
                if (estimatedDamage <= 0)
                {
                    estimatedDamage = 1;
                }
            }

            if (estimatedDamage <= 0)
            {
                base.ReflectIfNeeded(hitInfo);
            }
        }
    }
}
