/*
 * Applies a custom gravity force to the rigidbody every physics step. In Orientation mode the
 * force is fixed once in Start, pointing along the negative up axis of the gravity transform's
 * parent. In Position mode FixedUpdate recomputes it each step toward the gravity transform, or
 * toward the world origin when none is set. SizeScale multiplies either result by world X scale
 * when globalToLocal is set.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class ApplyGravityToRigidbody : MonoBehaviour
{
    [SerializeField]
    public Transform m_gravityTransform;
    [SerializeField]
    public ApplyGravityToRigidbodyTargetType m_targetType = ApplyGravityToRigidbodyTargetType.Orientation;
    [SerializeField]
    public float m_gravityStrength = 0.81f;
    [SerializeField]
    public bool globalToLocal;

    private Vector3 m_force;

    private Rigidbody m_rigidbody;

    // Use this for initialization
    void Awake()
    {
        // Cache
        if (m_rigidbody == null)
        {
            m_rigidbody = GetComponent<Rigidbody>();
        }
    }

    void Start()
    {
        if (m_targetType == ApplyGravityToRigidbodyTargetType.Orientation)
        {
            // This needs m_gravityTransform and its parent to be set. The value is not recomputed
            // if the parent rotates later.
            m_force = m_gravityStrength * m_gravityTransform.parent.up * -1 * SizeScale();
        }
    }

    public void FixedUpdate()
    {
        if (m_targetType == ApplyGravityToRigidbodyTargetType.Position)
        {
            // Normalizing keeps the force at m_gravityStrength whatever the distance. At the
            // target point itself the direction is zero and no force is added.
            m_force = m_gravityStrength * ((((m_gravityTransform != null) ? m_gravityTransform.position : Vector3.zero) - transform.position).normalized) * SizeScale();
        }

        // ForceMode.Force treats this as a continuous force, so mass and the fixed time step both
        // reduce its effect.
        m_rigidbody.AddForce(m_force, ForceMode.Force);
    }

    private float SizeScale()
    {
        return globalToLocal ? transform.lossyScale.x : 1;
    }
}
