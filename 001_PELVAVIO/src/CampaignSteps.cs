/*
 * Drives one step of a campaign map in one of two modes chosen by m_IsNewCampaign: a single
 * Animator with Hidden, Visible, Active and Resolved states, or a node animator plus a list of
 * connector animators. Each public entry point only dispatches to its _NEW or _OLD variant. Init
 * must run first, because it stores the shared data, progress and step index that later calls
 * read, and it fetches the Animator. Progress and the persisted "lastUpdatedCampaignIndex" key
 * decide whether a step animates, gets a map marker or shows as resolved. The coroutines write
 * this step's index to that key once it has animated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PELVAVIO.Shared.vLatest;

public class CampaignSteps : MonoBehaviour
{
    /// <summary>
    /// Selects which half of the fields and methods is used; every dispatcher below branches on it.
    /// </summary>
    [SerializeField, Header("Compatibility")]
    private bool m_IsNewCampaign = false;

    #region New Campaign Fields

    [SerializeField, Header("New Campaign Step")]
    private Transform m_hotspotRoot = null;
    private Animator m_animator = null;
    /// <summary>
    /// CreateMarker and AnimateStep_OLD use Data.UniqueId from this as the marker mapping key.
    /// </summary>
    private PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetSharedGameData m_data = null;
    /// <summary>
    /// Compared against 0 and -1 below: zero creates a marker, negative counts as done, and
    /// positive leaves the step only visible or shown.
    /// </summary>
    private int m_progress;
    private int m_campaignStepIndex;
    /// <summary>
    /// Guards CreateMarker so this component generates its marker at most once.
    /// </summary>
    private bool m_markerCreated = false;

    #endregion 

    #region Old Campaign Fields

    [SerializeField, Header("Old Campaign Step")]
    private Animator m_NodeAnimator = null;
    [SerializeField]
    private List<Animator> m_ConnectorNodes = null;
    /// <summary>
    /// Read from the player's inventory in Init_OLD; when above zero, steps whose index is at or
    /// beyond it skip animation and are hidden.
    /// </summary>
    public int m_LockedStepsStartIndex;

    [SerializeField]
    private float m_animateConnectorTime = 0.05f;

    #endregion

    /// <summary>
    /// SetState turns each name into the animator trigger "Set" plus the name, for example
    /// SetResolved.
    /// </summary>
    public enum CampaignStepState 
    {
        Hidden,
        Visible,
        Active,
        Resolved
    }

    internal void Init(PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetSharedGameData scoutTargetData, int progress, int campaignStepIndex)
    {
        if (m_IsNewCampaign)
        {
            Init_NEW(scoutTargetData, progress, campaignStepIndex);
        }
        else
        {
            Init_OLD(scoutTargetData, progress, campaignStepIndex);
        }
    }

    internal void InitCompletedCampaign(PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetSharedGameData scoutTargetData)
    {
        if (m_IsNewCampaign)
        {
            InitCompletedCampaign_NEW(scoutTargetData);
        }
        else
        {
            InitCompletedCampaign_OLD(scoutTargetData);
        }
    }

    public IEnumerator AnimateStep(bool init, int lastUpdatedCampaignIndex, bool showCheckmark)
    {
        if (m_IsNewCampaign)
        {
            yield return StartCoroutine(AnimateStep_NEW(lastUpdatedCampaignIndex, showCheckmark));
        }
        else
        {
            yield return StartCoroutine(AnimateStep_OLD(init, lastUpdatedCampaignIndex, showCheckmark));
        }
    }

    public void SetStep(int lastUpdatedCampaignIndex)
    {
        if (m_IsNewCampaign)
        {
            SetStep_NEW(lastUpdatedCampaignIndex);
        }
        else
        {
            SetStep_OLD(lastUpdatedCampaignIndex);
        }
    }

    /// <summary>
    /// New mode has no counterpart, so the call does nothing there.
    /// </summary>
    public void SetStepActive(bool active)
    {
        if (!m_IsNewCampaign)
        {
            SetStepActive_OLD(active);
        }
    }

    public void SetVisibility(bool visible)
    {
        if (m_IsNewCampaign)
        {
            SetVisibility_NEW(visible);
        }
        else
        {
            SetVisibility_OLD(visible);
        }
    }

    public PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetSharedGameData GetSharedGameData()
    {
        return m_data;
    }

    #region New Campaign Step

    internal void Init_NEW(PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetSharedGameData scoutTargetData, int progress, int campaignStepIndex)
    {
        m_animator = GetComponent<Animator>();
        m_data = scoutTargetData;
        m_progress = progress;
        m_campaignStepIndex = campaignStepIndex;
    }

    internal void InitCompletedCampaign_NEW(PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetSharedGameData scoutTargetData)
    {
        m_data = scoutTargetData;
    }

    public IEnumerator AnimateStep_NEW(int lastUpdatedCampaignIndex, bool finishedStep)
    {
        // Example: step 3, lastUpdatedCampaignIndex 2, progress 0 gives true, so the key is set to
        // 3 and a later call passing 3 no longer animates.
        var animate = m_campaignStepIndex > lastUpdatedCampaignIndex && m_progress <= 0;

        if (animate)
        {
            DIContainer.PersistantKeyValueStorage.SetInt("lastUpdatedCampaignIndex", m_campaignStepIndex);
            // The save callback ignores its result.
            DIContainer.PersistantKeyValueStorage.Save((b) => { });
        }

        // At progress 0 a marker is created with isNew true and nothing is awaited.
        if (m_progress == 0)
        {
            CreateMarker(true);
        }
        else if (m_progress == -1 && finishedStep)
        {
            m_animator.SetTrigger("Resolve");

            var layer = m_animator.GetLayerIndex("Visibility");
            // Polls once per frame until the Visibility layer reaches Resolved, so a caller
            // yielding on this resumes after the transition.
            while (!m_animator.GetCurrentAnimatorStateInfo(layer).IsName("Resolved"))
            {
                yield return null;
            }
        }

        yield break;
    }

    /// <summary>
    /// No-op; new mode changes nothing here.
    /// </summary>
    public void SetStep_NEW(int lastUpdatedCampaignIndex)
    {
    }

    public void Show()
    {
        if (m_animator != null)
        {
            m_animator.SetTrigger("Show");
        }
    }

    /// <summary>
    /// Records this step as last updated, creates its marker, and returns at once if the Visibility
    /// layer is already Active.
    /// </summary>
    public IEnumerator Activate()
    {
        DIContainer.PersistantKeyValueStorage.SetInt("lastUpdatedCampaignIndex", m_campaignStepIndex);
        DIContainer.PersistantKeyValueStorage.Save((b) => { });

        CreateMarker(true);

        if (m_animator != null)
        {
            var layer = m_animator.GetLayerIndex("Visibility");
            if (m_animator.GetCurrentAnimatorStateInfo(layer).IsName("Active"))
            {
                yield break;
            }

            // Forcing Visible first gives the Activate trigger a known start state.
            SetState(CampaignStepState.Visible);
            // Evaluates the animator with zero time so the SetVisible transition is taken before
            // the Activate trigger is set, instead of both triggers being pending together.
            m_animator.Update(0);
            m_animator.SetTrigger("Activate");

            while (!m_animator.GetCurrentAnimatorStateInfo(layer).IsName("Active"))
            {
                yield return null;
            }
        }
    }

    private void CreateMarker(bool isNew)
    {
        if (m_markerCreated)
        {
            return;
        }

        // Only the first registration stores a position; later calls keep it.
        if (!DIContainer.MarkerMapping.HasKey(m_data.Data.UniqueId))
        {
            DIContainer.MarkerMapping.Add(m_data.Data.UniqueId, transform.position.x, transform.position.y, transform.position.z);
        }

        // The generation coroutine runs on this component and is not awaited.
        StartCoroutine(DIContainer.ScoutTargetFactory.Generate(m_data, true, isNew));
        m_markerCreated = true;
    }

    public IEnumerator Resolve()
    {
        if (m_animator != null)
        {
            // Same pattern as Activate: Active is forced and applied before the Resolve trigger.
            SetState(CampaignStepState.Active);
            m_animator.Update(0);
            m_animator.SetTrigger("Resolve");

            var layer = m_animator.GetLayerIndex("Visibility");
            while (!m_animator.GetCurrentAnimatorStateInfo(layer).IsName("Resolved"))
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Example with step index 2: current 2 gives Active, 3 gives Resolved, 1 gives Visible.
    /// </summary>
    public void SetState(int currentCampaignIndex)
    {
        if (currentCampaignIndex == m_campaignStepIndex)
        {
            SetState(CampaignStepState.Active);
        }
        else
        {
            SetState(currentCampaignIndex > m_campaignStepIndex ? CampaignStepState.Resolved : CampaignStepState.Visible);
        }
    }

    public void SetState(CampaignStepState state)
    {
        if (m_animator == null)
        {
            return;
        }

        m_animator.SetTrigger("Set" + state);
    }

    public void SetVisibility_NEW(bool visible)
    {
        if (!visible)
        {
            SetState(CampaignStepState.Hidden);
            return;
        }

        // Returns -1 when nothing has been stored yet.
        var progress = DIContainer.PersistantKeyValueStorage.GetInt("lastUpdatedCampaignIndex", -1);

        // Example with progress 0 and step index 4: a stored 4 creates the marker with isNew false
        // and sets Active; a stored 3 sets Visible.
        if (m_progress == 0)
        {
            if (progress == m_campaignStepIndex)
            {
                CreateMarker(false);
            }

            SetState(progress == m_campaignStepIndex ? CampaignStepState.Active : CampaignStepState.Visible);
        }
        else if (m_progress < 0)
        {
            // Example with step index 4: a stored 5 gives Resolved, and a stored 4 or lower gives
            // Active.
            SetState(progress > m_campaignStepIndex ? CampaignStepState.Resolved : CampaignStepState.Active);
        }
        else
        {
            SetState(CampaignStepState.Visible);
        }
    }

    public int GetIndex()
    {
        return m_campaignStepIndex;
    }

    public int GetProgress()
    {
        return m_progress;
    }

    #endregion // New Campaign Step

    #region Old Campaign Step


    internal void Init_OLD(PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetSharedGameData scoutTargetData, int progress, int campaignStepIndex)
    {
        m_data = scoutTargetData;
        m_progress = progress;
        m_campaignStepIndex = campaignStepIndex;

        // Reloaded from the inventory on every Init_OLD.
        m_LockedStepsStartIndex = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_current_campaign_step_lock", string.Empty);
        m_animator = GetComponent<Animator>();
    }


    internal void InitCompletedCampaign_OLD(PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetSharedGameData scoutTargetData)
    {
        m_data = scoutTargetData;
    }

    public PELVAVIO.Shared.vLatest.SharedGameData.ScoutTargetSharedGameData GetSharedGameData_OLD()
    {
        return m_data;
    }

    public IEnumerator AnimateStep_OLD(bool init, int lastUpdatedCampaignIndex, bool showCheckmark)
    {
        var index = 0;
        bool animate = m_campaignStepIndex > lastUpdatedCampaignIndex && m_progress <= 0;
        // Example: with a lock start of 3, steps 3 and above exit without animating or saving; a
        // value of 0 disables the lock.
        if (m_LockedStepsStartIndex > 0 && m_LockedStepsStartIndex <= m_campaignStepIndex)
        {
            yield break;
        }

        if (animate)
        {
            DIContainer.PersistantKeyValueStorage.SetInt("lastUpdatedCampaignIndex", m_campaignStepIndex);
            DIContainer.PersistantKeyValueStorage.Save((b) => { });
        }

        // Connectors trigger in list order with m_animateConnectorTime between them; without init
        // or animate the loop only advances the index.
        while (index < m_ConnectorNodes.Count)
        {
            if (init || animate)
            {
                // Reached steps (progress at or below zero) unlock, while later ones are only
                // shown.
                if (m_progress <= 0)
                {
                    m_ConnectorNodes[index].SetTrigger("Unlock");
                    DIContainer.GetAudioManager().PlayFromAsset("Island_Travel", 0);
                }
                else
                {
                    m_ConnectorNodes[index].SetTrigger("Show");
                    DIContainer.GetAudioManager().PlayFromAsset("Island_Travel", 0);
                }

                yield return new WaitForSeconds(m_animateConnectorTime);
            }
            index += 1;
        }


        // Unlike CreateMarker, this registers the node animator's position, passes isNew false and
        // has no once-only guard.
        if (m_progress == 0)
        {
            if (!DIContainer.MarkerMapping.HasKey(m_data.Data.UniqueId))
            {
                DIContainer.MarkerMapping.Add(m_data.Data.UniqueId, m_NodeAnimator.transform.position.x, m_NodeAnimator.transform.position.y, m_NodeAnimator.transform.position.z);
            }

            StartCoroutine(DIContainer.ScoutTargetFactory.Generate(m_data, true, false));
        }
        else if (m_progress == -1 && showCheckmark)
        {
            // Loads the completion prefab, instantiates it over this step, shows it and waits 1.5
            // seconds before the node animates.
            var campaignChecker = DIContainer.GetAssetProvider("AssetProviderMap").GetObject("CampaignStepCompletion") as GameObject;
            campaignChecker = Instantiate(campaignChecker);
            campaignChecker.GetComponent<WorldSpaceToUISpacePosition>().SetPosition(transform);
            var checkerAnimator = campaignChecker.GetComponent<Animator>();
            checkerAnimator.SetTrigger("Show");
            yield return new WaitForSeconds(1.5f);
        }


        
        // The node triggers after all connectors, so its unlock or show plays last.
        if (init || animate)
        {
            if (m_progress <= 0)
            {
                m_NodeAnimator.SetTrigger("Unlock");
                DIContainer.GetAudioManager().PlayFromAsset("Island_Travel", 0);
            }
            else
            {
                DIContainer.GetAudioManager().PlayFromAsset("Island_Travel", 0);
                m_NodeAnimator.SetTrigger("Show");
            }
            yield return new WaitForSeconds(m_animateConnectorTime);
        }

    }

    public void SetStep_OLD(int lastUpdatedCampaignIndex)
    {
        // Same test as AnimateStep_OLD: a step that would animate is set locked here, and only
        // reached steps not pending animation start unlocked.
        var animate = m_campaignStepIndex > lastUpdatedCampaignIndex && m_progress <= 0;
        if (m_LockedStepsStartIndex > 0 && m_LockedStepsStartIndex <= m_campaignStepIndex)
        {
            return;
        }

        for (var index = 0; index < m_ConnectorNodes.Count; index++)
        {
            if (m_progress <= 0 && !animate)
            {
                m_ConnectorNodes[index].SetTrigger("SetUnlocked");
            }
            else
            {
                m_ConnectorNodes[index].SetTrigger("SetLocked");
            }
        }

        if (m_progress <= 0 && !animate)
        {
            m_NodeAnimator.SetTrigger("SetUnlocked");
        }
        else
        {
            m_NodeAnimator.SetTrigger("SetLocked");
        }
    }

    public void SetStepActive_OLD(bool active)
    {
        // Example: step 2 with progress 2 and no lock is active; a lock start of 1 or 2 forces it
        // inactive.
        var isActive = active && (m_LockedStepsStartIndex <= 0 || m_LockedStepsStartIndex > m_campaignStepIndex) && m_campaignStepIndex == m_progress;
        m_NodeAnimator.SetBool("Active", isActive);
    }

    public void SetVisibility_OLD(bool visible)
    {
        // Hidden when the lock start is positive and not above the step index; for example, a lock
        // of 3 hides steps 3 and above.
        var visibileStep = visible && !((m_LockedStepsStartIndex > 0) && (!(m_LockedStepsStartIndex > m_campaignStepIndex)));
        m_NodeAnimator.SetTrigger(visibileStep ? "Show" : "Hide");

        foreach (var node in m_ConnectorNodes)
        {
            node.SetTrigger(visibileStep ? "Show" : "Hide");
        }
    }

    #endregion // Old Campaign Step
}
