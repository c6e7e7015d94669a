using Chimera.UI;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using TMPro;
using UnityEngine;

/// <summary>
/// The clan screen ("ClanManager" UI state) with its tabs: the clan details, the members with the
/// join requests, and the list of clans to join. The members tab stays locked while the player has
/// no clan.
/// </summary>
public class ClanManagerUI : BaseUIScene
{
    [SerializeField]
    private ClanUI m_clanUI;
    public ClanMembersUI m_clanMemberUI;
    [SerializeField]
    private ClanListUI m_clanListUI;

    [SerializeField]
    private AnimatedToggle m_clanToggle;
    [SerializeField]
    private AnimatedToggle m_membersToggle;
    [SerializeField]
    private AnimatedToggle m_clanListToggle;
    [SerializeField]
    private GameObject m_memberLock;

    [SerializeField]
    private GameObject m_clanAttentionMarker;
    [SerializeField]
    private TextMeshProUGUI m_clanAttentionAmount;

    /// <summary>
    /// When set, opening the screen shows the clan details tab; a caller that wants the clan list
    /// clears it before the screen opens.
    /// </summary>
    public bool m_defaultToClan = true;

    protected override void Awake()
    {
        base.Awake();
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<ClanManagerUI>(this);
    }

    private void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<ClanManagerUI>();
        }
    }

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition(_eMenuTransition);

        RefreshMemberLock();
        SetClanAttationMarker();

        // Without a clan the list is the useful tab, unless the caller asked for the details.
        if (m_defaultToClan || DIContainer.Player.SocialEnvironment.IsInClan())
        {
            SwitchToClan();
        }
        else
        {
            SwitchToClanListRecommended();
        }
        m_defaultToClan = true;
    }

    /// <summary>
    /// Redraws the clan details and members after the clan changed, e.g. after a join or a kick.
    /// </summary>
    public override void StartRefreshUiTransition()
    {
        if (m_clanUI != null)
        {
            m_clanUI.SetData();
        }
        if (m_clanMemberUI != null)
        {
            m_clanMemberUI.SetData();
        }
        RefreshMemberLock();
        base.StartRefreshUiTransition();
    }

    /// <summary>
    /// Locks the members tab while the player has no clan; if it was the open tab, the screen goes
    /// back to the clan details.
    /// </summary>
    public void RefreshMemberLock()
    {
        bool inClan = DIContainer.Player.SocialEnvironment.IsInClan();
        if (m_memberLock != null)
        {
            m_memberLock.SetActive(!inClan);
        }
        if (m_membersToggle != null)
        {
            if (!inClan && m_membersToggle.isOn && m_clanToggle != null)
            {
                m_clanToggle.isOn = true;
            }
            m_membersToggle.interactable = inClan;
        }
    }

    public void SwitchToClan()
    {
        if (m_clanToggle != null)
        {
            m_clanToggle.isOn = true;
        }
        if (m_clanUI != null)
        {
            m_clanUI.SetData();
        }
    }

    public void SwitchToMembers()
    {
        if (!DIContainer.Player.SocialEnvironment.IsInClan())
        {
            return;
        }
        if (m_membersToggle != null)
        {
            m_membersToggle.isOn = true;
        }
        if (m_clanMemberUI != null)
        {
            m_clanMemberUI.SetData();
        }
    }

    public void SwitchToClanListRecommended()
    {
        if (m_clanListToggle != null)
        {
            m_clanListToggle.isOn = true;
        }
        if (m_clanListUI != null)
        {
            m_clanListUI.ShowRecommendedClans();
        }
    }

    /// <summary>
    /// Marks the tab while clan messages (invites, join requests and answers, kicks) are unread.
    /// </summary>
    public void SetClanAttationMarker()
    {
        string readMessages = DIContainer.PersistantKeyValueStorage.GetString("ReadMessages", string.Empty);
        int amount = 0;
        foreach (IMailboxMessageSharedGameData message in DIContainer.Player.SocialEnvironment.MailboxMessages)
        {
            if (message.IsUsed(DIContainer.TimingService))
            {
                continue;
            }
            if (readMessages.Contains(message.Data.UniqueId))
            {
                continue;
            }
            switch (message.BalancingData.MessageType)
            {
                case MessageType.ClanInviteRequestMessage:
                case MessageType.ClanJoinRequestMessage:
                case MessageType.ClanJoinResponseMessage:
                case MessageType.ClanPlayerKickedResponseMessage:
                    amount++;
                    break;
            }
        }

        if (m_clanAttentionMarker != null)
        {
            m_clanAttentionMarker.SetActive(amount > 0);
        }
        if (m_clanAttentionAmount != null)
        {
            m_clanAttentionAmount.text = amount.ToString();
        }
    }
}
