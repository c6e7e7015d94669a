/*
 * VFXTriggerAnimatorInfo describes one animator parameter change tied to a VFXTrigger.
 * VFXAnimatorHandler groups these changes by trigger in Adjust and subscribes to the visual effect
 * player's OnPlayEffect event. For each event raised by the same invoker, it applies every
 * matching change either at once or after a delay, using a coroutine run on the player.
 * Single-fire entries clear CanTrigger after their first change, and only FinishTrigger writes
 * that flag, so such an entry never fires again on that instance.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using PELVAVIO.Shared;
using UnityEngine.Events;
using PELVAVIO.Shared.vLatest.Generic;


[Serializable]
public class VFXTriggerAnimatorInfo
{
    public VFXTrigger m_Trigger = VFXTrigger.Impact;
    public string m_ParameterName = string.Empty;
    public AnimatorControllerParameterType m_ParameterType = AnimatorControllerParameterType.Trigger;

    public bool m_BoolValue = true;

    public int m_IntValue;
    public float m_FloatValue;
    public NumericOperation m_NumericOperation;

    public bool m_SingleFire;
    public float m_Delay;

    /// <summary>
    /// Cleared only by FinishTrigger on single-fire entries; Trigger checks it both when scheduling
    /// a change and when applying it.
    /// </summary>
    private bool m_canTrigger = true;
    public bool CanTrigger
    {
        get
        {
            return m_canTrigger;
        }
        private set
        {
            m_canTrigger = value;
        }
    }
    /// <summary>
    /// Called after each applied change; entries that are not single-fire stay triggerable.
    /// </summary>
    public void FinishTrigger()
    {
        if (!m_SingleFire)
            return;

        CanTrigger = false;
    }

    /// <summary>
    /// Used for Int and Float parameters only: with a current value of 3 and m_IntValue 2, Set
    /// gives 2, Add gives 5 and Multiply gives 6.
    /// </summary>
    public enum NumericOperation
    {
        Set,
        Add,
        Multiply
    }
}

/// <summary>
/// This VFX Handler provides you a way to react on VFXTriggers with changes to a referenced Mecanim Animator based on 
///   specification you supply in that providers specific configuration.
/// This involves the settings of triggers, boolean values, numeric changes.
/// One can decide not only upon type of change in parameter value but also apply delays inbetween actual change on the mecanim animator and
///   the call of that change.
/// One parameter change can be set up to only fire once, allowing more efficient handling with in mecanim state machines.
/// </summary>
public class VFXAnimatorHandler : BaseVFXHandler
{
    /// <summary>
    /// Kept so OnDestroy can unsubscribe and delayed changes can run their coroutines on it.
    /// </summary>
    private VisualEffectPlayer m_player;
    private GameObject m_invoker;
    private Animator m_animator;

    private Dictionary<VFXTrigger, List<VFXTriggerAnimatorInfo>> m_keyedTriggerInfos;

    public List<VFXTriggerAnimatorInfo> m_TriggerInfos = new List<VFXTriggerAnimatorInfo>();

    /// <summary>
    /// Unsubscribes so the player does not call back into a destroyed handler.
    /// </summary>
    private void OnDestroy()
    {
        if (m_player != null)
        {
            m_player.OnPlayEffect -= Trigger;
        }
    }

    /// <summary>
    /// Without an invoker, m_invoker becomes null and the method returns, so Trigger ignores all
    /// events even if an earlier subscription remains.
    /// </summary>
    public override void Adjust(GameObject anchorObject, Dictionary<string, object> parameters)
    {
        if (parameters.ContainsKey("invoker"))
        {
            m_invoker = (GameObject)parameters["invoker"];
        }
        else
        {
            m_invoker = null;
        }

        if (m_invoker == null)
            return;

        m_animator = GetComponent<Animator>();

        if (m_animator == null)
            return;

        // Rebuilt on every Adjust, so edits to m_TriggerInfos take effect on the next Adjust.
        GetKeyedTriggerInfos();


        m_player = DIContainer.GetVisualEffectPlayer();

        if (m_player != null)
        {
            // Removing before adding keeps a single subscription when Adjust runs repeatedly.
            m_player.OnPlayEffect -= Trigger;
            m_player.OnPlayEffect += Trigger;
        }
    }

    void GetKeyedTriggerInfos()
    {
        m_keyedTriggerInfos = new Dictionary<VFXTrigger, List<VFXTriggerAnimatorInfo>>();

        foreach (VFXTriggerAnimatorInfo info in m_TriggerInfos)
        {
            if (info == null)
                continue;

            // Several entries for one trigger keep their list order and are applied in that order.
            if (m_keyedTriggerInfos.ContainsKey(info.m_Trigger))
            {
                m_keyedTriggerInfos[info.m_Trigger].Add(info);
            }
            else
            {
                m_keyedTriggerInfos.Add(info.m_Trigger , new List<VFXTriggerAnimatorInfo>() { info });
            }
        }
    }

    void Trigger(VFXTrigger trigger, VisualEffectPlayData data)
    {
        // Events from other invokers are ignored, so each handler reacts only to effects played
        // for its own invoker.
        if (m_animator == null || m_invoker == null || data == null || m_invoker != data.Invoker ||
            m_keyedTriggerInfos == null || !m_keyedTriggerInfos.ContainsKey(trigger))
        {
            return;
        }

        foreach (var cInfo in m_keyedTriggerInfos[trigger])
        {
            VFXTriggerAnimatorInfo info = cInfo;

            if (info == null || string.IsNullOrEmpty(info.m_ParameterName) || !info.CanTrigger)
                continue;

            // With no player, delayed entries fire immediately instead of waiting.
            if(info.m_Delay > 0 && m_player != null)
            {
                // The lambda captures this iteration's entry; because CanTrigger is checked again
                // when the change is applied, a single-fire entry queued twice still applies only
                // once.
                m_player.StartCoroutine(DelayAction(info.m_Delay, () => Trigger(info)));
            }
            else
            {
                Trigger(info);
            }
        }
    }

    void Trigger(VFXTriggerAnimatorInfo info)
    {
        if (info == null || !info.CanTrigger || m_animator == null)
            return;

        switch (info.m_ParameterType)
        {
            case AnimatorControllerParameterType.Trigger:
                m_animator.SetTrigger(info.m_ParameterName);
                break;
            case AnimatorControllerParameterType.Bool:
                m_animator.SetBool(info.m_ParameterName, info.m_BoolValue);
                break;
            case AnimatorControllerParameterType.Int:
                switch (info.m_NumericOperation)
                {
                    case VFXTriggerAnimatorInfo.NumericOperation.Set:
                        m_animator.SetInteger(info.m_ParameterName, info.m_IntValue);
                        break;
                    case VFXTriggerAnimatorInfo.NumericOperation.Add:
                        m_animator.SetInteger(info.m_ParameterName, m_animator.GetInteger(info.m_ParameterName) + info.m_IntValue);
                        break;
                    case VFXTriggerAnimatorInfo.NumericOperation.Multiply:
                        m_animator.SetInteger(info.m_ParameterName, m_animator.GetInteger(info.m_ParameterName) * info.m_IntValue);
                        break;
                }
                break;
            case AnimatorControllerParameterType.Float:
                switch (info.m_NumericOperation)
                {
                    case VFXTriggerAnimatorInfo.NumericOperation.Set:
                        m_animator.SetFloat(info.m_ParameterName, info.m_FloatValue);
                        break;
                    case VFXTriggerAnimatorInfo.NumericOperation.Add:
                        m_animator.SetFloat(info.m_ParameterName, m_animator.GetFloat(info.m_ParameterName) + info.m_FloatValue);
                        break;
                    case VFXTriggerAnimatorInfo.NumericOperation.Multiply:
                        m_animator.SetFloat(info.m_ParameterName, m_animator.GetFloat(info.m_ParameterName) * info.m_FloatValue);
                        break;
                }
                break;
        }

        // Marks single-fire entries as spent after the parameter has been written.
        info.FinishTrigger();
    }

    IEnumerator DelayAction(float delay, Action action)
    {
        yield return new WaitForSeconds(delay);
        action();
    }
}
