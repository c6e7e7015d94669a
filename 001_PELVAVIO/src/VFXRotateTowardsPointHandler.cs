/*
 * Turns this object about the world Y axis toward a point chosen when Adjust runs. Adjust picks
 * the source by m_targetPointType: the "targetpoint" entry (a Transform or a Vector3), the
 * "invoker" GameObject, or the "target" GameObject. Transform sources are stored in m_targetPoint,
 * and Update re-aims at them each frame while m_continuous is set. A Vector3 is aimed at once and
 * is not stored.
 */
using System.Collections.Generic;
using UnityEngine;

public class VFXRotateTowardsPointHandler : BaseVFXHandler
{
    public enum Axis
    {
        X,
        Y,
        Z
    }

    public enum TargetPoint
    {
        Default,
        Invoker,
        Target
    }

    [SerializeField]
    private TargetPoint m_targetPointType;

    [SerializeField]
    private bool m_invert;

    /// <summary>
    /// Set only from Transform or GameObject sources; Update follows it, and it stays set across
    /// later Adjust calls that find no Transform.
    /// </summary>
    private Transform m_targetPoint;

    [SerializeField]
    private bool m_continuous = true;

    [SerializeField]
    private Axis m_forwardAxis = Axis.Z;

    /// <summary>
    /// Per-component multiplier applied to the Euler angles after aiming; (0, 1, 0) keeps only yaw.
    /// </summary>
    private Vector3 m_rotationVector = Vector3.up;

    private void Awake()
    {
        m_rotationVector = Vector3.up;
    }

    public override void Adjust(GameObject anchorObject, Dictionary<string, object> parameters)
    {
        switch (m_targetPointType)
        {
            case TargetPoint.Invoker:
                SetupForOrigin(parameters);
                break;
            case TargetPoint.Target:
                SetupForTarget(parameters);
                break;
            case TargetPoint.Default:
            default:
                SetupForDefault(parameters);
                break;
        }
    }

    private void SetupForDefault(Dictionary<string, object> parameters)
    {
        // Get target point object
        object targetPointObject = null;
        // A missing key leaves the rotation and any previously stored target unchanged.
        if (!parameters.TryGetValue("targetpoint", out targetPointObject))
        {
            return;
        }

        // Save transform from target point object
        if (targetPointObject is Transform)
        {
            m_targetPoint = (Transform)targetPointObject;
            if (m_targetPoint != null)
            {
                RotateTowardsTarget(m_targetPoint.position);
            }
        }
        else if (targetPointObject is Vector3)
        {
            RotateTowardsTarget((Vector3)targetPointObject);
        }
    }

    private void SetupForOrigin(Dictionary<string, object> parameters)
    {
        // Get invoker object
        object invokerObject = null;
        if (!parameters.TryGetValue("invoker", out invokerObject))
        {
            return;
        }

        // Save transform from target point object
        if (invokerObject is GameObject)
        {
            GameObject invoker = (GameObject)invokerObject;
            if (invoker != null)
            {
                m_targetPoint = invoker.transform;
                if (m_targetPoint != null)
                {
                    RotateTowardsTarget(m_targetPoint.position);
                }
            }
        }
    }

    private void SetupForTarget(Dictionary<string, object> parameters)
    {
        // Get target object
        object targetObject = null;
        if (!parameters.TryGetValue("target", out targetObject))
        {
            return;
        }

        // Save transform from target point object
        if (targetObject is GameObject)
        {
            GameObject target = (GameObject)targetObject;
            if (target != null)
            {
                m_targetPoint = target.transform;
                if (m_targetPoint != null)
                {
                    RotateTowardsTarget(m_targetPoint.position);
                }
            }
        }
    }

    private void Update()
    {
        // Tracking happens only when a Transform was stored and continuous mode is on.
        if (m_targetPoint == null || !m_continuous)
        {
            return;
        }

        RotateTowardsTarget(m_targetPoint.position);
    }

    private void RotateTowardsTarget(Vector3 target)
    {
        // Get vector to target and correct its angle
        Vector3 vectorToTarget = (target - this.transform.position).normalized;
        // For an X or Y forward axis the direction is pre-rotated by a fixed 90° turn, about world
        // up or world right respectively, before LookRotation; Z uses the direction unchanged.
        switch (m_forwardAxis)
        {
            case Axis.X:
                vectorToTarget = Quaternion.AngleAxis(-90f, Vector3.up) * vectorToTarget;
                break;
            case Axis.Y:
                vectorToTarget = Quaternion.AngleAxis(90f, Vector3.right) * vectorToTarget;
                break;
            case Axis.Z:
                break;
        }

        // Inverting makes the object face directly away from the target.
        if (m_invert)
        {
            vectorToTarget = -vectorToTarget;
        }

        // Override rotation, but ignore pitch
        this.transform.rotation = Quaternion.LookRotation(vectorToTarget);

        // Example: a LookRotation with Euler angles (30, 120, 10) is reduced by the (0, 1, 0)
        // multiplier to (0, 120, 0), so the object only turns about world Y.
        Vector3 targetRotation = this.transform.eulerAngles;
        targetRotation.x *= m_rotationVector.x;
        targetRotation.y *= m_rotationVector.y;
        targetRotation.z *= m_rotationVector.z;
        this.transform.eulerAngles = targetRotation;
    }
}
