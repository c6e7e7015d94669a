/*
 * Base for UI scenes driven by a UIRoot and by a UIChild on the same object. Awake finds the root,
 * the UIChild, the Animator and an optional WindowImpacter, which stays disabled until a show
 * starts. The add and remove transitions fire Show or Hide, wait until the Visibility layer is in
 * a state named or tagged Visible or Hidden, and then report to the UIChild, while toggle and
 * refresh report at once. Subclasses change this by overriding the public Start methods.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

using System.Collections.Generic;

namespace Chimera.UI
{
    public class BaseUIScene : MonoBehaviour
    {
        protected UIRoot m_UiRoot = null;
        [HideInInspector]
        public UIChild m_uiChild = null;

        protected Animator anim = null;
        protected WindowImpacter m_impacter = null;

        #region Init
        protected virtual void Awake()
        {
            // DontDestroyOnLoad works only on root objects, so only a scene without a parent is
            // kept across scene loads.
            if (transform.parent == null)
            {
                DontDestroyOnLoad(gameObject);
            }

            DebugLog.Log(GetType(), ("Awake UI Scene: " + name));

            m_UiRoot = FindObjectOfType<UIRoot>();

            m_uiChild = GetComponent<UIChild>();
            anim = GetComponent<Animator>();
            m_impacter = GetComponent<WindowImpacter>();

            if (m_impacter != null)
            {
                m_impacter.enabled = false;
            }
        }

        /// <summary>
        /// Replaces the root found in Awake and returns this scene for chaining.
        /// </summary>
        public BaseUIScene SetUiRoot(UIRoot uiRoot)
        {
            m_UiRoot = uiRoot;
            return this;
        }
        #endregion

        #region Transitions
        public virtual void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
        {
            StartCoroutine(AddUiStateCoroutine(_eMenuTransition));
        }

        protected virtual IEnumerator AddUiStateCoroutine(MenuAnimationTransition menuTransition)
        {
            if (anim.runtimeAnimatorController != null)
            {
                //Wait one frame, so everything can be 
                //updated correctly (mainly for moving windows)
                yield return null;

                //Perform Add Transition
                anim.SetTrigger("Show");

                if (m_impacter != null)
                    m_impacter.enabled = true;

                var stateInfo = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility"));

                // AnimatorStateInfo is a snapshot, so it is read again each frame.
                while (!stateInfo.IsName("Visible") && !stateInfo.IsTag("Visible"))
                {
                    yield return null;
                    stateInfo = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility"));
                }
            }

            // Runs even without a controller and uses real time, so Time.timeScale neither slows
            // nor stops it.
            yield return StartCoroutine(WaitForRealSeconds(0.5f));

            m_uiChild.OnAddFinished();
        }

        /// <summary>
        /// The do-while yields at least one frame, even for a duration of 0.
        /// </summary>
        public IEnumerator WaitForRealSeconds(float duration)
        {
            float startTime = Time.realtimeSinceStartup;

            do
            {
                yield return null;
            }
            while (startTime + duration > Time.realtimeSinceStartup);
        }

        public virtual void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
        {
            if (m_impacter != null)
                m_impacter.enabled = false;

            StartCoroutine(RemoveUiStateCoroutine(_eMenuTransition));
        }
        private IEnumerator RemoveUiStateCoroutine(MenuAnimationTransition menuTransition)
        {
            if (anim.runtimeAnimatorController != null)
            {
                //Perform Remove Transition
                anim.SetTrigger("Hide");

                var stateInfo = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility"));

                while (!stateInfo.IsName("Hidden") && !stateInfo.IsTag("Hidden"))
                {
                    yield return null;
                    stateInfo = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility"));
                }
            }

            m_uiChild.OnRemoveFinished();
        }

        /// <summary>
        /// No animation: a Backward transition reports a finished toggle and any other transition a
        /// finished add.
        /// </summary>
        public virtual void StartToggleUiStateTransition(MenuAnimationTransition _eMenuTransition)
        {
            if (_eMenuTransition != MenuAnimationTransition.Backward)
            {
                m_uiChild.OnAddFinished();
            }
            else
            {
                m_uiChild.OnToggleFinished();
            }
        }

        public virtual void StartRefreshUiTransition()
        {
            m_uiChild.OnRefreshFinished();
        }

        /// <summary>
        /// The substate name is also fired as an animator trigger, so the controller needs a
        /// trigger with that name.
        /// </summary>
        public virtual void SetSubstate(string substate)
        {
            m_uiChild.AdjustElementInfoToSubstate(substate);
            anim.SetTrigger(substate);
        }
        #endregion

        virtual public string ForcedLayer
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
