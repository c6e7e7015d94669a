/*
 * Drives a hotspot's Animator from the state of the player's adventure whose unique id matches the
 * marker's model. Init stores the marker and Animator, then calls UpdateAdventureState, which
 * picks the Available, Finished or InProgress trigger. While the adventure is in progress,
 * UpdateAdventureTimer repeats every 0.5 s to set Progress. Once the timer finishes, it calls back
 * into UpdateAdventureState, which stops the repetition.
 */
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.UI;

public class ScoutTargetHotspotAdventureHelper : MonoBehaviour
{
    private ScoutTargetHotspotMarker m_marker;
    private AdventureMissionSharedGameData m_adventure;
    private string m_adventureTimerName;
    private TimerSharedGameData m_adventureTimer;
    private Animator m_animator;


    public void Init(ScoutTargetHotspotMarker marker)
    {
        m_marker = marker;
        m_animator = GetComponent<Animator>();

        UpdateAdventureState();
    }

    void GetAdventureMission()
    {
        foreach (var tempAdventure in DIContainer.Player.Adventures)
        {
            if (tempAdventure.Data.UniqueId == m_marker.Model.Data.UniqueId)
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
        
        if (m_adventure == null || m_animator == null)
        {
            return;
        }

        // The running timer is cached once found and never looked up again, so later state changes
        // depend on this same timer finishing.
        if (m_adventureTimer == null)
        {
            m_adventureTimer = DIContainer.Player.GetRunningAdventureTimer(m_adventure, DIContainerLogic.InventoryService);
        }

        if (m_adventureTimer == null)
        {
            m_animator.SetTrigger("Available");
            m_animator.SetFloat("Progress", 0f);
        }
        else if (m_adventureTimer.IsFinished(DIContainer.Player.Inventory))
        {
            m_animator.SetTrigger("Finished");
            m_animator.SetFloat("Progress", 1f);

            CancelInvoke("UpdateAdventureTimer");
        }
        else
        {
            // Cancelled before restarting so repeated state updates never stack repeating calls.
            CancelInvoke("UpdateAdventureTimer");
            m_animator.SetTrigger("InProgress");
            UpdateAdventureTimer();
            InvokeRepeating("UpdateAdventureTimer", 0.5f, 0.5f);
        }
    }



    private void UpdateAdventureTimer()
    {
        if (m_adventureTimer == null || m_animator == null)
        {
            return;
        }

        if (m_adventureTimer.IsFinished(DIContainer.Player.Inventory))
        {
            UpdateAdventureState();
            return;
        }

        var totalDuration = m_adventureTimer.DurationInSeconds;
        var timeLeft = (float)m_adventureTimer.TimeLeftTillFinished(DIContainer.Player.Inventory).TotalSeconds;
        // Fraction of time elapsed, e.g. a 600 s adventure with 150 s left gives (600 - 150) / 600
        // = 0.75.
        float animationProgress = (totalDuration - timeLeft) / totalDuration;

        m_animator.SetFloat("Progress", animationProgress);
    }

}
