/*
 * Fires a list of Animator triggers when selected ArenaProp events happen. m_triggerEventMask is a
 * bit mask. Awake subscribes ExecuteTrigger to each event whose ArenaPropTriggerAnimationEvent
 * bits are all set in the mask, and OnDestroy removes it from all five events.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaPropTriggerAnimation : MonoBehaviour
{
    [SerializeField]
    private List<string> m_triggerList;

    private ArenaProp m_prop;
    private Animator m_animator;

    [HideInInspector]
    public int m_triggerEventMask = 0;

    void Awake()
    {
        m_prop = gameObject.GetComponent<ArenaProp>();

        if (m_prop != null)
        {
            // Each test needs every bit of the flag present; for example, a mask holding only the
            // OnHit and OnLeave bits subscribes to just those two events. Removing before adding
            // keeps one subscription per event.
            if ((m_triggerEventMask & (int)ArenaPropTriggerAnimationEvent.OnCollision) == (int)ArenaPropTriggerAnimationEvent.OnCollision)
            {
                m_prop.OnCollision -= ExecuteTrigger;
                m_prop.OnCollision += ExecuteTrigger;
            }
            if ((m_triggerEventMask & (int)ArenaPropTriggerAnimationEvent.OnHit) == (int)ArenaPropTriggerAnimationEvent.OnHit)
            {
                m_prop.OnHit -= ExecuteTrigger;
                m_prop.OnHit += ExecuteTrigger;
            }
            if ((m_triggerEventMask & (int)ArenaPropTriggerAnimationEvent.OnStay) == (int)ArenaPropTriggerAnimationEvent.OnStay)
            {
                m_prop.OnStay -= ExecuteTrigger;
                m_prop.OnStay += ExecuteTrigger;
            }
            if ((m_triggerEventMask & (int)ArenaPropTriggerAnimationEvent.OnLeave) == (int)ArenaPropTriggerAnimationEvent.OnLeave)
            {
                m_prop.OnLeave -= ExecuteTrigger;
                m_prop.OnLeave += ExecuteTrigger;
            }
            if ((m_triggerEventMask & (int)ArenaPropTriggerAnimationEvent.OnDestruction) == (int)ArenaPropTriggerAnimationEvent.OnDestruction)
            {
                m_prop.OnDestruction -= ExecuteTrigger;
                m_prop.OnDestruction += ExecuteTrigger;
            }
        }

        m_animator = gameObject.GetComponent<Animator>();
    }

    /// <summary>
    /// Adapts to the events that pass a Vector3; the vector is not used.
    /// </summary>
    private void ExecuteTrigger(Vector3 vector)
    {
        ExecuteTrigger();
    }

    private void ExecuteTrigger()
    {
        // All triggers fire in list order on every selected event.
        foreach (string trigger in m_triggerList)
        {
            m_animator.SetTrigger(trigger);
        }
    }

    public void OnDestroy()
    {
        if (m_prop != null)
        {
            m_prop.OnCollision -= ExecuteTrigger;
            m_prop.OnHit -= ExecuteTrigger;
            m_prop.OnStay -= ExecuteTrigger;
            m_prop.OnLeave -= ExecuteTrigger;
            m_prop.OnDestruction -= ExecuteTrigger;
        }
    }
}
