using UnityEngine;
using System;

/// <summary>
/// Force controller. This class allows you to apply forces to rigid bodies. This class can be subclassed to create specialized behaviors.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class ForceController : MonoBehaviour
{
    /// <summary>
    /// Impulse applies force once. ContinuousForce keeps pushing in FixedUpdate until StopForce is
    /// called.
    /// </summary>
    [SerializeField]
    ForceControllerMode m_forceMode;
    [SerializeField]
    ForceControllerTargetType m_targetType;
    [SerializeField]
    Transform m_target;

    [SerializeField]
    float m_force = 10.0f;
    [SerializeField]
    Vector3 m_direction = Vector3.zero;
    [SerializeField]
    bool m_executeOnStartUp = true;
    [SerializeField]
    float m_delay;

    /// <summary>
    /// Random spread in degrees around the force direction, applied about two perpendicular axes.
    /// </summary>
    [SerializeField]
    [Range(0, 90)]
    float m_offsetAngle;
    [SerializeField]
    float m_torqueStrength;

    Rigidbody m_rigidbody;
    bool m_applyingForce;

    /// <summary>
    /// Gets a value indicating whether this <see cref="ForceController"/> is applying a continues force.
    /// </summary>
    /// <value><c>true</c> if is continues force running; otherwise, <c>false</c>.</value>
    public bool IsForceRunning
    {
        get { return m_applyingForce; }
    }

    public Transform ForceOrigin
    {
        get
        {
            return this.m_target;
        }
    }

    #region unity

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        this.m_rigidbody = this.GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        if (this.m_executeOnStartUp)
        {
            // A delay of zero applies the force at once; any other value goes through Invoke by
            // method name.
            if (m_delay == 0)
            {
                this.ApplyForce();
            }
            else
            {
                this.Invoke("ApplyForce", m_delay);
            }
            
        }
    }

    /// <summary>
    /// Fixeds the update.
    /// </summary>
    void FixedUpdate()
    {
        if (!this.IsForceRunning)
        {
            return;
        }

        float actualForce = GetActualForce();

        // Continuous force only pushes while the speed is below m_force. With m_force 10 it stops
        // pushing at 10 units per second, so m_force works as both strength and speed cap.
        if (this.m_rigidbody.velocity.magnitude < actualForce)
        {
            this.ApplyForce(actualForce);
        }
    }
    #endregion


    #region public
    /// <summary>
    /// Gets the actual force.
    /// </summary>
    /// <returns>The actual force.</returns>
    public float GetActualForce()
    {
        return this.m_force;
    }
    /// <summary>
    /// Gets the direction.
    /// </summary>
    /// <returns>The direction.</returns>
    public Vector3 GetDirection()
    {
        Vector3 direction = Vector3.zero;
        // For any other target type the push points away from m_target. With no target the
        // direction is zero and no force results.
        if (this.m_targetType == ForceControllerTargetType.Direction)
        {
            direction = this.m_direction;
        }
        else
        {
            if (this.ForceOrigin != null)
            {
                direction = this.transform.position - this.ForceOrigin.position;
            }
        }

        return direction.normalized;
    }
    /// <summary>
    /// Gets the offset angle.
    /// </summary>
    /// <returns>The offset angle.</returns>
    public float GetOffsetAngle()
    {
        return this.m_offsetAngle;
    }
    /// <summary>
    /// Applies the force.
    /// </summary>
    /// <param name="force">Force.</param>
    void ApplyForce(float force)
    {
        Vector3 direction = this.GetDirection();

        if (this.m_offsetAngle != 0)
        {				
            // Builds a frame looking along the direction so that its right and up axes are
            // perpendicular to it. A zero direction falls back to the identity frame.
            Matrix4x4 m = Matrix4x4.TRS(Vector3.zero, (direction != Vector3.zero ? Quaternion.LookRotation(direction) : Quaternion.identity), Vector3.one);
            			
            Vector3 axis = m.MultiplyVector(Vector3.right).normalized; 

			direction = Quaternion.AngleAxis(UnityEngine.Random.Range(-this.m_offsetAngle, this.m_offsetAngle), axis)*direction; 
            			
            axis = m.MultiplyVector(Vector3.up).normalized; 

			direction = Quaternion.AngleAxis(UnityEngine.Random.Range(-this.m_offsetAngle, this.m_offsetAngle), axis)*direction;
        }

        this.m_rigidbody.AddForce(direction.normalized * force, (this.m_forceMode == ForceControllerMode.Impulse) ? ForceMode.Impulse : ForceMode.Force);
        
        this.ApplyTorque(direction);
    }

    /// <summary>
    /// Applies the torque.
    /// </summary>
    /// <param name="direction">Direction.</param>
    private void ApplyTorque(Vector3 direction)
    {
        Vector3 axis = Vector3.zero;
        // Swizzling the direction's components gives a torque axis derived from the push
        // direction.
        axis.x = direction.z;
        axis.y = direction.x;
        axis.z = direction.y;

        // With m_torqueStrength at 0 the torque is zero.
        m_rigidbody.AddTorque(axis.normalized * m_torqueStrength);
    }
	    
    /// <summary>
    /// Applies the force.
    /// </summary>
    public void ApplyForce()
    {
        // Other modes apply nothing.
        switch (this.m_forceMode)
        {
            case ForceControllerMode.ContinuousForce:
                this.StartForce();
                break;
            case ForceControllerMode.Impulse:
                this.TriggerImpulse();
                break;
        }
    }

    /// <summary>
    /// Triggers the impulse.
    /// </summary>
    public void TriggerImpulse()
    {
        ApplyForce(GetActualForce());
    }
    /// <summary>
    /// Starts the continues force.
    /// </summary>
    public void StartForce()
    {
        this.m_applyingForce = true;
    }

    /// <summary>
    /// Stops the continues force.
    /// </summary>
    public void StopForce()
    {
        this.m_applyingForce = false;
    }
    #endregion
}
