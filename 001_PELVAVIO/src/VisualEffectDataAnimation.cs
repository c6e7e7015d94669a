/*
 * Animator-driven visual effect data. VFXAnimationParameter describes one Animator parameter
 * write, and VisualEffectDataAnimation holds a list of them plus which side of the play data to
 * animate. Play resolves the Animator of the invoker or of each target and hands one
 * SetAnimatorParameter call per Animator to ExecuteEffect. It then invokes the play callback.
 * CopyData duplicates the parameter list entry by entry, so a copy can be edited without changing
 * its source.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class VFXAnimationParameter
{
    /// <summary>
    /// Only the value field that matches m_Type is used; a Trigger ignores all three.
    /// </summary>
    public string m_Name = string.Empty;
    public AnimatorControllerParameterType m_Type = AnimatorControllerParameterType.Trigger;
    public bool m_BoolValue;
    public int m_IntValue;
    public float m_FloatValue;
}

/// <summary>
/// Data container for visual effects which consist of animations.
/// </summary>
[Serializable]
public class VisualEffectDataAnimation : VisualEffectDataBase
{
    /// <summary>
    /// Animator target
    /// </summary>
    public VisualEffectTarget m_AnimatorTarget;

    /// <summary>
    /// Parameters for animator.
    /// </summary>
    public List<VFXAnimationParameter> m_Parameters = new List<VFXAnimationParameter>();

    /// <summary>
    /// Default constructor.
    /// </summary>
    public VisualEffectDataAnimation()
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="visualData">Source object to copy from</param>
    public VisualEffectDataAnimation(VisualEffectDataBase visualData) : base(visualData)
    {
    }

    /// <summary>
    /// Copies data from other source.
    /// </summary>
    /// <param name="visualData">Source object to copy from</param>
    protected override void CopyData(VisualEffectDataBase visualData)
    {
        // Base data is copied first; if the source is not animation data, the base part is still
        // copied and these fields keep their values.
        base.CopyData(visualData);
        VisualEffectDataAnimation animData = visualData as VisualEffectDataAnimation;
        if (animData == null)
        {
            DIContainer.Logger.Log(GetType(), "Can't copy data!");
            return;
        }

        // Copy parameters from source data but create new objects
        m_AnimatorTarget = animData.m_AnimatorTarget;
        // A new list of new parameter objects is built because the entries are reference types,
        // and sharing them would let edits to one copy change the other.
        m_Parameters = new List<VFXAnimationParameter>();
        foreach (VFXAnimationParameter originalParameter in animData.m_Parameters)
        {
            m_Parameters.Add(new VFXAnimationParameter());
            m_Parameters[m_Parameters.Count - 1].m_Name = originalParameter.m_Name;
            m_Parameters[m_Parameters.Count - 1].m_Type = originalParameter.m_Type;
            m_Parameters[m_Parameters.Count - 1].m_BoolValue = originalParameter.m_BoolValue;
            m_Parameters[m_Parameters.Count - 1].m_IntValue = originalParameter.m_IntValue;
            m_Parameters[m_Parameters.Count - 1].m_FloatValue = originalParameter.m_FloatValue;
        }
    }

    /// <summary>
    /// Executes a visual effect using animator.
    /// </summary>
    /// <param name="data">Data to execute this visual effect</param>
    public override void Play(VisualEffectPlayData data)
    {
        // With no parameters, Play returns at once and the callback is not invoked.
        if (m_Parameters.Count <= 0)
        {
            return;
        }

        // Figure out which animator is to animate
        List<Animator> targets = new List<Animator>();
        // A target value other than Origin or Target leaves the list empty, so only the callback
        // runs.
        switch (m_AnimatorTarget)
        {
            case VisualEffectTarget.Origin:
                Animator originAnimator = data.Invoker.GetComponent<Animator>();
                if (originAnimator == null)
                {
                    // The invoker's own Animator is preferred; otherwise the first one found in
                    // its children is used.
                    originAnimator = data.Invoker.GetComponentInChildren<Animator>();
                }

                if (originAnimator != null)
                {
                    targets.Add(originAnimator);
                }

                break;
                
            case VisualEffectTarget.Target:
                Animator targetAnimator = null;
                // Targets without any Animator are skipped, and each remaining one gets its own
                // parameter write.
                foreach (var target in data.Targets)
                {
                    targetAnimator = target.GetComponent<Animator>();
                    if (targetAnimator == null)
                    {
                        targetAnimator = target.GetComponentInChildren<Animator>();
                    }

                    if (targetAnimator == null)
                    {
                        continue;
                    }

                    targets.Add(targetAnimator);
                }

                break;
        }

        // Execute visual effect
        foreach (var target in targets)
        {
            if (target == null)
            {
                continue;
            }

            // Save instance for delegate function
            var anim = target;

            // Add animation effect to queue
            ExecuteEffect(() => this.SetAnimatorParameter(anim, m_Parameters));
        }

        // Invoke callback
        data.Callback?.Invoke(null);
    }

    /// <summary>
    /// Applies each parameter in list order with the setter that matches its type, covering all
    /// four AnimatorControllerParameterType values. Play passes m_Parameters through a lambda, so
    /// the list is read when the queued call runs, not when it is queued. VisualEffectDataCamera
    /// passes its own extended copy instead.
    /// </summary>
    protected void SetAnimatorParameter(Animator target, List<VFXAnimationParameter> parameters)
    {
        if (target == null)
        {
            return;
        }

        foreach (var parameter in parameters)
        {
            switch (parameter.m_Type)
            {
                case AnimatorControllerParameterType.Bool:
                    target.SetBool(parameter.m_Name, parameter.m_BoolValue);
                    break;
                case AnimatorControllerParameterType.Float:
                    target.SetFloat(parameter.m_Name, parameter.m_FloatValue);
                    break;
                case AnimatorControllerParameterType.Int:
                    target.SetInteger(parameter.m_Name, parameter.m_IntValue);
                    break;
                case AnimatorControllerParameterType.Trigger:
                    target.SetTrigger(parameter.m_Name);
                    break;
            }
        }
    }
}
