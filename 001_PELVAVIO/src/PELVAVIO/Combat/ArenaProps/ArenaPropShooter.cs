/*
 * Runs as a coroutine that turns a turret's top about the vertical axis toward a world point,
 * eased over time by m_TurnCurve. The turn direction and its sign come from flattened forward and
 * right vectors, which can be inverted. The duration is the angle divided by m_TurnSpeedInAngles.
 */
using System.Collections;
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    public class ArenaPropShooter : MonoBehaviour
    {
        public Transform m_TurretTop;
        public AnimationCurve m_TurnCurve;
        public float m_TurnSpeedInAngles = 45f;
        public bool m_InvertForward = true;

        private Vector3 m_target = Vector3.zero;

        private void Awake()
        {
            if (m_TurretTop == null)
            {
                m_TurretTop = transform;
            }
        }

        public IEnumerator RotateTurretToTarget(Vector3 target)
        {
            if (m_TurretTop == null)
                yield break;

            m_target = target;

            // target direction
            Vector3 direction = target - m_TurretTop.position;
            direction.y = 0;
            direction.Normalize();

            // curren forward
            Vector3 forward = m_InvertForward ? -m_TurretTop.forward : m_TurretTop.forward;
            forward.y = 0;
            forward.Normalize();

            // target angle
            float startAngle = m_TurretTop.localEulerAngles.y;
            float forwardDotRight = Vector3.Dot(m_InvertForward ? -m_TurretTop.right : m_TurretTop.right, direction);
            // The sign of the right-vector dot product picks which way to turn, and Mathf.Sign
            // returns 1 for 0. Example: a target 90 degrees to the right with a start angle of 10
            // gives a finalAngle of 100.
            float finalAngle = startAngle + Vector3.Angle(forward, direction) * Mathf.Sign(forwardDotRight);

            // turn duration
            float duration = Vector3.Angle(forward, direction) / m_TurnSpeedInAngles;

            float timer = 0;
            // update animation
            while (timer < duration)
            {
                timer += Time.deltaTime;

                Vector3 euler = m_TurretTop.localEulerAngles;
                // Clamping keeps the curve sampled in 0..1 even when the last frame overshoots
                // duration.
                euler.y = Mathf.LerpAngle(startAngle, finalAngle, m_TurnCurve.Evaluate(Mathf.Clamp01(timer / duration)));
                m_TurretTop.localEulerAngles = euler;

                yield return null;
            }

            // Snaps to the exact final angle after the loop.
            Vector3 finalEuler = m_TurretTop.localEulerAngles;
            finalEuler.y = finalAngle;
            m_TurretTop.localEulerAngles = finalEuler;
        }
    }
}
