/*
 * Declares a plain data class describing a menu transition to a target state, and a serializable
 * UnityEvent that carries two strings.
 */
using System;
using UnityEngine.Events;

namespace Chimera.UI
{
    public class QueuedTransition
    {
        public string m_OverrideOverlay = string.Empty;
        public string m_StateToTransferTo;
        public MenuTransition m_MenuTransition = MenuTransition.Hide;
        public MenuAnimationTransition m_MenuAnimationTransition;
        public bool m_KeepOverlay;
    }

    [Serializable]
    public class StateChangedEvent : UnityEvent<string, string>
    {
    }
}
