/*
 * Displays one clan task card with its description, reward, progress bar and a row of player
 * slots. SetData sets the starting state from the progress the player last viewed.
 * RefreshFriendDatas fills the slots once friend data exists, and AnimateProgress or
 * AnimateNewTaskAndProgress then run coroutines that widen the bar and finish the slots in order.
 * AnimateProgress returns an estimated duration so the caller can wait for it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;
using PELVAVIO.Client;
using System.Linq;
using TMPro;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;

public class ClanTaskElement : MonoBehaviour
{
    [SerializeField]
    private Animator m_animator;
    [SerializeField]
    private TextMeshProUGUI m_descLabel;
    [SerializeField]
    private TextMeshProUGUI m_rewardLabel;
    [SerializeField]
    private RectTransform m_progressBar;
    [SerializeField]
    private List<ClanEventTaskPlayerItem> m_playerElements = new List<ClanEventTaskPlayerItem>();

    EventStateSetup m_eventState;
    ClanEventTaskState m_task;
    float m_progressBarWidth;
    
    private bool m_initalized;
    int m_lastViewedProgress;
    private bool m_isNew;

    List<string> m_resolvedFriendIDs = new List<string>();

    /// <summary>
    /// Caches the full bar width so later widths are fractions of it; SetData calls this itself
    /// when used before Unity has run Awake.
    /// </summary>
    public void Awake()
    {
        m_progressBarWidth = m_progressBar.GetWidth();
        m_initalized = true;
    }
    
    public void SetData(ClanEventTaskState task, EventStateSetup eventState, List<string> resolvedFriendIDs, int lastViewedProgress, bool isNew)
    {
        if(!m_initalized)
        {
            Awake();
        }
        m_isNew = isNew;
        m_eventState = eventState;
        m_lastViewedProgress = lastViewedProgress;
        m_task = task;
        m_resolvedFriendIDs = resolvedFriendIDs;

        if (m_isNew)
        {
            m_animator.SetTrigger("SetHidden");
        }
        else
        {
            m_animator.SetTrigger("SetVisible");
        }
        if (lastViewedProgress == eventState.m_EventBalanicng.PlayersNeededForTaskCompletions)
        {
            m_animator.SetTrigger("SetFinished");
            m_progressBar.SetWidth(m_progressBarWidth);
        }
        else
        {
            // The bar stays one player behind the viewed count because the coroutine widens it to
            // i/needed before finishing slot i. With 4 needed and 3 viewed the width is 2/4, and 0
            // or 1 viewed both give an empty bar.
            m_progressBar.SetWidth((float)Mathf.Max(0,(lastViewedProgress - 1)) / (float)eventState.m_EventBalanicng.PlayersNeededForTaskCompletions * m_progressBarWidth);
            m_animator.SetTrigger("SetUnfinished");
        }
        var quest = DIContainer.Player.QuestLog.GetQuestGameDataByName(task.EventTaskId);
        if(quest == null)
        {
            Debug.LogError("quest not found with id " + task.EventTaskId);
        }
        // The description comes from the quest's first task; if the quest or the task is missing,
        // the label keeps its previous text.
        var taskGameData = quest != null ? quest.Tasks.FirstOrDefault() : null;
        if(taskGameData != null)
        {
            SetDescription(taskGameData.BalancingData.LocaId, taskGameData);
        }
        SetReward(eventState, task.EventTaskId);

        for (int i = 0; i < m_playerElements.Count; i++)
        {
            // Slot i counts as finished when the viewed progress is above i, so a progress of 2
            // marks slots 0 and 1.
            var val = lastViewedProgress > i;
            m_playerElements[i].SetData(val);
        }
    }

    private void SetDescription(string locaId, TaskSharedGameData task)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("{amount}", DIContainer.NumberFormatProvider.GetResourceAmountFormat(task.BalancingData.TargetAmount));

        m_descLabel.text = DIContainer.GetLocaService().Tr(locaId, parameters);
    }

    private void SetReward(EventStateSetup eventState, string taskID)
    {
        m_rewardLabel.text = eventState.m_EventBalanicng.ClanQuests[taskID].ToString();
    }

    internal void RefreshFriendDatas(Dictionary<string, FriendSharedGameData> m_clanMemberFriendDatas)
    {
        // Friend ids map to slots by position. An id with no loaded data leaves its slot
        // unchanged, so a later call made after more data arrives fills the rest.
        for (int i = 0; i < m_resolvedFriendIDs.Count; i++)
        {
            FriendSharedGameData friendData = null;
            if (m_clanMemberFriendDatas.TryGetValue(m_resolvedFriendIDs[i], out friendData))
            {
                m_playerElements[i].SetPlayerData(friendData);
            }
            else
            {
                Debug.LogError("Dont Found player");
            }
        }
    }

    public float AnimateProgress()
    {
        // Returns about 0.2 seconds per step. With 4 needed, 1 viewed and 3 resolved it gives
        // (3-1)*0.2 = 0.4. Starting from 0 drops one step because slot 0 has no bar animation, and
        // reaching the needed count adds one step for the final fill. A new task, or progress that
        // has not changed, returns 0 without animating.
        if (m_lastViewedProgress == m_resolvedFriendIDs.Count || m_isNew)
        {
            return 0;
        }
        var result = (m_resolvedFriendIDs.Count - m_lastViewedProgress) * 0.2f;
        if (m_lastViewedProgress == 0)
        {
            result -= 0.2f;
        }
        if (m_resolvedFriendIDs.Count == m_eventState.m_EventBalanicng.PlayersNeededForTaskCompletions)
        {
            result += 0.2f;
        }
        StartCoroutine(AnimateProgressCoroutine());
        return result;
    }

    IEnumerator AnimateProgressCoroutine()
    {
        int i = m_lastViewedProgress;

        while (i < m_resolvedFriendIDs.Count)
        {
            // Slot 0 finishes without a bar animation; each later slot first widens the bar to
            // i/needed.
            if (i != 0)
            {
                yield return StartCoroutine(AnimateProgressBar(0.2f, i));
            }
            m_playerElements[i].Finish();
            i++;
        }
        if(m_resolvedFriendIDs.Count == m_eventState.m_EventBalanicng.PlayersNeededForTaskCompletions)
        {
            yield return StartCoroutine(AnimateProgressBar(0.2f, m_eventState.m_EventBalanicng.PlayersNeededForTaskCompletions));
            m_animator.SetTrigger("Finish");
        }
    }


    IEnumerator AnimateProgressBar(float duration, int index)
    {
        float startWidth = m_progressBar.GetWidth();
        float endWidth = (float)index/(float)m_eventState.m_EventBalanicng.PlayersNeededForTaskCompletions * m_progressBarWidth;
        float time = 0f;
        // The do-while lets at least one frame pass. Time is normalized to 0..1 over the duration,
        // so the loop ends with the bar exactly at the end width.
        do
        {
            yield return null;
            time += Time.deltaTime / duration;
            time = Mathf.Clamp01(time);
            m_progressBar.SetWidth(Mathf.Lerp(startWidth, endWidth, time));
        } while (time < 1f);
    }

    internal void AnimateNewTaskAndProgress()
    {
        StartCoroutine(AnimateNewTaskAndProgressCoroutine());
    }

    IEnumerator AnimateNewTaskAndProgressCoroutine()
    {
        // Shows the card, waits 0.4 seconds, then runs the same progress animation that
        // AnimateProgress starts.
        m_animator.SetTrigger("Show");
        yield return new WaitForSeconds(0.4f);
        yield return StartCoroutine(AnimateProgressCoroutine());
    }
}
