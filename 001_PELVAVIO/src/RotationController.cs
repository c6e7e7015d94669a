/*
 * Spins an object about a chosen axis in FixedUpdate through a small state machine. StartRotation
 * enters Accelerating, which ramps speed by m_accelerationCurve, then Looping, which sets the
 * Euler angles from the start angles plus a full turn shaped by m_rotationCurve; StopRotation
 * enters Decelerating or goes straight to Static. m_duration is the time spent in the current
 * phase and is reset at each change. Each step that does not return early raises OnRotated, which
 * RotationControllerEvent listens to.
 */
using UnityEngine;
using System;

/// <summary>
/// Rotation controller. This class allows you to rotate objects. This class can be subclassed to create specialized behaviors.
/// </summary>
public class RotationController : MonoBehaviour
{
    [SerializeField]
    private Vector3 m_customAxis;

    [SerializeField]
    private float m_speedInAngles;

    [SerializeField]
    private bool m_executeOnStartUp = true;
    [SerializeField]
    private RotationControllerAxis m_rotationAxis = RotationControllerAxis.Y;
    [SerializeField]
    private RotationControllerSpace m_rotationSpace = RotationControllerSpace.Global;

    [SerializeField]
    private AnimationCurve m_rotationCurve = AnimationCurve.Linear(0, 0, 1, 1);
    [SerializeField]
    private AnimationCurve m_accelerationCurve = AnimationCurve.Linear(0, 0, 1, 1);
    [SerializeField]
    private AnimationCurve m_decelerationCurve = AnimationCurve.Linear(0, 1, 1, 0);

    [SerializeField]
    private float m_accelerationDuration;
    [SerializeField]
    private float m_decelerationDuration;
    private float m_duration, m_loopDuration;

    private Vector3 m_axis = Vector3.zero;
    private Vector3 m_startEulerAngles = Vector3.zero;

    private RotationControllerState m_currentState;


    public System.Action OnRotated;

    #region properties

    /// <summary>
    /// Gets a value indicating whether this <see cref="RotationController"/> is rotating.
    /// </summary>
    /// <value><c>true</c> if is rotating; otherwise, <c>false</c>.</value>
    public bool IsRotating
    {
        get
        {
            return m_currentState != RotationControllerState.Static;
        }
    }
    #endregion

    #region unity

    private void Start()
    {
        if (this.m_speedInAngles != 0.0f)
        {
            // One full turn takes 360 / |speed| seconds, e.g. 90 degrees per second gives a 4
            // second loop; zero speed leaves it unset, and FixedUpdate then does nothing.
            this.m_loopDuration = 360.0f / Mathf.Abs(this.m_speedInAngles);
        }

        if (this.m_executeOnStartUp)
        {
            this.StartRotation();
        }
    }

    private void FixedUpdate()
    {
        if (!this.IsRotating || this.m_speedInAngles == 0.0f)
        {
            return;
        }

        this.m_duration += Time.fixedDeltaTime;

        float rotationAngle = this.m_speedInAngles;
                
        if (this.m_rotationSpace == RotationControllerSpace.Global)
        {
            // For Global space the world axis is re-expressed in local space every step, since the
            // object's own rotation changes it.
            this.m_axis = this.GetAxis();
        }

        if (this.m_currentState == RotationControllerState.Accelerating)
        {
            // With a zero acceleration duration the first step switches straight to Looping.
            if (this.m_duration >= this.m_accelerationDuration)
            {

                this.m_currentState = RotationControllerState.Looping;
                this.m_duration = 0;
                this.m_startEulerAngles = this.transform.localEulerAngles;
            }
            else
            {
                // Speed scales with the curve at the fraction of the phase done, e.g. 0.5 s into a
                // 2 s ramp with the linear default gives half speed.
                rotationAngle = this.m_speedInAngles * this.m_accelerationCurve.Evaluate(this.m_duration / this.m_accelerationDuration);

                this.transform.Rotate(this.m_axis, rotationAngle * Time.fixedDeltaTime, Space.Self);
            }
        }

        // A step that just finished accelerating falls through here with m_duration 0, so the
        // curve at 0 applies, which leaves the angles unchanged under the default curve.
        if (this.m_currentState == RotationControllerState.Looping)
        {
            rotationAngle = 0.0f;
            if (this.m_speedInAngles != 0.0f)
            {
                // Wrapping keeps the fraction between 0 and 1; e.g. speed 90 with duration 5 s
                // wraps to 1 s, and the linear curve gives 90 degrees, negated for a negative
                // speed.
                this.m_duration %= 360.0f / Mathf.Abs(this.m_speedInAngles);
                rotationAngle = Mathf.Sign(this.m_speedInAngles) * 360.0f * this.m_rotationCurve.Evaluate(this.m_duration / this.m_loopDuration);
            }

            // Angles are set absolutely rather than accumulated, so the curve alone decides the
            // pose within each turn.
            this.transform.localEulerAngles = this.m_startEulerAngles + this.m_axis * rotationAngle;
        }

        if (this.m_currentState == RotationControllerState.Decelerating)
        {
            if (this.m_duration >= this.m_decelerationDuration)
            {

                // Returning here skips OnRotated for the final step.
                this.m_currentState = RotationControllerState.Static;
                return;
            }

            // The default deceleration curve falls from 1 to 0, tapering the speed to a stop over
            // m_decelerationDuration.
            rotationAngle = this.m_speedInAngles * this.m_decelerationCurve.Evaluate(this.m_duration / this.m_decelerationDuration);

            this.transform.Rotate(this.m_axis, rotationAngle * Time.fixedDeltaTime, Space.Self);
        }

        if (OnRotated != null)
        {
            OnRotated();
        }
    }
    #endregion

    #region public
    /// <summary>
    /// Returns the axis.
    /// </summary>
    /// <returns>The axis.</returns>
    public Vector3 GetAxis()
    {
        Vector3 rotationAxis = Vector3.zero;
        switch (this.m_rotationAxis)
        {
            case RotationControllerAxis.X:
                rotationAxis = Vector3.right;
                break;
            case RotationControllerAxis.Y:
                rotationAxis = Vector3.up;
                break;
            case RotationControllerAxis.Z:
                rotationAxis = Vector3.forward;
                break;
            case RotationControllerAxis.Custom:
                rotationAxis = this.m_customAxis;
                break;
        }

        switch (this.m_rotationSpace)
        {
            case RotationControllerSpace.Local:
               {
                   return rotationAxis.normalized;
               }
            default:
            case RotationControllerSpace.Global:
                {
                    // Global axes are converted into the object's local space, matching the
                    // Space.Self rotations above.
                    return this.transform.worldToLocalMatrix.MultiplyVector(rotationAxis).normalized;
                }
        }
    }

    /// <summary>
    /// Returns the axis in world space.
    /// </summary>
    /// <returns>The axis in world space.</returns>
    public Vector3 GetAxisInWorldSpace()
    {
        // Both spaces convert the local-space axis from GetAxis back to world space, so for Global
        // this yields the configured world axis again.
        Vector3 rotationAxis = this.GetAxis();
        switch (this.m_rotationSpace)
        {
            case RotationControllerSpace.Local:
                {
                    var localToWorldMatrix = this.transform.localToWorldMatrix;
                    var vec = localToWorldMatrix.MultiplyVector(rotationAxis);
                    return vec.normalized;
                }
            default:
            case RotationControllerSpace.Global:
                {
                    return this.transform.localToWorldMatrix.MultiplyVector(rotationAxis).normalized;
                }
        }
    }

    /// <summary>
    /// Starts the rotation.
    /// </summary>
    public void StartRotation()
    {
        this.m_currentState = RotationControllerState.Accelerating;
        this.m_duration = 0f;
        // Local axes are fixed once at start; Global ones are refreshed every step instead.
        if (this.m_rotationSpace == RotationControllerSpace.Local)
        {
            this.m_axis = this.GetAxis();
        }

    }

    /// <summary>
    /// Stops the rotation.
    /// </summary>
    public void StopRotation()
    {
        // Without a deceleration time the rotation stops at once, holding the current pose.
        this.m_currentState = (this.m_decelerationDuration > 0.0f) ? RotationControllerState.Decelerating : RotationControllerState.Static;
        this.m_duration = 0;
    }

    #endregion
}
