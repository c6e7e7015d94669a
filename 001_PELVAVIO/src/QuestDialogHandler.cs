/*
 * Watches a player's quest log and queues quest dialogs on the player as quests change.
 * RegisterOnPlayer subscribes to QuestChanged and records the ids of the quests currently in the
 * log; each change event may register a finish or spawn dialog named in the quest's balancing
 * data, then records the ids again. A spawn dialog is queued only for an Accepted or Claimed quest
 * whose id was not recorded before the event.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using Generic = PELVAVIO.Shared.vLatest.Generic;

public class QuestDialogHandler : MonoBehaviour
{
    private PlayerSharedGameData m_player;
    private List<int> m_questIds = new List<int>();

    public void RegisterOnPlayer(PlayerSharedGameData player)
    {
        m_player = player; 
        // Removing before adding keeps a repeated registration on the same player from subscribing
        // the handler twice.
        m_player.QuestLog.QuestChanged -= OnQuestsChanges;
        m_player.QuestLog.QuestChanged += OnQuestsChanges;

        RefreshCurrentQuestIds();
    }

    public void DeregisterFromPlayer()
    {
        if (m_player != null)
        {
            m_player.QuestLog.QuestChanged -= OnQuestsChanges;
        }
    }

    private void OnDestroy()
    {
        DeregisterFromPlayer();
    }

    private void RefreshCurrentQuestIds()
    {
        m_questIds.Clear();

        foreach ( QuestSharedGameData quest in m_player.QuestLog.Quests) 
        { 
            m_questIds.Add(quest.Data.UniqueId); 
        }
    }

    private void OnQuestsChanges(QuestStatusType statusType, QuestSharedGameData quest, List<TaskSharedDataObject> taskType)
    {
        if (statusType == QuestStatusType.Resolved)
        {
            // A quest's resolution is reported again by each later answer about it (the client's own
            // count, then the server's); its Finished dialog is queued once.
            List<string> queuedDialogs;
            if (quest.BalancingData.DialogTriggers.ContainsKey(Generic.DialogTrigger.FinishQuest)
                && !(m_player.DialogRegistry.TryGetValue(Generic.DialogTrigger.FinishQuest, out queuedDialogs)
                     && queuedDialogs.Contains(quest.BalancingData.DialogTriggers[Generic.DialogTrigger.FinishQuest])))
            {
                DebugLog.Log(GetType(), "Registered quest finished dialog");
                m_player.RegisterDialog(Generic.DialogTrigger.FinishQuest, quest.BalancingData.DialogTriggers[Generic.DialogTrigger.FinishQuest]);
            }
        }

        if (statusType == QuestStatusType.Accepted 
            || statusType == QuestStatusType.Claimed)
        {
            // The recorded ids still reflect the log before this change, since
            // RefreshCurrentQuestIds runs only at the end of the handler.
            if (m_questIds.Contains(quest.Data.UniqueId) == false)
            {
                if (quest.BalancingData.DialogTriggers.ContainsKey(Generic.DialogTrigger.SpawnQuest))
                {
                    DebugLog.Log(GetType(), "Registered quest spawn dialog");
                    m_player.RegisterDialog(Generic.DialogTrigger.SpawnQuest, quest.BalancingData.DialogTriggers[Generic.DialogTrigger.SpawnQuest]);
                }
            }
        }

        // Runs for every status, so the next event compares against the log as it is after this
        // one.
        RefreshCurrentQuestIds();
    }
}
