/*
 * Shows, hides and refreshes a Canvas by driving an Animator whose "Visibility" layer moves
 * through the states Hidden, Show, Visible and Hide. ShowUIElement and HideUIElement only set
 * flags, and the next Update starts the matching coroutine and stops the opposite one, so several
 * calls in one frame become one transition. The substate variants start their coroutines at once
 * and toggle an Animator bool named after the substate. Refresh requests are queued without
 * duplicates and resolved 0.125 s later by CheckAndResolveRefresh, and the coroutines it starts
 * are tracked so OnHidden can stop them. The virtual On* hooks let subclasses react at each stage.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Chimera.UI;

namespace Bellanor.UI{
    [RequireComponent(typeof(Canvas))]
    [RequireComponent(typeof(Animator))]
    public class BaseUIElement : MonoBehaviour{
        
        /// <summary>
        /// Holds the visibility most recently requested through ShowUIElement or HideUIElement, not
        /// the current animator state, and IsShown reports it.
        /// </summary>
        private bool m_show;
        protected Animator m_Animator;
        protected Canvas m_Canvas;

        public bool IsShown{
            get{
                return m_show;
            }
        }

        /// <summary>
        /// When a subclass returns false, ShowUIElement does nothing, but ShowUIElementSubstate
        /// does not check this.
        /// </summary>
        public virtual bool IsShowAllowed {
            get{
                return true;
            }
        }
        
        public virtual bool AlwaysShow{
            get{
                return false;
            }
        }

        /// <summary>
        /// RequireComponent makes sure both components exist on this GameObject, so these lookups
        /// find them.
        /// </summary>
        protected virtual void Awake(){
            m_Animator = GetComponent<Animator>();
            m_Canvas = GetComponent<Canvas>();
        }

        /// <summary>
        /// Set by ShowUIElement and HideUIElement and consumed by the next Update, which starts the
        /// matching coroutine.
        /// </summary>
        private bool m_refresh;
        private bool m_refreshTriggered;
        /// <summary>
        /// Substates waiting for a refresh animation, kept free of duplicates by RefreshUIElement.
        /// </summary>
        private List<string> m_substatesToRefresh = new List<string>();
        private List<Coroutine> m_refreshCoroutines = new List<Coroutine>();
        private Coroutine m_showCoroutine;
        private Coroutine m_hideCoroutine;

        public virtual void Update(){
            if (m_refresh == false){
                return;
            }

            m_refresh = false;

            // Stopping the opposite coroutine keeps an unfinished hide from waiting on Visible and
            // then triggering Hide after this show.
            if (m_show){
                if (m_hideCoroutine != null) StopCoroutine(m_hideCoroutine);
                m_showCoroutine = StartCoroutine(ShowUIElementCoroutine(null));
            }
            else{
                if (m_showCoroutine != null) StopCoroutine(m_showCoroutine);
                m_hideCoroutine = StartCoroutine(HideUIElementCoroutine(null));
            }
        }

        /// <summary>
        /// Walks backwards so RemoveAt does not shift entries not yet visited. Entries are removed
        /// even when the object is inactive and no coroutine can start, so those requests are
        /// dropped.
        /// </summary>
        public void CheckAndResolveRefresh(){
            for (int i = m_substatesToRefresh.Count - 1; i >= 0; --i){
                var substate = m_substatesToRefresh[i];
                if (gameObject.activeInHierarchy){
                    var coroutine = StartCoroutine(RefreshUIElementCoroutine(substate));
                    m_refreshCoroutines.Add(coroutine);
                }
                m_substatesToRefresh.RemoveAt(i);
            }
        }

        public virtual void OnStartShow(string substate){}
        /// <summary>
        /// Restarts the 0.125 s delay so substates queued before or during the show are refreshed
        /// once the element is visible.
        /// </summary>
        public virtual void OnShown(string substate){
            CancelInvoke("CheckAndResolveRefresh");
            Invoke("CheckAndResolveRefresh", 0.125f);
        }

        /// <summary>
        /// Cancelling the pending check leaves queued substates in the list, so they are not
        /// animated during the hide and run after the next OnShown.
        /// </summary>
        public virtual void OnStartHide(string substate){
            CancelInvoke("CheckAndResolveRefresh");
        }

        /// <summary>
        /// Stops refresh coroutines that are still waiting for their Update state, because the
        /// element is now hidden.
        /// </summary>
        public virtual void OnHidden(string substate){
            foreach (var coroutine in m_refreshCoroutines){
                if (coroutine != null){
                    StopCoroutine(coroutine);
                }
            }

            m_refreshCoroutines.Clear();
        }

        public virtual void OnStartRefresh(string substate){}
        public virtual void OnRefreshed(string substate){}
        
        /// <summary>
        /// Places the canvas at the depth UIRoot assigns to its sorting layer and re-enables the UI
        /// at once, while the show animation waits for the next Update.
        /// </summary>
        public void ShowUIElement(){
            if (IsShowAllowed == false) return;

            m_Canvas.planeDistance = GetComponentInParent<UIRoot>().GetZValueBySortingLayer(m_Canvas.sortingLayerName);
            BaseUIDisabler uiDisabler = GetComponent<BaseUIDisabler>();
            if (uiDisabler != null){
                uiDisabler.EnableUI(true);
            }

            m_refresh = true;
            m_show = true;
        }
        
        public void ShowUIElementSubstate(string substate){
            m_Canvas.planeDistance = GetComponentInParent<UIRoot>().GetZValueBySortingLayer(m_Canvas.sortingLayerName);
            
            BaseUIDisabler uiDisabler = GetComponent<BaseUIDisabler>();
            if (uiDisabler != null){
                uiDisabler.EnableUI(true);
            }
            
            StartCoroutine(ShowUIElementCoroutine(substate));
        }

        public void HideUIElement(){
            m_refresh = true;
            m_show = false;
        }

        /// <summary>
        /// Only clears the substate bool and leaves the Visibility layer unchanged.
        /// </summary>
        public void HideUIElementSubstate(string substate){
            if (gameObject.activeInHierarchy){
                StartCoroutine(HideUIElementCoroutine(substate));
            }
        }

        /// <summary>
        /// For example, calling with "A", "A" and then "B" within 0.125 s queues [A, B] behind a
        /// single scheduled check.
        /// </summary>
        public void RefreshUIElement(string substate){
            if (!m_substatesToRefresh.Contains(substate)){
                m_substatesToRefresh.Add(substate);
            }

            if (!IsInvoking("CheckAndResolveRefresh")){
                Invoke("CheckAndResolveRefresh", 0.125f);
            }
        }
        
        IEnumerator RefreshUIElementCoroutine(string substate){
            OnStartRefresh(substate);

            // While the element is hidden or hiding, no animation plays, but OnRefreshed is still
            // called so subclasses can update their contents.
            if (m_Animator.GetCurrentAnimatorStateInfo(m_Animator.GetLayerIndex("Visibility")).IsName("Hidden") ||
                m_Animator.GetCurrentAnimatorStateInfo(m_Animator.GetLayerIndex("Visibility")).IsName("Hide")){
                OnRefreshed(substate);
                yield break;
            }
            
            m_Animator.SetTrigger("Update" + substate);
            // Waits one frame so the Animator can pick up the trigger before the layers are
            // polled.
            yield return null;

            for (int i = 0; i < m_Animator.layerCount; i++){
                // Waits on each layer in turn until it has no transition and is not in a state
                // named "Update".
                while (m_Animator.IsInTransition(i) || m_Animator.GetCurrentAnimatorStateInfo(i).IsName("Update")){
                    yield return null;
                }
            }

            OnRefreshed(substate);
        }

        IEnumerator ShowUIElementCoroutine(string substate){
            // Clears any pending Show/HideUIElement request so Update does not start a second
            // coroutine for it.
            m_refresh = false;
            // If the element is already Visible or showing, it only sets the substate bool, and
            // OnStartShow and OnShown are not called.
            if (m_Animator.GetCurrentAnimatorStateInfo(m_Animator.GetLayerIndex("Visibility")).IsName("Visible") ||
                m_Animator.GetCurrentAnimatorStateInfo(m_Animator.GetLayerIndex("Visibility")).IsName("Show")){
                SetSubstate(substate,true);
                yield break;
            }

            SetSubstate(substate,true);
            // Waits until the Visibility layer has settled in Hidden, for example until a running
            // Hide finishes, before triggering Show.
            while (m_Animator.IsInTransition(m_Animator.GetLayerIndex("Visibility")) ||
                   !m_Animator.GetCurrentAnimatorStateInfo(m_Animator.GetLayerIndex("Visibility")).IsName("Hidden")){
                yield return null;
            }

            OnStartShow(substate);
            m_Animator.SetTrigger("Show");

            while (!m_Animator.GetCurrentAnimatorStateInfo(m_Animator.GetLayerIndex("Visibility")).IsName("Visible")){
                yield return null;
            }

            OnShown(substate);
        }

        protected virtual void SetSubstate(string substate, bool set){
            // A null or empty substate, which the plain show and hide pass, sets no bool.
            if (string.IsNullOrEmpty(substate) == false){
                m_Animator.SetBool(substate,set);
            }
        }
        IEnumerator HideUIElementCoroutine(string substate){
            // With a substate, hiding only clears its bool and returns without playing the Hide
            // animation.
            if (string.IsNullOrEmpty(substate) == false){
                SetSubstate(substate, false);
                yield break;
            }

            if (m_Animator.GetCurrentAnimatorStateInfo(m_Animator.GetLayerIndex("Visibility")).IsName("Hidden") || 
                m_Animator.GetCurrentAnimatorStateInfo(m_Animator.GetLayerIndex("Visibility")).IsName("Hide")){
                yield break;
            }

            // Waits until a running Show has settled in Visible, so the Hide trigger is not fired
            // mid-transition.
            while (m_Animator.IsInTransition(m_Animator.GetLayerIndex("Visibility")) ||
                   !m_Animator.GetCurrentAnimatorStateInfo(m_Animator.GetLayerIndex("Visibility")).IsName("Visible")){
                yield return null;
            }

            m_Animator.SetTrigger("Hide");
            OnStartHide(substate);
            while (!m_Animator.GetCurrentAnimatorStateInfo(m_Animator.GetLayerIndex("Visibility")).IsName("Hidden")){
                yield return null;
            }

            OnHidden(substate);
            // The UI is disabled only after OnHidden, once the Hidden state is reached.
            BaseUIDisabler uiDisabler = GetComponent<BaseUIDisabler>();
            if (uiDisabler != null){
                uiDisabler.EnableUI(false);
            }
        }
    }
}
