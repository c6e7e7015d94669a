/*
 * Runs the game's screen flow as a stack-like chain of named UI states, each backed by a UI scene
 * root that UILoader has loaded and that carries a UIChild. AddUiState, RemoveUiState,
 * SwitchUiState and ToggleUiState move between states. While a child animates, CurrentState holds
 * the sentinel "Transition", so calls made in that window are queued as QueuedTransition entries.
 * FinishRemoveUiChild ends a removal: it restores the previous state, re-enables input for its
 * sorting layer and dispatches one queued entry. Static helpers find the single instance through
 * MonoBehaviourRegistry to raise popups, toasts and dialog sequences. Overlays and "Name.Substate"
 * UI elements are shown and hidden beside the state chain.
 */
using System.Collections;
using System.Collections.Generic;
using Chimera.Library.Components.DotNet;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;
using Bellanor.UI;

namespace Chimera.UI
{
    [RequireComponent(typeof(UILoader))]
    public class UIRoot : MonoBehaviour
    {
        #region UI_Members

        /// <summary>
        /// The requirement that pays a hard currency cost, and the item it pays with.
        /// </summary>
        public const RequirementType HardCurrencyRequirementType = RequirementType.PayItem;
        /// <summary>
        /// Inventory id that counts as hard currency; ShowMissingCurrencyInfo compares a failed
        /// requirement's NameId against this same literal to choose between popup and toast.
        /// </summary>
        public const string HardCurrencyInventoryId = "item_currency_hard";

        /// <summary>
        /// Seconds ShowAsynchOperationsSpinner waits before the spinner appears;
        /// HideAsynchOperationsSpinner cancels that pending show, so operations shorter than the
        /// delay never flash it.
        /// </summary>
        [SerializeField]
        private float m_asyncSpinnerDelayInSec = 0.5f;

        /// <summary>
        /// Guard shared by both dialog coroutines: set before a sequence starts and cleared by its
        /// completion callback, so a second awaited dialog waits until the first one ends.
        /// </summary>
        private bool m_dialogRunning;

        public Camera m_InterfaceCamera;

        [HideInInspector]
        public string m_PreviousState;

        [HideInInspector]
        public string m_NextState;

        public Transform m_RenderTextureManagerRoot;

        /// <summary>
        /// If you really know what you are doing you can change this to invoke pointer and Id stuff even if you are not in tutorial state.
        /// </summary>
        public bool IsTaskSkipEnabled { get; set; }

        /// <summary>
        /// And indicator that we are satte switching no matter to what state and no matter in what state we are currently.
        /// </summary>
        public bool SwitchRunning { get; private set; }

        /// <summary>
        /// Both UIChild references are only held briefly inside AddUiState and the removal methods
        /// and are set back to null before those methods return.
        /// </summary>
        private UIChild m_previousStateUiChild;
        private UIChild m_currentStateUiChild;

        /// <summary>
        /// Sorting layer names whose raycasters and force multipliers RegisterInput turns on
        /// whatever layer it is asked for, so UI on these layers stays clickable above or below the
        /// focused state.
        /// </summary>
        public List<string> m_AlwaysActiveSortingLayerID = new List<string>();

        private UILoader m_uiLoader;
        private string m_currentState;

        [HideInInspector]
        public Queue<QueuedTransition> m_TransitionQueue = new Queue<QueuedTransition>();

        public Vector2 m_ReferenceResolution = new Vector2(1120, 840);
        
        /// <summary>
        /// Ordered list of sorting layers with their z depth; the order defines stacking, because
        /// GetNextSortingLayer puts a newly added state on the entry after the previous state's
        /// highest layer.
        /// </summary>
        [SerializeField]
        private List<SortingLayerToZPosition> m_sortingLayerToZPositions = new List<SortingLayerToZPosition>();
        /// <summary>
        /// Keyed by the state name of every Overlay-type scene, filled in Awake; AddOverlay and
        /// RemoveOverlay ignore overlay types that have no key here.
        /// </summary>
        private Dictionary<string, List<int>> m_OverlayTypePerSortingLayer = new Dictionary<string, List<int>>();

        #endregion
        #region UI_Maintenance
        
        /// <summary>
        /// Looks up the registered instance, queues the message on the "Toast" element and then
        /// shows that element. If the element is not a UIToastsElement, no message is queued but
        /// the element is still shown; with no instance, nothing happens.
        /// </summary>
        public static void ShowToast(string toastType, Dictionary<string, string> toastParameters)
        {
            var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            if (uiRoot == null)
            {
                return;
            }
            var toastsElement = uiRoot.GetUIElementForState("Toast") as UIToastsElement;
            if (toastsElement != null)
            {
                toastsElement.AddMessageToQueue(toastType, toastParameters);
            }
            uiRoot.ShowUIElement("Toast");
        }

        /// <summary>
        /// Hard-currency shortfalls open the warning popup with the missing amount and, once an
        /// offer is bought, open the hard-currency shop. Any other currency, or any call with
        /// forceToast set, gets only a "MissingCurrency" toast carrying the item's NameId.
        /// </summary>
        public static void ShowMissingCurrencyInfo(Requirement failedRequirement, bool forceToast = false)
        {
            //if failed requirement is hard currency requirement, show popup
            if (forceToast == false && failedRequirement.NameId == "item_currency_hard")
            {
                ShowMissingCurrencyPopup(failedRequirement.NameId, (int)failedRequirement.Value, "shop_hardcurrency", () =>
                {
                    // on bought offer close popup and open shop
                    MonoBehaviourRegistry.Instance.GetMonoBehaviour<WarningPopupUI>().GetShopInvoke().OpenShop("shop_hardcurrency");
                });
            }
            //else show toast msg
            else
            {
                ShowToast("MissingCurrency", new Dictionary<string, string>{ 
                { "NameId", failedRequirement.NameId } });
            }
        }
        
        /// <summary>
        /// Pushes the "WarningPopup" state and fills it with the shortfall. It returns silently,
        /// without calling onOfferBoughtAction, when the popup scene is not loaded.
        /// </summary>
        public static void ShowMissingCurrencyPopup(string itemId, int necessaryAmount, string shopId, System.Action onOfferBoughtAction)
        {
            var warningPopupUI = GetWarningPopupUI();
            if (warningPopupUI == null)
            {
                return;
            }
            // Shortfall is the required amount minus the amount the player owns; for example, 50
            // required with 30 owned shows 20.
            var missingAmount = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, itemId);
            missingAmount = necessaryAmount - missingAmount;
            // State is pushed before the content is set; if "WarningPopup" is already current or
            // pending, AddUiState ignores the push and only the popup content changes.
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("WarningPopup");
            warningPopupUI.ShowMissingCurrency(itemId, missingAmount, shopId, onOfferBoughtAction);
        }

        /// <summary>
        /// This helper and the five that follow share one pattern: fetch the WarningPopupUI, return
        /// without showing anything or invoking any action if it is missing, push the
        /// "WarningPopup" state, then hand the texts and actions to the matching WarningPopupUI
        /// method.
        /// </summary>
        public static void ShowConfirmationPopup(string header, string content, System.Action confirmAction, System.Action declineAction = null, bool showCurrency = false)
        {
            var warningPopupUI = GetWarningPopupUI();
            if (warningPopupUI == null)
            {
                return;
            }
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("WarningPopup");
            warningPopupUI.ShowConfirmation(header, content, confirmAction, declineAction, showCurrency);
        }

        public static void ShowNotificationPopup(string header, string content)
        {
            var warningPopupUI = GetWarningPopupUI();
            if (warningPopupUI == null)
            {
                return;
            }
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("WarningPopup");
            warningPopupUI.ShowNotification(header, content);
        }

        public static void ShowLinkNotificationPopup(string header, string content, System.Action linkedAction, string buttonText)
        {
            var warningPopupUI = GetWarningPopupUI();
            if (warningPopupUI == null)
            {
                return;
            }
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("WarningPopup");
            warningPopupUI.ShowLinkNotification(header, content, linkedAction, buttonText);
        }

        public static void ShowNotificationPopup(string header, string content, System.Action linkedAction)
        {
            var warningPopupUI = GetWarningPopupUI();
            if (warningPopupUI == null)
            {
                return;
            }
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("WarningPopup");
            warningPopupUI.ShowNotification(header, content, linkedAction);
        }

        public static void ShowBlockingNotificationPopup(string header, string content)
        {
            var warningPopupUI = GetWarningPopupUI();
            if (warningPopupUI == null)
            {
                return;
            }
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("WarningPopup");
            warningPopupUI.ShowBlockingNotification(header, content);
        }

        public static void ShowBlockingLinkNotificationPopup(string header, string content, System.Action linkedAction, string buttonText)
        {
            var warningPopupUI = GetWarningPopupUI();
            if (warningPopupUI == null)
            {
                return;
            }
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("WarningPopup");
            warningPopupUI.ShowBlockingLinkNotification(header, content, linkedAction, buttonText);
        }

        /// <summary>
        /// Returns null when no UIRoot is registered or when the "WarningPopup" scene has no loaded
        /// root object; callers treat null as "cannot show".
        /// </summary>
        public static WarningPopupUI GetWarningPopupUI()
        {
            var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            if (uiRoot == null)
            {
                return null;
            }
            var warningPopupChild = uiRoot.GetUiChildForState("WarningPopup");
            if (warningPopupChild == null)
            {
                return null;
            }
            return warningPopupChild.GetComponent<WarningPopupUI>();
        }
        
        /// <summary>
        /// Invokes the callback at once when the root, the "DialogSequence" child or its
        /// DialogSequenceUI component is missing, so callers waiting on the callback do not hang;
        /// otherwise the callback is passed to DialogSequenceUI.Show.
        /// </summary>
        public static void ShowDialogSequence(string dialogId, System.Action callback, bool showPrevious = true, bool keepHotspots = false)
        {
            var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            if (uiRoot == null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            var dialogUiChild = uiRoot.GetUiChildForState("DialogSequence");
            if (dialogUiChild == null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            var dialogSequenceUi = dialogUiChild.GetComponent<DialogSequenceUI>();
            if (dialogSequenceUi == null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }

            dialogSequenceUi.Show(dialogId, callback, showPrevious, keepHotspots);
        }

        /// <summary>
        /// Coroutine that plays one dialog and blocks until it ends, then removes all UI input
        /// while the tutorial manager handles the "DialogFinished" event for the dialog's NameId.
        /// Afterwards it re-enables input for the current state. Unknown balancing ids end the
        /// coroutine without showing anything.
        /// </summary>
        public IEnumerator ShowDialogAndWaitTillFinished(string dialogBalancing, bool showPrevious = true, bool keepHotspots = false)
        {
            yield return new WaitForSeconds(0.1f);

            PELVAVIO.Shared.vLatest.BalancingData.DialogSequenceBalancingData dialogBalancingData = null;
            if (!DIContainerBalancing.DialogSequenceBalancingDataProvider.TryGetBalancingData(dialogBalancing, out dialogBalancingData))
            {
                yield break;
            }

            // Waits out any dialog another caller started, so dialogs run one after another.
            while (m_dialogRunning)
            {
                yield return null;
            }

            m_dialogRunning = true;
            // If ShowDialogSequence cannot find its UI, it runs this callback synchronously and
            // the wait loop below exits at once.
            ShowDialogSequence(dialogBalancing,
                () =>
                {
                    m_dialogRunning = false;
                }, showPrevious, keepHotspots);

            while (m_dialogRunning)
            {
                yield return null;
            }

            // Input stays off during the tutorial step so the player cannot act on the screen
            // under the guide.
            DeRegisterInput();

            yield return new WaitForSeconds(0.1f);
            yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("DialogFinished", dialogBalancingData.NameId));

            // Re-enables raycasters for CurrentState's sorting layer, or keeps everything off if
            // that state is the locked base state.
            RegisterPreviousInput(CurrentState);
        }

        /// <summary>
        /// Same dialog handling as above, but it also waits for any running state transition before
        /// starting, and it neither touches input nor fires tutorial events.
        /// </summary>
        public IEnumerator ShowDialogAndWaitTillFinishedWithoutTutorialEvaluation(string dialogBalancing, bool showPrevious = true)
        {
            yield return new WaitForSeconds(0.1f);

            PELVAVIO.Shared.vLatest.BalancingData.DialogSequenceBalancingData dialogBalancingData = null;
            if (!DIContainerBalancing.DialogSequenceBalancingDataProvider.TryGetBalancingData(dialogBalancing, out dialogBalancingData))
            {
                yield break;
            }

            while (m_dialogRunning || IsInTransition())
            {
                yield return null;
            }

            m_dialogRunning = true;
            ShowDialogSequence(dialogBalancing,
                () =>
                {
                    m_dialogRunning = false;
                }, showPrevious);

            while (m_dialogRunning)
            {
                yield return null;
            }

            yield return new WaitForSeconds(0.1f);
        }

        public void ShowNoInternetPopup()
        {
            // Wrapper so non-coroutine callers can trigger the popup; the scene may need loading
            // first.
            StartCoroutine(ShowNoInternetPopupCoroutine());
        }

        public IEnumerator ShowNoInternetPopupCoroutine()
        {
            // Loads the "ConnectionLost" scene only if it has never been loaded, then pushes it as
            // a state.
            yield return StartCoroutine(LoadUISceneOnDemandIfNecessary("ConnectionLost"));
            AddUiState("ConnectionLost");
        }

        public void ShowAsynchOperationsSpinner()
        {
            // Deferred through Invoke by name, so that CancelInvoke in HideAsynchOperationsSpinner
            // can drop the pending show. With a 0.5 s delay, an operation finishing after 0.3 s
            // never shows the spinner.
            Invoke("ShowAsyncOperation", m_asyncSpinnerDelayInSec);
        }

        private void ShowAsyncOperation()
        {
            ShowUIElement("AsyncOperationsDisplay");
        }

        public void HideAsynchOperationsSpinner()
        {
            CancelInvoke("ShowAsyncOperation");
            // Cancels the pending delayed show and hides the display in case it had already
            // appeared.
            HideUIElement("AsyncOperationsDisplay");
        }

        /// <summary>
        /// True from RegisterTutorialTrigger until about 0.2 s of unscaled time later.
        /// </summary>
        public bool IsTutorialPending { get { return m_tutorialPending; } }

        /// <summary>
        /// State treated as the home screen. It starts empty in Awake; FinishRemoveUiChild falls
        /// back to it when the state chain empties, and IsInBaseState compares against it.
        /// </summary>
        public string BaseRootState { get; set; }

        /// <summary>
        /// When set, RegisterPreviousInput disables all UI input instead of enabling it whenever it
        /// returns to BaseRootState.
        /// </summary>
        public bool IsInputLockedInBaseState { get; set; }

        public bool IsInMenuTransitionRunning
        {
            get { return m_isInMenuTransitionRunning; }
            set { m_isInMenuTransitionRunning = value; }
        }

        private bool m_tutorialStateChangeRunning;
        private bool m_tutorialPending;

        private bool m_isInMenuTransitionRunning;

        private bool m_isInTransition;

        public delegate void StateChangedEvent(string oldState, string newState);
        /// <summary>
        /// Raised by the CurrentState setter with the old and new names, including changes to and
        /// from "Transition".
        /// </summary>
        public StateChangedEvent StateChanged;

        /// <summary>
        /// Survives scene loads and registers itself so the static helpers can find it. It also
        /// creates an empty sorting-layer list for every Overlay-type scene the loader knows about.
        /// Two overlay entries with the same state name would make Dictionary.Add throw here.
        /// </summary>
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
            BaseRootState = string.Empty;

            if (MonoBehaviourRegistry.Instance)
            {
                MonoBehaviourRegistry.Instance.AddMonoBehaviour<UIRoot>(this);
            }

            m_uiLoader = GetComponent<UILoader>();

            foreach (var sceneInfos in m_uiLoader.m_sceneLoadingInfos)
            {
                if (sceneInfos.m_UiSceneType == UISceneType.Overlay)
                {
                    m_OverlayTypePerSortingLayer.Add(sceneInfos.m_StateName, new List<int>());
                }
            }

            Debug.LogError("Android FB.Android.KeyHash " + FB.Android.KeyHash);
        }

        /// <summary>
        /// GetComponentsInChildren without the includeInactive flag returns only elements on active
        /// objects, so hidden ones are not in the result.
        /// </summary>
        public List<BaseUIElement> GetNonAlwaysShowedUiElements()
        {
            var uiElements = GetComponentsInChildren<BaseUIElement>();

            List<BaseUIElement> nonAlwaysShowedUiElements = new List<BaseUIElement>();
            foreach (BaseUIElement element in uiElements)
            {
                if(!element.AlwaysShow)
                    nonAlwaysShowedUiElements.Add(element);
            }

            return nonAlwaysShowedUiElements;
        }


        /// <summary>
        /// The setter fires StateChanged before storing the value, so handlers still read the old
        /// name through this property. It fires even when the value does not change.
        /// </summary>
        public string CurrentState
        {
            get
            {
                return m_currentState;
            }
            set
            {
                if (StateChanged != null)
                {
                    StateChanged(m_currentState, value);
                }

                m_currentState = value;
            }
        }

        /// <summary>
        /// Removes the registry entry so static helpers stop finding this destroyed instance.
        /// </summary>
        public void OnDestroy()
        {
            if (MonoBehaviourRegistry.Instance)
            {
                MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<UIRoot>();
            }
        }

        #endregion
        #region SortingLayer_handling

        /// <summary>
        /// Returns the z position of the first matching entry, or 0 when the layer is not
        /// configured.
        /// </summary>
        public float GetZValueBySortingLayer(string sortingLayerName)
        {
            foreach (var entry in m_sortingLayerToZPositions)
            {
                if (entry.m_SortingLayer == sortingLayerName)
                {
                    return entry.m_ZPosition;
                }
            }

            return 0.0f;
        }

        /// <summary>
        /// Disables every GraphicRaycaster and WindowImpacterForceMultiplier under the root,
        /// inactive ones included, so no UI reacts to input until RegisterInput turns some back on.
        /// </summary>
        public void DeRegisterInput()
        {
            var graphicRaycasters = this.gameObject.GetComponentsInChildren<GraphicRaycaster>(true);
            foreach (var graphicRaycaster in graphicRaycasters)
            {
                graphicRaycaster.enabled = false;
            }

            var windowForceCasters = this.gameObject.GetComponentsInChildren<WindowImpacterForceMultiplier>(true);
            foreach (var windowForceCaster in windowForceCasters)
            {
                windowForceCaster.enabled = false;
            }
        }

        /// <summary>
        /// Enables each raycaster or force multiplier whose own object or any parent Canvas is on
        /// the given layer or on an always-active layer. It only turns components on, so it limits
        /// input to that layer only when DeRegisterInput ran before it, as in AddUiState,
        /// RemoveUiState and the dialog coroutine.
        /// </summary>
        public void RegisterInput(string sortingLayer)
        {
            var graphicRaycasters = this.gameObject.GetComponentsInChildren<GraphicRaycaster>(true);
            foreach (var graphicRaycaster in graphicRaycasters)
            {
                var canvases = graphicRaycaster.GetComponentsInParent<Canvas>(true);
                foreach (var canvas in canvases)
                {
                    if (canvas != null)
                    {
                        if (canvas.sortingLayerName == sortingLayer || m_AlwaysActiveSortingLayerID.Contains(canvas.sortingLayerName))
                        {
                            graphicRaycaster.enabled = true;
                        }
                    }
                }
            }

            var windowForceCasters = this.gameObject.GetComponentsInChildren<WindowImpacterForceMultiplier>(true);
            foreach (var windowForceCaster in windowForceCasters)
            {
                var canvases = windowForceCaster.GetComponentsInParent<Canvas>(true);
                foreach (var canvas in canvases)
                {
                    if (canvas != null)
                    {
                        if (canvas.sortingLayerName == sortingLayer || m_AlwaysActiveSortingLayerID.Contains(canvas.sortingLayerName))
                        {
                            windowForceCaster.enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores input for the state being returned to, using the sorting layer of that state's
        /// root Canvas. Nothing changes if the state has no loading info or no loaded root.
        /// </summary>
        public void RegisterPreviousInput(string currentState)
        {
            UILoadingInfo loadingInfo = m_uiLoader.GetLoadingInfo(currentState);
            if (loadingInfo != null && loadingInfo.m_LevelRootObject != null)
            {
                Canvas levelCanvas = loadingInfo.m_LevelRootObject.GetComponent<Canvas>();
                if (IsInputLockedInBaseState && currentState == BaseRootState)
                {
                    DeRegisterInput();
                }
                else
                {
                    RegisterInput(levelCanvas.sortingLayerName);
                }
            }
        }
        #endregion
        #region UI_State_Handling
        /// <summary>
        /// Returns null for unknown states and for states whose scene root is not loaded yet, which
        /// the state methods treat as "cannot show".
        /// </summary>
        public UIChild GetUiChildForState(string state)
        {
            UILoadingInfo loadingInfo = m_uiLoader.GetLoadingInfo(state);
            if (loadingInfo == null || loadingInfo.m_LevelRootObject == null)
            {
                return null;
            }
            return loadingInfo.m_LevelRootObject.GetComponent<UIChild>();
        }

        /// <summary>
        /// False for unknown states; true for any known state not yet fully loaded, including ones
        /// never requested.
        /// </summary>
        public bool IsChildLoading(string state)
        {
            UILoadingInfo loadingInfo = m_uiLoader.GetLoadingInfo(state);
            if (loadingInfo == null)
            {
                return false;
            }
            return loadingInfo.m_LoadingState != UILoadingState.Loaded;
        }

        public bool HasLoadingScene()
        {
            return m_uiLoader.HasLoadingScene();
        }

        public bool HasBlockingLoadingScene()
        {
            return m_uiLoader.HasBlockingLoadingScene();
        }

        /// <summary>
        /// Unknown or unloaded states are skipped without error.
        /// </summary>
        public void RefreshUiState(string stateToRefresh)
        {
            UIChild uiChild = GetUiChildForState(stateToRefresh);

            if (uiChild != null)
            {
                uiChild.RefreshUiTransition();
            }
        }

        /// <summary>
        /// Pushes a state on top of the current one. Requests for the current or already pending
        /// state are dropped, and requests made during a transition are queued after enabling the
        /// target's disabler. Otherwise it records previous and next state, marks "Transition",
        /// cuts all input and focuses the new child. It then places the child one sorting layer
        /// above the previous state and starts its add animation.
        /// </summary>
        public void AddUiState(string nextState, string overrideOverlayType = "", MenuAnimationTransition menuTransition = MenuAnimationTransition.None)
        {
            if (nextState == m_NextState || nextState == CurrentState)
            {
                return;
            }

            UIChild uiChild = GetUiChildForState(nextState);
            
            if (IsInTransition())
            {
                // Enabling the UI now lets the queued state be ready when it is dequeued.
                BaseUIDisabler uiDisabler = uiChild != null ? uiChild.GetComponent<BaseUIDisabler>() : null;
                if (uiDisabler != null)
                {
                    uiDisabler.EnableUI(true);
                }
                EnqueueTransition(MenuTransition.Show, nextState, menuTransition);
            }
            else
            {
                if (uiChild != null)
                {
                    m_currentStateUiChild = uiChild;
                    m_PreviousState = CurrentState;
                    m_NextState = nextState;

                    // With no previous state the child has no predecessor to return to.
                    m_currentStateUiChild.PreviousUIChild = string.IsNullOrEmpty(m_PreviousState) ? null : GetUiChildForState(m_PreviousState);

                    // From here until the child finishes, further Add, Remove, Switch and Toggle
                    // calls are queued.
                    CurrentState = "Transition";

                    DeRegisterInput();

                    BaseUIDisabler uiDisabler = uiChild.GetComponent<BaseUIDisabler>();
                    if (uiDisabler != null)
                    {
                        uiDisabler.EnableUI(true);
                    }

                    if (m_previousStateUiChild != null)
                    {
                        m_previousStateUiChild.OnFocusChanged(false);

                        m_previousStateUiChild = null;
                    }

                    if (m_currentStateUiChild != null)
                    {
                        m_currentStateUiChild.OnFocusChanged(true);
                        // Moves the child last among its siblings so Unity draws it above the
                        // others in its hierarchy.
                        m_currentStateUiChild.transform.SetAsLastSibling();
                        m_currentStateUiChild = null;
                    }

                    // The first state in the chain goes on "BaseLayer"; later ones go one
                    // configured layer above the previous state's highest layer.
                    if (string.IsNullOrEmpty(m_PreviousState))
                    {
                        uiChild.SetSortingLayer("BaseLayer");
                    }
                    else
                    {
                        var previousUIChild = GetUiChildForState(m_PreviousState);

                        if (previousUIChild != null)
                        {
                            string nextSortingLayer = GetNextSortingLayer(previousUIChild.GetHighestSortingLayer());

                            uiChild.SetSortingLayer(nextSortingLayer);
                        }
                    }

                    uiChild.AddUiTransition(nextState, overrideOverlayType, menuTransition);
                }
                else
                {
                    // Target scene is not loaded: fire the tutorial event and stay on the state
                    // that was current before.
                    if (DIContainer.TutorialMgr != null)
                    {
                        DIContainer.TutorialMgr.ShowTutorialGuideIfNecessaryInstant("StateChanged" + m_NextState, m_currentState);
                    }

                    CurrentState = m_PreviousState;
                }
            }
        }

        /// <summary>
        /// Returns the layer after the given one in m_sortingLayerToZPositions. With entries A, B,
        /// C, input B gives C, while input C or an unlisted name gives "Default".
        /// </summary>
        private string GetNextSortingLayer(string currentSortingLayer)
        {
            for (int i = 0; i < m_sortingLayerToZPositions.Count; ++i )
            {
                var sortingLayerEntry = m_sortingLayerToZPositions[i];

                if (sortingLayerEntry.m_SortingLayer == currentSortingLayer && m_sortingLayerToZPositions.Count > (i + 1))
                {
                    return m_sortingLayerToZPositions[i + 1].m_SortingLayer;
                }
            }
            return "Default";
        }

        /// <summary>
        /// Loads the state's scene only when it was never loaded. During the load CurrentState is
        /// "Transition", so state requests are queued. After a 0.1 s settle the previous state is
        /// restored; a scene that is already loading is not awaited.
        /// </summary>
        public IEnumerator LoadUISceneOnDemandIfNecessary(string uiState)
        {
            UILoadingInfo loadingInfo = m_uiLoader.GetLoadingInfo(uiState);
            if(loadingInfo != null && loadingInfo.m_LoadingState == UILoadingState.NotLoaded)
            {
                string previousState = CurrentState;
                CurrentState = "Transition";
                yield return m_uiLoader.LoadUiScene(uiState);
                yield return new WaitForSeconds(0.1f);
                CurrentState = previousState;
            }
        }

        /// <summary>
        /// Starts the current child's remove animation without marking "Transition" and without
        /// cutting input, so calls made during the animation are not queued. When no switch is
        /// running, the previous state's child gets focus back.
        /// </summary>
        public void RemoveUiStateWithoutTransition(bool keepOverlay = false, MenuAnimationTransition menuTransition = MenuAnimationTransition.None)
        {
            UIChild uiChild = GetUiChildForState(CurrentState);

            if (uiChild != null)
            {
                m_currentStateUiChild = uiChild;
                uiChild.RemoveUiTransition(keepOverlay, menuTransition);

                // show previous UIState if we are not switching something
                if (!SwitchRunning)
                {
                    // Focus goes back to the recorded previous state at once; CurrentState itself
                    // is updated later, when FinishRemoveUiChild runs.
                    m_previousStateUiChild = GetUiChildForState(m_PreviousState);

                    if (m_previousStateUiChild != null)
                    {
                        m_previousStateUiChild.OnFocusChanged(true);
                        m_previousStateUiChild = null;
                    }

                    if (m_currentStateUiChild != null)
                    {
                        m_currentStateUiChild = null;
                    }
                }
            }
            else
            {
                // No loaded child for the current state: fire the tutorial event and fall back to
                // the previous state directly.
                if (DIContainer.TutorialMgr != null)
                {
                    DIContainer.TutorialMgr.ShowTutorialGuideIfNecessaryInstant("StateChanged" + m_NextState, m_currentState);
                }

                CurrentState = m_PreviousState;
            }
        }

        /// <summary>
        /// Pops the current state. During a transition the request is queued with its keepOverlay
        /// flag; otherwise input is cut, the state is marked "Transition" and the child's remove
        /// animation starts.
        /// </summary>
        public void RemoveUiState(bool keepOverlay = false, MenuAnimationTransition menuTransition = MenuAnimationTransition.None)
        {
            if (IsInTransition())
            {
                EnqueueTransition(MenuTransition.Hide, string.Empty, menuTransition, keepOverlay);
            }
            else
            {
                UIChild uiChild = GetUiChildForState(CurrentState);

                if (uiChild != null)
                {
                    m_currentStateUiChild = uiChild;

                    DeRegisterInput();

                    CurrentState = "Transition";

                    uiChild.RemoveUiTransition(keepOverlay, menuTransition);

                    // show previous UIState if we are not switching something
                    if (!SwitchRunning)
                    {
                        m_previousStateUiChild = GetUiChildForState(m_PreviousState);

                        if (m_previousStateUiChild != null)
                        {
                            m_previousStateUiChild.OnFocusChanged(true);
                            m_previousStateUiChild = null;
                        }

                        if (m_currentStateUiChild != null)
                        {
                            m_currentStateUiChild = null;
                        }
                    }
                }
                else
                {
                    if (DIContainer.TutorialMgr != null)
                    {
                        DIContainer.TutorialMgr.ShowTutorialGuideIfNecessaryInstant("StateChanged" + m_NextState, m_currentState);
                    }

                    CurrentState = m_PreviousState;
                }
            }
        }

        /// <summary>
        /// An empty CurrentState also counts as base, so the state before the first push is the
        /// base state.
        /// </summary>
        public bool IsInBaseState()
        {
            return BaseRootState == CurrentState || string.IsNullOrEmpty(CurrentState);
        }

        /// <summary>
        /// Replaces the current state with another one. During a transition it is queued; otherwise
        /// both children are resolved now and the coroutine removes, waits, then adds.
        /// </summary>
        public void SwitchUiState(string nextState, bool keepOverlay = false, MenuAnimationTransition menuTransition = MenuAnimationTransition.None)
        {
            if (IsInTransition())
            {
                EnqueueTransition(MenuTransition.Switch, nextState, menuTransition, keepOverlay);
            }
            else
            {
                UIChild currentUIChild = GetUiChildForState(CurrentState);
                UIChild nextUIChild = GetUiChildForState(nextState);

                StartCoroutine(SwitchUIStateCoroutine(nextState, keepOverlay, currentUIChild, nextUIChild, MenuAnimationTransition.None));
            }
        }

        /// <summary>
        /// SwitchRunning is set only when the target child exists. It stops RemoveUiState from
        /// refocusing the old previous state and stops FinishRemoveUiChild from falling back to
        /// BaseRootState in the middle of the switch.
        /// </summary>
        private IEnumerator SwitchUIStateCoroutine(string state, bool keepOverlay, UIChild currentUIChild, UIChild nextUIChild, MenuAnimationTransition menuTransition = MenuAnimationTransition.None)
        {
            if (nextUIChild != null)
            {
                SwitchRunning = true;
                var uiDisabler = nextUIChild.GetComponent<BaseUIDisabler>();
                if (uiDisabler != null)
                {
                   uiDisabler.EnableUI(true);
                }
            }

            if (currentUIChild != null)
            {
                // The overlay is kept when the caller asks or when both states use the same
                // overlay type, so a shared overlay is not hidden and shown again.
                RemoveUiState(keepOverlay || (nextUIChild != null && nextUIChild.OverlayType == currentUIChild.OverlayType), menuTransition);
            }

            // Waits for the removal to finish, which FinishRemoveUiChild signals by restoring
            // CurrentState.
            while (IsInTransition())
            {
                yield return null;
            }

            // A missing target child makes the switch a plain removal.
            if (nextUIChild != null)
            {
                AddUiState(state);
            }
            
            while (IsInTransition())
            {
                yield return null;
            }

            SwitchRunning = false;
        }

        /// <summary>
        /// Pops the state when it is current and pushes it otherwise; during a transition the
        /// decision is deferred to dequeue time.
        /// </summary>
        public void ToggleUiState(string nextState, MenuAnimationTransition menuTransition = MenuAnimationTransition.None)
        {
            if (IsInTransition())
            {
                EnqueueTransition(MenuTransition.Toggle, nextState, menuTransition);
            }
            else
            {
                if (CurrentState == nextState)
                {
                    RemoveUiState();
                }
                else
                {
                    AddUiState(nextState);
                }
            }
        }

        private void EnqueueTransition(MenuTransition menuTransition, string nextState, MenuAnimationTransition menuAnimationTransition, bool keepOverlay = false)
        {
            QueuedTransition queuedTransition = new QueuedTransition();
            queuedTransition.m_MenuTransition = menuTransition;
            queuedTransition.m_MenuAnimationTransition = menuAnimationTransition;
            queuedTransition.m_StateToTransferTo = nextState;
            queuedTransition.m_KeepOverlay = keepOverlay;

            m_TransitionQueue.Enqueue(queuedTransition);
        }

        /// <summary>
        /// Runs at most one queued request. An empty queue is a no-op and an unknown transition
        /// kind throws. The request goes back through the public methods, so it is queued again if
        /// a transition is still running.
        /// </summary>
        public void DequeueTransition()
        {
            if (m_TransitionQueue.Count <= 0)
            {
                return;
            }

            QueuedTransition queuedTransition = m_TransitionQueue.Dequeue();

            switch (queuedTransition.m_MenuTransition)
            {
                case MenuTransition.Show:
                    {
                        AddUiState(queuedTransition.m_StateToTransferTo, queuedTransition.m_OverrideOverlay, queuedTransition.m_MenuAnimationTransition);
                        break;
                    }
                case MenuTransition.Hide:
                    {
                        RemoveUiState(queuedTransition.m_KeepOverlay, queuedTransition.m_MenuAnimationTransition);
                        break;
                    }
                case MenuTransition.Switch:
                    {
                        SwitchUiState(queuedTransition.m_StateToTransferTo, queuedTransition.m_KeepOverlay, queuedTransition.m_MenuAnimationTransition);
                        break;
                    }
                case MenuTransition.Toggle:
                    {
                        ToggleUiState(queuedTransition.m_StateToTransferTo, queuedTransition.m_MenuAnimationTransition);
                        break;
                    }
                default:
                    {
                        throw new System.ArgumentOutOfRangeException();
                    }
            }
        }

        /// <summary>
        /// Transitions are marked by the reserved state name "Transition", so no real UI state can
        /// use that name.
        /// </summary>
        public bool IsInTransition()
        {
            return CurrentState == "Transition";
        }

        #endregion
        #region Overlay
        /// <summary>
        /// Returns the BaseUIOverlay on the state's scene root, or null when that scene is unknown
        /// or not loaded.
        /// </summary>
        public BaseUIOverlay GetUiOverlayByType(string state)
        {
            UILoadingInfo loadingInfo = m_uiLoader.GetLoadingInfo(state);
            if (loadingInfo == null || loadingInfo.m_LevelRootObject == null)
            {
                return null;
            }
            return loadingInfo.m_LevelRootObject.GetComponent<BaseUIOverlay>();
        }

        /// <summary>
        /// Shows a registered overlay at the z depth and sorting layer of its requester and records
        /// the requester's sorting layer index once in the overlay's list. Unregistered types and
        /// unloaded overlays are ignored.
        /// </summary>
        public void AddOverlay(string overlayType, int sortingLayer, string sortingLayerName)
        {
            List<int> addedSortingLayer = null;
            if (!m_OverlayTypePerSortingLayer.TryGetValue(overlayType, out addedSortingLayer))
            {
                return;
            }

            float zPos = GetZValueBySortingLayer(sortingLayerName);

            BaseUIOverlay overlay = GetUiOverlayByType(overlayType);

            if (overlay == null)
            {
                return;
            }

            overlay.SetDepth(zPos, sortingLayerName);
            overlay.gameObject.SetActive(true);
            overlay.ShowUIOverlay();

            if (!addedSortingLayer.Contains(sortingLayer))
            {
                addedSortingLayer.Add(sortingLayer);
            }
        }

        /// <summary>
        /// Hides a registered, loaded overlay; unregistered types and missing overlays return
        /// without effect.
        /// </summary>
        public void RemoveOverlay(string overlayType, int sortingLayer, string sortingLayerName)
        {
            BaseUIOverlay overlay = GetUiOverlayByType(overlayType);
            List<int> addedSortingLayer = null;
            if (!m_OverlayTypePerSortingLayer.TryGetValue(overlayType, out addedSortingLayer))
            {
                return;
            }

            if (overlay == null)
            {
                return;
            }

            overlay.HideUIOverlay();

            if (!addedSortingLayer.Contains(sortingLayer))
            {
                addedSortingLayer.Add(sortingLayer);
            }
        }

        /// <summary>
        /// Collects the overlay components of every loaded Overlay-type scene first, then hides
        /// each one; scenes not yet loaded are skipped.
        /// </summary>
        public void RemoveAllOverlays()
        {
            List<BaseUIOverlay> uiOverlays = new List<BaseUIOverlay>();

            foreach(var uiLoading in m_uiLoader.m_sceneLoadingInfos)
            {
                if(uiLoading.m_UiSceneType != UISceneType.Overlay)
                {
                    continue;
                }

                if(uiLoading.m_LevelRootObject == null)
                {
                    continue;
                }

                BaseUIOverlay overlay = uiLoading.m_LevelRootObject.GetComponent<BaseUIOverlay>();
                if (overlay)
                {
                    uiOverlays.Add(overlay);
                }
            }

            foreach (var overlay in uiOverlays)
            {
                overlay.HideUIOverlay();
            }
        }
        #endregion
        #region UI_Element
        /// <summary>
        /// Logs an error and returns null when the state is unknown or its scene root is not
        /// loaded.
        /// </summary>
        public BaseUIElement GetUIElementForState(string state)
        {
            UILoadingInfo loadingInfo = m_uiLoader.GetLoadingInfo(state);

            if (loadingInfo == null || loadingInfo.m_LevelRootObject == null)
            {
                Debug.LogError("No State Loading Onfo for " + state);
                return null;
            }

            return loadingInfo.m_LevelRootObject.GetComponent<BaseUIElement>();
        }

        /// <summary>
        /// The argument is "Element" or "Element.Substate"; only the first two dot-separated parts
        /// are used, so "A.B.C" shows substate B of element A.
        /// </summary>
        public void ShowUIElement(string additionNameAndSubstate)
        {
            var splittenString = additionNameAndSubstate.Split('.');

            if (splittenString.Length <= 0)
            {
                return;
            }

            BaseUIElement uiElement = GetUIElementForState(splittenString[0]);

            if (uiElement == null)
            {
                return;
            }
            
            //Enable and active UI Element, through multiplex component (currently use only one UI Manager)
            var uiDisabler = GetComponent<BaseUIDisabler>();
            if (uiDisabler)
            {
                uiDisabler.EnableUI(true);
            }
            else
            {
                // Without a disabler on the root, the element's own GameObject is activated so
                // that showing it has a visible effect.
                uiElement.gameObject.SetActive(true);
            }
            
            if (splittenString.Length > 1)
            {
                uiElement.ShowUIElementSubstate(splittenString[1]);
            }
            else
            {
                uiElement.ShowUIElement();
            }
        }

        /// <summary>
        /// Decides by the element's IsShown flag, not by the substate's, then passes the full name
        /// on to HideUIElement or ShowUIElement.
        /// </summary>
        public void ToggleUiElement(string additionNameAndSubstate)
        {
            string[] splittenString = additionNameAndSubstate.Split('.');

            if (splittenString.Length <= 0)
            {
                Debug.LogError("SplittenString Length  <= 0");
                return;
            }

            BaseUIElement uiElement = GetUIElementForState(splittenString[0]);

            if (uiElement == null)
            {
                Debug.LogError("could not get BaseUIElement for " + splittenString[0]);
                return;
            }

            if (uiElement.IsShown)
            {
                HideUIElement(additionNameAndSubstate);
            }
            else
            {
                ShowUIElement(additionNameAndSubstate);
            }
        }

        /// <summary>
        /// Same name format as ShowUIElement; it hides only the substate when one is given and
        /// never deactivates the GameObject itself.
        /// </summary>
        public void HideUIElement(string additionNameAndSubstate)
        {
            var splittenString = additionNameAndSubstate.Split('.');

            if (splittenString.Length <= 0)
            {
                return;
            }

            BaseUIElement uiElement = GetUIElementForState(splittenString[0]);

            if (uiElement == null)
            {
                return;
            }

            if (splittenString.Length > 1)
            {
                uiElement.HideUIElementSubstate(splittenString[1]);
            }
            else
            {
                uiElement.HideUIElement();
            }
        }

        /// <summary>
        /// Without a substate part the element receives an empty string.
        /// </summary>
        public void RefreshUIElement(string additionNameAndSubstate)
        {
            var splittenString = additionNameAndSubstate.Split('.');

            if (splittenString.Length <= 0)
            {
                return;
            }

            BaseUIElement uiElement = GetUIElementForState(splittenString[0]);

            if (uiElement == null)
            {
                return;
            }
            //Refresh UI Element, through multiplex component (currently use only one UI Manager)
            uiElement.RefreshUIElement(splittenString.Length > 1 ? splittenString[1] : string.Empty);
        }

        #endregion
        #region UI_Callbacks
        /// <summary>
        /// Callback that completes a state removal; it is a coroutine because the tutorial step may
        /// need frames to finish.
        /// </summary>
        public void FinishRemoveUiChild(string previousState, UIChild uIChild)
        {
            StartCoroutine(FinishRemoveUiChildCoroutine(previousState, uIChild));
        }

        IEnumerator FinishRemoveUiChildCoroutine(string previousState, UIChild uIChild)
        {
            if (DIContainer.TutorialMgr != null)
            {
                // The tutorial event uses m_PreviousState before it is overwritten below.
                yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("StateChanged" + m_PreviousState, CurrentState));
            }

            // Restores input for the state being returned to, after RemoveUiState had cut all
            // input.
            RegisterPreviousInput(previousState);

            m_PreviousState = previousState;
            // Setting the real state ends "Transition" before dequeuing, so the dequeued request
            // runs now instead of being queued again.
            CurrentState = m_PreviousState;

            DequeueTransition();

            //Fix for a problem were you are somewhere in the city, press enter, get notification that you dont have money, then you leave the chest view
            //This code makes sure that you see the city again
            if (string.IsNullOrEmpty(CurrentState) && !string.IsNullOrEmpty(BaseRootState) && !SwitchRunning)
            {
                // An empty chain outside a switch falls back to the base state, so the player is
                // not left with no screen.
                AddUiState(BaseRootState);
            }

            if (!string.IsNullOrEmpty(CurrentState))
            {
                // The state now on top starts again from its default substate.
                UIChild baseState = GetUiChildForState(CurrentState);
                if(baseState != null)
                    baseState.ResetSubstate();
            }
        }

        /// <summary>
        /// Fires the tutorial event right away, then keeps IsTutorialPending true for about 0.2 s
        /// of unscaled time. At 60 frames per second that is about 12 frames, and the wait also
        /// runs while Time.timeScale is 0.
        /// </summary>
        IEnumerator RegisterTutorialTriggerCoroutine(string s, string currentState)
        {
            if (DIContainer.TutorialMgr != null)
            {
                DIContainer.TutorialMgr.ShowTutorialGuideIfNecessaryInstant(s, currentState);
            }

            float delay = 0.2f;
            while (delay > 0.0f)
            {
                yield return null;
                delay -= Time.unscaledDeltaTime;
            }

            m_tutorialPending = false;
        }

        /// <summary>
        /// Sets the pending flag before the coroutine starts, so callers checking IsTutorialPending
        /// in the same frame already see true.
        /// </summary>
        public void RegisterTutorialTrigger(string s, string currentState)
        {
            m_tutorialPending = true;
            StartCoroutine(RegisterTutorialTriggerCoroutine(s, currentState));
        }
        #endregion
    }
}
