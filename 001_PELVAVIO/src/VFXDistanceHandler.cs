/*
 * Rotates a list of target transforms between per-element minimum and maximum Euler angles. The
 * blend depends on where this object sits along world Z between -10 and 10, and the direction of
 * that scale flips with the side the "target" object is on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class VFXDistanceElement
{
    public Transform m_Target;
    public Vector3 m_MinRotation;
    public Vector3 m_MaxRotation;

    /// <summary>
    /// Interpolation is not clamped: distance 0 gives m_MinRotation, 1 gives m_MaxRotation, 0.5 the
    /// midpoint, and values outside 0..1 extrapolate.
    /// </summary>
    public Vector3 GetEulerRotation(float distance)
    {
        return m_MinRotation + distance * (m_MaxRotation - m_MinRotation);
    }
}

public class VFXDistanceHandler : BaseVFXHandler
{
    private const float m_minimumDistance = -10f;
    private const float m_maximumDistance = 10f;

    [SerializeField]
    private List<VFXDistanceElement> m_distanceElements = new List<VFXDistanceElement>();

    public override void Adjust(GameObject anchorObject, Dictionary<string, object> parameters)
    {
        // Find distance to left or right end of arena
        float distanceToEnd = m_minimumDistance;
        object obj = null;
        // Without a GameObject under "target", the -10 default makes the scale run from -10 to 10.
        if (parameters.TryGetValue("target", out obj))
        {
            GameObject target = obj as GameObject;
            if (target != null)
            {
                distanceToEnd = target.transform.position.z;
            }
        }

        // Get min and max
        float min = (distanceToEnd < 0f ? m_minimumDistance : m_maximumDistance);
        // Example: a target at z = 3 gives min 10 and max -10, so this object at z = 5 yields (5 -
        // 10) / (-20) = 0.25; with the target at z = -3 the same position yields 0.75.
        float max = (distanceToEnd < 0f ? m_maximumDistance : m_minimumDistance);

        // Evaluate current distance
        float factor = (this.transform.position.z - min) / (max - min);

        foreach (VFXDistanceElement element in m_distanceElements)
        {
            element.m_Target.localEulerAngles = element.GetEulerRotation(factor);
        }
    }
}
