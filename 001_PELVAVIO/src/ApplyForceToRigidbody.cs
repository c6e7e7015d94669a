/*
 * Gives a rigidbody one push plus a spin, along a randomized direction or away from a point, at
 * startup or whenever ApplyForce is called. Awake caches the Rigidbody. Start works out
 * m_actualForce, optionally scaled by world X scale, and then fires ApplyForce immediately or
 * after m_delay. ApplyForce reads m_actualForce, so a call made before Start has run pushes with
 * zero force.
 */
using System;
using UnityEngine;

public class ApplyForceToRigidbody : MonoBehaviour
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
    public ApplyForceToRigidbodyTargetType m_targetType;
    [SerializeField]
    public bool m_globalToLocal = false;
    /// <summary>
    /// This is the force that is actually applied. Start sets it from m_force and m_globalToLocal.
    /// </summary>
    private float m_actualForce;
    [SerializeField]
    public Transform m_target;
    [SerializeField]
    public Vector3 m_direction;
    [SerializeField]
    public Vector3 m_directionDelta;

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

        if (m_rigidbody == null)
        {
            Debug.LogError("Could not find rigidbody");
        }
    }

    private void Start()
    {
        if (m_globalToLocal)
        {
            // With m_globalToLocal, the force follows world X scale: m_force 10 on an object with
            // lossyScale.x 0.5 gives 5.
            m_actualForce = m_force * transform.lossyScale.x;
        }
        else
        {
            m_actualForce = m_force;
        }

        if (m_executeOnStartUp)
        {
            if (m_delay == 0)
            {
                ApplyForce();
            }
            else
            {
                // Invoke finds the method by name, so this depends on ApplyForce keeping its name.
                Invoke("ApplyForce", m_delay);
            }
        }
    }

    public void ApplyForce()
    {
        if (m_targetType == ApplyForceToRigidbodyTargetType.Direction)
        {
            Vector3 theDirection = m_direction;
            // Each axis gets a uniform offset in [-delta, +delta], computed as Random.Range(0,
            // 2*delta) - delta.
            theDirection.x = theDirection.x + (UnityEngine.Random.Range(0, m_directionDelta.x * 2) - m_directionDelta.x);
            theDirection.y = theDirection.y + (UnityEngine.Random.Range(0, m_directionDelta.y * 2) - m_directionDelta.y);
            theDirection.z = theDirection.z + (UnityEngine.Random.Range(0, m_directionDelta.z * 2) - m_directionDelta.z);

            m_rigidbody.AddForce(theDirection.normalized * m_actualForce, m_forceMode);

            ApplyTorque(theDirection);
        }
        else if (m_targetType == ApplyForceToRigidbodyTargetType.Position)
        {
            Vector3 theDirection = transform.position;

            if (m_target)
            {
                // Subtracting the target from this object's position points the push away from the
                // target, or away from the m_direction point when no target is set.
                theDirection = theDirection - m_target.position;
            }
            else
            {
                theDirection = theDirection - m_direction;
            }

            // The force mode set in the inspector decides how AddForce applies this vector.
            // Impulse and Force divide by mass, while VelocityChange and Acceleration ignore it.
            m_rigidbody.AddForce(theDirection.normalized * m_actualForce, m_forceMode);

            ApplyTorque(theDirection);
        }
    }

    private void ApplyTorque(Vector3 _direction)
    {
        // The axis is the direction with components rotated (x,y,z) to (z,x,y). A zero direction
        // normalizes to zero and adds no torque.
        Vector3 axis = Vector3.zero;
        axis.x = _direction.z;
        axis.y = _direction.x;
        axis.z = _direction.y;

        m_rigidbody.AddTorque(axis.normalized * (m_torqueStrength));
    }
}
