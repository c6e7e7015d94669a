/*
 * Manages one UI screen that a UIRoot shows and hides as states. Awake finds the UIRoot and, when
 * one exists, keeps the canvas, colliders and raycaster off until the root calls AddUiTransition.
 * Add, remove and refresh raise a Started event, hand the animation to the BaseUIScene and end in
 * a matching On...Finished callback. OnAddFinished, OnRemoveFinished and OnToggleFinished write
 * CurrentState, m_NextState or m_PreviousState back into the root and call DequeueTransition so
 * the root can run its next queued transition. The remaining public methods forward state requests
 * to the root when one is set.
 */
using Chimera.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

namespace Chimera.UI
{
    [RequireComponent(typeof(Canvas))]
    [RequireComponent(typeof(CanvasGroup))]
    [RequireComponent(typeof(Animator))]
    public class UIChild : MonoBehaviour
    {
        /// <summary>
        /// Overlay name given for the current addition; while it is non-empty it replaces
        /// m_overlayType in OverlayType, and removal clears it.
        /// </summary>
        private string m_overrideOverlayType = string.Empty;
        private MenuState m_currentMenuState = MenuState.Inactive;
        /// <summary>
        /// State name without its substate part, taken from the text before the first dot in
        /// AddUiTransition.
        /// </summary>
        private string m_thisState = string.Empty;
        /// <summary>
        /// The root's previous state, captured when this child is added and written back to the
        /// root when it is removed.
        /// </summary>
        private string m_previousState = string.Empty;
        /// <summary>
        /// Substate last set through AdjustElementInfoToSubstate; ResetSubstate reapplies it and
        /// losing focus clears it.
        /// </summary>
        private string m_currentSubstate = string.Empty;

        [SerializeField]
        private string m_overlayType;
        /// <summary>
        /// The getter prefers the override while one is set; the setter only changes the serialized
        /// value, so an active override still wins.
        /// </summary>
        public string OverlayType { get { return string.IsNullOrEmpty(m_overrideOverlayType) ? m_overlayType : m_overrideOverlayType; } set { m_overlayType = value; } } //must match entries in UIRoot
        public Transform m_overlaySlot; // optional->assigned in inspector
        public UIRoot UiRoot { get { return m_uiRoot; } }
        public UIChild PreviousUIChild { get; set; }
        public Canvas Canvas { get { return m_canvas; } }
        /// <summary>
        /// Fetches the Canvas lazily if Awake has not yet run, and falls back to a scale of 1 when
        /// there is none.
        /// </summary>
        public float CanvasScale { get { if (m_canvas == null) m_canvas = GetComponent<Canvas>(); if (m_canvas != null) { return m_canvas.scaleFactor; } else return 1f; } }
        public bool IsRooted { get { return m_uiRoot != null; } }
        public RenderTextureManager m_RenderTextureManager;

        public UnityEvent RefreshFinished;
        public UnityEvent AddFinished;
        public UnityEvent RemoveFinished;
        public UnityEvent RefreshStarted;
        public UnityEvent AddStarted;
        public UnityEvent RemoveStarted;
        public UIChildFocusEvent FocusChanged;

        private UIRoot m_uiRoot;
        /// <summary>
        /// Every Canvas below this object, inactive ones included, with this object's own Canvas
        /// removed.
        /// </summary>
        private List<Canvas> m_childCanvases;
        private Canvas m_canvas;
        private BaseUIScene m_uiScene;
        private UIElementInfo m_uiElementInfo;
        private GraphicRaycaster m_graphicRaycaster;
        private bool m_fromPlayerUi;
        /// <summary>
        /// Cache for GetHighestSortingLayer; filled on the first call and returned unchanged after
        /// that.
        /// </summary>
        private string m_highestSortingLayer;

        public void SetSortingLayer(string sortingLayer)
        {
            // Layer value before the change, used to shift child canvases by the same amount.
            int baseLayerValue = SortingLayer.GetLayerValueFromName(m_canvas.sortingLayerName);

            if (string.IsNullOrEmpty(m_uiScene.ForcedLayer))
            {
                m_canvas.sortingLayerName = sortingLayer;
                // Example: moving from layer value 2 to value 4 gives layerDif 2, so a child on
                // value 3 is set to the name at index 5 of SortingLayer.layers.
                int layerDif = SortingLayer.GetLayerValueFromName(m_canvas.sortingLayerName) - baseLayerValue;

                foreach (Canvas childCanvas in m_childCanvases)
                {
                    childCanvas.sortingLayerName = SortingLayer.layers[SortingLayer.GetLayerValueFromName(childCanvas.sortingLayerName) + layerDif].name;
                }
            }
            else
            {
                // With a forced layer only this canvas is moved; child canvases keep their layers.
                m_canvas.sortingLayerName = m_uiScene.ForcedLayer;
            }
        }

        public string GetSortingLayer()
        {
            return m_canvas.sortingLayerName;
        }

        public string GetHighestSortingLayer()
        {
            if (!string.IsNullOrEmpty(m_highestSortingLayer))
                return m_highestSortingLayer;

            // Keys are layer values, so the last entry is the highest layer; names already present
            // are skipped so Add is not given a repeated key for a shared layer.
            SortedList<int, string> layerMap = new SortedList<int, string>();
            layerMap.Add(SortingLayer.GetLayerValueFromName(m_canvas.sortingLayerName), m_canvas.sortingLayerName);
            foreach (Canvas canvas in m_childCanvases)
            {
                if (!layerMap.ContainsValue(canvas.sortingLayerName))
                    layerMap.Add(SortingLayer.GetLayerValueFromName(canvas.sortingLayerName), canvas.sortingLayerName);
            }

            // LastOrDefault yields the pair with the largest key.
            m_highestSortingLayer = layerMap.LastOrDefault().Value;

            return m_highestSortingLayer;
        }

        void Awake()
        {
            // init components
            m_canvas = GetComponent<Canvas>();
            // Whether a UIRoot exists decides below whether this screen starts hidden and
            // non-interactive or stays visible on its own.
            m_uiRoot = FindObjectOfType<UIRoot>();
            m_uiScene = GetComponent<BaseUIScene>();

            //deactivate canvas if root exists
            if (m_uiRoot != null)
                m_canvas.enabled = false;

            // switch off collider for UIs, if root exists
            if (m_uiRoot != null)
            {
                // Colliders are switched back on in StartAddUiStateTransition when the root adds
                // this screen.
                Collider[] colliders = GetComponentsInChildren<Collider>();
                for (int i = 0; i < colliders.Length; i++)
                {
                    colliders[i].enabled = false;
                }
            }

            m_childCanvases = GetComponentsInChildren<Canvas>(true).ToList();
            // GetComponentsInChildren includes the object's own Canvas, which SetSortingLayer and
            // GetHighestSortingLayer handle separately.
            m_childCanvases.Remove(m_canvas);

            //init plane distance
            if (m_uiRoot != null)
                m_canvas.planeDistance = m_uiRoot.GetZValueBySortingLayer(m_canvas.sortingLayerName);

            //apply physical mass factors
            UI3DMassAdjustment physicalAdjust = GetComponent<UI3DMassAdjustment>();
            if (physicalAdjust != null)
            {
                physicalAdjust.Apply();
            }

            // init uiTutorialComponents
            m_uiElementInfo = GetComponent<UIElementInfo>();

            // deactivate raycast blocker if root exists
            m_graphicRaycaster = GetComponent<GraphicRaycaster>();
            if (m_uiRoot != null && m_graphicRaycaster != null)
                m_graphicRaycaster.enabled = false;

            // The render texture manager is moved under the root's container and so leaves this
            // hierarchy; OnEnable, OnDisable and Unload handle it explicitly for that reason.
            if (m_uiRoot != null && m_uiRoot.m_RenderTextureManagerRoot != null && m_RenderTextureManager != null)
                m_RenderTextureManager.transform.parent = m_uiRoot.m_RenderTextureManagerRoot;

            // Gives the transition calls a scene component; a disabled one is not removed, a new
            // one is added beside it.
            if (m_uiScene == null || !m_uiScene.enabled)
            {
                m_uiScene = gameObject.AddComponent<BaseUIScene>();
            }
        }         

        public void SetSubstate(string substate)
        {
            if (DIContainer.TutorialMgr != null)
            {
                // The tutorial key joins a fixed prefix with the substate, e.g. "SubStateChanged"
                // plus "Map" gives "SubStateChangedMap", and is paired with the state name stored
                // by AddUiTransition.
                DIContainer.TutorialMgr.ShowTutorialGuideIfNecessaryInstant("SubStateChanged" + substate, m_thisState);
            }

            m_uiScene.SetSubstate(substate);
        }

        public void ResetSubstate()
        {
            // Reapplies the substate recorded by AdjustElementInfoToSubstate, or an empty one
            // after focus was lost.
            m_uiScene.SetSubstate(m_currentSubstate);
        }

        /// <summary>
        /// Returns this instance so the call can be chained.
        /// </summary>
        public UIChild SetUIRoot(UIRoot uiRoot)
        {
            m_uiRoot = uiRoot;
            return this;
        }

        // basic functionality, called by UIRoot
        public void AddUiTransition(string nextState, string overrideOverlayType = "", MenuAnimationTransition menuTransition = MenuAnimationTransition.None)
        {
            // "Shop.Items" yields state "Shop" and substate "Items"; a name without a dot yields
            // only the state.
            var stateAndSubstate = nextState.Split('.');

            //init plane distance
            m_canvas.planeDistance = m_uiRoot.GetZValueBySortingLayer(m_canvas.sortingLayerName);

            //apply physical mass factors
            UI3DMassAdjustment physicalAdjust = GetComponent<UI3DMassAdjustment>();
            if (physicalAdjust != null)
            {
                physicalAdjust.Apply();
            }

            m_canvas.enabled = true;

            m_thisState = stateAndSubstate[0];
            // Captured before the add starts so OnRemoveFinished can restore it later.
            m_previousState = m_uiRoot.m_PreviousState;

            StartAddUiStateTransition(overrideOverlayType, menuTransition);

            // The substate is set only after the add transition has been started.
            if (stateAndSubstate.Length > 1)
                m_uiScene.SetSubstate(stateAndSubstate[1]);
        }

        public void RemoveUiTransition(bool keepOverlay = false, MenuAnimationTransition _eMenuTransition = MenuAnimationTransition.None)
        {
            m_currentMenuState = MenuState.Inactive;
            StartRemoveUiStateTransition(keepOverlay, _eMenuTransition);
        }

        public void RefreshUiTransition()
        {
            if (RefreshStarted != null) { RefreshStarted.Invoke(); }
            if (m_uiScene != null) { m_uiScene.StartRefreshUiTransition(); }
            else
            {
                OnRefreshFinished();
            }
        }

        public void ToggleUiTransition(string nextState, MenuAnimationTransition menuTransition = MenuAnimationTransition.None)
        {
            if (m_currentMenuState == MenuState.Inactive)
            {
                m_currentMenuState = MenuState.Inactive;
            }
            else
            {
                gameObject.SetActive(true);
            }

            StartToggleUiStateTransition(menuTransition);
        }

        // UIChild sub routines
        public void ShowOverlay()
        {
            m_uiRoot.AddOverlay(OverlayType, m_canvas.sortingLayerID, m_canvas.sortingLayerName);
        }

        // child addition 
        private void StartAddUiStateTransition(string overrideOverlayType = "", MenuAnimationTransition menuTransition = MenuAnimationTransition.None)
        {
            // Stored before AddOverlay so OverlayType already returns the override for this
            // addition.
            m_overrideOverlayType = overrideOverlayType;

            // raise event to show that addition has been started
            if (AddStarted != null) { AddStarted.Invoke(); }

            m_uiRoot.AddOverlay(OverlayType, m_canvas.sortingLayerID, m_canvas.sortingLayerName);

            // enable 3d collider if any
            Collider[] colliders = GetComponentsInChildren<Collider>();
            for (int colliderSearch = 0; colliderSearch < colliders.Length; colliderSearch++)
            {
                colliders[colliderSearch].enabled = true;
            }

            if (m_uiScene != null)
            {
                // Render textures are prepared before the scene starts its add animation.
                if (m_RenderTextureManager != null)
                    m_RenderTextureManager.InitNonDynamicRenderTextures();
                // start addition animation
                m_uiScene.StartAddUiStateTransition(menuTransition);
            }
            else
            {
                // Without a scene component the add completes at once.
                OnAddFinished();
            }
        }

        // child removal
        private void StartRemoveUiStateTransition(bool keepOverlay, MenuAnimationTransition menuTransition)
        {
            m_currentMenuState = MenuState.Inactive;

            if (!keepOverlay)
            {
                // Runs before the override is cleared so the same overlay name that was added is
                // the one removed.
                m_uiRoot.RemoveOverlay(OverlayType, m_canvas.sortingLayerID, m_canvas.sortingLayerName);
            }

            m_overrideOverlayType = string.Empty;

            // raise event to show that removal has been started
            if (RemoveStarted != null) { RemoveStarted.Invoke(); }

            // start removal animation
            if (m_uiScene != null)
            {
                m_uiScene.StartRemoveUiStateTransition(menuTransition);
            }
            else
            {
              OnRemoveFinished();
            }
        }

        // child toggle (add, remove)
        private void StartToggleUiStateTransition(MenuAnimationTransition menuTransition)
        {
            // Only a Backward toggle is animated by the scene; any other value completes
            // immediately as an add.
            if (menuTransition != MenuAnimationTransition.Backward)
            {
                OnAddFinished();
            }
            else
            {
                if (m_uiScene != null)
                {
                    m_uiScene.StartToggleUiStateTransition(menuTransition);
                }
            }
        }

        // ui child specific event
        public void OnRefreshFinished()
        {
            if (RefreshFinished != null) { RefreshFinished.Invoke(); }
        }

        // ui child specific event
        public void OnAddFinished()
        {
            m_currentMenuState = MenuState.Active;

            if (DIContainer.TutorialMgr != null)
            {
                // Registered before CurrentState changes, so the old state is passed alongside the
                // new state name.
                m_uiRoot.RegisterTutorialTrigger("StateChanged" + m_uiRoot.m_NextState, m_uiRoot.CurrentState);
            }

            m_uiRoot.RegisterInput(m_canvas.sortingLayerName);
            // Promotes the pending state and clears it before DequeueTransition, so the next
            // queued transition starts from the finished state.
            m_uiRoot.CurrentState = m_uiRoot.m_NextState;
            m_uiRoot.m_NextState = string.Empty;
            m_uiRoot.DequeueTransition();

            if (AddFinished != null) { AddFinished.Invoke(); }
        }

        public void OnRemoveWithoutTransitionFinished()
        {
            // Unlike OnRemoveFinished this only restores the previous state; CurrentState is left
            // as it is and no queued transition is dequeued.
            m_uiRoot.m_PreviousState = m_previousState;

            if (m_graphicRaycaster != null)
                m_graphicRaycaster.enabled = false;

            m_canvas.enabled = false;

            // raise event to show that removal has been finished
            if (RemoveFinished != null) { RemoveFinished.Invoke(); }

            BaseUIDisabler uiDisabler = GetComponent<BaseUIDisabler>();
            if (uiDisabler != null)
            {
                uiDisabler.EnableUI(false);
            }

            if (!string.IsNullOrEmpty(m_uiRoot.CurrentState))
            {
                UIChild uiChild = m_uiRoot.GetUiChildForState(m_uiRoot.CurrentState);

                if (uiChild != null)
                    uiChild.ResetSubstate();
            }
        }

        public void OnRemoveFinished()
        {
            m_uiRoot.RegisterPreviousInput(m_previousState);

            m_uiRoot.m_PreviousState = m_previousState;

            if (DIContainer.TutorialMgr != null)
            {
                m_uiRoot.RegisterTutorialTrigger("StateChanged" + m_uiRoot.m_PreviousState, m_uiRoot.CurrentState);
            }

            // The state underneath this screen becomes current again.
            m_uiRoot.CurrentState = m_uiRoot.m_PreviousState;

            if (m_graphicRaycaster != null)
                m_graphicRaycaster.enabled = false;

            m_canvas.enabled = false;

            m_uiRoot.DequeueTransition();

            // raise event to show that removal has been finished
            if (RemoveFinished != null) { RemoveFinished.Invoke(); }

            BaseUIDisabler uiDisabler = GetComponent<BaseUIDisabler>();
            if (uiDisabler != null)
            {
                uiDisabler.EnableUI(false);
            }

            // When removal leaves no current state, the root falls back to its base state, but not
            // while a switch is running.
            if (string.IsNullOrEmpty(m_uiRoot.CurrentState) && !string.IsNullOrEmpty(m_uiRoot.BaseRootState) && !m_uiRoot.SwitchRunning)
            {
                m_uiRoot.AddUiState(m_uiRoot.BaseRootState, string.Empty, MenuAnimationTransition.None);
            }

            // Whichever child is current afterwards gets its recorded substate reapplied.
            if (!string.IsNullOrEmpty(m_uiRoot.CurrentState))
            {
                UIChild uiChild = m_uiRoot.GetUiChildForState(m_uiRoot.CurrentState);

                if (uiChild != null)
                    uiChild.ResetSubstate();
            }
        }

        void OnEnable()
        {
            // Keeps the reparented render texture manager active in step with this screen.
            if (m_RenderTextureManager != null)
                m_RenderTextureManager.gameObject.SetActive(true);
        }

        void OnDisable()
        {
            if (m_RenderTextureManager != null)
                m_RenderTextureManager.gameObject.SetActive(false);
        }

        public void OnToggleFinished()
        {
            m_currentMenuState = MenuState.Inactive;

            // pass transition management to the uiRoot
            m_uiRoot.CurrentState = m_uiRoot.m_NextState;
            m_uiRoot.DequeueTransition();
        }

        [System.Serializable]
        public class Entry
        {
            public UnityEvent callback;
            public TransitionActionType eventID;
        }

        public void OnFocusChanged(bool focus)
        {
            // Element infos are applied with the current substate before that substate is cleared
            // on focus loss.
            if (m_uiElementInfo != null)
                m_uiElementInfo.ApplyElementInfos(focus, m_currentSubstate);

            if (FocusChanged != null)
                FocusChanged.Invoke(focus);

            if (!focus)
                m_currentSubstate = string.Empty;
        }

        public void AdjustElementInfoToSubstate(string substate)
        {
            m_currentSubstate = substate;

            if (m_uiElementInfo != null)
                m_uiElementInfo.ApplyElementInfos(true, m_currentSubstate);
        }

        /// <summary>
        /// These forwarding methods do nothing while no UIRoot is set.
        /// </summary>
        public void AddUiState(string nextState)
        {
            if (m_uiRoot != null)
                m_uiRoot.AddUiState(nextState);
        }

        public void RemoveCurrentUiState()
        {
            if (m_uiRoot != null)
                m_uiRoot.RemoveUiState();
        }

        public void RemoveCurrentUiState(bool keepOverlay)
        {
            if (m_uiRoot != null)
                m_uiRoot.RemoveUiState(keepOverlay);
        }

        public void SwitchUiState(string nextState)
        {
            if (m_uiRoot != null)
                m_uiRoot.SwitchUiState(nextState);
        }

        public void ToggleUiState(string nextState)
        {
            if (m_uiRoot != null)
                m_uiRoot.ToggleUiState(nextState);
        }

        public void RefreshUiState(string stateToRefresh)
        {
            if (m_uiRoot != null)
                m_uiRoot.RefreshUiState(stateToRefresh);
        }

        public void ShowUIElement(string additionNameAndSubstate)
        {
            if (m_uiRoot != null)
                m_uiRoot.ShowUIElement(additionNameAndSubstate);
        }

        public void HideUIElement(string additionNameAndSubstate)
        {
            if (m_uiRoot != null)
                m_uiRoot.HideUIElement(additionNameAndSubstate);
        }

        public void RefreshUIElement(string additionNameAndSubstate)
        {
            if (m_uiRoot != null)
                m_uiRoot.RefreshUIElement(additionNameAndSubstate);
        }

        public void EnableUIElement(bool enable, string additionNameAndSubstate)
        {
            if (enable)
            {
                if (m_uiRoot != null)
                    m_uiRoot.ShowUIElement(additionNameAndSubstate);
            }
            else
            {
                if (m_uiRoot != null)
                    m_uiRoot.HideUIElement(additionNameAndSubstate);
            }
        }

        public void Unload()
        {
            // Destroyed separately because Awake may have moved it out of this object's hierarchy.
            if (m_RenderTextureManager != null)
                Object.Destroy(m_RenderTextureManager.gameObject);

            Object.Destroy(gameObject);
        }

        public void HideOverlay()
        {
            m_uiRoot.RemoveOverlay(OverlayType, m_canvas.sortingLayerID, m_canvas.sortingLayerName);
        }

        public void SetMenuTransitionRunning(bool flag)
        {
            m_uiRoot.IsInMenuTransitionRunning = flag;
        }
    }

    /// <summary>
    /// Serializable so the focus event can be wired in the inspector; the bool is the new focus
    /// value.
    /// </summary>
    [System.Serializable]
    public class UIChildFocusEvent : UnityEvent<bool>
    {
    }
}
