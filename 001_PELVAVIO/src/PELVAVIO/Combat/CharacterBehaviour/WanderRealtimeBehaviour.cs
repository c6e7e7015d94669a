/*
 * Moves a character between random points in a fixed rectangle of the XZ plane. Each round, a
 * destination is picked that is far enough away and has a clear direction, and the character turns
 * toward it. Then each frame sets MoveSpeed toward the destination: full speed, eased near the
 * goal, or scaled down by distance when an obstacle lies ahead. The leg ends early if the obstacle
 * is too close or the speed drops too low. Pig characters have RotateOnThreat switched off while
 * wandering and back on in CleanUp. DelayedImpact simply pairs a delay with an action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Realtime behaviour that will let a character wander around, uses various performance modifiers.
    /// </summary>
    public class WanderRealtimeBehaviour : BaseRealtimeBehaviour
    {
        protected BaseCharacterController m_character = null;
        protected AssetController m_assetController = null;
        protected CharacterSpeedHandler m_speedHandler = null;
        protected WanderAvoidanceHandler m_avoidanceHandler = null;
        /// <summary>
        /// Capsule radius set in Awake; twice this gives m_minimumProjectionLength, the closest an
        /// obstacle may be before a leg ends.
        /// </summary>
        protected float m_characterSize = 0.0f;
        protected Vector3 m_destination = Vector3.zero;
        protected float m_minimumProjectionLength = 0.0f;

        protected string m_curveRotation = "wander_rotate";
        /// <summary>
        /// Destinations nearer than 3 units (squared 9) are rejected.
        /// </summary>
        protected float m_minimumSqrDistance = 9.0f;
        /// <summary>
        /// Look-ahead scale: the avoidance probe point lies 2 units ahead, and the collision ray
        /// reaches speed × 2.
        /// </summary>
        protected float m_projectionModifier = 2.0f;
        /// <summary>
        /// A leg ends within about 0.22 units of its destination (squared 0.05).
        /// </summary>
        protected float m_sqrDistanceThreshold = 0.05f;
        /// <summary>
        /// World X and Z ranges for random destinations, whose y is always 0.
        /// </summary>
        protected Vector2 m_xBounds = new Vector2(-9.0f, 9.0f);
        protected Vector2 m_zBounds = new Vector2(-5.0f, 9.0f);

        protected float m_decelerationModifier = 0.75f;
        /// <summary>
        /// Overwritten every frame in Execute to a third of the current speed.
        /// </summary>
        protected float m_lowerSpeedThreshold = 1.5f;

        /// <inheritdoc />
        public override void SetParameters(Dictionary<string, string> parameters)
        {
            // No parameters for this RTB.
        }

        protected virtual void Awake()
        {
            m_character = GetComponent<BaseCharacterController>();
            // Requires a BaseCharacterController with an asset controller, speed handler and
            // capsule collider; a WanderAvoidanceHandler is added if missing.
            m_assetController = m_character.GetAssetController();
            m_speedHandler = m_character.GetAssetController().GetComponent<CharacterSpeedHandler>();
            m_avoidanceHandler = m_character.GetAssetController().GetComponent<WanderAvoidanceHandler>();
            if (m_avoidanceHandler == null)
            {
                m_avoidanceHandler = m_character.GetAssetController().gameObject.AddComponent<WanderAvoidanceHandler>();
            }
            m_characterSize = m_character.GetCapsuleCollider().radius;
            m_minimumProjectionLength = m_characterSize * 2.0f;
        }

        /// <inheritdoc />
        protected override IEnumerator Execute()
        {
            if (m_character is PigCharacterController)
            {
                (m_character as PigCharacterController).RotateOnThreat = false;
            }

            CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            bool imminentCollision = false;
            Vector3 direction = Vector3.zero;
            m_destination = m_character.transform.position;
            while (m_character != null)
            {
                // Nested coroutines run on the character's MonoBehaviour rather than on this one.
                yield return m_character.StartCoroutine(GetRandomDestination());
                direction = m_destination - m_character.transform.position;

                // The turn takes 1.5 / speed seconds, e.g. 0.5 s at speed 3, along the
                // "wander_rotate" curve.
                yield return m_character.StartCoroutine(m_character.RotateToDirection(Quaternion.LookRotation((m_destination - m_character.transform.position).normalized), 1.5f / m_speedHandler.CurrentSettings.m_Speed, m_curveRotation));

                while (direction.sqrMagnitude > m_sqrDistanceThreshold)
                {
                    yield return null;

                    m_lowerSpeedThreshold = m_speedHandler.CurrentSettings.m_Speed / 3.0f;
                    direction = m_destination - m_character.transform.position;
                    RaycastHit hitInfo;
                    imminentCollision = CheckCollision(direction.normalized, out hitInfo);

                    // With an obstacle ahead, the character slows down, and the leg ends when
                    // Decelerate returns true.
                    if (imminentCollision && Decelerate(direction, hitInfo))
                    {
                        break;
                    }

                    // The base MoveTowardsDestination never ends the leg; overrides may.
                    if (!imminentCollision && MoveTowardsDestination(direction))
                    {
                        break;
                    }

                    // Animation speed is the fraction of the movement behaviour's max active
                    // speed.
                    m_assetController.UpdateSpeed(m_character.MoveSpeed.magnitude / m_character.MovementBehaviour.MaxActiveSpeed);
                }

                // Reset animation and MoveSpeed after destination has been met.
                m_character.MoveSpeed = Vector3.zero;
                m_assetController.UpdateSpeed(0.0f);
            }
        }

        /// <inheritdoc />
        protected override IEnumerator CleanUp()
        {
            if (m_character is PigCharacterController)
            {
                (m_character as PigCharacterController).RotateOnThreat = true;
            }
            yield break;
        }

        protected virtual bool Decelerate(Vector3 direction, RaycastHit hitInfo)
        {
            // Example: speed 4 gives a look-ahead of 8 and a lower threshold of 1.33. An obstacle
            // at 4 gives 4 × 4/8 × 0.75 = 1.5, so movement continues. At 3.5 the speed is 1.3125,
            // which ends the leg. An avoidance hit reports the character's own position, which
            // gives distance 0.
            float distance = (hitInfo.point - m_character.transform.position).magnitude;
            if (distance < m_minimumProjectionLength)
            {
                return true;
            } else
            {
                m_character.MoveSpeed = direction.normalized * GetModifiedSpeed(distance, m_speedHandler.CurrentSettings.m_Speed * m_projectionModifier, m_speedHandler.CurrentSettings.m_Speed);
                if (m_character.MoveSpeed.sqrMagnitude < (m_lowerSpeedThreshold * m_lowerSpeedThreshold))
                {
                    return true;
                }
            }

            return false;
        }

        protected virtual bool MoveTowardsDestination(Vector3 direction)
        {
            float speed = m_speedHandler.CurrentSettings.m_Speed;
            // Within one radius of the goal the speed eases down, floored at a third of full
            // speed. For example, with radius 0.5, speed 3 and distance 0.25, 3 × 0.5 × 0.75 =
            // 1.125, which stays above the floor of 1.
            if (direction.magnitude < (m_minimumProjectionLength * 0.5f))
            {
                speed = Mathf.Max(m_lowerSpeedThreshold, GetModifiedSpeed(direction.magnitude, (m_minimumProjectionLength * 0.5f), m_speedHandler.CurrentSettings.m_Speed));
            }
            m_character.MoveSpeed = direction.normalized * speed;
            return false;
        }

        protected IEnumerator GetRandomDestination()
        {
            bool free = false;
            m_destination = m_character.transform.position;
            // After 1000 candidates the last one is kept, even if it is blocked or close.
            int tries = 1000;

            while (!free || (m_character.transform.position - m_destination).sqrMagnitude < m_minimumSqrDistance)
            {
                // One candidate per frame, so the search can span many frames.
                yield return null;
                m_destination = new Vector3(Random.Range(m_xBounds.x, m_xBounds.y), 0.0f, Random.Range(m_zBounds.x, m_zBounds.y));
                RaycastHit hitInfo;
                // Only the direction toward the candidate is probed, up to the look-ahead
                // distance, not the whole path.
                free = !CheckCollision((m_destination - m_character.transform.position).normalized, out hitInfo);
                tries--;
                if (tries <= 0)
                {
                    break;
                }
            }
        }

        protected float GetModifiedSpeed(float currDist, float maxDist, float speed)
        {
            // Linear scale: currDist equal to maxDist gives 75% of speed.
            return speed * (currDist / maxDist) * m_decelerationModifier;
        }

        protected bool CheckCollision(Vector3 direction, out RaycastHit hitInfo)
        {
            // Wander avoidance handler check.
            if (m_avoidanceHandler.CheckCollision(m_character.transform.position + direction * m_projectionModifier, m_characterSize))
            {
                // A synthesized hit at the character's own position makes Decelerate see distance
                // 0.
                hitInfo = new RaycastHit();
                hitInfo.point = m_character.transform.position;
                return true;
            }

            if (m_character.CheckCollision(direction.normalized, out hitInfo, m_speedHandler.CurrentSettings.m_Speed * m_projectionModifier))
            {
                // A physics hit counts only if the avoidance handler also reports it.
                return m_avoidanceHandler.CheckCollision(hitInfo);
            }

            return false;
        }
    }

    /// <summary>
    /// Simple class that describes an action to be preformed by a character after a determined delay.
    /// </summary>
    public class DelayedImpact
    {
        /// <summary>
        /// Creates a new delayed impact object.
        /// </summary>
        /// <param name="delay">Delay until impact</param>
        /// <param name="impact">Action to take on impact</param>
        public DelayedImpact(float delay, System.Action impact)
        {
            m_Delay = delay;
            m_ImpactAction = impact;
        }

        /// <summary>
        /// Delay until impact
        /// </summary>
        public float m_Delay = 0.0f;

        /// <summary>
        /// Action to take on impact.
        /// </summary>
        public System.Action m_ImpactAction;
    }
}
