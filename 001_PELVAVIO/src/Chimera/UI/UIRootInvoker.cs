/*
 * Lets scene objects drive UI state changes on the scene's UIRoot without holding a reference to
 * it. Each public method looks up the UIRoot again if none is cached, then forwards the call with
 * no animated transition. If no UIRoot exists, the call does nothing.
 */
using UnityEngine;

namespace Chimera.UI
{
    /// <summary>
    /// this class will only make the most sense when used with UnityEvents 
    /// </summary>
    public class UIRootInvoker : MonoBehaviour
    {
        /// <summary>
        /// Found by a scene search in Awake; it stays null if no UIRoot exists yet, which is why
        /// every method retries the lookup.
        /// </summary>
        private UIRoot m_uiRoot;

        private void Awake()
        {
            SetUIRoot();
        }

        private void SetUIRoot()
        {
            m_uiRoot = FindObjectOfType<UIRoot>();
        }

        public void AddUiState(string nextState)
        {
            // A lazy retry covers a UIRoot created after this component woke up.
            if (m_uiRoot == null)
            {
                SetUIRoot();
            }

            if (m_uiRoot != null)
            {
                m_uiRoot.AddUiState(nextState, string.Empty, MenuAnimationTransition.None);
            }
        }

        public void RemoveCurrentUiState()
        {
            if (m_uiRoot == null)
            {
                SetUIRoot();
            }

            if (m_uiRoot != null)
            {
                // Passes false and no animation for the current state removal.
                m_uiRoot.RemoveUiState(false, MenuAnimationTransition.None);
            }
        }

        public void SwitchUiState(string nextState)
        {
            if (m_uiRoot == null)
            {
                SetUIRoot();
            }

            if (m_uiRoot != null)
            {
                m_uiRoot.SwitchUiState(nextState, false, MenuAnimationTransition.None);
            }
        }

        public void ToggleUiState(string nextState)
        {
            if (m_uiRoot == null)
            {
                SetUIRoot();
            }

            if (m_uiRoot != null)
            {
                m_uiRoot.ToggleUiState(nextState, MenuAnimationTransition.None);
            }
            else
            {
                // Only this method logs when no UIRoot is found; the others skip silently.
                Debug.LogError("UI Root is null");
            }
        }

        public void ToggleUiElement(string stateAndSubstate)
        {
            if (m_uiRoot == null)
            {
                SetUIRoot();
            }

            if (m_uiRoot != null)
            {
                // The argument is passed unchanged as one combined state-and-substate string.
                m_uiRoot.ToggleUiElement(stateAndSubstate);
            }
        }
    }
}
