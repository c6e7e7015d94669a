/*
 * Fires m_Action once each time the controlled object's Euler angle on one axis passes
 * m_triggerAngle in the chosen direction. It hooks RotationController's OnRotated, so the check
 * runs after each rotating physics step. m_triggered blocks repeats until the angle wraps around,
 * which shows up as a step that moves against the chosen direction.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(RotationController))]
public class RotationControllerEvent : MonoBehaviour
{
    public enum Axis
    {
        X,
        Y,
        Z,
    }

    public enum Direction
    {
        Clockwise,
        CounterClockwise
    }

    [SerializeField]
    private Axis m_triggerAxis = Axis.Y;
    [SerializeField]
    private RotationControllerSpace m_space;
    [Range(0, 360)]
    [SerializeField]
    private float m_triggerAngle;
    [SerializeField]
    private Direction m_direction;

    public UnityEvent m_Action;
    private RotationController m_controller;

    private float m_lastAngle;
    private bool m_triggered;


    private void Awake()
    {
        this.m_controller = this.GetComponent<RotationController>();
        // Removing before adding prevents a second subscription if the handler is already
        // attached.
        this.m_controller.OnRotated -= Trigger;
        this.m_controller.OnRotated += Trigger;
    }
    private void OnDestroy()
    {
        if (this.m_controller != null)
        {
            this.m_controller.OnRotated -= Trigger;
        }
    }

    private void Trigger()
    {
        float currentAngle = this.GetCurrentAngle();

        // Re-arms on a backward step, e.g. clockwise from 359 to 2, since 2 is not at or above
        // 359.
        if (this.m_triggered)
        {
            bool passedAngle = this.HasPassedAngle(currentAngle, this.m_lastAngle);

            if (!passedAngle)
            {
                this.m_triggered = false;
            }
        }

        if (!this.m_triggered)
        {
            // E.g. clockwise with trigger 90: 80 does not fire, 95 fires, and later steps wait for
            // the wrap.
            bool passedAngle = this.HasPassedAngle(currentAngle, this.m_triggerAngle);

            if (passedAngle)
            {
                this.m_Action.Invoke();
                this.m_triggered = true;
            }
        }
        m_lastAngle = currentAngle;
    }

    private float GetCurrentAngle()
    {
        Vector3 angles = Vector3.zero;

        switch (this.m_space)
        {
            case RotationControllerSpace.Local:
                // Euler angles come back between 0 and 360, matching m_triggerAngle's range.
                angles = this.transform.localEulerAngles;
                break;
            default:
            case RotationControllerSpace.Global:
                angles = this.transform.eulerAngles;
                break;
        }

        switch (this.m_triggerAxis)
        {
            case Axis.X:
                return angles.x;
            case Axis.Y:
                return angles.y;
            case Axis.Z:
                return angles.z;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Clockwise here means an increasing angle, CounterClockwise a decreasing one.
    /// </summary>
    private bool HasPassedAngle(float currentAngle, float checkAngle)
    {
        switch (this.m_direction)
        {
            case Direction.CounterClockwise:
                {
                    return currentAngle <= checkAngle;
                }
            default:
            case Direction.Clockwise:
                {
                    return currentAngle >= checkAngle;
                }
        }
    }
}
