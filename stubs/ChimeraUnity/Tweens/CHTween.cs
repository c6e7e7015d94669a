// Stands in for the maker's library (Chimera): what the motion and rotation tweens share (timing, curves, play state).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Play starts the tween from its start value; each Update advances it by the engine's frame
/// time until Duration has passed, then Finished is raised once. With TimingTypes.Duration the
/// tween lasts m_DurationInSeconds; with TimingTypes.UnitsPerSecond it lasts the distance between
/// start and end divided by m_SpeedInUnitsSecond. m_AnimationCurve maps the time progress (0..1)
/// to the value progress; without a curve the progress is linear. A curve in
/// m_AnimationCurvesPerAxis replaces it for its axis.
/// </summary>
public abstract class CHTween : MonoBehaviour, ITween
{
    public enum TimingTypes
    {
        Duration,
        UnitsPerSecond
    }

    public TimingTypes m_Timing = TimingTypes.Duration;
    public float m_DurationInSeconds = 1f;
    public float m_SpeedInUnitsSecond = 1f;
    public AnimationCurve m_AnimationCurve;
    public List<AnimationCurveForAxis> m_AnimationCurvesPerAxis = new List<AnimationCurveForAxis>();

    /// <summary>How long the running (or last) play lasts, in seconds.</summary>
    protected float m_KeyDuration;

    private float m_elapsed;
    private bool m_isPlaying;
    private bool m_finishPending;

    public event Action Finished;

    public bool IsPlaying
    {
        get { return m_isPlaying; }
    }

    public float Duration
    {
        get { return m_KeyDuration; }
    }

    /// <summary>0 at the start, 1 at the end of the play.</summary>
    public float ProgressInTime
    {
        get
        {
            if (m_KeyDuration <= 0f)
            {
                return m_isPlaying ? 0f : 1f;
            }
            return Mathf.Clamp01(m_elapsed / m_KeyDuration);
        }
    }

    public virtual void Play()
    {
        float distance = BeginPlay();
        if (m_Timing == TimingTypes.Duration)
        {
            m_KeyDuration = Mathf.Max(0f, m_DurationInSeconds);
        }
        else
        {
            m_KeyDuration = m_SpeedInUnitsSecond > 0f ? distance / m_SpeedInUnitsSecond : 0f;
        }
        m_elapsed = 0f;
        m_finishPending = false;
        m_isPlaying = true;
        ApplyProgress(0f);
    }

    /// <summary>Stops where the tween is; Finished is not raised.</summary>
    public void Stop()
    {
        m_isPlaying = false;
        m_finishPending = false;
    }

    /// <summary>Stops and rewinds the time, so the next Play starts afresh.</summary>
    public void Reset()
    {
        Stop();
        m_elapsed = 0f;
    }

    /// <summary>The value of m_AnimationCurve at the current time progress.</summary>
    public float EvaluateCurve()
    {
        return m_AnimationCurve != null ? m_AnimationCurve.Evaluate(ProgressInTime) : ProgressInTime;
    }

    protected virtual void Update()
    {
        if (!m_isPlaying)
        {
            return;
        }
        CheckAndUpdatePassedTime();
        ApplyProgress(ProgressInTime);
        RaiseFinishedIfPending();
    }

    protected virtual void LateUpdate()
    {
        RaiseFinishedIfPending();
    }

    /// <summary>Advances the time by the frame time; at the end the tween stops playing.</summary>
    protected void CheckAndUpdatePassedTime()
    {
        if (!m_isPlaying)
        {
            return;
        }
        m_elapsed = Mathf.Min(m_elapsed + Time.deltaTime, m_KeyDuration);
        if (m_elapsed >= m_KeyDuration)
        {
            m_isPlaying = false;
            m_finishPending = true;
        }
    }

    /// <summary>The value progress of one axis for a time progress.</summary>
    protected float EvaluateAxis(AnimationCurveForAxis.Axis axis, float progressInTime)
    {
        if (m_AnimationCurvesPerAxis != null)
        {
            foreach (AnimationCurveForAxis curve in m_AnimationCurvesPerAxis)
            {
                if (curve != null && curve.m_Axis == axis && curve.m_AnimationCurve != null)
                {
                    return curve.m_AnimationCurve.Evaluate(progressInTime);
                }
            }
        }
        return m_AnimationCurve != null ? m_AnimationCurve.Evaluate(progressInTime) : progressInTime;
    }

    protected Vector3 Interpolate(Vector3 from, Vector3 to, float progressInTime)
    {
        return new Vector3(
            Lerp(from.x, to.x, EvaluateAxis(AnimationCurveForAxis.Axis.X, progressInTime)),
            Lerp(from.y, to.y, EvaluateAxis(AnimationCurveForAxis.Axis.Y, progressInTime)),
            Lerp(from.z, to.z, EvaluateAxis(AnimationCurveForAxis.Axis.Z, progressInTime)));
    }

    /// <summary>Not clamped, so a curve going below 0 or above 1 overshoots the start or end.</summary>
    private static float Lerp(float from, float to, float progress)
    {
        return from + (to - from) * progress;
    }

    /// <summary>Takes the start and end values for a new play and returns the distance between them.</summary>
    protected abstract float BeginPlay();

    /// <summary>Moves the transform to the value at this time progress.</summary>
    protected abstract void ApplyProgress(float progressInTime);

    private void RaiseFinishedIfPending()
    {
        if (!m_finishPending)
        {
            return;
        }
        m_finishPending = false;
        if (Finished != null)
        {
            Finished();
        }
    }
}
