/*
 * Drives the in-combat pause screen. When it opens, it pauses music and sounds, sets the zone
 * header and shows or hides the retreat button. Awake works out the ad's normalized rectangle once
 * and registers the "PauseMenuPromo" placement. If the player holds "item_unlock_startup_combat"
 * with a positive value, that registration waits for the first StartAddUiStateTransition instead.
 * After the child's add animation finishes, ShowAdIfPossible polls every half second until the
 * remove transition hides the ad and cancels the polling. ClosePause resumes combat and audio,
 * while surrendering tracks analytics, unpauses and loads the map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Chimera.Library;
using Chimera.UI;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;
using Chimera.PiggyMonetizationPlus;

public class CombatPauseUI : BaseUIScene
{
    [SerializeField] private TextMeshProUGUI m_headerLabel;
    [SerializeField] private float m_closeDelay = .5f;
    [SerializeField] private RawImage m_adContainer;
    [SerializeField] private Transform m_adTopLeftCorner;
    [SerializeField] private Transform m_adBottomRightCorner;
    [SerializeField] private Button m_adContainerButton;
    [SerializeField] private GameObject m_sfxMuteIcon;
    [SerializeField] private GameObject m_musicMuteIcon;
    [SerializeField] private GameObject m_retreatButtonRoot;

    private Rect m_tempRectPosition;
    private bool m_delayedAdPlacement = false;

    protected override void Awake()
    {
        base.Awake();
        // Removing before adding keeps a single subscription, so AddFinished never starts two
        // overlapping InvokeRepeating polls.
        m_uiChild.AddFinished.RemoveListener(InvokeShowAdIfPossible);
        m_uiChild.AddFinished.AddListener(InvokeShowAdIfPossible);

        // The ad image stays hidden until a renderable placement delivers a texture through
        // OnPlacementOnRenderableReady.
        m_adContainer.enabled = false;

        // The rectangle is kept in a field because both the immediate registration below and the
        // delayed one in StartAddUiStateTransition use it.
        Rect rect = GetNormalizedAdRect();
        m_tempRectPosition = rect;

        // Without an ads manager nothing is registered, the delayed flag stays false, and
        // returning here also skips the mute-icon setup at the end of Awake.
        if (DIContainerHatch.HatchAdsManager == null)
        {
            return;
        }

        IInventoryItemSharedGameData value = null;
        // The && short-circuits, so value is only read when the lookup succeeded.
        if (DIContainerLogic.InventoryService.TryGetItemGameData(DIContainer.Player.Inventory, "item_unlock_startup_combat", out value) && value.ItemValue > 0)
        {
            // delayed ad placement
            m_delayedAdPlacement = true;
        }
        else
        {
            // The manager's setting picks one of three registration styles, and any other enum
            // value throws out of Awake.
            switch (DIContainerHatch.HatchAdsManager.m_AdInvocationToUseForPauseScreen)
            {
                case AdInvocationType.NormalizedScreenCoordinates:
                    DIContainerHatch.HatchAdsManager.RegisterPlacementNormalized("PauseMenuPromo", m_tempRectPosition.x, m_tempRectPosition.y, m_tempRectPosition.width, m_tempRectPosition.height);
                    break;
                case AdInvocationType.FullScreen:
                    DIContainerHatch.HatchAdsManager.RegisterPlacementFullscreen("PauseMenuPromo");
                    break;
                case AdInvocationType.RenderAbleContent:
                    // In this mode the placement is tied to the container button's click event,
                    // and the ready callback supplies the texture to display.
                    DIContainerHatch.HatchAdsManager.RegisterPlacementOnRenderable("PauseMenuPromo", m_adContainerButton.onClick, OnPlacementOnRenderableReady);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        m_sfxMuteIcon.SetActive(DIContainer.GetAudioManager().GetSFXMuted());
        m_musicMuteIcon.SetActive(DIContainer.GetAudioManager().GetMusicMuted());
    }

    private void InvokeHideIfPossible()
    {
        if (DIContainerHatch.HatchAdsManager != null)
        {
            DIContainerHatch.HatchAdsManager.HideAd("PauseMenuPromo");
        }
        // The string must match the method name used by InvokeRepeating, or the half-second
        // polling keeps running after the screen closes.
        CancelInvoke("ShowAdIfPossible");
    }

    private void InvokeShowAdIfPossible()
    {
        // The first attempt runs at once, then every 0.5 s, so an ad that goes back to "Hidden" is
        // shown again on the next tick.
        InvokeRepeating("ShowAdIfPossible", 0.0f, 0.5f);
    }

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        // SetData runs before the base transition so audio is already paused when the transition
        // begins.
        SetData();
        base.StartAddUiStateTransition(_eMenuTransition);

        // The flag can only be true if an ads manager existed in Awake, and clearing it means the
        // delayed registration happens once for this component.
        if (m_delayedAdPlacement)
        {
            // ready to place delayed ad
            m_delayedAdPlacement = false;
            switch (DIContainerHatch.HatchAdsManager.m_AdInvocationToUseForPauseScreen)
            {
                case AdInvocationType.NormalizedScreenCoordinates:
                    DIContainerHatch.HatchAdsManager.RegisterPlacementNormalized("PauseMenuPromo", m_tempRectPosition.x, m_tempRectPosition.y, m_tempRectPosition.width, m_tempRectPosition.height);
                    break;
                case AdInvocationType.FullScreen:
                    DIContainerHatch.HatchAdsManager.RegisterPlacementFullscreen("PauseMenuPromo");
                    break;
                case AdInvocationType.RenderAbleContent:
                    DIContainerHatch.HatchAdsManager.RegisterPlacementOnRenderable("PauseMenuPromo", m_adContainerButton.onClick, OnPlacementOnRenderableReady);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        // m_impacter is disabled before the close starts.
        if (m_impacter != null)
        {
            m_impacter.enabled = false;
        }

        // The base remove transition is not called; the coroutine reports completion itself
        // through m_uiChild.OnRemoveFinished.
        StartCoroutine(RemoveUiStateCoroutine(_eMenuTransition));
    }

    private IEnumerator RemoveUiStateCoroutine(MenuAnimationTransition menuTransition)
    {
        // Hiding first removes the ad and stops the polling before the close delay, so the ad
        // cannot be shown again during the delay.
        InvokeHideIfPossible();

        yield return new WaitForSeconds(m_closeDelay);

        if (anim.runtimeAnimatorController != null)
        {
            anim.SetTrigger("Hide");

            // The loop checks once per frame until the "Visibility" layer reaches "Hidden".
            // Without an animator controller, the wait is skipped and removal finishes right after
            // the delay.
            while (!anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility")).IsName("Hidden"))
            {
                yield return null;
            }
        }

        m_uiChild.OnRemoveFinished();
    }

    private void OnPlacementOnRenderableReady(bool succes, Texture2D texture)
    {
        // The success flag is not checked; whatever texture arrives is assigned and the image is
        // made visible.
        m_adContainer.enabled = true;
        m_adContainer.texture = texture;
    }

    private void SetData()
    {
        // game will get paused in ui root, so do the music pausing early
        DIContainer.GetAudioManager().PauseMusic();
        DIContainer.GetAudioManager().PauseSounds(true, true);
        // set location name
        m_headerLabel.text = GetZoneName();
        SetRetreatButtonState();
    }

    void SetRetreatButtonState()
    {
        // The button is active only while the item value is below 1, so holding at least one hides
        // the retreat option.
        m_retreatButtonRoot.SetActive(DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_startup_combat") < 1);
    }

    string GetZoneName()
    {
        // The mission id comes from the registered CoreGamePlayBase's persistent combat data, and
        // its LocaId forms the key "<LocaId>_name" for the zone name.
        ScoutTargetHotspotBalancingData scoutTargetBalancingData = DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.GetBalancingData(MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_persistentCombatContainer.CombatStartSharedDataObject.MissionBalancingId);
        // The "{level}" placeholder in "combat_pause_header" is replaced by the translated zone
        // name.
        return DIContainer.GetLocaService().Tr("combat_pause_header", new Dictionary<string, string>
        {
            { "{level}", DIContainer.GetLocaService().Tr(scoutTargetBalancingData.LocaId + "_name") }
        });
    }

    public void OnSurrenderButtonPressed()
    {
        CoreGamePlayBase coreGamePlayBase = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        coreGamePlayBase.ResetAutoBattleSpeed();
        // track analytics
        DIContainerWeb.AnalyticsHelper.TrackBattleEndAnalytics(DIContainer.Player, coreGamePlayBase.GetStartCombatSharedDataObject(), "retreat", false, null);
        DIContainer.TutorialMgr.ShowTutorialGuideIfNecessaryInstant("RetreatedBattle");
        // un-pause
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().TogglePause();
        m_UiRoot.RemoveUiState();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().LoadMap();
    }

    public void ClosePause()
    {
        // Everything below runs only if the toggle returns true; otherwise the pause screen and
        // the paused audio stay as they are.
        bool pauseResult = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().TogglePauseWuithReturnValue();

        if (pauseResult)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RemoveUiState();
            // Sounds are always unpaused, but music resumes only when the player has not muted it.
            DIContainer.GetAudioManager().UnpauseSounds(true, true);
            if (!DIContainer.GetAudioManager().GetMusicMuted())
            {
                DIContainer.GetAudioManager().ResumeMusic();
            }
        }
    }

    private void ShowAdIfPossible()
    {
        AdEntity entity;
        if (DIContainerHatch.HatchAdsManager.TryGetAdState("PauseMenuPromo", out entity))
        {
            // Only the "Ready" and "Hidden" statuses, in any letter case, trigger a show; any
            // other status is ignored until the next poll.
            if (entity.status.EqualsIgnoreCase("Ready") || entity.status.EqualsIgnoreCase("Hidden"))
            {
                DIContainerHatch.HatchAdsManager.ShowAd(entity.placement);
            }
        }
    }

    public void OnSfxButtonPressed()
    {
        DIContainer.GetAudioManager().ToggleSFXMute();
        m_sfxMuteIcon.SetActive(DIContainer.GetAudioManager().GetSFXMuted());
    }

    public void OnMusicButtonPressed()
    {
        DIContainer.GetAudioManager().ToggleMusicMute(false);
        m_musicMuteIcon.SetActive(DIContainer.GetAudioManager().GetMusicMuted());
    }

    /// <summary>
    /// Example: the viewport corners (0.2, 0.8) and (0.8, 0.3) flip to y values 0.2 and 0.7, giving
    /// a width of 0.6. On a 1920×1080 screen the height is 0.6×1920×0.5625/1080 = 0.6. The centre y
    /// is 0.45, so the rect's y is 0.15.
    /// </summary>
    private Rect GetNormalizedAdRect()
    {
        // in normalized viewport space
        Vector3 topLeft = m_UiRoot.m_InterfaceCamera.WorldToViewportPoint(m_adTopLeftCorner.position);
        Vector3 bottomRight = m_UiRoot.m_InterfaceCamera.WorldToViewportPoint(m_adBottomRightCorner.position);

        // make y axis opposite
        topLeft.y = 1f - topLeft.y;
        bottomRight.y = 1f - bottomRight.y;

        Rect rect = new Rect();
        // to normalized rect
        rect.xMin = topLeft.x;
        rect.xMax = bottomRight.x;
        // compensate for a 16:9 aspect ratio
        rect.height = rect.width * Screen.width * 0.5625f / Screen.height;
        // The rect is centred vertically on the midpoint between the two corners, then moved up by
        // half its height.
        rect.y = topLeft.y + (bottomRight.y - topLeft.y) / 2f;
        rect.y -= rect.height / 2f;
        return rect;
    }
}
