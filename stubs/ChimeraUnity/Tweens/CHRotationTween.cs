// Stands in for the maker's library (Chimera): the tween that turns its transform from a start to an end rotation over engine time.
using UnityEngine;

/// <summary>
/// Rotations are Euler angles, each axis moved on its own from start to end (so 350 to 10 turns
/// the long way; callers pick the angles). The start is m_StartRotationTransform's rotation when
/// set, else m_StartRotation; the end likewise. The local rotation is turned unless
/// m_NotUseLocalRotation is set. For TimingTypes.UnitsPerSecond the distance is in degrees.
/// </summary>
public class CHRotationTween : CHTween
{
    public Vector3 m_StartRotation;
    public Vector3 m_EndRotation;
    public Transform m_StartRotationTransform;
    public Transform m_EndRotationTransform;
    public bool m_NotUseLocalRotation;

    private Vector3 m_start;
    private Vector3 m_end;

    protected override float BeginPlay()
    {
        m_start = m_StartRotationTransform != null ? AnglesOf(m_StartRotationTransform) : m_StartRotation;
        m_end = m_EndRotationTransform != null ? AnglesOf(m_EndRotationTransform) : m_EndRotation;
        return Vector3.Distance(m_start, m_end);
    }

    protected override void ApplyProgress(float progressInTime)
    {
        Vector3 angles = Interpolate(m_start, m_end, progressInTime);
        if (m_NotUseLocalRotation)
        {
            transform.eulerAngles = angles;
        }
        else
        {
            transform.localEulerAngles = angles;
        }
    }

    private Vector3 AnglesOf(Transform target)
    {
        return m_NotUseLocalRotation ? target.eulerAngles : target.localEulerAngles;
    }
}
