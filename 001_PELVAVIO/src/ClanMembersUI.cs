using UnityEngine;
using UnityEngine.UI;
using Chimera.UI;

using TMPro;

using System.Collections.Generic;
using System.Linq;

using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using PELVAVIO.Shared.vLatest.Generic;

using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using Chimera.Library.Components.DotNet;

using PELVAVIO.Shared.vLatest.SharedGameData.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;

public class ClanMembersUI : MonoBehaviour
{
    private enum ClanMemberDisplay
    {
        Members,
        Requests
    }

    [Header("General")]
    [SerializeField]
    private GameObject              m_memberPrefab;

    [SerializeField]
    private Transform               m_membersRoot;

    [SerializeField]
    private GameObject              m_requestPrefab;

    [SerializeField]
    private Transform               m_requestsRoot;

    [SerializeField]
    private TextMeshProUGUI         m_memberCount;

    [SerializeField]
    private GameObject              m_joinRequestButton;

    [Header("Trophy Bonus")]
    [SerializeField]
    private TextMeshProUGUI         m_playerBonusPoints;

    [SerializeField]
    private Image                   m_playerBonusIcon;

    [SerializeField]
    private ClanBonus               m_currentBonus;

    [SerializeField]
    private ClanBonus               m_nextBonus;

    [SerializeField]
    private TextMeshProUGUI         m_labeNext;

    [Header("Join Requests")]
    [SerializeField]
    private ClanJoinMessageUI       m_clanJoinMessageUi;

    [SerializeField]
    private Transform               m_clanJoinRequestRoot;

    [SerializeField]
    private TextMeshProUGUI         m_clanVoucherAmount;

    [SerializeField]
    private GameObject              m_clanAttentionMarker;

    private Animator                m_animator;

    private List<ClanMember> m_clanMembers = new List<ClanMember>();
    private ClanMemberDisplay m_memberDisplayType = ClanMemberDisplay.Members;

    [SerializeField]
    private AnimatedToggle m_toggle;

    public void Awake()
    {
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<ClanMembersUI>(this);
        m_animator = GetComponent<Animator>();
    }

    public void SetData()
    {
        if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanManagerUI>() == null)
        {
            return;
        }

        ClanSharedGameData clan = DIContainer.Player.SocialEnvironment.CurrentClan;
        if (clan == null)
        {
            ClearClanMembers();
            m_animator.SetTrigger("State_NoClan");
            return;
        }
        SetClanAttationMarker();

        if (DIContainer.Player.SocialEnvironment.IsInClan() && DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(DIContainer.Player.SocialEnvironment.Data.SocialId) >= ClanTitle.CoLeader)
        {
            m_joinRequestButton.SetActive(true);
        }
        else
        {
            m_joinRequestButton.SetActive(false);
        }
        m_animator.SetTrigger(m_memberDisplayType == ClanMemberDisplay.Members ? "Members" : "JoinRequests");

        int memberCount = DIContainer.Player.SocialEnvironment.CurrentClan.Data.ClanMembers.Count;
        int maxClanMemberSize = ClanSharedGameData.GetMaxClanMembers(DIContainerBalancing.GlobalGamePlayValuesProvider, DIContainer.Player.SocialEnvironment.CurrentClan.Data.Level);
        m_memberCount.text = memberCount.ToString() + "/" + maxClanMemberSize.ToString();

        PrepareRequests(0);
        SetMemberData();
        SetPersonalBonus();
    }

    public void SetClanAttationMarker()
    {
        if (m_clanVoucherAmount == null)
        {
            if (m_clanAttentionMarker != null)
                m_clanAttentionMarker.SetActive(false);
            return;
        }
        int voucherCount = 0;
        string readMessages = DIContainer.PersistantKeyValueStorage.GetString("UnreadMessages", "");
        string alreadyReadmessages = DIContainer.PersistantKeyValueStorage.GetString("ReadMessages", ""); 

        foreach (IMailboxMessageSharedGameData message in DIContainer.Player.SocialEnvironment.MailboxMessages)
        {
            if (message.IsUsed(DIContainer.TimingService))
                continue;
            if (alreadyReadmessages.Contains(message.Data.UniqueId))
                continue;
            if (message.BalancingData.MessageType == MessageType.ClanRankChanged ||
                message.BalancingData.MessageType == MessageType.ClanJoinRequestMessage ||
                message.BalancingData.MessageType == MessageType.ClanInviteRequestMessage)
            {
                if (!message.IsUsed(DIContainer.TimingService))
                {
                    if (!readMessages.Contains(message.Data.UniqueId))
                    {
                        readMessages += message.Data.UniqueId + ";";
                    }
                    ++voucherCount;
                }
            }
        }

        if (voucherCount > 0)
        {
            DIContainer.PersistantKeyValueStorage.SetString("UnreadMessages", readMessages);
            DIContainer.PersistantKeyValueStorage.Save((bool b) => { });
        }

        m_clanVoucherAmount.text = voucherCount.ToString();
        if (m_clanAttentionMarker != null)
            m_clanAttentionMarker.SetActive(voucherCount > 0);


        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanManagerUI>().SetClanAttationMarker();
    }

    private void CreateNewBlind(ClanMemberDisplay type)
    {
        GameObject go = null;
        if (type == ClanMemberDisplay.Members)
        {
            go = Instantiate(m_memberPrefab);
            go.transform.SetParent(m_membersRoot);
        }
        else
        {
            go = Instantiate(m_requestPrefab);
            go.transform.SetParent(m_requestsRoot);
        }

        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localRotation = Quaternion.identity;
        Vector3 v = go.transform.localPosition;
        v.z = 0f;
        go.GetComponent<RectTransform>().anchoredPosition3D = v;
    }

    private void PrepareMembers(int count)
    {
        int diff = count - m_membersRoot.childCount;
        if (diff == 0)
        {
            foreach (Transform child in m_membersRoot)
            {
                child.gameObject.SetActive(true);
            }
            return;
        }
        else if (diff > 0)
        {
            foreach (Transform child in m_membersRoot)
            {
                child.gameObject.SetActive(true);
            }
            for (int i = 0; i < diff; ++i)
            {
                CreateNewBlind(ClanMemberDisplay.Members);
            }
            return;
        }
        else if (diff < 0)
        {
            int i = 0;
            foreach (Transform child in m_membersRoot)
            {
                child.gameObject.SetActive(i < count);
                ++i;
            }
            return;
        }
    }

    private void PrepareRequests(int count)
    {
        m_clanJoinMessageUi.SetData();
        m_clanJoinMessageUi.SetViewed();
    }

    public void ShowMembers()
    {
        m_memberDisplayType = ClanMemberDisplay.Members;
        SetData();
    }

    public void ShowJoinRequests()
    {
        m_memberDisplayType = ClanMemberDisplay.Requests;
        m_clanJoinMessageUi.MarkMessagesAsViewed();
        SetData();
    }

    private void  SetMemberData()
    {
        m_clanMembers = new List<ClanMember>();
        List<string> friendIds = new List<string>();
        foreach (ClanMember member in DIContainer.Player.SocialEnvironment.CurrentClan.Data.ClanMembers)
        {
            if (member.SocialId == DIContainer.Player.SocialEnvironment.Data.SocialId)
                continue;
            friendIds.Add(member.SocialId);
        }
        // A lone member has no one to fetch (the server refuses an empty list): the list shows the player alone.
        if (friendIds.Count == 0)
        {
            SetMemberDataResponse(new FetchFriendsSharedDataObject());
            return;
        }
        DIContainerWeb.IsRequestRunningOnServer = true;
        DIContainerWeb.LogicLayer.GetSpecificFriends(friendIds, SetMemberDataResponse);
    }

    private void SetMemberDataResponse(FetchFriendsSharedDataObject friends)
    {
        DIContainerWeb.IsRequestRunningOnServer = false;

        if (DIContainer.Player.SocialEnvironment.CurrentClan == null)
            return;

        if (friends.Error != FetchFriendsError.None)
        {
            DebugLog.Error(GetType(), "Error fetching friends: " + friends.Error.ToString());
            return;
        }
        friends.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        PrepareMembers(friends.FriendPublicPlayerDatas.Count + 1); 
        List<FriendSharedGameData> PlayerData = new List<FriendSharedGameData>();
        // Create inventory from server response:
        foreach (PublicPlayerSharedDataObject inventoryDataForFriend in friends.FriendPublicPlayerDatas)
        {
            InventorySharedGameData playerInventory = new InventoryGameData(inventoryDataForFriend.PublicInventory, DIContainerBalancing.InventoryBalancingDataProvider).SetInventoryService(DIContainerLogic.InventoryService);
            playerInventory.FillDictionary(inventoryDataForFriend.PublicInventory);
            if (playerInventory == null)
                continue;
            FriendSharedGameData friend = new FriendSharedGameData(inventoryDataForFriend);
            friend.SetInventory(playerInventory);
            PlayerData.Add(friend);
        }
        PlayerData.Add(DIContainer.Player.PlayerAsFriendData);
        List<FriendSharedGameData> list = PlayerData.OrderByDescending(a => (int)DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(a.Data.SocialId)).ThenByDescending(a=> DIContainerLogic.InventoryService.GetItemValue(a.Inventory, "item_currency_clan_contribution")).ToList();
        int v = 0;
        foreach(FriendSharedGameData player in list)
        {
            ClanMemberElement friendsListElement = m_membersRoot.GetChild(v).GetComponent<ClanMemberElement>();
            if(friendsListElement == null)
            {
                DebugLog.Error("Unable to get the ClanMemberElement value");
                continue;
            }

            friendsListElement.SetData(player, DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(player.Data.SocialId));
            v++;
        }
    }

    public void SetPersonalBonus()
    {
        int score = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_clan_contribution");
        m_playerBonusPoints.text = score.ToString();

        int scoreForLevel = 0;
        int currentBonus = 0;
        int currentNeeded = 0;
        GenericLevelProgressionBalancingData current = null;
        GenericLevelProgressionBalancingData next = null;

        foreach (GenericLevelProgressionBalancingData balancingData in DIContainerBalancing.GenericLevelProgressionBalancingDataProvider.GetBalancingDataList())
        {
            if (balancingData.LevelableItemId != "item_levelable_clan_contribution_relativ" )
                continue;
            scoreForLevel += balancingData.PointsForLevel;
            if (score >= balancingData.PointsForLevel)
            {
                if (current == null || balancingData.PointsForLevel > current.PointsForLevel)
                {
                    current = balancingData;
                    currentNeeded = scoreForLevel;
                    score -= balancingData.PointsForLevel;
                }
            }
            else
            {
                next = balancingData;
                currentBonus = scoreForLevel;
                break;
            }
        }

        int bonusCurrent = 0;
        int bonusNext = 0;
        foreach (PerkBalancingData balancingData in DIContainerBalancing.PerkBalancingDataProvider.GetBalancingDataList())
        {
            if (balancingData.PerkType != PerkType.FlockerXpBonus || !balancingData.NameId.Contains("clan"))
                continue;
            if (DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, balancingData.UnlockRequirements) && balancingData.PerkParameters.ContainsKey("bonusAdditive"))
            {
                int.TryParse(balancingData.PerkParameters["bonusAdditive"], out bonusCurrent);
            }
            else if (balancingData.UnlockRequirements[0].Value > DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, balancingData.UnlockRequirements[0].NameId) && balancingData.PerkParameters.ContainsKey("bonusAdditive"))
            {
                int.TryParse(balancingData.PerkParameters["bonusAdditive"], out bonusNext);
                break;
            }
        }

        if (bonusCurrent == 0)
        {
            m_currentBonus.gameObject.SetActive(false);
        }
        else
        {
            m_currentBonus.gameObject.SetActive(true);
            m_currentBonus.SetData(bonusCurrent, currentNeeded, true);
        }

        if (bonusNext == 0)
        {
            m_currentBonus.GetAmountLabel().text = DIContainer.GetLocaService().Tr("social_clan_clandetails_maxlevel_label");
            m_nextBonus.gameObject.SetActive(false);
            m_labeNext.gameObject.SetActive(false);
        }
        else
        {
            m_nextBonus.gameObject.SetActive(true);
            m_nextBonus.SetData(bonusNext, currentBonus, false);
            m_labeNext.gameObject.SetActive(true);
        }

    }

    public void ResetStates()
    {
        m_toggle.isOn = true;
    }

    public void AcceptAllRequests()
    {
        foreach (Transform request in m_clanJoinRequestRoot.transform)
        {
            ClanJoinRequest element = request.gameObject.GetComponent<ClanJoinRequest>();
            if (element == null)
                continue;
            element.AcceptClicked();
        }
    }

    public void RejectAllRequests()
    {
        foreach (Transform request in m_clanJoinRequestRoot.transform)
        {
            ClanJoinRequest element = request.gameObject.GetComponent<ClanJoinRequest>();
            if (element == null)
                continue;
            element.MessageRejected();
        }
    }

    public void ClearClanMembers()
    {
        PrepareMembers(0);
    }
}
