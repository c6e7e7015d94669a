/*
 * Builds a list of clan event task entries for the current event and shows which clan members
 * completed each one. RefreshBlinds is a coroutine: when the clan feature is locked or the player
 * has no clan, it only switches the no-clan visuals. Otherwise it clears the list, waits a frame,
 * resolves the current event, and creates one open entry per task plus one finished copy per past
 * completion. Member ids returned by the entries are fetched from the server in one request, and
 * OnFetchedClanFriends stores the results and redraws every entry. Start must run first because it
 * takes the animator.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Client;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;
using UnityEngine.UI;

public class ClanEventTaskList : MonoBehaviour
{
    [SerializeField, Header("General")]
    private ClanEventTaskBlind m_clanEventTaskBlindPrefab = null;
    [SerializeField]
    private Transform m_blindRoot = null;

    [Header("No Clan"), SerializeField]
    private TextMeshProUGUI m_joinClanButtonText = null;

    [SerializeField]
    private GameObject m_clanLockedIconRoot = null;
    [SerializeField]
    private GameObject m_noClanJoinedIconRoot = null;
    [SerializeField]
    private AnimatedButton m_clanLockButton = null;

    private Animator m_animator = null;
    private ClanSharedGameData m_clanInformation = null;

    /// <summary>
    /// Set while a server fetch is pending so a second refresh does not start another; the callback
    /// clears it.
    /// </summary>
    private bool m_fetchPlayersRunning = false;

    private bool m_hasToReload = true;

    private Dictionary<string, List<ClanEventTaskState>> m_cachedFinishedClanTask = new Dictionary<string, List<ClanEventTaskState>>();
    /// <summary>
    /// Member data keyed by social id, shared by every entry and kept across refreshes; it starts
    /// with the local player and grows with fetch results.
    /// </summary>
    private Dictionary<string, FriendSharedGameData> m_clanMemberFriendDatas = new Dictionary<string, FriendSharedGameData>();

    public void Start()
    {
        m_animator = GetComponent<Animator>();
    }

    public IEnumerator RefreshBlinds()
    {
        if (!DIContainer.Player.IsClanFeatureUnlocked(DIContainerLogic.InventoryService))
        {
            m_animator.SetBool("NoClan", true);

            m_clanLockButton.SetBoolDisable(false);
            m_clanLockedIconRoot.SetActive(true);
            m_noClanJoinedIconRoot.SetActive(false);
            yield break;
        }
        else if (!DIContainer.Player.SocialEnvironment.IsInClan())
        {
            m_animator.SetBool("NoClan", true);
            m_clanLockButton.SetBoolDisable(true);
            m_clanLockedIconRoot.SetActive(false);
            m_noClanJoinedIconRoot.SetActive(true);
            yield break;
        }

        m_clanInformation = DIContainer.Player.SocialEnvironment.CurrentClan;

        // The check stops a repeated refresh from adding the local player a second time, which
        // Dictionary.Add would reject.
        if (!m_clanMemberFriendDatas.ContainsKey(DIContainer.Player.SocialEnvironment.Data.SocialId))
        {
            m_clanMemberFriendDatas.Add((DIContainer.Player.SocialEnvironment.Data.SocialId), DIContainer.Player.PlayerAsFriendData);
        }

        // Destroy takes effect later in the frame, so the wait below lets the old entries go
        // before new ones are built.
        foreach (Transform child in m_blindRoot)
        {
            Destroy(child.gameObject);
        }

        yield return new WaitForEndOfFrame();

        EventStateSetup currentEventState = DIContainer.Player.SocialEnvironment.EventEnvironment.UpdateCurrentEventStateSetup(DIContainerBalancing.EventSetupBalancingDataProvider, DIContainerBalancing.EventBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger, fireChange: true);

        // With no running event, no entries are built and the no-clan flag keeps its previous
        // value.
        if (currentEventState.m_EventState == EventState.NoEvent)
        {
            yield break;
        }

        m_animator.SetBool("NoClan", false);

        List<ClanEventTaskState> clanEventTaskStates = null;

        // When the clan has no record for this event, every quest in the event balancing gets an
        // empty state, so each task shows with zero completions.
        if (!m_clanInformation.Data.FinishedClanTask.TryGetValue(currentEventState.m_EventSetup.NameId, out clanEventTaskStates))
        {
            clanEventTaskStates = new List<ClanEventTaskState>();

            foreach (KeyValuePair<string, int> clanQuest in currentEventState.m_EventBalanicng.ClanQuests)
            {
                clanEventTaskStates.Add(new ClanEventTaskState() { EventTaskId = clanQuest.Key });
            }
        }

        List<string> friendsToFetch = new List<string>();

        foreach (ClanEventTaskState clanEventTaskState in clanEventTaskStates)
        {
            QuestBalancingData quest = DIContainerBalancing.QuestBalancingDataProvider.GetBalancingData(clanEventTaskState.EventTaskId);

            ClanEventTaskBlind clanBlind = Instantiate(m_clanEventTaskBlindPrefab);
            clanBlind.transform.SetParent(m_blindRoot, false);
            // Open entries go to the top and finished copies to the bottom. For task A with two
            // completions and then task B with none, the order becomes B, A, A done, A done.
            clanBlind.transform.SetAsFirstSibling();

            clanBlind.SetClanTaskDependentInfo(clanEventTaskState, currentEventState);
            clanBlind.SetQuestDependentInfo(quest.NameId);
            clanBlind.SetFinished(false);

            // PastCompletionPlayerIds is read by index, so it must hold at least CompletionCount
            // lists.
            for (int i = 0; i < clanEventTaskState.CompletionCount; i++)
            {
                // Cloning the configured open entry carries over its task and quest info; only the
                // finished flag and the player list are changed.
                ClanEventTaskBlind finishedClanBlind = Instantiate(clanBlind);
                finishedClanBlind.transform.SetParent(m_blindRoot, false);
                finishedClanBlind.transform.SetAsLastSibling();
                finishedClanBlind.SetFinished(true);

                friendsToFetch.AddRange(finishedClanBlind.SetFriendsThatResolvedQuest(m_clanMemberFriendDatas, clanEventTaskState.PastCompletionPlayerIds[i]));
            }

            // The open entry lists the players who resolved the task in the current round.
            friendsToFetch.AddRange(clanBlind.SetFriendsThatResolvedQuest(m_clanMemberFriendDatas, clanEventTaskState.ResolvedPlayerIds));
        }

        // All ids go out in one request; the list is not deduplicated, so an id can appear more
        // than once. If a fetch is still pending, this refresh sends none.
        if (friendsToFetch.Count > 0 && !m_fetchPlayersRunning)
        {
            m_fetchPlayersRunning = true;
            DIContainerWeb.LogicLayer.GetSpecificFriends(friendsToFetch, OnFetchedClanFriends);
        }
    }

    private void OnFetchedClanFriends(FetchFriendsSharedDataObject fetchFriendsSharedDataObject)
    {
        // The flag is cleared before the error check so that a failed fetch does not block later
        // ones.
        m_fetchPlayersRunning = false;
        if (fetchFriendsSharedDataObject.ServerError != SharedDataBaseObject.NetworkError.Success)
        {
            return;
        }

        fetchFriendsSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService,
            DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        foreach (PublicPlayerSharedDataObject friend in fetchFriendsSharedDataObject.FriendPublicPlayerDatas)
        {
            InventorySharedGameData inventory = 
                new InventoryGameData(friend.PublicInventory, DIContainerBalancing.InventoryBalancingDataProvider).SetInventoryService(DIContainerLogic.InventoryService);
            inventory.FillDictionary(friend.PublicInventory);

            FriendSharedGameData friendData = new FriendSharedGameData(friend);
            friendData.SetInventory(inventory);

            // The indexer replaces any existing entry, so refetched members overwrite older data.
            m_clanMemberFriendDatas[friend.SocialId] = friendData;
        }

        // Every entry under the root is redrawn from the updated cache, including entries created
        // by a later refresh.
        foreach (ClanEventTaskBlind clanEventTaskBlind in m_blindRoot.GetComponentsInChildren<ClanEventTaskBlind>())
        {
            clanEventTaskBlind.RefreshFriendDatas(m_clanMemberFriendDatas);
        }
    }
}
