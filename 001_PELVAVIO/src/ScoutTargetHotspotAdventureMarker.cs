/*
 * Older adventure hotspot marker that shows an adventure's state and remaining time through a
 * content Animator and a label. The Obsolete attribute is set as an error, so any code that names
 * this type fails to compile. Init finds the player's adventure with the model's unique id and
 * sets Available, Completed or InProgress. While the adventure is in progress, Update rewrites the
 * countdown label every frame. A click in the Map state opens the AdventureDetails UI state for
 * this marker.
 */
using System;
using Chimera.UI;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.UI;

[Obsolete("Please use a generic ScoutTargetHotspotMarker in conjuction with a ScoutTargetHotspotAdventureHelper asset instead of this component.", true)]
public class ScoutTargetHotspotAdventureMarker : ScoutTargetHotspotMarker
{
    private AdventureMissionSharedGameData m_adventure;


    [Header("Adventure")]
    [SerializeField]
    private Animator m_ContentAnimator = null;

    private TimerSharedGameData m_adventureTimer;

    [SerializeField]
    private TextMeshProUGUI m_timerLabel = null;

    private bool m_inProgress = false;

    public override void Init(ScoutTargetHotspotSharedGameData model, ScoutTargetMarker parent)
    {
        base.Init(model, parent);

        // Cleared here; only UpdateAdventureState sets it back to true, and nothing else clears
        // it.
        m_inProgress = false;

        UpdateAdventureState();
        
        StartAdventureTimer();
    }
    
    void GetAdventureMission()
    {
        foreach (var tempAdventure in DIContainer.Player.Adventures)
        {
            if (tempAdventure.Data.UniqueId == Model.Data.UniqueId)
            {
                // This is our adventure
                m_adventure = tempAdventure;
                break;
            }
        }
    }

    
    public void UpdateAdventureState()
    {
        if (m_adventure == null)
        {
            GetAdventureMission();
        }

        // no adventure present anymore
        if (m_adventure == null)
        {
            // With no matching adventure the marker shows Available, the same as an adventure
            // without a running timer.
            m_ContentAnimator.SetTrigger("Available");
            return;
        }

        // Fetched fresh on each call, unlike m_adventureTimer, which StartAdventureTimer caches
        // for the per-frame label updates.
        var timer = DIContainer.Player.GetRunningAdventureTimer(m_adventure, DIContainerLogic.InventoryService);

        // mission verfügbar -> kein timer vorhanden
        if (timer == null)
        {
            m_ContentAnimator.SetTrigger("Available");
        }
        // adventure complete -> Timer auf complete stellen
        else if (timer.IsFinished(DIContainer.Player.Inventory))
        {
            m_ContentAnimator.SetTrigger("Completed");
        }
        // adventure in progress -> Timer auf running stellen und timer starten
        else
        {
            StartAdventureTimer();

            m_ContentAnimator.SetTrigger("InProgress");
            m_inProgress = true;
        }
    }

    private void StartAdventureTimer()
    {
        if (m_adventure == null)
        {
            return;
        }

        var timer = DIContainer.Player.GetRunningAdventureTimer(m_adventure, DIContainerLogic.InventoryService);
        if(timer != null)
        {
            m_adventureTimer = timer;
            var timerspan = m_adventureTimer.TimeLeftTillFinished(DIContainer.Player.Inventory);

            if (timerspan.Days > 0) 
            {
                // More than a day left shows only whole days, e.g. 2 days 5 hours gives "2d".
                m_timerLabel.text = timerspan.Days + "d";
            }
            else
            {
                m_timerLabel.text = timerspan.Hours + ":" + timerspan.Minutes;
            }
        }
    }

    public override void OnMarkerClick()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (uiRoot.CurrentState != "Map")
            return;

        // m_collected comes from the base class; a collected hotspot ignores clicks.
        if (m_collected)
            return;

        // action open adventureUI mit config
        if (Model.BalancingData.MissionType == MissionTemplateType.Adventure)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("AdventureDetails", string.Empty);
            // The details UI is given this marker right after its state has been added.
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<AdventureDetailsUI>().SetAndRouteUIState(this);
        }
        else
        {
            DebugLog.Error("Trying to execute Adventure hotspot logic for " + Model.BalancingData.MissionType + 
                " hotspot! This script should only be attached to Adventure hotspots.");
        }
    }

    private void Update()
    {
        if (m_inProgress)
        {
            UpdateAdventureTimer();
        }
    }

    private void UpdateAdventureTimer()
    {
        if (m_adventureTimer == null)
        {
            return;
        }

        var timerspan = m_adventureTimer.TimeLeftTillFinished(DIContainer.Player.Inventory);
        if (timerspan.Days > 0)
        {
            m_timerLabel.text = timerspan.Days + "d";
        }
        else
        {
            // Below one day the label is hours and two-digit minutes, e.g. 1 h 5 min gives "1:05".
            m_timerLabel.text = timerspan.Hours + ":" + timerspan.Minutes.ToString("00");
        }
    }
}
