/*
 * Shows recommended friends as rows under m_recommondedListElementRoot. SetData asks the server
 * for recommendations at most once per m_minRequestIntervall and otherwise redraws from the cached
 * list. A server response is turned into FriendSharedGameData objects with their own inventories.
 * CreateList then drops players who already have a pending invitation or are already friends,
 * grows or shrinks the reused rows to match, fills them, and marks the row with the highest team
 * power as the best match.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;

public class RecommondedListUI : MonoBehaviour
{
    [SerializeField]
    private Transform m_recommondedListElementRoot;
    private List<FriendSharedGameData> m_recommondedFriendsList = new List<FriendSharedGameData>();
    private List<FriendListElement> m_recommondedListElementList = new List<FriendListElement>();
    public FriendsUI m_FriendsUI;
    /// <summary>
    /// Measured in the units of TimingService timestamps.
    /// </summary>
    public float m_minRequestIntervall = 60;
    public float m_lastRequestTimeStamp = 0;

    public void SetData(FriendsUI friendsUI)
    {
        m_FriendsUI = friendsUI;

        // Example with last request at 1000 and interval 60: a call at 1050 redraws the cache,
        // while a call at 1061 sends a new request.
        if(DIContainer.TimingService.GetCurrentTimestamp() > m_lastRequestTimeStamp + m_minRequestIntervall)
        {
            DIContainerWeb.LogicLayer.GetRecommendedFriends(new List<string>() , 5, 5, OnReceivedRecommendedFriendToInvite);
            // The time is stamped when the request is sent, not when the answer arrives. A failed
            // or slow response still blocks new requests for the whole interval.
            m_lastRequestTimeStamp = DIContainer.TimingService.GetCurrentTimestamp();
        } else
        {
            CreateList();
        }
    }

    /// <summary>
    /// Removes entries in place and returns the same list. Removal happens in a second pass because
    /// changing the list inside the foreach would throw.
    /// </summary>
    private List<FriendSharedGameData> ParseRecommondFriends(List<FriendSharedGameData> list)
    {
        List<FriendSharedGameData> friendsToRemove = new List<FriendSharedGameData>();
        foreach (var recommondedFriend in list)
        {
            // A player counts as already invited while a "timer_pending_friend_invitation" timer
            // keyed by their social id exists in the inventory.
            if (DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory, "timer_pending_friend_invitation", recommondedFriend.Data.SocialId, out _))
            {
                friendsToRemove.Add(recommondedFriend);
            }
            else if (DIContainer.Player.SocialEnvironment.Friends.ContainsKey(recommondedFriend.Data.SocialId))
            {
                friendsToRemove.Add(recommondedFriend);
            }
        }
        foreach (var key in friendsToRemove)
        {
            list.Remove(key);
        }
        return list;
    }

    private void OnReceivedRecommendedFriendToInvite(FetchFriendsSharedDataObject obj)
    {
        if (!DIContainerWeb.GetAndHandleServerErrors(obj.ServerError))
        {
            // On error the cached list and the rows stay as they were, because CreateList is not
            // reached.
            DIContainer.Logger.Error(GetType(), $"ServerError while fetching recommended friends: {obj.ServerError}");
            return;
        }

        obj.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        m_recommondedFriendsList = new List<FriendSharedGameData>();
        
        foreach (var publicData in obj.FriendPublicPlayerDatas)
        {
            // Each player gets an inventory built from their public inventory, which GetTeamPower
            // later needs.
            var inv = new PELVAVIO.Client.GameDatas.InventoryGameData(publicData.PublicInventory,
                DIContainerBalancing.InventoryBalancingDataProvider).SetInventoryService(DIContainerLogic.InventoryService);
            inv.FillDictionary(publicData.PublicInventory);
            var _friend = new FriendSharedGameData(publicData);
            _friend.SetInventory(inv);
            m_recommondedFriendsList.Add(_friend);
        }

        CreateList();
    }

    private void CreateList()
    {
        m_recommondedFriendsList = ParseRecommondFriends(m_recommondedFriendsList);

        // Adds or removes one row per pass until the counts are equal. For example, 2 rows and 5
        // friends take three passes of instantiation. Existing rows are reused rather than
        // rebuilt.
        do
        {
            if (m_recommondedListElementList.Count < m_recommondedFriendsList.Count)
            {
                //ItemPrefab raus holen
                GameObject obj = DIContainer.GetAssetProvider("AssetProviderSocial").GetObject("RecommendedListItem") as GameObject;
                obj = GameObject.Instantiate(obj);
                // Setting parent keeps the world pose, so the local position, rotation and scale
                // are reset right after.
                obj.transform.parent = m_recommondedListElementRoot;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localEulerAngles = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                FriendListElement element = obj.GetComponent<FriendListElement>();
                m_recommondedListElementList.Add(element);
            }
            else if (m_recommondedListElementList.Count > m_recommondedFriendsList.Count)
            {
                // Surplus rows are destroyed from the end of the list.
                GameObject.Destroy(m_recommondedListElementList[m_recommondedListElementList.Count - 1].gameObject);
                m_recommondedListElementList.RemoveAt(m_recommondedListElementList.Count - 1);
            }
        } while (m_recommondedFriendsList.Count != m_recommondedListElementList.Count);

        int index = 0;
        // Starting at -1 lets the first non-negative power win. The strict greater-than keeps the
        // earliest row on ties, so powers [30, 50, 50] select index 1.
        int bestpower = -1;
        int bestpowerIndex = -1;
        foreach (var recommondedFriend in m_recommondedFriendsList)
        {
            int indexpower = recommondedFriend.GetTeamPower(
                    DIContainerBalancing.CombatValueProgressionBalancingDataProvider,
                    DIContainerBalancing.GlobalGamePlayValuesProvider, DIContainerBalancing.FlockerBalancingDataProvider);
            if (indexpower > bestpower)
            {
                bestpower = indexpower;
                bestpowerIndex = index;
            }
           
            m_recommondedListElementList[index].SetRecommondData(recommondedFriend);
            index++;
        }

        // Stays at -1 when the list is empty or every power is below zero, and then no row is
        // marked.
        if (bestpowerIndex >= 0)
        {
            m_recommondedListElementList[bestpowerIndex].SetRecommondationTextForBestMatch();
        }


    }
}
