/*
 * Runs the fusion panel of the team manager, where one flocker (the source) is fused into another
 * (the target) to give the target experience. Slot 0 of m_fusionSlots holds the target and slot 1
 * the source. While a source is only hovered, m_previewFlocker drives UpdateFusionData to show the
 * projected level, stats and cost. Dropping a source disables input and runs
 * PerformFusionValidation, which repeats ValidateSourceFlockerForFusion (warnings, confirmation
 * popups, missing-currency shop) until it ends as Valid or Invalid. A valid source goes to
 * FuseFlockerOnServer, which snapshots the target into m_flockerCache, sends the request, applies
 * the result and triggers "FusionStart"; ProgressBarUpdateAnimation and AbortFusion later compare
 * the updated target against that snapshot. m_teamManager.FusionProcessRunning and
 * DIContainerWeb.IsRequestRunningOnServer act as shared guards across these coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Chimera.Library.Components.Interfaces;
using Chimera.UI;



using TMPro;

using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

using UnityEngine;
using UnityEngine.UI;

using FlockerSharedDataObject = PELVAVIO.Shared.vLatest.SharedDataObjects.FlockerSharedDataObject;

/// <summary>
/// Needs an Animator on the same GameObject, which Start fetches as the root animator. It also
/// needs at least two entries in m_fusionSlots, because index 0 and index 1 are used directly
/// throughout.
/// </summary>
public class FusionUI : MonoBehaviour
{
    #region fields

    /// <summary>
    /// The numeric order matters. PerformFusionValidation keeps looping while the state is below
    /// Invalid, so NotStarted, Validating and ReValidate mean "not decided yet", while Invalid and
    /// Valid end the loop.
    /// </summary>
    private enum FusionValidationState
    {

        NotStarted = 0,
        Validating = 1,
        ReValidate = 2,
        Invalid = 3,
        Valid = 4
    }

    /// <summary>
    /// FuseFlockerOnServer resets this to NotStarted and then waits while it differs, before it
    /// re-enables input.
    /// </summary>
    private FusionValidationState m_fusionValidationState;

    [SerializeField]
    private TeamManagerMainUI m_teamManager;

    [SerializeField]
    private TextMeshProUGUI m_FusionTargetName;

    [SerializeField]
    private TextMeshProUGUI m_FusionTargetHealth;

    [SerializeField]
    private TextMeshProUGUI m_FusionTargetAttackPower;

    [SerializeField]
    private TextMeshProUGUI m_FusionCost;

    [SerializeField]
    private TextMeshProUGUI m_FusionTargetLevelProgressLabel;

    [SerializeField]
    private TextMeshProUGUI m_FusionTargetLevelUpAmountLabel;

    [SerializeField]
    private TextMeshProUGUI m_FusionTargetPreviewLevelUpAmountLabel;

    [SerializeField]
    private TextMeshProUGUI m_healthDelta;

    [SerializeField]
    private TextMeshProUGUI m_attackDelta;

    /// <summary>
    /// Length in seconds of one full bar sweep in ProgressBarUpdateAnimation; the sweep part of the
    /// duration is scaled by min(1, total bars to fill).
    /// </summary>
    [SerializeField]
    private float m_progressBarMaxDuration = 1.0f;

    /// <summary>
    /// Extra seconds added for each level up beyond the first.
    /// </summary>
    [SerializeField]
    private float m_progressBarDurationIncreasePerLevelUp = 0.1f;

    /// <summary>
    /// Lower bound on the whole bar animation, so that tiny experience gains still animate for at
    /// least this long.
    /// </summary>
    [SerializeField]
    private float m_progressBarMinDuration = 0.25f;

    /// <summary>
    /// Lead time in seconds: ProgressBarUpdateAnimation fires "FusionEnd" this long before the bar
    /// would reach its final fill. It is turned into a bar fraction by multiplying it by the fill
    /// speed.
    /// </summary>
    [SerializeField]
    private float m_fusionEndBeforeAniationEnd = 0.25f;

    [SerializeField]
    private Animator m_boosterAnimator;

    [SerializeField]
    private Animator m_renderTextureSourceAnimator;

    /// <summary>
    /// Set in SetData from the "XpDoublerEvent" booster requirement. It gates every booster
    /// animator trigger in SetData and SetFusionTargetSlot.
    /// </summary>
    private bool m_boosterEventRunning = false;

    /// <summary>
    /// Filled image showing the target's actual experience fraction. Unity's Image keeps fillAmount
    /// within 0..1, and the animation loops rely on this when they test for reaching 1.
    /// </summary>
    [SerializeField]
    private Image m_fusionExpBarCurrent;

    /// <summary>
    /// Filled image showing the projected fill after the fusion. Under the current bar it shows the
    /// gain.
    /// </summary>
    [SerializeField]
    private Image m_fusionExpBarDelta;

    /// <summary>
    /// Fetched from the same GameObject in Start. All fusion state triggers (select, change, start,
    /// end, abort) go to this animator.
    /// </summary>
    private Animator m_rootAnimator;

    [SerializeField]
    private Animator m_progressBarAnimator;

    [SerializeField]
    private Animator m_attackAnimator;

    [SerializeField]
    private Animator m_healthAnimator;

    [SerializeField]
    private Animator m_levelUpAnimator;

    /// <summary>
    /// The source flocker being previewed or fused. UpdateFusionData uses it for the projection,
    /// the popups use its name and IsFusionSourceInTopPercent tests it, and FuseFlockerOnServer
    /// sends it. It is cleared on abort, on completion and when the source is rejected.
    /// </summary>
    private FlockerSharedGameData m_previewFlocker;
    /// <summary>
    /// Holds the keys "currentlyEvolving" and "topPercent" once the player accepts the matching
    /// popup, so the next validation pass does not ask again. It is cleared at the start of each
    /// PerformFusionValidation.
    /// </summary>
    private List<String> m_skipRevalidationFusionSteps = new List<string>();
    /// <summary>
    /// Copy of the target's data taken just before the server fuse. It stays null until
    /// FuseFlockerOnServer first runs, and AbortFusion and the bar animations read it to compute
    /// level ups and stat deltas.
    /// </summary>
    private FlockerSharedGameData m_flockerCache;

    /// <summary>
    /// Id returned when the loop sound starts. Every path that ends the fusion (abort, end trigger,
    /// failure) stops the sound through this id.
    /// </summary>
    private int m_fusionLoopSoundId;

    [SerializeField]
    private List<FusionSlot> m_fusionSlots = new List<FusionSlot>() { };

    /// <summary>
    /// A fraction, not a percentage: 0.1 means the top 10 %. Start overwrites any inspector value.
    /// </summary>
    public float m_topflockerPercentage = 0.1f;
    #endregion

    #region MonoBehaviour

    public void Start()
    {
        // The balancing value is stored in percent units, so for example 5 becomes 0.05 below. If
        // the key is missing, the default fraction 0.1 is used.
        if (
            !DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat(
                "top_flocker_warning_percentage", out m_topflockerPercentage))
        {
            m_topflockerPercentage = 0.1f;
        }
        else
        {
            m_topflockerPercentage = m_topflockerPercentage / 100f;
        }

        m_rootAnimator = GetComponent<Animator>();
    }

    #endregion

    #region public methods

    /// <summary>
    /// Refreshes the panel when it is shown again. It drops a target that has left the inventory,
    /// re-applies the colour bonus hints, checks for the booster event and always empties the
    /// source slot.
    /// </summary>
    public void SetData()
    {
        var targetFlocker = m_fusionSlots[0].GetFlocker();
        if (targetFlocker != null)
        {
            // A null slot means no inventory slot still holds the target's UID. The target slot is
            // then emptied and the animator is put back into the "select target" state.
            var slot = m_teamManager.m_flockerInventory.GetSlotforFlockeRwithUID(targetFlocker.Data.UniqueId);
            if (slot == null)
            {
                m_rootAnimator.SetTrigger("SetSelectTarget");
                m_fusionSlots[0].SetData(null);
            }
            else
            {
                var slots = m_teamManager.m_flockerInventory.GetFlockerSlots();

                foreach (var flockerSlot in slots)
                {
                    // The target's own inventory slot gets an empty bonus and every other slot
                    // gets the target's BirdType. An empty target would give every slot an empty
                    // string.
                    if (m_fusionSlots[0].GetFlocker() != null && flockerSlot.GetFlocker().Data.UniqueId == m_fusionSlots[0].GetFlocker().Data.UniqueId)
                    {
                        flockerSlot.UpdateColorBonus(string.Empty);
                    }
                    else
                    {
                        flockerSlot.UpdateColorBonus(m_fusionSlots[0].GetFlocker() != null
                            ? m_fusionSlots[0].GetFlocker().BalancingData.BirdType
                            : string.Empty);
                    }
                }
            }
        }
        else
        {
            m_fusionSlots[0].SetData(null);
        }
        // A requirement of type IsBoosterEventWithTagActive for the tag "XpDoublerEvent". Checking
        // it against the player decides whether the booster badge is shown.
        Requirement requirement = new Requirement
        {
            RequirementType = RequirementType.IsBoosterEventWithTagActive,
            NameId = "XpDoublerEvent",
            Value = 1
        };

        m_boosterEventRunning = DIContainerLogic.RequirementService.CheckRequirement(DIContainer.Player, requirement);

        if (m_boosterEventRunning)
        {
            m_boosterAnimator.SetTrigger("SetRight");

            m_boosterAnimator.SetTrigger("Show");
        }
        m_fusionSlots[1].SetData(null);
    }

    /// <summary>
    /// Empties both slots and forgets the preview. Animators and FusionProcessRunning are left as
    /// they are.
    /// </summary>
    public void Clear()
    {
        foreach (FusionSlot fusionSlot in m_fusionSlots)
        {
            fusionSlot.SetData(null);
        }
        m_previewFlocker = null;
    }

    /// <summary>
    /// Returns the index of the first unlocked slot under the cursor, or -1 if there is none. The
    /// index matches m_fusionSlots (0 target, 1 source), so it can be passed straight to
    /// HighlightFusionSlot.
    /// </summary>
    internal int IsCursorOverFusionSlot()
    {
        for (int i = 0; i < m_fusionSlots.Count; i++)
        {
            if (m_fusionSlots[i].IsLocked)
            {
                continue;
            }
            if (m_teamManager.IsCursorOverRectTransform(m_fusionSlots[i].GetComponent<RectTransform>()))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Cancels a running fusion from outside. The source slot is cleared before AbortFusion snaps
    /// the bar to the server state, and the final null preview call re-runs UpdateFusionData now
    /// that the running flag is off. AbortFusion reads m_flockerCache, so this relies on a server
    /// fuse having happened.
    /// </summary>
    public void AbortFusionExternal()
    {
        m_rootAnimator.SetTrigger("AbortFusion");
        m_teamManager.FusionProcessRunning = false;
        ClearFusionSourceFlockerSlot();
        AbortFusion();
        SetPotentialFusionSourceSlot(null);
    }

    /// <summary>
    /// Places a new target or, with null, removes it. Crystals are rejected by
    /// CheckIfTargetFlockerIsValid before anything changes.
    /// </summary>
    internal void SetFusionTargetSlot(FlockerSharedGameData flockerData)
    {
        if(m_teamManager.FusionProcessRunning)
        {
            AbortFusionExternal();
        }

        if (!CheckIfTargetFlockerIsValid(flockerData))
        {
            return;
        }

        // -1 means there was no previous target. The later checks `< 0` and `>= 0` rely on real
        // UIDs being non-negative.
        var previousTargetUID = -1;
        if (m_fusionSlots[0].GetFlocker() != null)
        {
            previousTargetUID = m_fusionSlots[0].GetFlocker().Data.UniqueId;
        }

        var updateFusionDetails = true;

        // Trigger choice: clearing an existing target plays TargetDeselected, replacing one plays
        // TargetChanged and skips the data refresh below, and filling an empty slot plays
        // TargetSelected. The Reset calls keep a stale opposite trigger from firing afterwards.
        if (flockerData == null && m_fusionSlots[0].GetFlocker() != null)
        {
            m_rootAnimator.ResetTrigger("TargetSelected");
            m_rootAnimator.SetTrigger("TargetDeselected");
            m_previewFlocker = null;
        }
        else if (m_fusionSlots[0].GetFlocker() != null)
        {
            m_rootAnimator.SetTrigger("TargetChanged");
            updateFusionDetails = false;
        }
        else
        {
            m_rootAnimator.ResetTrigger("TargetDeselected");
            m_rootAnimator.SetTrigger("TargetSelected");
        }

        // The booster badge moves "Left" only when a target appears in an empty slot, and "Right"
        // when the target is cleared.
        if (m_boosterEventRunning)
        {
            if (flockerData != null)
            {
                if (previousTargetUID < 0)
                {
                    m_boosterAnimator.SetTrigger("Left");
                }
            }
            else
            {
                m_boosterAnimator.SetTrigger("Right");
            }
        }

        m_fusionSlots[0].SetData(flockerData);

        m_fusionSlots[0].PlayGetPlaced();

        if (updateFusionDetails)
        {
            UpdateFusionData();
        }


        // After the target changes, every inventory slot's colour bonus is recomputed with the
        // same rule as in SetData.
        var slots = m_teamManager.m_flockerInventory.GetFlockerSlots();

        foreach (var slot in slots)
        {

            if (m_fusionSlots[0].GetFlocker() != null &&
                slot.GetFlocker().Data.UniqueId == m_fusionSlots[0].GetFlocker().Data.UniqueId)
            {
                slot.UpdateColorBonus(string.Empty);
            }
            else
            {
                slot.UpdateColorBonus(m_fusionSlots[0].GetFlocker() != null
                    ? m_fusionSlots[0].GetFlocker().BalancingData.BirdType
                    : string.Empty);
            }
        }

        // The previous target's inventory slot is refreshed so it stops showing itself as the
        // target. A slot that no longer exists is skipped.
        if (previousTargetUID >= 0)
        {
            var slot = m_teamManager.m_flockerInventory.GetSlotforFlockeRwithUID(previousTargetUID);
            if (slot != null)
            {
                slot.UpdateData(false);
            }
        }

        if (DIContainer.TutorialMgr != null)
        {
            DIContainer.TutorialMgr.ShowTutorialGuideIfNecessaryInstant("SetFusionTarget");
        }
    }

    /// <summary>
    /// percent is a fraction and is multiplied by 100 for display, so 0.1 shows as 10. It reads
    /// m_previewFlocker's name, so a source must be set when this is called.
    /// </summary>
    public void ShowFuseTopFlockerPopup(float percent, Action onAccept, Action onDecline)
    {
        Dictionary<string, string> locaTags = new Dictionary<string, string>()
                                                  {
                                                      { "{bird}", m_previewFlocker.CharacterLocalizedName},
                                                      { "{percent}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(percent * 100) }
                                                  };

        UIRoot.ShowConfirmationPopup(
            DIContainer.GetLocaService().Tr("common_warning_confirmation_fusehighflocker_header"),
            DIContainer.GetLocaService().Tr("common_warning_confirmation_fusehighflocker_label",
                locaTags), onAccept, onDecline);
    }

    /// <summary>
    /// Warns about fusing an evolving flocker. If the source is also in the top percent, the "high"
    /// header and label are used instead, and the same {bird} and {percent} tags fill either text.
    /// </summary>
    public void ShowFuseEvolvingFlockerPopup(Action onAccept, Action onDecline)
    {
        Dictionary<string, string> locaTags = new Dictionary<string, string>()
                                                  {
                                                      { "{bird}", m_previewFlocker.CharacterLocalizedName },
                                                      { "{percent}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_topflockerPercentage * 100) }
                                                  };

        var isTopFlocker = IsFusionSourceInTopPercent(m_topflockerPercentage);

        UIRoot.ShowConfirmationPopup(
            DIContainer.GetLocaService()
                       .Tr(isTopFlocker
                               ? "common_warning_confirmation_fusehighevolving_header"
                               : "common_warning_confirmation_fuseevolving_header"),
            DIContainer.GetLocaService().Tr(
                isTopFlocker
                    ? "common_warning_confirmation_fusehighevolving_label"
                    : "common_warning_confirmation_fuseevolving_label",
                locaTags),
            onAccept,
            onDecline);
    }

    public void AbortEvolutionAndExecuteAction(Action followUp)
    {
        StartCoroutine(EvaluateEvolutionAbortionAndExecuteAction(followUp));
    }

    /// <summary>
    /// followUp runs after EvaluateAbortEvolution returns, including the case where it returned at
    /// once because another request was running.
    /// </summary>
    private IEnumerator EvaluateEvolutionAbortionAndExecuteAction(Action followUp)
    {
        yield return (StartCoroutine(EvaluateAbortEvolution())); //We process the abortion and wait till it is processed

        followUp?.Invoke();
    }

    /// <summary>
    /// Sends the abort-evolution request and waits for its reply by polling once per frame. Changes
    /// are applied to the player only when error handling reports success. The global request flag
    /// is held for the whole exchange and cleared on both outcomes.
    /// </summary>
    private IEnumerator EvaluateAbortEvolution()
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            yield break;
        }

        DIContainerWeb.IsRequestRunningOnServer = true;

        EvolveFlockerResultSharedDataObject evolveFlockerResultSharedDataObject = null;

        DIContainerWeb.LogicLayer.AbortFlockerEvolveQuest(evolveResponse =>
                                                          {
                                                              evolveFlockerResultSharedDataObject = evolveResponse;
                                                          });

        while (evolveFlockerResultSharedDataObject == null)
        {
            yield return (null);
        }

        var success = DIContainerWeb.GetAndHandleServerErrors(evolveFlockerResultSharedDataObject.ServerError);
        if (success)
        {
            evolveFlockerResultSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
                DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
                DIContainerBalancing.TaskBalancingDataProvider);
        }
        else
        {
            DIContainer.Logger.Error(GetType(), "ServerError while aborting evolution quest: " + evolveFlockerResultSharedDataObject.ServerError + "; unable to apply changes to player.");
        }

        DIContainerWeb.IsRequestRunningOnServer = false;
    }

    /// <summary>
    /// Hover preview of a source. null clears the preview and refreshes; hovering the target
    /// itself, or the flocker already previewed, changes nothing. Any other flocker becomes
    /// m_previewFlocker and the projection is recomputed.
    /// </summary>
    internal void SetPotentialFusionSourceSlot(FlockerSharedGameData flockerData)
    {

        if (flockerData == null)
        {
            m_previewFlocker = null;
            UpdateFusionData();
            return;
        }

        if (flockerData == m_fusionSlots[0].GetFlocker())
        {
            return;
        }

        if (m_previewFlocker == flockerData)
        {
            return;
        }

        m_previewFlocker = flockerData;

        if (flockerData != null)
        {
            UpdateFusionData();
        }
    }

    /// <summary>
    /// Starts a real fusion attempt with the dropped flocker. If a fusion is already animating, it
    /// is snapped to its end first.
    /// </summary>
    internal void SetFusionSourceSlot(FlockerSharedGameData flockerData)
    {
        if (m_teamManager.FusionProcessRunning)
        {
            m_rootAnimator.SetTrigger("AbortFusion");
            AbortFusion();
            // AbortFusion clears FusionProcessRunning; setting it back to true makes
            // PerformFusionValidation skip its label and animator reset, and makes
            // UpdateFusionData return early until the flag is cleared again.
            m_teamManager.FusionProcessRunning = true;
        }


        if (flockerData == null)
        {
            return;
        }

        // Input stays off during validation. The validation paths turn it back on when they show a
        // popup or reject the source.
        EnableInput(false);
        StartCoroutine(PerformFusionValidation(flockerData));
    }

    /// <summary>
    /// Repeats the validation step until it reports Invalid or Valid. For example, accepting the
    /// evolving popup gives ReValidate and the key "currentlyEvolving"; the next pass skips that
    /// popup and goes on to the top-percent and gold checks. Only a Valid result leads on to the
    /// fusion.
    /// </summary>
    IEnumerator PerformFusionValidation(FlockerSharedGameData flockerData)
    {
        var fusionStartValidationState = FusionValidationState.Validating;
        m_skipRevalidationFusionSteps.Clear();

        while (fusionStartValidationState < FusionValidationState.Invalid)
        {
            yield return (StartCoroutine(ValidateSourceFlockerForFusion(flockerData,
                                                                    state => fusionStartValidationState = state)));
        }

        if (fusionStartValidationState == FusionValidationState.Invalid)
        {
            m_teamManager.FusionProcessRunning = false;
            EnableInput(true);
            yield break;
        }

        //Play animation if needed
        m_renderTextureSourceAnimator.SetTrigger("Reset");

        //Show new flocker
        m_fusionSlots[1].SetData(flockerData);
        // FuseFlockerOnServer sends m_previewFlocker as the source, so it must hold the validated
        // flocker at this point.
        m_previewFlocker = flockerData;

        // With no fusion running, the label shows the current bar fill and all preview flags are
        // turned off, so that the hover preview does not stay visible over the real animation.
        if (!m_teamManager.FusionProcessRunning)
        {
            m_FusionTargetLevelProgressLabel.text = (m_fusionExpBarCurrent.fillAmount * 100f).ToString("0.") + " %";

            m_attackAnimator.SetBool("Preview", false);
            m_healthAnimator.SetBool("Preview", false);
            m_progressBarAnimator.SetBool("Preview", false);
            m_progressBarAnimator.SetBool("Preview_LevelUp", false);
        }

        // Started as a separate coroutine and not awaited, so this coroutine ends here while the
        // server request goes on.
        StartCoroutine(StartFusionProcess());
    }

    /// <summary>
    /// Marks the fusion as running before the request, so UpdateFusionData stops overwriting the
    /// bar. It starts the start and loop sounds, keeping the loop's id for the later stop.
    /// </summary>
    IEnumerator StartFusionProcess()
    {
        m_teamManager.FusionProcessRunning = true;

        DIContainer.GetAudioManager().PlayFromAsset("UI_TeamManager_Fusion_Start");
        m_fusionLoopSoundId = DIContainer.GetAudioManager().PlayFromAsset("UI_TeamManager_Fusion_Loop");

        yield return StartCoroutine(FuseFlockerOnServer());
    }

    /// <summary>
    /// false marks a menu transition and deregisters UI input; true clears the mark and registers
    /// input again on the team manager's sorting layer.
    /// </summary>
    private void EnableInput(bool flag)
    {
        if (!flag)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().DeRegisterInput();
        }
        else
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RegisterInput(m_teamManager.m_uiChild.GetSortingLayer());
        }        
    }
    public void TriggerProgressBarUpdate()
    {
        // Started by name because AbortFusion stops it with StopCoroutine(string), which in Unity
        // only affects coroutines started through the string overload.
        StartCoroutine("ProgressBarUpdateAnimation");
    }

    /// <summary>
    /// Ends the bar animation at once and shows the final server state. Experience over the next
    /// level's PointsForLevel gives the fill, for example 30 over 120 gives 0.25, or 1 when no
    /// next-level data exists. Level ups are the level difference between the updated target and
    /// m_flockerCache, so m_flockerCache must already be set. Prestige or normal progression is
    /// chosen from the cached, pre-fusion flocker.
    /// </summary>
    public void AbortFusion()
    {
        StopCoroutine("ProgressBarUpdateAnimation");

        DIContainer.GetAudioManager().StopLoopById(m_fusionLoopSoundId, 0f);

        FlockerSharedGameData data = m_fusionSlots[0].GetFlocker();

        var isPrestigeFusion = m_flockerCache.IsFlockerPrestigable(DIContainerBalancing.GlobalGamePlayValuesProvider);

        var progressDataForCache = isPrestigeFusion
                                       ? BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                                           DIContainerBalancing.LevelProgressionBalancingDataProvider,
                                           "ProgressionTypePrestige" + data.BalancingData.RarityStars,
                                           data.Data.PrestigeLevel + 1, DIContainer.Logger)
                                       : BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                                           DIContainerBalancing.LevelProgressionBalancingDataProvider,
                                           data.BalancingData.ProgressionType, data.Data.Level + 1,
                                           DIContainer.Logger);

        float endPercent = progressDataForCache != null
                               ? (isPrestigeFusion ? data.Data.PrestigeExperience : data.Data.Experience) /
                                 progressDataForCache.PointsForLevel
                               : 1;

        var levelUps = isPrestigeFusion
                           ? data.Data.PrestigeLevel - m_flockerCache.Data.PrestigeLevel
                           : data.Data.Level - m_flockerCache.Data.Level;

        m_fusionExpBarCurrent.fillAmount = endPercent;
        m_fusionExpBarDelta.fillAmount = endPercent;
        m_FusionTargetLevelProgressLabel.text = (m_fusionExpBarCurrent.fillAmount * 100f).ToString("0.") + " %";

        // The level-up badge is shown only when at least one level was gained, and its animation
        // is hidden again by HideLevelUp after half a second.
        m_FusionTargetLevelUpAmountLabel.transform.parent.gameObject.SetActive(levelUps > 0);

        m_fusionSlots[0].SetDisplayedLevel(isPrestigeFusion ? data.Data.PrestigeLevel : data.Data.Level, isPrestigeFusion);

        m_FusionTargetLevelUpAmountLabel.text = levelUps.ToString();

        if (levelUps > 0)
        {
            m_levelUpAnimator.SetTrigger("LevelUp");
        }

        m_previewFlocker = null;
        m_teamManager.FusionProcessRunning = false;

        // The inventory is refreshed before UpdateFusionData, and the running flag is already
        // false at that point, so the preview code runs instead of returning early.
        m_teamManager.m_flockerInventory.SetData();

        UpdateFusionData();

        Invoke("HideLevelUp", 0.5f);
    }

    private void HideLevelUp()
    {
        m_levelUpAnimator.SetTrigger("Hide");
    }

    /// <summary>
    /// Animates the experience bar from the pre-fusion snapshot (m_flockerCache) to the updated
    /// target. Each level up shows an intermediate level and its stats. "FusionEnd" is fired
    /// shortly before the last segment finishes.
    /// </summary>
    IEnumerator ProgressBarUpdateAnimation()
    {
        int m_displayedLevelUps = 0;

        var flocker = m_fusionSlots[0].GetFlocker();

        if (flocker == null)
        {
            yield break;
        }

        // Prestige mode is taken from the snapshot, so a fusion that started as prestige animates
        // prestige levels and experience on both the snapshot and the updated flocker.
        bool isPrestigeFusion = m_flockerCache.IsFlockerPrestigable(DIContainerBalancing.GlobalGamePlayValuesProvider);

        var progressDataForCache = isPrestigeFusion
                                       ? BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                                           DIContainerBalancing.LevelProgressionBalancingDataProvider,
                                           "ProgressionTypePrestige" + m_flockerCache.BalancingData.RarityStars,
                                           m_flockerCache.Data.PrestigeLevel + 1, DIContainer.Logger)
                                       : BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                                           DIContainerBalancing.LevelProgressionBalancingDataProvider,
                                           m_flockerCache.BalancingData.ProgressionType, m_flockerCache.Data.Level + 1,
                                           DIContainer.Logger);

        var progressData = isPrestigeFusion
                               ? BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                                   DIContainerBalancing.LevelProgressionBalancingDataProvider,
                                   "ProgressionTypePrestige" + flocker.BalancingData.RarityStars,
                                   flocker.Data.PrestigeLevel + 1, DIContainer.Logger)
                               : BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                                   DIContainerBalancing.LevelProgressionBalancingDataProvider,
                                   flocker.BalancingData.ProgressionType, flocker.Data.Level + 1, DIContainer.Logger);

        // The stat deltas compare the updated target with the snapshot. A "+" is added only for
        // positive values, while zero and negative values are shown as the number formatter
        // returns them.
        var attackDelta = flocker.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider) -
                          m_flockerCache.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider);
        var healthDelta = flocker.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider) -
                          m_flockerCache.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider);

        m_attackDelta.text = (attackDelta > 0 ? "+" : string.Empty) +
                             DIContainer.NumberFormatProvider.GetBattleStatsFormat(attackDelta);
        m_healthDelta.text = (healthDelta > 0 ? "+" : string.Empty) +
                             DIContainer.NumberFormatProvider.GetBattleStatsFormat(healthDelta);

        var levelUps = isPrestigeFusion
                           ? flocker.Data.PrestigeLevel - m_flockerCache.Data.PrestigeLevel
                           : flocker.Data.Level - m_flockerCache.Data.Level;

        float startPercent = (isPrestigeFusion
                                  ? m_flockerCache.Data.PrestigeExperience
                                  : m_flockerCache.Data.Experience) / progressDataForCache.PointsForLevel;
        float endPercent = progressData != null
                               ? (isPrestigeFusion ? flocker.Data.PrestigeExperience : flocker.Data.Experience) /
                                 progressData.PointsForLevel
                               : 1;

        // Total bars to sweep: the rest of the start level, plus the end fraction, plus the full
        // levels in between. Example: start 0.6, end 0.3 and 2 level ups give 0.4 + 0.3 + 1 = 1.7.
        // With no level up, start 0.2 and end 0.5 give 0.8 + 0.5 - 1 = 0.3.
        float totalPercent = (1 - startPercent) + endPercent + (levelUps - 1);

        // Example with the defaults (1.0, 0.1, 0.25): 1.7 bars and 2 level ups give max(0.25, 1 *
        // 0.1 + 1 * 1.0) = 1.1 s, so about 1.55 bars per second. 0.3 bars and no level up give
        // max(0.25, 0.3) = 0.3 s, so 1 bar per second.
        float duration = Mathf.Max(m_progressBarMinDuration, Mathf.Max(0, levelUps - 1) * m_progressBarDurationIncreasePerLevelUp + (Mathf.Min(1, totalPercent) * m_progressBarMaxDuration));
        float percentPerSecond = totalPercent / duration;

        m_FusionTargetLevelProgressLabel.text = (startPercent * 100f).ToString("0.") + " %";

        bool fusionendTriggered = false;
        // The trigger point is the end fill minus the distance covered in the lead time. At 1 bar
        // per second and end 0.5, it is 0.5 - 0.25 = 0.25. At 1.55 bars per second and end 0.3 it
        // would fall below zero, so it is clamped to 0 and fires as soon as the last level is
        // reached.
        float fusionEndTriggerValue = endPercent - (percentPerSecond * m_fusionEndBeforeAniationEnd);
        if (fusionEndTriggerValue < 0)
        {
            fusionEndTriggerValue = 0;
        }

        do
        {
            // if the bar filled we need to rehust the clipping at the left
            if (m_fusionExpBarCurrent.fillAmount >= 1)
            {
                m_fusionExpBarCurrent.fillAmount--;
            }

            // Frame-rate independent advance. When levels remain, the bar stops at 1, which the
            // level-up branch below then detects.
            m_fusionExpBarCurrent.fillAmount += percentPerSecond * Time.deltaTime;

            // In the last segment the fill is clamped to endPercent, so the exact comparison in
            // the loop condition can become true.
            if (levelUps == 0 && m_fusionExpBarCurrent.fillAmount >= endPercent)
            {
                m_fusionExpBarCurrent.fillAmount = endPercent;
            }

            if (!fusionendTriggered && levelUps == 0 && m_fusionExpBarCurrent.fillAmount >= fusionEndTriggerValue)
            {
                fusionendTriggered = true;
                m_rootAnimator.SetTrigger("FusionEnd");
                DIContainer.GetAudioManager().PlayFromAsset("UI_TeamManager_Fusion_End");
                DIContainer.GetAudioManager().StopLoopById(m_fusionLoopSoundId, 0f);
            }

            // One level up per time the bar reaches 1: levelUps counts down and
            // m_displayedLevelUps counts up. The fill is pinned to 1 so the next frame wraps it to
            // 0, and the delta bar shows endPercent only on the final level.
            if (levelUps > 0 && m_fusionExpBarCurrent.fillAmount >= 1)
            {
                m_rootAnimator.SetTrigger("LevelUp");
                // This runs before the counter increments, so the badge stays hidden on the first
                // level up and appears from the second on.
                m_FusionTargetLevelUpAmountLabel.transform.parent.gameObject.SetActive(m_displayedLevelUps > 0);
                levelUps -= 1;
                m_displayedLevelUps += 1;
                m_fusionSlots[0].SetDisplayedLevel(
                    isPrestigeFusion ? m_flockerCache.Data.PrestigeLevel + m_displayedLevelUps : m_flockerCache.Data.Level + m_displayedLevelUps, isPrestigeFusion);
                m_FusionTargetLevelUpAmountLabel.text = m_displayedLevelUps.ToString();
                m_fusionExpBarCurrent.fillAmount = 1;

                if (levelUps == 0)
                {
                    m_fusionExpBarDelta.fillAmount = endPercent;
                }
                else
                {
                    m_fusionExpBarDelta.fillAmount = 1;
                }

                // A temporary flocker built from the snapshot plus the levels shown so far gives
                // the health and attack for this intermediate level. The snapshot itself is not
                // changed.
                FlockerSharedDataObject data = new FlockerSharedDataObject(m_flockerCache.Data);

                if(isPrestigeFusion)
                {
                    data.PrestigeLevel += m_displayedLevelUps;
                }
                else
                {
                    data.Level += m_displayedLevelUps;
                }

                var tmpFlocker = new FlockerSharedGameData(data, DIContainerBalancing.FlockerBalancingDataProvider);

                m_FusionTargetHealth.text = tmpFlocker.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider).ToString();
                m_FusionTargetAttackPower.text = tmpFlocker.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider).ToString();

                m_attackAnimator.SetBool("Preview", true);
                m_healthAnimator.SetBool("Preview", true);

                m_attackAnimator.SetTrigger("PositiveChange");
                m_healthAnimator.SetTrigger("PositiveChange");
            }

            m_FusionTargetLevelProgressLabel.text = ((m_fusionExpBarCurrent.fillAmount) * 100f).ToString("0.") + " %";

            // The loop continues while levels remain or the bar has not settled exactly on
            // endPercent. Each pass waits one frame.
            yield return (null);
        } while (levelUps > 0 || m_fusionExpBarCurrent.fillAmount != endPercent);

        //there a case in which there were no levelups. then the animation ends to early if it ends exactly when the bar was filled
        if (!fusionendTriggered)
        {
            m_rootAnimator.SetTrigger("FusionEnd");
            //Audio: FuseUI: FusionEnd
            DIContainer.GetAudioManager().PlayFromAsset("UI_TeamManager_Fusion_End");
            DIContainer.GetAudioManager().StopLoopById(m_fusionLoopSoundId, 0f);
        }

        // The preview is dropped and the inventory refreshed once the animation settles. The
        // running flag is left as it is here.
        m_previewFlocker = null;

        m_teamManager.m_flockerInventory.SetData();

    }

    /// <summary>
    /// Animates in separate segments, each with its own fixed duration: 1 s for the first, 0.25 s
    /// per intermediate level and 0.75 s for the last. The speed is recomputed for each segment,
    /// and when a segment's speed is zero or negative it falls back to one bar per duration.
    /// Example: start 0.6 and end 0.3 with no level up give a speed of -0.3, replaced by 1 bar per
    /// second.
    /// </summary>
    IEnumerator ProgressBarUpdateAnimationOld()
    {
            float m_progressbarAnimationDurationInital = 1.0f;
            float m_progressbarAnimationDurationFinal = 0.75f;
            float m_progressbarAnimationDurationLevelUp = 0.25f;

            var flocker = m_fusionSlots[0].GetFlocker();

            bool isPrestigeFusion = m_flockerCache.IsFlockerPrestigable(DIContainerBalancing.GlobalGamePlayValuesProvider);

            var progressDataForCache = isPrestigeFusion
                                           ? BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                                               DIContainerBalancing.LevelProgressionBalancingDataProvider,
                                               "ProgressionTypePrestige" + m_flockerCache.BalancingData.RarityStars,
                                               m_flockerCache.Data.PrestigeLevel + 1, DIContainer.Logger)
                                           : BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                                               DIContainerBalancing.LevelProgressionBalancingDataProvider,
                                               m_flockerCache.BalancingData.ProgressionType, m_flockerCache.Data.Level + 1,
                                               DIContainer.Logger);

            var progressData = isPrestigeFusion
                                   ? BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                                       DIContainerBalancing.LevelProgressionBalancingDataProvider,
                                       "ProgressionTypePrestige" + flocker.BalancingData.RarityStars,
                                       flocker.Data.PrestigeLevel + 1, DIContainer.Logger)
                                   : BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                                       DIContainerBalancing.LevelProgressionBalancingDataProvider,
                                       flocker.BalancingData.ProgressionType, flocker.Data.Level + 1, DIContainer.Logger);

            var attackDelta = flocker.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider) -
                              m_flockerCache.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider);
            var healthDelta = flocker.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider) -
                              m_flockerCache.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider);

            m_attackDelta.text = (attackDelta > 0 ? "+" : string.Empty) +
                                 DIContainer.NumberFormatProvider.GetBattleStatsFormat(attackDelta);
            m_healthDelta.text = (healthDelta > 0 ? "+" : string.Empty) +
                                 DIContainer.NumberFormatProvider.GetBattleStatsFormat(healthDelta);


            var levelUps = isPrestigeFusion
                               ? flocker.Data.PrestigeLevel - m_flockerCache.Data.PrestigeLevel
                               : flocker.Data.Level - m_flockerCache.Data.Level;

            float startPercent = (isPrestigeFusion
                                      ? m_flockerCache.Data.PrestigeExperience
                                      : m_flockerCache.Data.Experience) / progressDataForCache.PointsForLevel;
            float endPercent = progressData != null
                                   ? (isPrestigeFusion ? flocker.Data.PrestigeExperience : flocker.Data.Experience) /
                                     progressData.PointsForLevel
                                   : 1;

            // With level ups pending, the first segment only fills to the top of the bar.
            if (levelUps > 0)
            {
                endPercent = 1;
            }

            int displayedLevelUps = 0;


            float duration = m_progressbarAnimationDurationInital;
            float percentPerSecond = (endPercent - startPercent) / duration;

            if (percentPerSecond <= 0)
            {
                percentPerSecond = 1 / duration;
            }

            m_FusionTargetLevelProgressLabel.text = (startPercent * 100f).ToString("0.") + " %";


            bool fusionendTriggered = false;
            float fusionEndTriggerValue = endPercent - (percentPerSecond * m_fusionEndBeforeAniationEnd);

            do
            {
                // if the bar filled we need to rehust the clipping at the left
                if (m_fusionExpBarCurrent.fillAmount >= 1)
                {
                    m_fusionExpBarCurrent.fillAmount--;
                }

                m_fusionExpBarCurrent.fillAmount += percentPerSecond * Time.deltaTime;

                if (levelUps == 0 && m_fusionExpBarCurrent.fillAmount >= endPercent)
                {
                    m_fusionExpBarCurrent.fillAmount = endPercent;
                }

                if (!fusionendTriggered && levelUps == 0 && m_fusionExpBarCurrent.fillAmount >= fusionEndTriggerValue)
                {
                    fusionendTriggered = true;
                    m_rootAnimator.SetTrigger("FusionEnd");
                    DIContainer.GetAudioManager().PlayFromAsset("UI_TeamManager_Fusion_End");
                    DIContainer.GetAudioManager().StopLoopById(m_fusionLoopSoundId, 0f);
                }

                if (levelUps > 0 && m_fusionExpBarCurrent.fillAmount >= 1)
                {
                    m_rootAnimator.SetTrigger("LevelUp");
                    m_FusionTargetLevelUpAmountLabel.transform.parent.gameObject.SetActive(displayedLevelUps > 0);
                    levelUps -= 1;
                    displayedLevelUps += 1;
                    m_fusionSlots[0].SetDisplayedLevel(
                        isPrestigeFusion ? m_flockerCache.Data.PrestigeLevel + displayedLevelUps : m_flockerCache.Data.Level + displayedLevelUps, isPrestigeFusion);
                    m_FusionTargetLevelUpAmountLabel.text = displayedLevelUps.ToString();
                    m_fusionExpBarCurrent.fillAmount = 1;

                    // After a level up the next segment starts from 0. Intermediate levels use end
                    // 0, which makes the speed fall back to 1 / 0.25 = 4 bars per second. The last
                    // level uses the updated target's real fraction.
                    startPercent = 0;

                    if (levelUps == 0 && progressData != null)
                    {
                        endPercent =
                            (isPrestigeFusion ? flocker.Data.PrestigeExperience : flocker.Data.Experience) /
                            progressData.PointsForLevel;
                    }
                    else
                    {
                        endPercent = 0;
                    }

                    m_fusionExpBarDelta.fillAmount = endPercent;

                    duration = levelUps == 0 ? m_progressbarAnimationDurationFinal : m_progressbarAnimationDurationLevelUp;
                    percentPerSecond = (endPercent - startPercent) / duration;

                    if (percentPerSecond <= 0)
                    {
                        percentPerSecond = 1 / duration;
                    }


                    fusionEndTriggerValue = endPercent - (percentPerSecond * m_fusionEndBeforeAniationEnd);

                    FlockerSharedDataObject data = new FlockerSharedDataObject(m_flockerCache.Data);

                    if (isPrestigeFusion)
                    {
                        data.PrestigeLevel += displayedLevelUps;
                    }
                    else
                    {
                        data.Level += displayedLevelUps;
                    }

                    var tmpFlocker = new FlockerSharedGameData(data, DIContainerBalancing.FlockerBalancingDataProvider);

                    m_FusionTargetHealth.text = tmpFlocker.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider).ToString();
                    m_FusionTargetAttackPower.text = tmpFlocker.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider).ToString();

                    m_attackAnimator.SetBool("Preview", true);
                    m_healthAnimator.SetBool("Preview", true);

                    m_attackAnimator.SetTrigger("PositiveChange");
                    m_healthAnimator.SetTrigger("PositiveChange");
                }

                m_FusionTargetLevelProgressLabel.text = ((m_fusionExpBarCurrent.fillAmount) * 100f).ToString("0.") + " %";

                yield return (null);
            } while (levelUps > 0 || m_fusionExpBarCurrent.fillAmount != endPercent);


            m_previewFlocker = null;

            m_teamManager.m_flockerInventory.SetData();
    }

    public void TriggerHealthUpdate()
    {
        m_healthAnimator.SetTrigger("Update");
    }

    public void TriggerAttackPowerUpdate()
    {
        m_attackAnimator.SetTrigger("Update");
    }

    public void FusionFinished()
    {
        UpdateFusionData();
        m_teamManager.FusionProcessRunning = false;
    }

    /// <summary>
    /// Refreshes the target panel unless a fusion is animating. With a preview source, it projects
    /// the gain on a copy of the target; without one, it shows the target's current stats, fuse
    /// cost and experience.
    /// </summary>
    private void UpdateFusionData()
    {
        if (m_teamManager.FusionProcessRunning)
        {
            return;
        }

        FlockerSharedGameData data = m_fusionSlots[0].GetFlocker();

        if (data == null)
        {
            return;
        }

        bool isPrestigeFusion = data.IsFlockerPrestigable(DIContainerBalancing.GlobalGamePlayValuesProvider);

        // Progression data for the target's next level. Its PointsForLevel is the bar's
        // denominator and its FuseGoldCost is the shown cost.
        var progressData = isPrestigeFusion
                               ? BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                                   DIContainerBalancing.LevelProgressionBalancingDataProvider,
                                   "ProgressionTypePrestige" + data.BalancingData.RarityStars,
                                   data.Data.PrestigeLevel + 1, DIContainer.Logger)
                               : BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                                   DIContainerBalancing.LevelProgressionBalancingDataProvider,
                                   data.BalancingData.ProgressionType, data.Data.Level + 1, DIContainer.Logger);

        if (m_fusionSlots[0].GetFlocker() != null && m_previewFlocker != null)
        {
            var fuseValues = m_previewFlocker.GetFuseValues(DIContainerBalancing.FlockerFuseValuesBalancingDataProvider);

            List<AppliedPerkInfo> appliedPerks = new List<AppliedPerkInfo>();
            // The XP multiplier depends on perks, whether the source has shiny experience, and
            // whether source and target share a BirdType.
            float multiplier = DIContainer.Player.GetFlockerXpModifier(DIContainerLogic.RequirementService, DIContainerBalancing.PerkBalancingDataProvider, ref appliedPerks,
                                                  DIContainerBalancing.GlobalGamePlayValuesProvider,
                                                  m_previewFlocker.Data.IsShinyExp,
                                                  m_previewFlocker.BalancingData.BirdType ==
                                                  data.BalancingData.BirdType);

            // Gained experience is the source's fuse value (prestige or normal) times the
            // multiplier, rounded. For example, 1.5 * 100 gives 150.
            var gainedExp = (int)Math.Round(multiplier * (isPrestigeFusion ? fuseValues.PrestigeFuseValue : fuseValues.FuseValue));
            var currentLevel = isPrestigeFusion ? data.Data.PrestigeLevel : data.Data.Level;
            var maxLevel = isPrestigeFusion ? data.GetFlockerMaxPrestigeLevel(DIContainerBalancing.GlobalGamePlayValuesProvider) : data.GetFlockerMaxLevel(DIContainerBalancing.GlobalGamePlayValuesProvider, DIContainer.Logger);

            LevelProgressionBalancingData nextLevelProgressBalancingData = null;
            {

                float startExp = isPrestigeFusion ? data.PrestigeExperience : data.Experience;
                float targetExp = startExp + gainedExp;

                float percent = (startExp / progressData.PointsForLevel) * 100f; //start percent, to see where we start incrementing

                if (isPrestigeFusion)
                {
                    nextLevelProgressBalancingData =
                        BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                            DIContainerBalancing.LevelProgressionBalancingDataProvider,
                            "ProgressionTypePrestige" + data.BalancingData.RarityStars, currentLevel + 1,
                            DIContainer.Logger);
                }
                else
                {
                    nextLevelProgressBalancingData =
                        BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                            DIContainerBalancing.LevelProgressionBalancingDataProvider,
                            data.BalancingData.ProgressionType, currentLevel + 1, DIContainer.Logger);
                }

                // The projection runs on a copy, so AddExperience and AddPrestigeExperience change
                // only the preview and never the real target. The level difference on the copy is
                // the projected number of level ups, capped by maxLevel.
                var previewFlocker = new FlockerSharedGameData(new FlockerSharedDataObject(data.Data),  DIContainerBalancing.FlockerBalancingDataProvider);
                if (isPrestigeFusion)
                {
                    previewFlocker.AddPrestigeExperience(m_previewFlocker, gainedExp, maxLevel, DIContainerBalancing.LevelProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider, DIContainerLogic.RequirementService, DIContainer.Logger);
                }
                else
                {
                    previewFlocker.AddExperience(gainedExp, maxLevel, DIContainerBalancing.LevelProgressionBalancingDataProvider, DIContainer.Logger);
                }

                int levelUps = isPrestigeFusion ? previewFlocker.Data.PrestigeLevel - currentLevel : previewFlocker.Data.Level - currentLevel;

                m_FusionTargetPreviewLevelUpAmountLabel.text = levelUps.ToString();
                // The preview level badge appears only for more than one level up; a single level
                // up is shown through the Preview_LevelUp state alone.
                m_FusionTargetPreviewLevelUpAmountLabel.transform.parent.gameObject.SetActive(levelUps > 1);

                // Exactly one of the two progress-bar preview states is on: plain Preview for a
                // gain within the level, Preview_LevelUp otherwise.
                m_progressBarAnimator.SetBool("Preview", levelUps == 0);
                m_progressBarAnimator.SetBool("Preview_LevelUp", levelUps != 0);

                m_attackAnimator.SetBool("Preview", levelUps > 0);
                m_healthAnimator.SetBool("Preview", levelUps > 0);

                if (levelUps > 0)
                {
                    m_attackAnimator.SetTrigger("PositiveChange");
                    m_healthAnimator.SetTrigger("PositiveChange");
                }

                m_FusionTargetName.text = data.CharacterLocalizedName;

                if(levelUps == 0)
                {
                    m_FusionTargetHealth.text = data.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider).ToString();
                    m_FusionTargetAttackPower.text = data.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider).ToString();
                }
                else
                {
                    m_FusionTargetHealth.text = previewFlocker.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider).ToString();
                    m_FusionTargetAttackPower.text = previewFlocker.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider).ToString();
                }

                //calculate the new next level's progress balancing data to know its required exp. just needed for display so doesnt need to be exact
                LevelProgressionBalancingData nextLevelBalancingData = isPrestigeFusion
                    ? BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                        DIContainerBalancing.LevelProgressionBalancingDataProvider,
                        "ProgressionTypePrestige" + data.BalancingData.RarityStars,
                        previewFlocker.Data.PrestigeLevel + 1,
                        DIContainer.Logger)
                    : BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                        DIContainerBalancing.LevelProgressionBalancingDataProvider,
                        data.BalancingData.ProgressionType,
                        previewFlocker.Data.Level + 1,
                        DIContainer.Logger);


                // Unity's bool conversion skips images that are unassigned or destroyed. The
                // current bar is capped at 1.
                if (m_fusionExpBarCurrent)
                {
                    m_fusionExpBarCurrent.fillAmount = Mathf.Min(1, (isPrestigeFusion
                        ? data.Data.PrestigeExperience
                        : data.Data.Experience) / progressData.PointsForLevel);
                }

                if (m_fusionExpBarDelta)
                {
                    // Without a level up, the delta bar and label show the projected fill, not the
                    // difference. For example, 40 going to 70 of 100 shows "+70 %". Missing
                    // next-level data shows a full bar.
                    if (levelUps == 0)
                    {
                        float percentAmount = 1.0f;
                        if (nextLevelBalancingData != null)
                        {
                            percentAmount = (isPrestigeFusion
                                                 ? previewFlocker.Data.PrestigeExperience
                                                 : previewFlocker.Data.Experience) /
                                            nextLevelBalancingData.PointsForLevel;
                        }

                        m_fusionExpBarDelta.fillAmount = percentAmount;

                        m_FusionTargetLevelProgressLabel.text = "+" + (percentAmount * 100f).ToString("0.") + " %";
                    }
                    else
                    {
                        // With level ups, the delta bar is full and the label adds the whole
                        // levels to the final fraction. Two level ups ending at 0.3 show "+230 %".
                        m_fusionExpBarDelta.fillAmount = 1.0f;

                        float percentAmount = 1.0f;
                        if (nextLevelBalancingData != null)
                        {
                            percentAmount = (isPrestigeFusion
                                                 ? previewFlocker.Data.PrestigeExperience
                                                 : previewFlocker.Data.Experience) /
                                            nextLevelBalancingData.PointsForLevel;
                        }

                        DebugLog.Log("we have " + levelUps + " level ups and " + percentAmount + " fill amount");
                        m_FusionTargetLevelProgressLabel.text = "+" + ((levelUps + percentAmount) * 100f).ToString("0.") + " %";
                    }
                }

            }
        }
        else if (m_fusionSlots[0].GetFlocker() != null)
        {
            m_progressBarAnimator.SetBool("Preview", false);
            m_progressBarAnimator.SetBool("Preview_LevelUp", false);
            m_attackAnimator.SetBool("Preview", false);
            m_healthAnimator.SetBool("Preview", false);

            m_FusionTargetName.text = data.CharacterLocalizedName;
            m_FusionTargetHealth.text = data.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider).ToString();
            m_FusionTargetAttackPower.text = data.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider).ToString();
            if (progressData != null)
            {
                m_FusionCost.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(progressData.FuseGoldCost);

                SetXPProgress(progressData, isPrestigeFusion);
            }
        }
    }

    internal bool IsTargetSet()
    {
        return !(m_fusionSlots[0].GetFlocker() == null);
    }

    internal FlockerSharedGameData GetFusionTargetBird()
    {
        return m_fusionSlots[0].GetFlocker();
    }

    public FusionSlot GetFusionTargetSlot()
    {
        return m_fusionSlots[0];
    }

    public FusionSlot GetFusionSourceSlot()
    {
        return m_fusionSlots[1];
    }

    /// <summary>
    /// Highlights only the slot with the given index. Passing -1, as returned by
    /// IsCursorOverFusionSlot, clears every highlight.
    /// </summary>
    internal void HighlightFusionSlot(int slot)
    {
        for (int i = 0; i < m_fusionSlots.Count; i++)
        {
            m_fusionSlots[i].SetHighlight(slot == i);
        }
    }

    /// <summary>
    /// Compares object references, not UIDs, so a separate copy of the same flocker does not count
    /// as the target.
    /// </summary>
    internal bool IsFlockerTheFusionTarget(FlockerSharedGameData flocker)
    {
        return m_fusionSlots[0].GetFlocker() == flocker;
    }

    #endregion

    #region private methods

    /// <summary>
    /// null is accepted so the target can be cleared. A crystal cannot be a target: a warning is
    /// shown on the target slot and the call is refused.
    /// </summary>
    private bool CheckIfTargetFlockerIsValid(FlockerSharedGameData flocker)
    {
        if (flocker == null)
        {
            return true;
        }

        if(flocker.IsCrystal(DIContainerLogic.RequirementService))
        {
            m_fusionSlots[0].ShowWarning(DIContainer.GetLocaService().Tr("common_warning_toast_levelupcrystal_label"));
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks a source against the current target and reports through the callback exactly once on
    /// every path. Hard rules (no target, same flocker, in team, evolving, shiny or skill crystal
    /// that cannot apply, on an adventure, max level or prestige limits) report Invalid and empty
    /// the source. Soft rules open a popup and report ReValidate or Invalid from the player's
    /// answer. Passing everything gives Valid.
    /// </summary>
    IEnumerator ValidateSourceFlockerForFusion(FlockerSharedGameData flocker, Action<FusionValidationState> callback)
    {
        FlockerSharedGameData targetFlocker = m_fusionSlots[0].GetFlocker();

        if (targetFlocker == null)
        {
            EnableInput(true);
            callback.Invoke(FusionValidationState.Invalid);
            yield break;
        }

        if (flocker.Data.UniqueId == targetFlocker.Data.UniqueId)
        {
            m_fusionSlots[1].ShowWarning(DIContainer.GetLocaService().Tr("teammanager_toast_fuseerrornotself_desc"));
            DeactivateScourceFlockerSlot();
            EnableInput(true);
            callback.Invoke(FusionValidationState.Invalid);
            yield break;
        }

        // Flockers in the player's selected team list cannot be consumed.
        if (DIContainer.Player.SelectedFlockerList.Contains(flocker.Data.UniqueId))
        {
            m_fusionSlots[1].ShowWarning(DIContainer.GetLocaService().Tr("common_warning_toast_fusefromteam_label"));
            DeactivateScourceFlockerSlot();
            callback.Invoke(FusionValidationState.Invalid);
            EnableInput(true);
            yield break;
        }

        if (DIContainer.Player.IsFlockerInEvolution(flocker))
        {
            UIRoot.ShowToast("Generic",
                             new Dictionary<string, string>
                             {
                                 { "Header", DIContainer.GetLocaService().Tr("teammanager_toast_fuseerrornotevolving_header", "Evolving Flocker Fuse")},
                                 { "Content", DIContainer.GetLocaService().Tr("teammanager_toast_fuseerrornotevolving_desc", "A current evolving flocker can't be fused into another one, please abort evolution first!")}
                             });

            DeactivateScourceFlockerSlot();
            callback.Invoke(FusionValidationState.Invalid);
            EnableInput(true);
            yield break;
        }
        // A Shiny crystal has nothing to add to a target that is already shiny, and a SkillLevel
        // crystal is refused when the target's skill is at its maximum.
        if(targetFlocker.IsShiny(ShinyType.Any) && flocker.IsCrystalOfType("Shiny", DIContainerBalancing.CombatSkillBalancingDataProvider))
        {
            m_fusionSlots[1].ShowWarning(DIContainer.GetLocaService().Tr("teammanager_toast_fuseerroralreadyshiny_desc"));
            DeactivateScourceFlockerSlot();
            callback.Invoke(FusionValidationState.Invalid);
            EnableInput(true);
            yield break;
        }
        
        if(targetFlocker.HasMaximumSkillLevel(DIContainerBalancing.GlobalGamePlayValuesProvider) && flocker.IsCrystalOfType("SkillLevel", DIContainerBalancing.CombatSkillBalancingDataProvider))
        {
            m_fusionSlots[1].ShowWarning(DIContainer.GetLocaService().Tr("teammanager_toast_fuseerrormaxskilllevel_desc"));
            DeactivateScourceFlockerSlot();
            callback.Invoke(FusionValidationState.Invalid);
            EnableInput(true);
            yield break;
        }

        // Scans every adventure's flocker UID list. Finding the source on any adventure rejects
        // it.
        if (DIContainer.Player.Adventures != null)
        {
            for (int i = 0; i < DIContainer.Player.Adventures.Count; i++)
            {
                for (int j = 0; j < DIContainer.Player.Adventures[i].Data.Flockers.Count; j++)
                {
                    if (DIContainer.Player.Adventures[i].Data.Flockers[j] == flocker.Data.UniqueId)
                    {
                        m_fusionSlots[1].ShowWarning(DIContainer.GetLocaService().Tr("teammanager_toast_fuseerroradventure_desc"));
                        DeactivateScourceFlockerSlot();
                        callback.Invoke(FusionValidationState.Invalid);
                        EnableInput(true);
                        yield break;
                    }
                }
            }
        }


        // At max level, a non-crystal or a Prestige crystal is allowed only if the target can
        // prestige and CanPrestigeFuse accepts the source. Other crystal types skip these two
        // checks.
        if (targetFlocker.IsFlockerMaxLevel(DIContainerBalancing.GlobalGamePlayValuesProvider, null))
        {
            if (!flocker.IsCrystal(DIContainerLogic.RequirementService) || flocker.IsCrystalOfType("Prestige", DIContainerBalancing.CombatSkillBalancingDataProvider))
            {
                if (!targetFlocker.IsFlockerPrestigable(DIContainerBalancing.GlobalGamePlayValuesProvider))
                {
                    m_fusionSlots[1].ShowWarning(DIContainer.GetLocaService().Tr("teammanager_toast_fuseerrormaxlevel_desc"));
                    DeactivateScourceFlockerSlot();
                    callback.Invoke(FusionValidationState.Invalid);
                    EnableInput(true);
                    yield break;
                }

                if (!targetFlocker.CanPrestigeFuse(flocker, DIContainerBalancing.GlobalGamePlayValuesProvider, DIContainerLogic.RequirementService))
                {
                    m_fusionSlots[1].ShowWarning(DIContainer.GetLocaService().Tr("teammanager_toast_fuseerrorinvalidprestigesource_desc"));
                    DeactivateScourceFlockerSlot();
                    callback.Invoke(FusionValidationState.Invalid);
                    EnableInput(true);
                    yield break;
                }
            }
        }
        else if (flocker.IsCrystalOfType("Prestige", DIContainerBalancing.CombatSkillBalancingDataProvider))
        {
            m_fusionSlots[1].ShowWarning(DIContainer.GetLocaService().Tr("teammanager_toast_fuseerrorinvalidcrystal_desc"));
            DeactivateScourceFlockerSlot();
            callback.Invoke(FusionValidationState.Invalid);
            yield break;
        }

        // The next-level progression for the target's current mode gives the gold cost for the
        // currency check below.
        bool isPrestigeFusion = targetFlocker.IsFlockerPrestigable(DIContainerBalancing.GlobalGamePlayValuesProvider);


        LevelProgressionBalancingData progressData;
        if (isPrestigeFusion)
        {
            progressData =
                BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                    DIContainerBalancing.LevelProgressionBalancingDataProvider,
                    "ProgressionTypePrestige" + targetFlocker.BalancingData.RarityStars,
                    targetFlocker.Data.PrestigeLevel + 1, DIContainer.Logger);
        }
        else
        {
            progressData = BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                DIContainerBalancing.LevelProgressionBalancingDataProvider,
                targetFlocker.BalancingData.ProgressionType,
                targetFlocker.Data.Level + 1, DIContainer.Logger);
        }

        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();

        // This reads the flocker held in the source slot, not the parameter, and the popup also
        // places m_previewFlocker there. The popup waits for an answer and then for the UI to
        // return to the "TeamManager" state. Acceptance waits 0.1 s, re-enables input and records
        // the skip key.
        if (IsFusionSourceEvolving() && !m_skipRevalidationFusionSteps.Contains("currentlyEvolving"))
        {
            EnableInput(true);
            m_fusionSlots[1].SetData(m_previewFlocker);

            var fusionValidationState = FusionValidationState.Validating;

            ShowFuseEvolvingFlockerPopup(() => //ACCEPTED
                                             {
                                                 fusionValidationState = FusionValidationState.ReValidate;
                                             },
                                         () => //CANCELLED
                                         {
                                             fusionValidationState = FusionValidationState.Invalid;

                                         });

            yield return new WaitWhile(() => fusionValidationState == FusionValidationState.Validating);
            yield return new WaitUntil(() => uiRoot.CurrentState == "TeamManager");

            if (fusionValidationState == FusionValidationState.Invalid)
            {
                DeactivateScourceFlockerSlot();
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                EnableInput(true);
                m_skipRevalidationFusionSteps.Add("currentlyEvolving");
            }

            callback.Invoke(fusionValidationState);
            yield break;
        }
        else if (IsFusionSourceInTopPercent(m_topflockerPercentage) && !m_skipRevalidationFusionSteps.Contains("topPercent"))
        {
            EnableInput(true);
            m_fusionSlots[1].SetData(m_previewFlocker);

            var fusionValidationState = FusionValidationState.Validating;

            ShowFuseTopFlockerPopup(m_topflockerPercentage, () => //ACCEPTED
                                                         {
                                                             fusionValidationState = FusionValidationState.ReValidate;
                                                             EnableInput(false);
                                                         },
                                               () => //CANCELLED
                                               {
                                                   fusionValidationState = FusionValidationState.Invalid;

                                               });

            yield return new WaitWhile(() => fusionValidationState == FusionValidationState.Validating);
            yield return new WaitUntil(() => uiRoot.CurrentState == "TeamManager");

            if (fusionValidationState == FusionValidationState.Invalid)
            {
                DeactivateScourceFlockerSlot();
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
                m_skipRevalidationFusionSteps.Add("topPercent");
            }

            callback.Invoke(fusionValidationState);
            yield break;
        }
        else if (progressData != null && DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_soft") < progressData.FuseGoldCost)
        {
            EnableInput(true);
            Dictionary<string, string> locaTags = new Dictionary<string, string>()
                                                      {
                                                          { "{currency}", DIContainer.GetLocaService().Tr("item_currency_soft_name") }
                                                      };

            var boughtCurrency = false;

            UIRoot.ShowMissingCurrencyPopup("item_currency_soft", progressData.FuseGoldCost, "shop_softcurrency", () =>
                                                                                  {
                                                                                      boughtCurrency =
                                                                                          true;
                                                                                  });

            yield return (new WaitUntil(() => uiRoot.CurrentState == "TeamManager"));

            var fusionValidation = boughtCurrency ? FusionValidationState.ReValidate : FusionValidationState.Invalid;

            if (fusionValidation == FusionValidationState.Invalid)
            {
                DeactivateScourceFlockerSlot();
            }
            else
            {
                EnableInput(false);
            }
            callback.Invoke(fusionValidation);

            yield break;
        }

        callback.Invoke(FusionValidationState.Valid);
    }

    /// <summary>
    /// Empties the source slot, drops the preview and refreshes the target panel back to its
    /// current values.
    /// </summary>
    private void DeactivateScourceFlockerSlot()
    {
        m_previewFlocker = null;
        m_fusionSlots[1].SetData(null);
        UpdateFusionData();
    }

    /// <summary>
    /// Uses m_previewFlocker, not the slot contents, with percent as a fraction such as 0.1.
    /// </summary>
    public bool IsFusionSourceInTopPercent(float percent)
    {
        return m_teamManager.m_flockerInventory.IsFlockerInTopPercent(m_previewFlocker, percent);
    }

    public bool IsFusionSourceEvolving()
    {
        return DIContainer.Player.IsFlockerInEvolution(m_fusionSlots[1].GetFlocker());
    }

    /// <summary>
    /// Both the label and the bar are experience over PointsForLevel. For example, 45 of 150 gives
    /// 0.3, shown as "30 %" because the "0." format prints no decimals. The delta bar is reset to
    /// empty.
    /// </summary>
    private void SetXPProgress(LevelProgressionBalancingData progressData, bool isPrestige = false)
    {
        var targetFlocker = m_fusionSlots[0].GetFlocker();
        if (targetFlocker == null)
        {
            return;
        }

        if (m_FusionTargetLevelProgressLabel)
        {
            m_FusionTargetLevelProgressLabel.text =
                (((isPrestige
                       ? targetFlocker.Data.PrestigeExperience
                       : targetFlocker.Data.Experience) / progressData.PointsForLevel) * 100f).ToString("0.") + " %";
        }

        if (m_fusionExpBarCurrent)
        {
            m_fusionExpBarCurrent.fillAmount =
                (isPrestige
                     ? targetFlocker.Data.PrestigeExperience
                     : targetFlocker.Data.Experience) / progressData.PointsForLevel;
        }

        if (m_fusionExpBarDelta)
        {
            m_fusionExpBarDelta.fillAmount = 0;
        }
    }

    /// <summary>
    /// Sends the fusion and handles the result. A request already in flight cancels this fusion,
    /// clears the source and restores input. Otherwise the global request flag is held until the
    /// tutorial step at the end has finished.
    /// </summary>
    public IEnumerator FuseFlockerOnServer()
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            DIContainer.GetAudioManager().StopLoopById(m_fusionLoopSoundId, 0f);
            m_teamManager.FusionProcessRunning = false;
            DeactivateScourceFlockerSlot();
            EnableInput(true);
            yield break;
        }

        DIContainerWeb.IsRequestRunningOnServer = true;

        FuseFlockerResultSharedDataObject fuseResult = null;

        // Copies of target and source taken before the request keep the pre-fusion values. The bar
        // animations use m_flockerCache and the experience calculation below uses both copies.
        m_flockerCache = new FlockerSharedGameData(new FlockerSharedDataObject(m_fusionSlots[0].GetFlocker().Data), DIContainerBalancing.FlockerBalancingDataProvider);

        var previewFlockerCache = new FlockerSharedGameData(new FlockerSharedDataObject(m_previewFlocker.Data), DIContainerBalancing.FlockerBalancingDataProvider);

        DIContainerWeb.LogicLayer.FuseFlockers(m_previewFlocker, m_fusionSlots[0].GetFlocker(),
                                               DIContainer.Player.SelectedFlockerList,
                                               flockerResponse => { fuseResult = flockerResponse; });

        // The response arrives through the callback; the coroutine checks once per frame until it
        // is set.
        while (fuseResult == null)
        {
            yield return (null);
        }

        EnableInput(true);

        // On a transport or server error, the request flag is released, "FusionStart" is still
        // triggered and the inventory is refreshed, and the coroutine ends without the tutorial or
        // input steps below.
        if(!DIContainerWeb.GetAndHandleServerErrors(fuseResult.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while evaluating fusion on server: " + fuseResult.ServerError);
            DIContainerWeb.IsRequestRunningOnServer = false;
            m_rootAnimator.SetTrigger("FusionStart");
            m_teamManager.m_flockerInventory.SetData();
            yield break;
        }
        
        //handle error code from server
        switch (fuseResult.Error)
        {
            case FuseFlockerResult.None:
                break;
            case FuseFlockerResult.NoFusionWithSelf:
            case FuseFlockerResult.InvalidSourceOrTargetFlocker:
            case FuseFlockerResult.SourceFlockerOnAdventure:
            case FuseFlockerResult.NotInEvolution:
            case FuseFlockerResult.NotEnoughCurrency:
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        Debug.LogError("ErrorHandling Done");
        //handle player data from server
        if (fuseResult.Error != FuseFlockerResult.None)
        {
            UIRoot.ShowToast("Generic",
                            new Dictionary<string, string>
                            {
                                { "Header", DIContainer.GetLocaService().Tr("common_error_toast_fusefailed_header") },
                                { "Content", DIContainer.GetLocaService().Tr("common_error_toast_fusefailed_label") }
                            });
            DIContainer.GetAudioManager().StopLoopById(m_fusionLoopSoundId, 0f);
            m_teamManager.FusionProcessRunning = false;
            DeactivateScourceFlockerSlot();
        }
        else
        {
            // The handler is attached only while the result is applied, so flockers removed by
            // this fusion are pruned from SelectedFlockerList, and later inventory changes are not
            // caught.
            DIContainer.Player.Inventory.InventoryOfTypeChanged += OnInventoryChanged;
            fuseResult.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
                DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
                DIContainerBalancing.TaskBalancingDataProvider);
            DIContainer.Player.Inventory.InventoryOfTypeChanged -= OnInventoryChanged;
            m_teamManager.m_flockerInventory.SetData();

            //sync updates
            FlockerSharedGameData.SynchFlockersSharedDataDeltas(DIContainer.Player.Inventory,
                                                    DIContainerLogic.InventoryService,
                                                    new List<FlockerSharedDataObject> { fuseResult.UpdatedFlocker });
            //Synchronize currencies
            foreach (var pair in fuseResult.InventoryChanges.GetCurrencyChanges(DIContainerBalancing.InventoryItemBalancingDataProvider))
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay." + pair.Key);
            }
            Debug.LogError("Sync Done");
            Debug.LogError("Start Get Fuse Values" + 
                  "  previewFlockerCache set = " + (previewFlockerCache != null) + "   and m_previewFlocker " + 
                  (m_previewFlocker != null) + "  flockerCache " + (m_flockerCache != null)  );
            // Recomputes the gained experience with the same formula as UpdateFusionData, using
            // the pre-fusion copies. Here it only feeds the analytics call.
            var appliedPerks = new List<AppliedPerkInfo>();
            var multiplier = DIContainer.Player.GetFlockerXpModifier(
                DIContainerLogic.RequirementService, DIContainerBalancing.PerkBalancingDataProvider,
                ref appliedPerks, DIContainerBalancing.GlobalGamePlayValuesProvider, previewFlockerCache.Data.IsShinyExp,
                previewFlockerCache.BalancingData.BirdType == m_flockerCache.BalancingData.BirdType);

            Debug.LogError("GetMultiplier Done");
	        var isPrestigeFusion = m_flockerCache.IsFlockerPrestigable(DIContainerBalancing.GlobalGamePlayValuesProvider);
	        var fuseValues = previewFlockerCache.GetFuseValues(DIContainerBalancing.FlockerFuseValuesBalancingDataProvider);
	        var gainedExp = (int)Math.Round(multiplier * (isPrestigeFusion ? fuseValues.PrestigeFuseValue : fuseValues.FuseValue));
            Debug.LogError("Get EXP Done");
            //Analytics
            try
            {
                DIContainer.GetAnalyticsHelper().TrackFusionAnalytics(previewFlockerCache.Data, m_flockerCache.Data, gainedExp, DIContainer.Player);
            }
            catch
            {
                Debug.LogError("Exception while trying to log analytics");
            }
            //play animation
            m_rootAnimator.SetTrigger("FusionStart");
            Debug.LogError("FusionStart Triggered");
        }
        // Waits for the tutorial step before releasing the request flag. The later input toggles
        // happen after it.
        yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("FusionFinished", string.Empty));

        DIContainerWeb.IsRequestRunningOnServer = false;

        // Input is blocked, the validation state is reset, and after 0.2 s and the state wait,
        // input is restored and the evolution tab refreshed.
        EnableInput(false);
        m_fusionValidationState = FusionValidationState.NotStarted;
        
        yield return new WaitForSeconds(0.2f);

        while (m_fusionValidationState != FusionValidationState.NotStarted)
        {
            yield return (null);
        }
        EnableInput(true);
        m_teamManager.UpdateEvolutionTab();
    }

    /// <summary>
    /// Reacts only to flockers leaving the inventory (negative amount). Such a flocker is removed
    /// from the selected team list if it is there.
    /// </summary>
    public void OnInventoryChanged(InventoryItemType type, IInventoryItemSharedGameData data, int amount)
    {
        if (data.ItemBalancing.ItemType == InventoryItemType.Flocker && amount < 0)
        {
            var flocker = data as FlockerSharedGameData;
            if (DIContainer.Player.SelectedFlockerList.Contains(flocker.Data.UniqueId))
            {
                DIContainer.Player.SelectedFlockerList.Remove(flocker.Data.UniqueId);
            } else
            {
                return;
            }
        }
    }
    #endregion

    /// <summary>
    /// Empties only the source slot; m_previewFlocker and the target panel are left as they are.
    /// </summary>
    public void ClearFusionSourceFlockerSlot()
    {
        m_fusionSlots[1].SetData(null);
    }

    /// <summary>
    /// Scans the player's inventory data for the target's UID. If it is gone, the target is cleared
    /// through SetFusionTargetSlot(null), which also updates animators and colour bonuses.
    /// </summary>
    public void CheckTargetSlot()
    {
        if (m_fusionSlots[0].GetFlocker() == null) return;
        int flockerUID = m_fusionSlots[0].GetFlocker().Data.UniqueId;
        foreach (FlockerSharedDataObject fro in DIContainer.Player.Inventory.Data.Flockers)
        {
            if (fro.UniqueId == flockerUID) return;
        }
        //not found
        SetFusionTargetSlot(null);
    }
}
