// Stands in for the maker's library (Chimera): the tween that moves its transform from a start to an end position over engine time.
using UnityEngine;

/// <summary>
/// The start is m_StartTransform's position (or, without one, the object's own position when
/// Play is called) plus m_StartOffset. The end is m_EndTransform's position (or, without one,
/// the object's position when Play was called) plus m_EndOffset; it is read again every frame,
/// so the tween follows a moving end transform. With m_UseLocalPosition the object's
/// localPosition is moved and the transforms' positions are taken in its parent's space.
/// </summary>
public class CHMotionTween : CHTween
{
    public Transform m_StartTransform;
    public Vector3 m_StartOffset;
    public Transform m_EndTransform;
    public Vector3 m_EndOffset;
    public bool m_UseLocalPosition;

    private Vector3 m_origin;
    private Vector3 m_startPosition;

    /// <summary>The position the tween set last (CurvedMotionTween adds its height to it).</summary>
    protected Vector3 LastPosition { get; private set; }

    /// <summary>The distance still to go from the current position to the end.</summary>
    public float GetMoveDistance()
    {
        return Vector3.Distance(CurrentPosition, EndPosition(IsPlaying ? m_origin : CurrentPosition));
    }

    public virtual MotionTweenSettings GetSettings()
    {
        return new MotionTweenSettings(this);
    }

    public void LoadSettings(MotionTweenSettings settings)
    {
        settings.SetTweenSettings(this);
    }

    protected override float BeginPlay()
    {
        m_origin = CurrentPosition;
        m_startPosition = (m_StartTransform != null ? PositionOf(m_StartTransform) : m_origin) + m_StartOffset;
        return Vector3.Distance(m_startPosition, EndPosition(m_origin));
    }

    protected override void ApplyProgress(float progressInTime)
    {
        Vector3 position = Interpolate(m_startPosition, EndPosition(m_origin), progressInTime);
        LastPosition = position;
        CurrentPosition = position;
    }

    private Vector3 EndPosition(Vector3 origin)
    {
        return (m_EndTransform != null ? PositionOf(m_EndTransform) : origin) + m_EndOffset;
    }

    private Vector3 CurrentPosition
    {
        get { return m_UseLocalPosition ? transform.localPosition : transform.position; }
        set
        {
            if (m_UseLocalPosition)
            {
                transform.localPosition = value;
            }
            else
            {
                transform.position = value;
            }
        }
    }

    private Vector3 PositionOf(Transform target)
    {
        if (m_UseLocalPosition && transform.parent != null)
        {
            return transform.parent.InverseTransformPoint(target.position);
        }
        return target.position;
    }
}
