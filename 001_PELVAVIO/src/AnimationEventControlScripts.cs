/*
 * Invokes one of the UnityEvents configured in m_UnityEvents, chosen by integer index through
 * CallEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

//*************************************************************************

[AddComponentMenu("")]
[DisallowMultipleComponent]
public class AnimationEventControlScripts : AnimationEventBase
{
    [SerializeField]
    public List<UnityEvent> m_UnityEvents = new List<UnityEvent>();

    public void CallEvent(int index)
    {
        // An out-of-range index or a null slot logs a warning instead of throwing.
        if (index >= 0 && index < m_UnityEvents.Count && m_UnityEvents[index] != null)
        {
            m_UnityEvents[index].Invoke();
        }
        else
        {
            Debug.LogWarning(this.GetType() + " - CallEvent: UnityEvents[" + index + "] is missing!",
                this.gameObject);
        }
    }
}
