/*
 * Moves one pushable object toward or away from a target point or line each frame while it is
 * within a radius, and reports when it enters or leaves that radius. Init must supply the
 * IPushable before StartMovement runs. StartMovement stores the target settings and starts a
 * single coroutine, and a second call replaces the running one. Each frame the coroutine projects
 * the object onto the target. On the frame the object enters the radius it applies the full force;
 * after that it only tops the force up or steers it. On each change of state it calls
 * ExecuteInfluenceAction, which drives the optional start and stop animations and the caller's
 * callback.
 */
using System;
using System.Collections;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class ForcedMovementHandler : MonoBehaviour
    {
        /// <summary>
        /// This fraction is used twice: against squared speed, as force² × 0.1, and as the size of
        /// the top-up force, force × 0.1. With force 10, a top-up of 1 is applied while squared
        /// speed is under 10, which means speed below about 3.16.
        /// </summary>
        private float m_minimumForcePercentage = 0.1f;

        /// <summary>
        /// Pull only: within this distance of the target point, a moving object gets its current
        /// speed scaled by m_decelerationModifier passed to ApplyForce instead of more pull.
        /// </summary>
        private float m_minimumDistance = 1f;

        private float m_decelerationModifier = 0.5f;

        /// <summary>
        /// Holds the running ExecuteMovement coroutine, or null once it ends or StopMovement runs.
        /// StartMovement stops the old one before replacing it.
        /// </summary>
        private Coroutine m_routine;

        private ForcedMovementType m_movementType;
        private ForcedMovementTarget m_targetType;

        private IPushable m_pushable;

        private Action m_startAnimation;
        private Action m_stopAnimation;

        /// <summary>
        /// Movement continues only while this transform exists; once it is destroyed, Unity's null
        /// check ends the coroutine loop.
        /// </summary>
        private Transform m_targetTransform;
        /// <summary>
        /// Unit direction of the target line, read only for Line targets. A zero vector stays zero
        /// after normalizing, so the target collapses to the transform's position.
        /// </summary>
        private Vector3 m_lineDirection;

        private Action<GameObject, bool> m_influenceAction;

        /// <summary>
        /// Records whether m_startAnimation ran without a matching m_stopAnimation, so repeated
        /// enter or leave reports do not replay the animations.
        /// </summary>
        private bool m_animationPlaying;

        public void Init(IPushable self, Action startAnimation, Action stopAnimation)
        {
            m_pushable = self;
            m_startAnimation = startAnimation;
            m_stopAnimation = stopAnimation;
        }

        public void StartMovement(ForcedMovementType movementType, ForcedMovementTarget targetType, Transform target, Vector3 direction, float force, float radius, Action<GameObject, bool> influenceAction = null)
        {
            if (m_pushable == null)
            {
                DIContainer.Logger.Error(GetType(), "Unable to start movement because the IPushable reference is missing.");
                return;
            }

            // Restarting sends no influence-off call for the old run. The new coroutine starts
            // with wasWithinRadius false, so its first in-radius frame applies the full force
            // again.
            if(m_routine != null)
            {
                StopCoroutine(m_routine);
            }

            m_movementType = movementType;
            m_targetType = targetType;
            m_targetTransform = target;
            m_lineDirection = direction.normalized;
            m_influenceAction = influenceAction;
            m_routine = StartCoroutine(ExecuteMovement(force, radius));
        }

        public void StopMovement()
        {
            if(m_routine == null)
            {
                return;
            }

            StopCoroutine(m_routine);
            m_routine = null;
            // Reports the object as no longer influenced even if it never entered the radius.
            ExecuteInfluenceAction(gameObject, false);
        }

        private IEnumerator ExecuteMovement(float force, float radius)
        {
            var direction = Vector3.zero;
            var targetPoint = Vector3.zero;
            var isWithinRadius = false;
            var wasWithinRadius = false;

            while (m_targetTransform != null)
            {
                // Recomputed every frame because both the object and the target transform may
                // move.
                targetPoint = GetTargetPoint(m_pushable.Root.position);
                isWithinRadius = IsWithinRadius(targetPoint, radius);

                // Outside the radius no force is applied, but the transition check below still
                // runs.
                if (isWithinRadius)
                {
                    direction = GetDirection(targetPoint, m_pushable.Root.position);
                    switch (m_movementType)
                    {
                        case ForcedMovementType.Push:
                            ExecutePushMovement(direction, force, wasWithinRadius);
                            break;
                        case ForcedMovementType.Pull:
                            ExecutePullMovement(targetPoint, direction, force, wasWithinRadius);
                            break;
                        default:
                            break;
                    }
                }

                // This path fires only on transitions and only when an influence callback was
                // given. Without a callback, the start and stop animations are not triggered from
                // here either.
                if (isWithinRadius != wasWithinRadius)
                {
                    if (m_influenceAction != null)
                    {
                        ExecuteInfluenceAction(gameObject, isWithinRadius);
                    }
                }
                wasWithinRadius = isWithinRadius;

                yield return null;
            }

            // Cleared before the final report, so a later StopMovement finds no routine and
            // returns early.
            m_routine = null;
            // The target was destroyed while the object was still inside, so leaving is reported
            // to release the influence.
            if (wasWithinRadius)
            {
                ExecuteInfluenceAction(gameObject, false);
            }
        }

        private void ExecutePullMovement(Vector3 targetPoint, Vector3 direction, float force, bool wasWithinRadius)
        {
            // The first in-radius frame (wasWithinRadius false) applies the full force once; later
            // frames only keep the motion going.
            if (wasWithinRadius)
            {
                var distance = (targetPoint - m_pushable.Root.position).magnitude;
                var speed = m_pushable.CurrentSpeed;

                // Near the target and still moving: the current speed scaled by 0.5 goes to
                // ApplyForce and the pull step is skipped for this frame.
                if (distance <= m_minimumDistance && speed.sqrMagnitude != 0f)
                {
                    m_pushable.ApplyForce(speed * m_decelerationModifier);
                    return;
                }

                // Compares squared values (see m_minimumForcePercentage for the worked threshold).
                // Slow objects get a small extra force along the direction; faster ones are only
                // turned toward it.
                if (speed.sqrMagnitude < force * force * m_minimumForcePercentage)
                {
                    m_pushable.ApplyForce(direction * force * m_minimumForcePercentage);
                }
                else
                {
                    m_pushable.UpdateForceDirection(direction);
                }
            }
            else
            {
                m_pushable.ApplyForce(direction * force);
            }
        }

        private void ExecutePushMovement(Vector3 direction, float force, bool wasWithinRadius)
        {
            // Follows the same scheme as the pull case, without the close-range branch.
            if (wasWithinRadius)
            {
                var speed = m_pushable.CurrentSpeed;

                if (speed.sqrMagnitude < force * force * m_minimumForcePercentage)
                {
                    m_pushable.ApplyForce(direction * force * m_minimumForcePercentage);
                }
                else
                {
                    m_pushable.UpdateForceDirection(direction);
                }
            }
            else
            {
                m_pushable.ApplyForce(direction * force);
            }
        }

        private Vector3 GetTargetPoint(Vector3 position)
        {
            switch (m_targetType)
            {
                case ForcedMovementTarget.Line:
                    // Projects the object onto the line through the target along m_lineDirection.
                    // For example, target (0,0,0), direction (1,0,0) and position (3,2,4) give
                    // (3,0,0).
                    return m_targetTransform.position + Vector3.Dot(position - m_targetTransform.position, m_lineDirection) * m_lineDirection;
                case ForcedMovementTarget.Point:
                default:
                    return m_targetTransform.position;
            }
        }

        private Vector3 GetDirection(Vector3 target, Vector3 position)
        {
            var result = Vector3.zero;
            switch (m_movementType)
            {
                case ForcedMovementType.Push:
                    result = position - target;
                    break;
                case ForcedMovementType.Pull:
                default:
                    result = target - position;
                    break;
            }
            // Flattening to the horizontal plane keeps forces level. An object straight above or
            // below the target gets a zero direction.
            result.y = 0f;
            return result.normalized;
        }

        private bool IsWithinRadius(Vector3 target, float radius)
        {
            // Uses the full 3D distance, unlike GetDirection, so a height difference counts toward
            // the radius.
            return (m_pushable.Root.position - target).sqrMagnitude <= radius * radius;
        }

        private void OnDestroy()
        {
            // On destruction only the external callback is told; the stop animation is not run
            // here.
            if (m_influenceAction != null)
            {
                m_influenceAction(gameObject, false);
            }
        }

        private void ExecuteInfluenceAction(GameObject obj, bool influence)
        {
            if (influence)
            {
                // The flag changes only when the matching callback exists, so with no start
                // callback the stop callback never runs.
                if (!m_animationPlaying)
                {
                    if (m_startAnimation != null)
                    {
                        m_startAnimation();
                        m_animationPlaying = true;
                    }
                }
            }
            else if (m_animationPlaying)
            {
                if (m_stopAnimation != null)
                {
                    m_stopAnimation();
                    m_animationPlaying = false;
                }
            }

            if (m_influenceAction != null)
            {
                m_influenceAction(obj, influence);
            }
        }
    }
}
