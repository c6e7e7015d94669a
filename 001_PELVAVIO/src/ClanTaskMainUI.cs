/*
 * Builds the clan task board for the current event. It picks a locked, no-clan or normal animator
 * state, then creates one ClanTaskElement for each past completion round and one for each task's
 * current round. It writes the shown task states to persistent storage. Players named in the tasks
 * but not yet cached are fetched from the server, and every element refills its slots when the
 * reply arrives. Animation is staged with Invoke: UpdateTasks runs after one second, and
 * UpdateNewTasks runs after the longest AnimateProgress estimate plus half a second.
 */
using System;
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
using PELVAVIO.Shared.vLatest.SharedGameData.Clan;
using PELVAVIO.Client.GameDatas;

public class ClanTaskMainUI : MonoBehaviour
{
    [SerializeField]
    private Animator m_animator;
    [SerializeField]
    private GameObject m_clanTaskPrefab;
    [SerializeField]
    private Transform m_clanTaskRoot;
    [SerializeField]
    private GameObject m_clanJoinButton;

    private List<ClanTaskElement> m_taskList = new List<ClanTaskElement>();
    ClanSharedGameData m_clanInformation;
    private bool m_fetchPlayersRunning;
    /// <summary>
    /// Display data keyed by social id and kept across SetData calls; the local player is added
    /// first so their own id resolves without a fetch.
    /// </summary>
    Dictionary<string, FriendSharedGameData> m_clanMemberFriendDatas = new Dictionary<string, FriendSharedGameData>();

    public void SetData(EventStateSetup currentEventState, List<ClanEventTaskState> lastViewedClanTasks)
    {
        if(!DIContainer.Player.IsClanFeatureUnlocked(DIContainerLogic.InventoryService))
        {
            m_animator.SetTrigger("ClansLocked");
            return;
        }
        if (!DIContainer.Player.SocialEnvironment.IsInClan())
        {
            m_animator.SetTrigger("NoClan");
            // Binding 0 is the default for the join button; 1 is chosen only when the age gate was
            // already checked and not passed.
            int state = 0;

            bool passedAgeGate = DIContainer.Player.CanPassAgeGate(DIContainerLogic.RequirementService);
            if (!passedAgeGate && DIContainer.Player.IsAgeGateCheckAlreadyDone())
            {
                state = 1;
            }

            var switcher = m_clanJoinButton.GetComponentInChildren<ColorBindingSwitcher>();
            if (switcher != null)
            {
                switcher.SwitchBinding(state);
            }

            return;
        }
        if(!m_clanMemberFriendDatas.ContainsKey(DIContainer.Player.SocialEnvironment.Data.SocialId))
        {
            m_clanMemberFriendDatas.Add(DIContainer.Player.SocialEnvironment.Data.SocialId, DIContainer.Player.PlayerAsFriendData);
        }

        m_clanInformation = DIContainer.Player.SocialEnvironment.CurrentClan;
        List<ClanEventTaskState> clanTasks;
        // If the clan has no stored state for this event, each clan quest in the balancing gets a
        // state with only its task id set, so the board still lists every task.
        if(!m_clanInformation.Data.FinishedClanTask.TryGetValue(currentEventState.m_EventSetup.NameId, out clanTasks))
        {
            clanTasks = new List<ClanEventTaskState>();
            foreach(var quest in currentEventState.m_EventBalanicng.ClanQuests)
            {
                clanTasks.Add(new ClanEventTaskState
                {
                    EventTaskId = quest.Key
                });
            }
        }
        m_animator.SetTrigger("Normal");
        PupulateBoardWithTasks(clanTasks, currentEventState, lastViewedClanTasks);

        var serializer = DIContainer.GetPlayerPrefsSerializer();
        // The states shown now are serialized to JSON and stored under a fixed key, overwriting
        // any earlier value.
        var json = serializer.Serialize(clanTasks);
        DIContainer.PersistantKeyValueStorage.SetString("oldViewedEventSetup", json);

        foreach (var task in m_taskList)
        {
            task.RefreshFriendDatas(m_clanMemberFriendDatas);
        }

        // Collects each distinct id from the current and past completion lists that is not cached
        // yet. Only one fetch runs at a time, so ids found while one is pending wait for a later
        // SetData.
        List<string> PlayersToFetch = new List<string>();
        foreach (var task in clanTasks)
        {
            foreach (var id in task.ResolvedPlayerIds.Concat(task.PastCompletionPlayerIds.Values.SelectMany(l => l)))
            {
                if (!m_clanMemberFriendDatas.ContainsKey(id) && !PlayersToFetch.Contains(id))
                {
                    PlayersToFetch.Add(id);
                }
            }
        }
        if (PlayersToFetch.Count > 0 && !m_fetchPlayersRunning)
        {
            m_fetchPlayersRunning = true;
            DIContainerWeb.LogicLayer.GetSpecificFriends(PlayersToFetch, OnFetchedClanFriends);
        }
        Invoke("UpdateTasks", 1);
    }

    void UpdateTasks()
    {
        var maxTime = 0f;
        foreach(var task in m_taskList)
        {
            var time = task.AnimateProgress();
            maxTime = Mathf.Max(time, maxTime);
        }
        // New-task animations start half a second after the longest progress animation is expected
        // to end.
        Invoke("UpdateNewTasks", maxTime + 0.5f);
    }

    void UpdateNewTasks()
    {
        foreach (var task in m_taskList)
        {
            task.AnimateNewTaskAndProgress();
        }
    }

    /// <summary>
    /// Makes one element per earlier completion round and one for the current round, choosing the
    /// viewed progress so that only unseen players animate. Rounds counted in the last viewed state
    /// start full. The first unseen round continues from the last viewed resolved count, and later
    /// unseen rounds start at 0. Example: 0 completions viewed with 2 resolved, and now 1
    /// completion gives round 0 starting at 2 and a current round starting at 0 that is marked new.
    /// </summary>
    private void PupulateBoardWithTasks(List<ClanEventTaskState> clanTasks, EventStateSetup currentEventState, List<ClanEventTaskState> lastViewedEventState)
    {
        foreach (Transform item in m_clanTaskRoot)
        {
            Destroy(item.gameObject);
        }
        m_taskList.Clear();
        GameObject newObject = null;

        int index = 0;
        foreach (var item in clanTasks)
        {
            var oldViewedTask = GetPreviousViewedClanTask(item.EventTaskId, lastViewedEventState);
            bool wasAnotherCompletion = false;
            for (int i = 0; i < item.CompletionCount; i++)
            {
                bool completionAlreadyViewed = i < oldViewedTask.CompletionCount;
                List<string> playerList;
                item.PastCompletionPlayerIds.TryGetValue(i, out playerList);
                
                newObject = CreateTaskPrefab(currentEventState, item, playerList, 
                    completionAlreadyViewed ? 
                    playerList.Count :
                    wasAnotherCompletion?
                        0 : 
                        oldViewedTask.ResolvedPlayerIds.Count, false);
                if (!completionAlreadyViewed)
                {
                    // An unseen completion round is moved to sibling position index, which is this
                    // task's place in the list.
                    newObject.transform.SetSiblingIndex(index);
                    if(!wasAnotherCompletion)
                    {
                        wasAnotherCompletion = true;
                    }
                }
            }

            newObject = CreateTaskPrefab(currentEventState, item, item.ResolvedPlayerIds, 
                wasAnotherCompletion ? 
                    0 : 
                    oldViewedTask.ResolvedPlayerIds.Count, 
                (oldViewedTask.CompletionCount != item.CompletionCount));

            // Each task's current round goes to the top, so the last task in the list ends up
            // first.
            newObject.transform.SetAsFirstSibling();

            index++;
        }
    }

    private ClanEventTaskState GetPreviousViewedClanTask(string p, List<ClanEventTaskState> lastViewedEventState)
    {
        foreach (var item in lastViewedEventState)
        {
            if(item.EventTaskId == p)
            {
                return item;
            }
        }
        // A task missing from the last viewed list is compared as a state with only its id set.
        return new ClanEventTaskState { EventTaskId = p };
    }

    private GameObject CreateTaskPrefab(EventStateSetup currentEventState, ClanEventTaskState item, List<string> resolvedFriendIDs, int lastViewedProgress, bool isNew)
    {
        var newObject = Instantiate(m_clanTaskPrefab);
        // With worldPositionStays false, the prefab keeps its local position and scale relative to
        // the root.
        newObject.transform.SetParent(m_clanTaskRoot, false);
        var script = newObject.GetComponent<ClanTaskElement>();
        m_taskList.Add(script);
        script.SetData(item, currentEventState, resolvedFriendIDs, lastViewedProgress, isNew);
        return newObject;
    }

    private void OnFetchedClanFriends(FetchFriendsSharedDataObject fetchFriendsSharedDataObject)
    {
        // The running flag is cleared before the error check so a failed fetch does not block
        // later fetches; on error nothing else changes.
        m_fetchPlayersRunning = false;
        if (fetchFriendsSharedDataObject.ServerError != SharedDataBaseObject.NetworkError.Success)
        {
            return;
        }

        fetchFriendsSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        foreach (var datum in fetchFriendsSharedDataObject.FriendPublicPlayerDatas)
        {
            // Each fetched player becomes friend data with an inventory built from its public
            // inventory, and replaces any cached entry for that id.
            var inventory = new InventoryGameData(datum.PublicInventory, DIContainerBalancing.InventoryBalancingDataProvider).SetInventoryService(DIContainerLogic.InventoryService);
            inventory.FillDictionary(datum.PublicInventory);
            var friend = new FriendSharedGameData(datum);
            friend.SetInventory(inventory);
            m_clanMemberFriendDatas[datum.SocialId] = friend;
        }
        foreach (var task in m_taskList)
        {
            task.RefreshFriendDatas(m_clanMemberFriendDatas);
        }
    }
}
