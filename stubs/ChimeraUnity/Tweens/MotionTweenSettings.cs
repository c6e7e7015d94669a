// Stands in for the maker's library (Chimera): a copy of a motion tween's settings, to be put back on a tween later.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MotionTweenSettings
{
    public Transform m_StartTransform;
    public Vector3 m_StartOffset;
    public Transform m_EndTransform;
    public Vector3 m_EndOffset;
    public bool m_UseLocalPosition;
    public CHTween.TimingTypes m_Timing;
    public float m_DurationInSeconds;
    public float m_SpeedInUnitsSecond;
    public AnimationCurve m_AnimationCurve;
    public List<AnimationCurveForAxis> m_AnimationCurvesPerAxis;

    public MotionTweenSettings()
    {
    }

    public MotionTweenSettings(CHMotionTween tween)
    {
        m_StartTransform = tween.m_StartTransform;
        m_StartOffset = tween.m_StartOffset;
        m_EndTransform = tween.m_EndTransform;
        m_EndOffset = tween.m_EndOffset;
        m_UseLocalPosition = tween.m_UseLocalPosition;
        m_Timing = tween.m_Timing;
        m_DurationInSeconds = tween.m_DurationInSeconds;
        m_SpeedInUnitsSecond = tween.m_SpeedInUnitsSecond;
        m_AnimationCurve = tween.m_AnimationCurve;
        m_AnimationCurvesPerAxis = tween.m_AnimationCurvesPerAxis != null
            ? new List<AnimationCurveForAxis>(tween.m_AnimationCurvesPerAxis)
            : null;
    }

    public virtual void SetTweenSettings(CHMotionTween tween)
    {
        tween.m_StartTransform = m_StartTransform;
        tween.m_StartOffset = m_StartOffset;
        tween.m_EndTransform = m_EndTransform;
        tween.m_EndOffset = m_EndOffset;
        tween.m_UseLocalPosition = m_UseLocalPosition;
        tween.m_Timing = m_Timing;
        tween.m_DurationInSeconds = m_DurationInSeconds;
        tween.m_SpeedInUnitsSecond = m_SpeedInUnitsSecond;
        tween.m_AnimationCurve = m_AnimationCurve;
        tween.m_AnimationCurvesPerAxis = m_AnimationCurvesPerAxis != null
            ? new List<AnimationCurveForAxis>(m_AnimationCurvesPerAxis)
            : new List<AnimationCurveForAxis>();
    }
}
