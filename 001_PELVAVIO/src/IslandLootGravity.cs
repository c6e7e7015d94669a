/*
 * Throws a loot object outward from a tube centre and flies it by hand each physics step, bouncing
 * off surfaces until it slows to a stop. Awake finds CoreMapState through the registry or a scene
 * search and takes its tube centre and gravity strength. If no CoreMapState is found, Awake
 * returns without launching. ApplyForce aims outward from the centre with random tilt, stores the
 * result in m_velocity and also hands it to the rigidbody. FixedUpdate then pulls the velocity
 * back toward the centre, moves the transform itself, and after a short grace period sweeps for
 * hits.
 */
using System;
using UnityEngine;

public class IslandLootGravity : MonoBehaviour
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
    public Vector3 m_directionDelta;

    private Transform m_gravityTransform;
    private float m_gravityStrength = 0.81f;

    private Collider m_collider;

    private Vector3 m_gravityDirection;
    private Vector3 m_velocity = Vector3.zero;

    private Rigidbody m_rigidbody;

    /// <summary>
    /// This is true from launch until a slow bounce stops the object. While it is false,
    /// FixedUpdate does nothing.
    /// </summary>
    private bool m_started;

    /// <summary>
    /// Counted down by fixedDeltaTime from the first step after launch. With 0.15 s and a 0.02 s
    /// step, steps one to seven move without any sweep.
    /// </summary>
    private float m_physicDelay = 0.15f;

    private void Awake()
    {
        // Cache
        if (m_rigidbody == null)
        {
            m_rigidbody = GetComponent<Rigidbody>();
        }

        m_collider = this.gameObject.GetComponent<Collider>();

        CoreMapState coreMapState = null;

        if (MonoBehaviourRegistry.Instance != null)
        {
            coreMapState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
        }
        else
        {
            coreMapState = GameObject.FindObjectOfType<CoreMapState>();
        }

        if (coreMapState == null)
        {
            return;
        }

        m_gravityTransform = coreMapState.m_tubeCenter;
        m_gravityStrength = coreMapState.m_GravityStrength;

        if (m_rigidbody == null)
        {
            Debug.LogError("Could not find rigidbody");
        }

        if (m_executeOnStartUp)
        {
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
        m_started = true;

        if (m_gravityTransform)
        {
            m_collider.enabled = false;
            // The direction points from the tube centre to this object with X dropped, so the pull
            // later applied against it lies in the YZ plane.
            m_gravityDirection = transform.position - m_gravityTransform.position;
            m_gravityDirection.x = 0;
        }        

        Vector3 theDirection = new Vector3(UnityEngine.Random.Range(0, m_directionDelta.x * 2) - m_directionDelta.x,
                                           UnityEngine.Random.Range(0, m_directionDelta.y * 2) - m_directionDelta.y,
                                           UnityEngine.Random.Range(0, m_directionDelta.z * 2) - m_directionDelta.z);

        // The random vector is used as Euler angles in degrees to tilt the outward direction. With
        // m_directionDelta (10,0,0), the launch tilts by up to 10 degrees about X.
        theDirection = Quaternion.Euler(theDirection) * m_gravityDirection;

        m_velocity = theDirection.normalized * m_force;

        // The rigidbody also receives the same vector through AddForce, while FixedUpdate moves
        // the transform by m_velocity.
        m_rigidbody.AddForce(m_velocity, m_forceMode);
    }

    public void FixedUpdate()
    {
        if (!m_started)
        {
            return;
        }

        m_physicDelay -= Time.fixedDeltaTime;

        if (m_gravityTransform && m_velocity.magnitude > 0)
        {
            // Subtracting the outward direction pulls the object back toward the tube centre, by
            // m_gravityStrength per second.
            m_velocity = m_velocity - (m_gravityDirection.normalized * m_gravityStrength * Time.fixedDeltaTime);
        }

        Vector3 _motion = m_velocity * Time.fixedDeltaTime;

        RaycastHit hit = new RaycastHit();

        m_collider.enabled = true;

        if (m_physicDelay <= 0)
        {
            float sweepDistance = _motion.magnitude;
            bool booleanHitTest = false;

            // Sweeps are tried at lengths 0, 1, 2 and so on below the step length. For a 2.5 unit
            // step, lengths 0, 1 and 2 are tested, and any hit sets booleanHitTest.
            for(float i = 0; i < sweepDistance; i += 1)
            {
                if (m_rigidbody.SweepTest(_motion, out hit, i))
                {
                    booleanHitTest = true;
                }
            }

            if(!booleanHitTest)
            {
                // A full-length sweep runs only when none of the shorter ones hit.
                if (m_rigidbody.SweepTest(_motion, out hit, sweepDistance))
                {
                    booleanHitTest = true;
                }
            }

            // Without a hit the object moves the whole step length. With a hit it moves
            // hit.distance along the velocity direction.
            float t = sweepDistance;

            if (booleanHitTest)
            {
                t = hit.distance;
            }

            if (t < 0)
            {
                t = 0;
            }

            // Translate without a Space argument moves along the object's local axes.
            this.transform.Translate(m_velocity.normalized * t);

            if (booleanHitTest)
            {
                // The speed ends up at a quarter after reflecting and halving twice. Below 30 the
                // object stops and m_started goes false: speed 100 gives 25 and stops, while speed
                // 200 gives 50 and bounces on.
                m_velocity = Vector3.Reflect(m_velocity, hit.normal) / 2;

                m_velocity = m_velocity / 2;

                if (m_velocity.magnitude < 30)
                {
                    m_velocity = Vector3.zero; // stop the ring
                    m_started = false;
                }
            }
        }
        else
        {
            // During the grace period the object moves the full step with no collision check.
            this.transform.Translate(_motion);
        }

        m_collider.enabled = false;
    }
}
