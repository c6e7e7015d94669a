/*
 * Orbits its object around the parent in the horizontal plane. The height and radius are captured
 * in Start, and the object turns each physics step by the current speed setting, read as degrees
 * per second. Start also resolves which CharacterSpeedHandler drives the orbit: the parent's, or
 * else one found on this object or its children, optionally copied onto a new handler on the
 * parent. Execute waits for a parent and handler, then each fixed step turns the direction about
 * the up axis, repositions the object and updates its facing.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Will rotate the GameObject around its parent.
    /// </summary>
    public class RotateAroundParentRealtimeBehaviour : BaseRealtimeBehaviour
    {
        /// <summary>
        /// Where to look when rotating.
        /// </summary>
        public enum Facing
        {
            /// <summary>
            /// Keeps the forward vector captured in Start.
            /// </summary>
            None,
            /// <summary>
            /// Looks along the orbit tangent: the outward direction turned +90° about up.
            /// </summary>
            Forward,
            /// <summary>
            /// Looks along the opposite tangent: the outward direction turned -90° about up.
            /// </summary>
            Backward,
            /// <summary>
            /// Looks away from the parent.
            /// </summary>
            Outward,
            /// <summary>
            /// Looks toward the parent.
            /// </summary>
            Inward
        }

        [SerializeField]
        private bool m_pushHandlerToParent = false;

        /// <summary>
        /// When true, the direction carried from the previous step is reused instead of being
        /// recomputed from the current offset to the parent. A parent's rotation then does not feed
        /// into the orbit.
        /// </summary>
        [SerializeField]
        private bool m_ignoreParentRotation = false;

        [SerializeField]
        private Facing m_facing = Facing.None;

        private CharacterSpeedHandler m_speedHandler = null;
        /// <summary>
        /// World y captured in Start; every step pins the object to it.
        /// </summary>
        private float m_height = 0.0f;
        /// <summary>
        /// Full 3D distance to the parent at Start, so any vertical offset is part of the radius; 0
        /// when there is no parent then.
        /// </summary>
        private float m_distanceToCenter = 0.0f;
        private Vector3 m_startFacing = Vector3.zero;

        /// <inheritdoc />
        public override void SetParameters(Dictionary<string, string> parameters)
        {
            // No parameters for this RTB.
        }

        private void Start()
        {
            GetSpeedHandler();
            m_height = transform.position.y;
            if (transform.parent != null)
            {
                m_distanceToCenter = (transform.position - transform.parent.position).magnitude;
            } else
            {
                m_distanceToCenter = 0.0f;
            }
            m_startFacing = transform.forward;
        }

        /// <inheritdoc />
        protected override IEnumerator Execute()
        {
            // Blocks until both a parent and a speed handler exist.
            yield return new WaitWhile(() => transform.parent == null || m_speedHandler == null);

            Vector3 direction = transform.position - transform.parent.position;
            // Flattening keeps the orbit horizontal; an object directly above its parent gets a
            // zero direction here.
            direction.y = 0;
            direction.Normalize();
            Vector3 position = Vector3.zero;
            Vector3 lastPosition = transform.position;

            // The orbit stops once the parent is detached, the handler is gone or its current
            // settings are null.
            while (transform.parent != null && m_speedHandler != null && m_speedHandler.CurrentSettings != null)
            {
                // Execute steps in fixed updates, where Time.deltaTime equals the fixed timestep.
                yield return new WaitForFixedUpdate();

                
                direction = GetDirection(direction);
                // For example, a parent at the origin, radius 2 and direction (1,0,0) give (2,
                // m_height, 0).
                position = transform.parent.position + (direction * m_distanceToCenter);
                position.y = m_height;
                transform.position = position;

                lastPosition = transform.position;

                SetFacing(direction);
            }
        }

        /// <inheritdoc />
        protected override IEnumerator CleanUp()
        {
            yield break;
        }

        /// <summary>
        /// Resolution order: the parent's handler first. Otherwise it looks on this object, then on
        /// its children, and either uses that handler or copies it to the parent. Any child handler
        /// that did not become the resolved one receives it as its Reference.
        /// </summary>
        private void GetSpeedHandler()
        {
            if (transform.parent == null)
            {
                return;
            }

            m_speedHandler = transform.parent.GetComponent<CharacterSpeedHandler>();
            CharacterSpeedHandler childSpeedHandler = GetComponent<CharacterSpeedHandler>();
            if (childSpeedHandler == null)
            {
                childSpeedHandler = GetComponentInChildren<CharacterSpeedHandler>();
            }
            if (m_speedHandler == null && childSpeedHandler != null)
            {
                if (m_pushHandlerToParent)
                {
                    List<SpeedSettings> settings = childSpeedHandler.GetAllSettings();
                    m_speedHandler = transform.parent.gameObject.AddComponent<CharacterSpeedHandler>();
                    // The new handler receives the child's settings list and start id, and starts
                    // from those start settings.
                    m_speedHandler.LoadSettings(settings);
                    m_speedHandler.StartSettingsId = childSpeedHandler.StartSettingsId;
                    m_speedHandler.UseStartSettings();
                } else
                {
                    m_speedHandler = childSpeedHandler;
                }
            }

            if (childSpeedHandler != null && childSpeedHandler != m_speedHandler)
            {
                childSpeedHandler.Reference = m_speedHandler;
            }
        }

        private Vector3 GetDirection(Vector3 direction)
        {
            if (!m_ignoreParentRotation)
            {
                direction = transform.position - transform.parent.position;
                direction.y = 0;
                direction.Normalize();
            }

            // Example: speed 90 and a fixed step of 0.02 give 1.8° per step. A negative speed
            // turns the other way, and the % 360 keeps a single step under one full turn.
            return Quaternion.AngleAxis(m_speedHandler.CurrentSettings.m_Speed * Time.deltaTime % 360.0f, Vector3.up) * direction;
        }

        private void SetFacing(Vector3 lastDirection)
        {
            Vector3 direction = Vector3.forward;
            switch (m_facing)
            {
                case Facing.None:
                    direction = m_startFacing;
                    break;

                case Facing.Forward:
                    // A quarter turn of the outward direction about up gives the tangent.
                    direction = Quaternion.AngleAxis(90.0f, Vector3.up) * lastDirection;
                    break;

                case Facing.Backward:
                    direction = Quaternion.AngleAxis(-90.0f, Vector3.up) * lastDirection;
                    break;

                case Facing.Outward:
                    direction = lastDirection;
                    break;

                case Facing.Inward:
                    direction = -lastDirection;
                    break;

            }

            // The y component is zeroed so the object only yaws and never pitches.
            direction.y = 0;
            transform.rotation = Quaternion.LookRotation(direction);
        }
    }
}
