/*
 * Shows a map marker for a special shop offer, with a countdown of the offer's show timer and an
 * animation driven by the camera zoom. Init must run first: it stores the offer, picks the timer
 * and the map camera, and starts a once-per-second UpdateTimer, which OnEnable also restarts. A
 * click opens the referenced shop through the ShopInvoker on the same GameObject. A coroutine then
 * waits for the UI to return to its base state and removes the marker if the offer can no longer
 * be shown. Removal plays the Hide animation and destroys the object after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;

public class MerchantHotspotMarker : MonoBehaviour
{
    [Header("Content")]
    [SerializeField] private Transform m_assetRoot;
    [SerializeField] private GameObject m_timerRootGameObject;
    [SerializeField] private TextMeshProUGUI m_timerText;
    [SerializeField] private TextMeshProUGUI m_timerUnit;
    /// <summary>
    /// Shop identifier passed to ShopInvoker.OpenSpecialOffer when the marker is clicked.
    /// </summary>
    [SerializeField] private string m_referencedShop = "shop_specialoffers";
    private GameObject m_asset;
    private Animator m_animator;
    private MapCameraController m_mapCamera;
    private ShopInvoker m_shopInvoker;
    private Camera m_uiCam;
    private Camera m_sceneCam;

    private TimerSharedGameData m_offerTimer;
    private OfferBalancingData m_model;

    public void PlayShow()
    {
        m_animator.SetTrigger("Show");
    }

    public void PlayHide()
    {
        m_animator.SetTrigger("Hide");
    }

    public void Init(OfferBalancingData currentSpecialOffer)
    {
        m_mapCamera = MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapCameraController>();

        var offerTimer = DIContainerLogic.ShopService.GetTimersForOfferShowRequirements(currentSpecialOffer, DIContainer.Player, DIContainer.TimingService);
        // Only the first of the returned timers drives the countdown; if there are none this stays
        // null and UpdateTimer hides the timer root.
        m_offerTimer = offerTimer.FirstOrDefault();
        m_model = currentSpecialOffer;

        // Cancelling first keeps Init and OnEnable from stacking two repeating invocations, which
        // would run UpdateTimer twice a second.
        CancelInvoke("UpdateTimer");
        InvokeRepeating("UpdateTimer", 0f, 1f);
    }

    public void UpdateTimer()
    {
        if (m_offerTimer == null)
        {
            m_timerRootGameObject.SetActive(false);
            return;
        }

        var finishDate = m_offerTimer.GetFinishDateTime(DIContainer.Player.Inventory);

        m_timerRootGameObject.SetActive(true);

        string durationInNumbers;
        string durationUnit;
        DIContainer.NumberFormatProvider.GetDurationFormatShort(m_offerTimer.TimeLeftTillFinished(DIContainer.Player.Inventory), out durationInNumbers, out durationUnit);
        m_timerText.text = durationInNumbers;
        m_timerUnit.text = durationUnit;



        // The labels are written before this check, so the last tick still shows the remaining
        // time; the marker is removed as soon as the finish time is no longer in the future.
        if (DIContainer.TimingService.IsBefore(finishDate) == false)
        {
            Remove();
        }
    }

    public void OnMarkerClick()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        // && binds tighter than ||, so the base-state input lock only blocks while the UI really
        // is in its base state; any other condition, or a town state refusing input, makes the
        // click do nothing.
        if (uiRoot.IsInTransition() || uiRoot.IsInMenuTransitionRunning || string.IsNullOrEmpty(uiRoot.CurrentState) || uiRoot.IsTutorialPending || uiRoot.IsInBaseState() && uiRoot.IsInputLockedInBaseState
            || !MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().IsInputPossible())
        {
            return;
        }

        // A second gate: the offer must still be showable and the UI must be in its base state,
        // which the first check alone does not require.
        if (m_model == null || DIContainerLogic.ShopService.IsOfferShowable(DIContainer.Player, m_model) == false || uiRoot.IsInBaseState() == false || uiRoot.IsInMenuTransitionRunning)
            return;
        
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().EnterMerchant();

        m_shopInvoker.OpenSpecialOffer(m_referencedShop);

        // Started after opening the shop so the marker can check the offer again once the shop is
        // closed.
        StartCoroutine(CheckOfferAfterClose());
    }

    private IEnumerator CheckOfferAfterClose()
    {
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();

        // Without this delay the WaitUntil below could still see the old base state and pass at
        // once, before the shop had opened.
        yield return new WaitForSeconds(0.5f);

        yield return new WaitUntil(() => uiRoot.IsInBaseState());
        
        if (DIContainerLogic.ShopService.IsOfferShowable(DIContainer.Player, m_model) == false)
        {
            Remove();
        }
    }

    public void OnEnable()
    {
        /* For removing false timer entrys.*/
        CancelInvoke("UpdateTimer");
        InvokeRepeating("UpdateTimer", 0f, 1f);
    }

    private void Awake()
    {
        m_animator = GetComponent<Animator>();
        m_shopInvoker = GetComponent<ShopInvoker>();
    }

    private void Update()
    {
        // m_mapCamera is only set in Init, so the zoom is not forwarded before Init or while the
        // camera object is inactive.
        if (m_animator != null && m_mapCamera != null && m_mapCamera.gameObject.activeInHierarchy)
        {
            m_animator.SetFloat("ZoomFactor", m_mapCamera.GetZoom());
        }
    }

    public void Remove()
    {
        if (m_animator != null)
        {
            m_animator.Play("Hide");
        }

        if (gameObject != null)
        {
            // The 0.5 s delay leaves time for the Hide animation to play; RemoveNow waits 2 s
            // instead.
            Destroy(gameObject, 0.5f);
        }
    }

    public void RemoveNow()
    {
        Destroy(gameObject, 2f);
        if (m_animator != null)
        {
            m_animator.Play("Hide");
        }
    }

    public void SetVisible()
    {
        m_animator.SetTrigger("SetVisible");
    }
}
