using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PELVAVIO.Shared;
using UnityEngine.Events;



[Serializable]
public class VFXBalancedAnimatorMapping
{

    public string m_BalancingParameter = string.Empty;
    public string m_TargetParameter = string.Empty;
    public AnimatorControllerParameterType m_TargetType = AnimatorControllerParameterType.Float;
}


/// <summary>
/// This handler is useful when one wants to link simulation balanced values (speed, damage, etc.) to values of an Mecanim Animator component.
/// The handler does not trigger the animation, it simply updates one or several values of the animator with balance values.
/// <see cref="VFXAnimatorHandler"/> comes handier when one wants to actually trigger a state transition or update the visualization.
/// </summary>
public class VFXBalancedAnimatorHandler : BaseVFXHandler
{

    [SerializeField]
    List<VFXBalancedAnimatorMapping> m_mappings;

    Animator m_animator;

    public override void Adjust(GameObject anchorObject, Dictionary<string,object> parameters)
    {
        m_animator = GetComponent<Animator>();

        if (m_animator == null)
            return;

        ApplyMappings(m_mappings, parameters);

    }

    /// <summary>
    /// A null or empty list does nothing.
    /// </summary>
    public void ApplyMappings(List<VFXBalancedAnimatorMapping> mappings , Dictionary<string,object> parameters )
    {
        if (mappings == null || mappings.Count <= 0)
            return;

        foreach (var mapping in mappings)
        {
            ApplyMapping(mapping,parameters);
        }
    }

    public void ApplyMapping(VFXBalancedAnimatorMapping mapping , Dictionary<string,object> parameters)
    {
        // A missing parameter key skips the mapping. Values of the wrong boxed type are also
        // ignored.
        if (mapping == null || !parameters.ContainsKey(mapping.m_BalancingParameter.ToLower()))
            return;

        string parameter = mapping.m_BalancingParameter.ToLower();

        switch (mapping.m_TargetType)
        {
            case AnimatorControllerParameterType.Float:
                if (parameters[parameter] is float)
                {
                    float fValue = (float)parameters[parameter];
                    m_animator.SetFloat(mapping.m_TargetParameter, fValue);
                }

                break;
            case AnimatorControllerParameterType.Int:
                if (parameters[parameter] is int)
                {
                    int iValue = (int)parameters[parameter];
                    m_animator.SetInteger(mapping.m_TargetParameter, iValue);
                }
                break;

            case AnimatorControllerParameterType.Bool:
                if (parameters[parameter] is bool)
                {
                    bool bValue = (bool)parameters[parameter];
                    m_animator.SetBool(mapping.m_TargetParameter, bValue);
                }
                break;
            case AnimatorControllerParameterType.Trigger:
                // A trigger mapping fires whenever the parameter is present, whatever its value.
                m_animator.SetTrigger(mapping.m_TargetParameter);
                break;
        }
    }
}
