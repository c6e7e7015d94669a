/*
 * Launches an object along a randomized or target-based direction, then moves it by hand each
 * physics step, pulling it toward a gravity transform and bouncing off whatever a rigidbody sweep
 * hits. Awake caches the Rigidbody and Collider and, when m_executeOnStartUp is set, calls
 * ApplyForce at once or after m_delay seconds. In Direction mode ApplyForce stores the launch
 * velocity in m_velocity, which FixedUpdate integrates and moves the transform by. In Position
 * mode it gives the rigidbody an AddForce push and leaves m_velocity as it was. FixedUpdate turns
 * the collider on only around its sweep.
 */
using System;
using UnityEngine;

public class ApplyForceAndGravityToRigidbody : MonoBehaviour
{
    [SerializeField]
    public bool m_executeOnStartUp = true;
    [SerializeField]
    public float m_delay;
    [SerializeField]
    public float m_force = 10;
    [SerializeField]
    public ForceMode m_forceMode = ForceMode.Impulse;
    [SerializeField]
    public ApplyForceToRigidbodyTargetType TargetType;
    [SerializeField]
    public Transform m_target;
    [SerializeField]
    public Vector3 m_direction;
    [SerializeField]
    public Vector3 m_directionDelta;

    [SerializeField]
    public Transform m_gravityTransform;
    [SerializeField]
    public float m_gravityStrength = 0.81f;

    private Collider m_collider;

    private Vector3 m_gravityDirection;
    private Vector3 m_velocity = Vector3.zero;

    [SerializeField]
    private float m_torqueStrength;

    private Rigidbody m_rigidbody;

    private void Awake()
    {
        // Cache
        if (m_rigidbody == null)
        {
            m_rigidbody = GetComponent<Rigidbody>();
        }

        m_collider = this.gameObject.GetComponent<Collider>();

        if (m_rigidbody == null)
        {
            Debug.LogError("Could not find rigidbody");
        }

        if (m_executeOnStartUp)
        {
            // A delay of exactly zero runs ApplyForce in this frame. Any other value goes through
            // Invoke by method name, so renaming ApplyForce would break the delayed path.
            if (m_delay == 0)
            {
                ApplyForce();
            }
            else
            {
                Invoke("ApplyForce", m_delay);
            }
        }
    }

    public void ApplyForce()
    {
        if (m_gravityTransform)
        {
            m_collider.enabled = false;
        }

        if (m_gravityTransform)
        {
            // Gravity points from this object toward the gravity transform with X dropped. For
            // example, object (3,0,0) and gravity (5,2,0) give (2,2,0), then (0,2,0).
            m_gravityDirection = m_gravityTransform.position - transform.position;
            m_gravityDirection.x = 0;
        }

        if (TargetType == ApplyForceToRigidbodyTargetType.Direction)
        {
            Vector3 theDirection = m_direction;
            // Each axis gets a uniform offset in [-delta, +delta]. With delta.x = 0.5, X shifts by
            // between -0.5 and +0.5.
            theDirection.x = theDirection.x + (UnityEngine.Random.Range(0, m_directionDelta.x * 2) - m_directionDelta.x);
            theDirection.y = theDirection.y + (UnityEngine.Random.Range(0, m_directionDelta.y * 2) - m_directionDelta.y);
            theDirection.z = theDirection.z + (UnityEngine.Random.Range(0, m_directionDelta.z * 2) - m_directionDelta.z);

            // m_force becomes the speed in units per second that FixedUpdate moves the object at.
            m_velocity = theDirection.normalized * m_force;

            ApplyTorque(theDirection);
        }
        else if (TargetType == ApplyForceToRigidbodyTargetType.Position)
        {
            Vector3 theDirection = transform.position;

            if (m_target)
            {
                // The direction runs from the target, or from the m_direction point when no target
                // is set, toward this object, so the push is away from that point.
                theDirection = theDirection - m_target.position;
            }
            else
            {
                theDirection = theDirection - m_direction;
            }

            m_rigidbody.AddForce(theDirection.normalized * m_force, m_forceMode);

            ApplyTorque(theDirection);
        }
    }

    private void ApplyTorque(Vector3 _direction)
    {
        // The torque axis is the direction with its components rotated from (x,y,z) to (z,x,y), so
        // (1,0,0) spins about Y. A zero direction normalizes to zero and adds no torque.
        Vector3 axis = Vector3.zero;
        axis.x = _direction.z;
        axis.y = _direction.x;
        axis.z = _direction.y;

        m_rigidbody.AddTorque(axis.normalized * (m_torqueStrength));
    }

    public void FixedUpdate()
    {
        // Gravity accumulates only while the object is moving, so a velocity zeroed after a bounce
        // stays zero.
        if (m_gravityTransform && m_velocity.magnitude > 0)
        {
            // Unscaled time is used, so Time.timeScale does not slow this motion.
            m_velocity = m_velocity + (m_gravityDirection.normalized * m_gravityStrength * Time.unscaledDeltaTime);
        }

        Vector3 _motion = m_velocity * Time.unscaledDeltaTime;

        RaycastHit hit = new RaycastHit();

        m_collider.enabled = true;

        if (m_rigidbody.SweepTest(_motion, out hit, _motion.magnitude))
        {
            // On a hit the object stops 0.01 units short of the contact, clamped at zero when the
            // contact is closer than that.
            float t = hit.distance - 0.01f;

            if (t < 0)
            {
                t = 0;
            }

            this.transform.Translate(m_velocity.normalized * t, Space.World);

            // Reflecting and then halving twice leaves a quarter of the speed. Speed 60 bounces on
            // at 15, while speed 36 drops to 9 and is stopped.
            m_velocity = Vector3.Reflect(m_velocity, hit.normal) / 2;

            m_velocity = m_velocity / 2;

            if (m_velocity.magnitude < 10)
                m_velocity = Vector3.zero; // stop the ring
        }
        else
        {
            this.transform.Translate(_motion, Space.World);
        }

        m_collider.enabled = false;
    }
}
