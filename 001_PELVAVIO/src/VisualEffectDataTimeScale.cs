using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data container for visual effects which change the time scale, through the parameters of the
/// time scale manager's animator (e.g. "SlowMotionFactor").
/// </summary>
[Serializable]
public class VisualEffectDataTimeScale : VisualEffectDataAnimation
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public VisualEffectDataTimeScale()
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="visualData">Source object to copy from</param>
    public VisualEffectDataTimeScale(VisualEffectDataBase visualData) : base(visualData)
    {
    }

    /// <summary>
    /// Executes a visual effect using the time scale animator.
    /// </summary>
    /// <param name="data">Data to execute this visual effect</param>
    public override void Play(VisualEffectPlayData data)
    {
        // Without parameters nothing is queued and the callback does not run.
        if (m_Parameters.Count <= 0)
        {
            return;
        }

        if (MonoBehaviourRegistry.Instance == null)
        {
            return;
        }

        TimeScaleMgr timeScaleMgr = MonoBehaviourRegistry.Instance.GetMonoBehaviour<TimeScaleMgr>();
        if (timeScaleMgr == null || timeScaleMgr.m_TimeScaleAnimator == null)
        {
            return;
        }

        // Save instance for delegate function
        Animator anim = timeScaleMgr.m_TimeScaleAnimator;
        List<VFXAnimationParameter> parameters = m_Parameters;

        // Execute
        ExecuteEffect(() => this.SetAnimatorParameter(anim, parameters));

        // Invoke callback
        data.Callback?.Invoke(null);
    }
}
