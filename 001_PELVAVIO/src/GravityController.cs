/*
 * Pushes a rigidbody with a constant-strength force each physics step. GetDirection turns the
 * chosen orientation type into a unit vector, GetForce scales it by m_gravityStrength, and Start
 * caches the result; FixedUpdate recomputes it only for the Position type, so every other type
 * keeps the force computed at Start.
 */
using UnityEngine;

/// <summary>
/// Gravity controller.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class GravityController : MonoBehaviour
{
    [SerializeField]
    private GravityControllerOrientationType m_orientationType;
    [SerializeField]
    private Vector3 m_gravityDirection;
    [SerializeField]
    private Transform m_gravityOrigin;

    [SerializeField]
    private float m_gravityStrength = 0.81f;

    private Rigidbody m_rigidbody;

    private Vector3 m_force;

    #region Functions
    private void Awake()
    {
        this.m_rigidbody = this.GetComponent<Rigidbody>();
    }

    private void Start()
    {
        this.m_force = this.GetForce();
    }
    /// <summary>
    /// Update this instance.
    /// </summary>
    public void FixedUpdate()
    {
        
        // Position depends on where this object is, so its direction is refreshed every step.
        if (this.m_orientationType == GravityControllerOrientationType.Position)
        {
            this.m_force = this.GetForce();
        }
        this.m_rigidbody.AddForce(this.m_force, ForceMode.Force);
    }
    /// <summary>
    /// Gets the gravity direction.
    /// </summary>
    /// <returns>The gravity direction.</returns>
    public Vector3 GetDirection()
    {
        switch (this.m_orientationType)
        {
            case GravityControllerOrientationType.GlobalDirection:
                return m_gravityDirection.normalized;
            case GravityControllerOrientationType.ObjectDirection:
                if (this.m_gravityOrigin != null)
                {
                    // ObjectDirection rotates m_gravityDirection by the origin's transform,
                    // falling back to the raw vector without an origin.
                    return this.m_gravityOrigin.transform.localToWorldMatrix.MultiplyVector(this.m_gravityDirection).normalized;
                }

                return m_gravityDirection.normalized;
            case GravityControllerOrientationType.Position:
                if (this.m_gravityOrigin != null)
                {
                    // Pulls toward the origin, e.g. an origin at (0,10,0) with this object at the
                    // world origin gives (0,1,0).
                    return (this.m_gravityOrigin.position - this.transform.position).normalized;
                }
                break;
            case GravityControllerOrientationType.ObjectParent:
                if (this.m_gravityOrigin != null)
                {
                    Transform parent = this.m_gravityOrigin.parent;
                    if (parent != null)
                    {		
                        // Expresses m_gravityDirection in the parent's right, up and forward axes;
                        // a missing origin or parent yields no force.
                        return (this.m_gravityDirection.x*parent.right + this.m_gravityDirection.y*parent.up + this.m_gravityDirection.z*parent.forward).normalized;
                    }
                }

                break;
        }

        return Vector3.zero;
    }
    /// <summary>
    /// Gets the force.
    /// </summary>
    /// <returns>The force.</returns>
    public Vector3 GetForce()
    {
        // E.g. the default strength 0.81 with direction (0,-2,0) gives (0,-0.81,0); it is applied
        // with ForceMode.Force, so the acceleration it causes depends on the body's mass.
        return this.m_gravityStrength * this.GetDirection();
    }

    #endregion
}
