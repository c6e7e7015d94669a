/*
 * Adds a collision boost to the base bounce. After reflecting, a slow current speed is lengthened
 * by a fixed amount in its own direction and written back to the controller's push or move speed.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class CollisionBoostMovementBehaviour : BaseMovementBehaviour, IMovementBehaviour, IMovementInformer
    {
        protected float m_collisionBoostThreshold = 0f;
        protected float m_collisionSpeedBoost = 0f;

        public override void Init(BaseCharacterController character, MovementBehaviourBalancingData behaviourBalancing)
        {
            base.Init(character, behaviourBalancing);

            if (behaviourBalancing.MovementParameters != null)
            {
                // A missing threshold becomes -1; a speed is never negative, so no boost then
                // occurs.
                if (!behaviourBalancing.MovementParameters.TryGetValue("CollisionBoostThreshold", out m_collisionBoostThreshold))
                {
                    m_collisionBoostThreshold = -1;
                }
                if (!behaviourBalancing.MovementParameters.TryGetValue("CollisionSpeedBoost", out m_collisionSpeedBoost))
                {
                    m_collisionSpeedBoost = 0;
                }
            }
        }

        public override void ReflectIfNeeded(RaycastHitInfo hitInfo)
        {
            base.ReflectIfNeeded(hitInfo);

            float speed = CurrentSpeed.magnitude;
            // Speeds above the threshold keep the plain bounce; e.g. threshold 5 and boost 2 turn
            // a speed of 3 into 5.
            if (speed > m_collisionBoostThreshold)
            {
                return;
            }

            Vector3 boostedActiveSpeed = CurrentSpeed;
            // A zero speed normalizes to zero, so it gets no boost.
            boostedActiveSpeed = boostedActiveSpeed.normalized * (speed + m_collisionSpeedBoost);

            if (CharacterController.PushSpeed.sqrMagnitude > 1e-06f)
            {
                CharacterController.PushSpeed = boostedActiveSpeed;
            }
            else
            {
                CharacterController.MoveSpeed = boostedActiveSpeed;
            }

            if(CharacterController is PigCharacterController)
            {
                (CharacterController as PigCharacterController).SetImpactDirection(boostedActiveSpeed);
            }
        }
    }
}
