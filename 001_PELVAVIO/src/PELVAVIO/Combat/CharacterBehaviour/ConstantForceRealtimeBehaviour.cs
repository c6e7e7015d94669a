/*
 * Pushes its object forward toward a target speed. Each frame of Execute it applies a force along
 * transform.forward scaled by m_speed, but only while the pushable's current speed is below that
 * target; the check compares squared magnitudes. The speed comes from the inspector or from a
 * "Speed" parameter, and both paths keep the squared copy in step. CleanUp applies a zero force.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Will add a constant force to the IPushable component on the same GameObject.
    /// </summary>
    public class ConstantForceRealtimeBehaviour : BaseRealtimeBehaviour
    {
        [SerializeField]
        private float m_speed = 0.0f;

        private IPushable m_pushable = null;
        /// <summary>
        /// Square of m_speed, compared against CurrentSpeed.sqrMagnitude; it must be refreshed
        /// whenever m_speed changes.
        /// </summary>
        private float m_sqrSpeed = 0.0f;

        /// <inheritdoc />
        public override void SetParameters(Dictionary<string, string> parameters)
        {
            string value = string.Empty;
            if (parameters.TryGetValue("Speed", out value))
            {
                float speed;
                // An unparsable value such as "fast" leaves both fields at their previous values.
                if (float.TryParse(value, out speed))
                {
                    m_speed = speed;
                    m_sqrSpeed = speed * speed;
                }
            }
        }

        private void Awake()
        {
            m_pushable = (IPushable)GetComponent(typeof(IPushable));
            m_sqrSpeed = m_speed * m_speed;
        }

        /// <inheritdoc />
        protected override IEnumerator Execute()
        {
            while (m_pushable != null)
            {
                // Waiting first means the first force lands one frame after Execute starts.
                yield return null;
                if (m_pushable.CurrentSpeed.sqrMagnitude < m_sqrSpeed)
                {
                    m_pushable.ApplyForce(transform.forward * m_speed);
                }
            }
        }

        /// <inheritdoc />
        protected override IEnumerator CleanUp()
        {
            if (m_pushable != null)
            {
                m_pushable.ApplyForce(Vector3.zero);
            }
            yield break;
        }
    }
}
