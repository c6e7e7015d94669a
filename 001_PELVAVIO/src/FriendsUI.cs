/*
 * Drives the friends screen by filling the friend count and daily gift labels from player data and
 * balancing values, and by switching between the friends and recommended lists. Gift state flows
 * one way: UpdateGiftSendCount stores the number of gifts sent and the daily cap, then asks the
 * friend list to refresh its gift buttons. Server results for accepted friends are applied to the
 * player before the labels are redrawn.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine;
using UnityEngine.UI;

public class FriendsUI : MonoBehaviour
{
	private FriendsSubstate CurrentState;
	public FriendListUI m_FriendList;
    [SerializeField]
    private RecommondedListUI m_recommondedList;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_dailyGiftCount;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_friendListCount;
    [SerializeField]
    private AnimatedToggle m_friendToggle;

    /// <summary>
    /// Daily gift cap, 5 until a balancing value replaces it; a failed lookup keeps the previous
    /// cap.
    /// </summary>
    private int m_maximumGifts = 5;
    public int CurrentGiftsSend { get; set; }

    public void Awake()
    {
	    MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    public void OnDestroy()
    {
	    // Guarded because the registry instance can already be gone when this object is destroyed.
	    if (MonoBehaviourRegistry.Instance != null)
	    {
		    MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<FriendsUI>();
	    }
    }

    public void SetData()
    {
	    // The friends-playing-app request is only sent when logged into the social network; the
	    // rest of the setup runs either way.
	    if (DIContainer.SocialInfrastructureService.IsLoggedIn())
	    {
		    MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().GetComponent<SocialNetworkHandler>().GetFriendsPlayingApp();
	    }
		SetGUIData();
        // Selects the friends tab and shows its list, so this setup always opens on friends.
        m_friendToggle.Select();
        m_friendToggle.isOn = true;
        FriendsClicked();
    }

    public void SetGUIData()
    {
        int maxFriends = 10;
        DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("max_friends", out maxFriends);
        if (m_friendListCount != null)
        {
            m_friendListCount.text = DIContainer.Player.SocialEnvironment.Friends.Count + "/" + maxFriends;
        }
        UpdateGiftSendCount();
    }
    public void UpdateGiftSendCount()
    {
        int count = 0;
        
        // Each gift-send timer that has not finished counts as one gift sent: with three timers of
        // which two are still running, the label reads 2/5 under the default cap.
        Dictionary<string, PELVAVIO.Shared.vLatest.SharedGameData.TimerSharedGameData>  giftSendTimers = DIContainerLogic.InventoryService.TryGetAllTimerGameDatas(DIContainer.Player.Inventory, "timer_gift_send");
        if (giftSendTimers != null)
        {
            foreach (KeyValuePair<string, PELVAVIO.Shared.vLatest.SharedGameData.TimerSharedGameData> entry in giftSendTimers)
            {
                PELVAVIO.Shared.vLatest.SharedGameData.TimerSharedGameData giftSendTimer = entry.Value;
                if (!giftSendTimer.IsFinished(DIContainer.Player.Inventory))
                {
                    count++;
                }
            }
        }

        CurrentGiftsSend = count;
        int maximumGifts;
        if (DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("max_gifts_per_day", out maximumGifts))
        {
            m_maximumGifts = maximumGifts;
        }
        m_dailyGiftCount.text = (count + "/" + m_maximumGifts);
        // Runs after CurrentGiftsSend and the cap are stored.
        m_FriendList.UpdateGiftSendButtons();
    }

    /// <summary>
    /// Strictly below the cap: 4 sent of 5 allows another gift, 5 of 5 does not.
    /// </summary>
    public bool IsSendGiftPossible()
    {
        return CurrentGiftsSend < m_maximumGifts;
    }

	public void FriendsClicked()
	{
		CurrentState = FriendsSubstate.Friends;
		m_FriendList.SetData(DIContainer.Player.SocialEnvironment.Friends, this);
	}

	public void RecommendedClicked()
	{
		CurrentState = FriendsSubstate.Recommonded;
		m_recommondedList.SetData(this);
	}

	public void InviteNewClicked()
	{
		CurrentState = FriendsSubstate.InviteNew;
	}

	public void GetAcceptedFriends()
	{
		DIContainerWeb.LogicLayer.GetAcceptedFriends(OnReceivedAcceptedFriends);
	}

	private void OnReceivedAcceptedFriends(FetchFriendsSharedDataObject obj)
	{
        // A false result means the server reported an error; the player data is left untouched.
        if (!DIContainerWeb.GetAndHandleServerErrors(obj.ServerError))
        {
			DIContainer.Logger.Error(GetType(), "ServerError while fetching accepted friends: " + obj.ServerError);
			return;			
        }
		// The response is applied to the player and the friend set updated before SetGUIData, so
		// the count label reflects the new friends.
		obj.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
		DIContainer.Player.SocialEnvironment.UpdateFriends(obj.FriendPublicPlayerDatas);
		SetGUIData();
	}
}
