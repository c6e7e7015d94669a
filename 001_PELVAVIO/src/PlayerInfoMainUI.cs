/*
 * Shows a player profile panel, either for another player held in m_friend or for the local
 * player, and drives friend and clan actions from it. SetData stores the viewed player and calls
 * Init, which fills team power, flocker slots, friendship progress and clan info, and fires
 * animator triggers that choose which controls the panel shows. Init hands over to
 * SetLocalPlayerInfo when no other player is set or the set player is the local one. Button
 * handlers send server requests whose callbacks apply the returned changes to DIContainer.Player
 * and refresh FriendsUI or ClanMembersUI, found through MonoBehaviourRegistry. Several requests
 * set DIContainerWeb.IsRequestRunningOnServer before sending, and their callbacks clear it.
 */
using System;
using System.Collections.Generic;
using Chimera.UI;
using Chimera.Library.Components.Interfaces;
using UnityEngine;
using TMPro;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.BalancingData;


public class PlayerInfoMainUI : BaseUIScene
{
    [SerializeField]
    ClanBannerElement m_clanBanner;

    [SerializeField]
    TextMeshProUGUI m_clanName;

    [SerializeField]
    TextMeshProUGUI m_playerName;

    [SerializeField]
    TextMeshProUGUI m_teamPower;

    [SerializeField]
    TextMeshProUGUI m_clanContribution;

    [SerializeField]
    AvatarDisplay m_avatarDisplay;

    [SerializeField]
    TextMeshProUGUI m_friendshipXP;

    [SerializeField]
    FriendshipDisplay m_friendshipDisplay;

    /// <summary>
    /// Fetched in Start, so SetData, Init and every trigger call need Start to have run first;
    /// before that this field is null.
    /// </summary>
    Animator m_animator;

    /// <summary>
    /// Null means the local player's own profile is shown. StartRemoveUiStateTransition clears it,
    /// and FriendDataRefreshResponse replaces it with freshly fetched data.
    /// </summary>
    FriendSharedGameData m_friend;

    /// <summary>
    /// Slot i shows the flocker at index i of the viewed player's public inventory, so the slot
    /// order follows that list.
    /// </summary>
    [SerializeField]
    List<InventoryFlockerSlot> m_teamFlockers = new List<InventoryFlockerSlot>();

    /// <summary>
    /// Indexed by the integer value of ClanTitle: Init and SaveClanRoleChanges convert between role
    /// and index this way. SetEditClanMemberInfo and ViewClanStatus index entries 0 to 3 directly,
    /// so the list needs at least four toggles.
    /// </summary>
    [SerializeField]
    List<AnimatedToggle> m_clanRankToggles = new List<AnimatedToggle>();

    /// <summary>
    /// Set when a friend invite is sent and cleared in InviteSent, so a second tap while the
    /// request is in flight only logs an error.
    /// </summary>
    bool m_friendInviteSent = false;
    bool m_clanInviteSent = false;

    void Start()
    {
        m_animator = GetComponent<Animator>();
        // Registration lets other screens look this panel up with GetMonoBehaviour. OnDestroy
        // removes it again.
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<PlayerInfoMainUI>(this);
        SetSubstate("Default");
    }

    public void OnDestroy()
    {
        // Removal is skipped when the registry instance is already null.
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<PlayerInfoMainUI>();
        }
    }

    public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartRemoveUiStateTransition(_eMenuTransition);
        // Clearing the viewed player means a later Init without SetData shows the local player's
        // profile.
        m_friend = null;
    }

    public void SetData(FriendSharedGameData friend, bool fromClanManager = false)
    {
        m_animator.SetTrigger("SetPlayerDetails");
        m_friend = friend;
        Init();
    }

    public void Init()
    {
        // The viewed player counts as the local player when the SocialIds match. In that case the
        // "arena" variant of the local view is used.
        if (m_friend == null || m_friend.Data.SocialId == DIContainer.Player.Data.SocialEnvironment.SocialId)
        {
            SetLocalPlayerInfo("arena");
            return;
        }

        // Clan controls are decided before the rest of the panel is filled, from the
        // pending-invite timer and both players' clan standing.
        SetClanInviteStatus();

        m_teamPower.text = m_friend.GetTeamPower(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider, null).ToString();

        for (int i = 0; i < m_teamFlockers.Count; i++)
        {
            if (m_teamFlockers[i] == null)
            {
                continue;
            }
            // IsEmpty is true for each slot at or beyond the flocker count. For example, with 2
            // flockers and 3 slots, slot 2 is marked empty and gets null data.
            m_teamFlockers[i].GetComponent<Animator>().SetBool("IsEmpty", m_friend.Data.PublicInventory.Flockers.Count <= i);

            if (m_friend.Data.PublicInventory.Flockers.Count <= i)
            {
                m_teamFlockers[i].SetData(null, null, true, false);
            }
            else
            {
                FlockerSharedGameData flocker = new FlockerSharedGameData(m_friend.Data.PublicInventory.Flockers[i], DIContainerBalancing.FlockerBalancingDataProvider);
                m_teamFlockers[i].gameObject.SetActive(true);
                m_teamFlockers[i].SetData(flocker, null, DIContainer.Player.SocialEnvironment.Data.SocialId == m_friend.Data.SocialId, false);

                // In the other-player view, the first slot is always flagged as the leader.
                m_teamFlockers[i].SetLeaderSkillFlags(true, i == 0);
            }
        }

        bool isFriend = DIContainer.Player.SocialEnvironment.Friends.ContainsKey(m_friend.Data.SocialId);
        // The friendship panel's grandparent object is shown only when the viewed player is in the
        // local friends dictionary.
        m_friendshipDisplay.transform.parent.parent.gameObject.SetActive(isFriend);

        if (isFriend)
        {
            m_animator.SetTrigger("Friend_IsFriend");
            m_friendshipDisplay.SetData(m_friend);
            NonStackableItemSharedGameData nonStackableItem;
            // Friendship progress comes from a per-friend item keyed by the friend's SocialId. It
            // is shown as current value over the XP needed for the next level, for example
            // "40/100".
            if (DIContainerLogic.InventoryService.TryGetNonStackableItem(DIContainer.Player.Inventory, "item_levelable_friendship", m_friend.Data.SocialId, out nonStackableItem))
            {
                int neededXPForNextItemValue = DIContainerLogic.InventoryService.GetNeededXPForNextItemLevel("item_levelable_friendship", nonStackableItem.Data.Level);
                m_friendshipXP.text = nonStackableItem.ItemValue.ToString() + "/" + neededXPForNextItemValue;
            }
            else
            {
                // Without a friendship item, progress shows 0 over the XP needed for level 2.
                int neededXPForNextItemValue = DIContainerLogic.InventoryService.GetNeededXPForNextItemLevel("item_levelable_friendship", 2);
                m_friendshipXP.text = "0/" + neededXPForNextItemValue;
            }

        }
        else
        {
            TimerSharedGameData friendInviteTimer;
            // An invite timer still running means a request is pending. A finished timer, or no
            // timer at all, means the players are not friends.
            if (DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory, "timer_pending_friend_invitation", m_friend.Data.SocialId, out friendInviteTimer))
            {
                if (friendInviteTimer.IsFinished(null))
                {
                    m_animator.SetTrigger("Friend_NotFriend");
                }
                else
                {
                    m_animator.SetTrigger("Friend_RequestPending");
                }
            }
            else
            {
                m_animator.SetTrigger("Friend_NotFriend");
            }
        }

        m_avatarDisplay.SetModel(m_friend);

        m_playerName.text = m_friend.Data.SocialPlayerName;

        // Clan details of the viewed player are filled only when the local player has a current
        // clan. Otherwise the contribution reads "0" and the banner and clan name are hidden.
        if (DIContainer.Player.SocialEnvironment.CurrentClan != null)
        {
            if (m_friend != null)
            {
                ClanTitle memberTitle = DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(m_friend.Data.SocialId);
                // Switches on the rank toggle whose index equals the viewed player's role value in
                // the local player's clan.
                m_clanRankToggles[((int)memberTitle)].isOn = true;
                SetEditClanMemberInfo();

                m_clanContribution.text = DIContainerLogic.InventoryService.GetItemValue(m_friend.Inventory, "item_currency_clan_contribution", string.Empty).ToString();
                // The contribution row is shown only when the viewed player has a ClanID.
                m_clanContribution.transform.parent.parent.gameObject.SetActive(!string.IsNullOrEmpty(m_friend.Data.ClanID));

                if (!string.IsNullOrEmpty(m_friend.Data.ClanID))
                {
                    List<string> clansToGet = new List<string>();
                    clansToGet.Add(m_friend.Data.ClanID);
                    // The flag is cleared in FinishedFetchingClans, which fills the banner and
                    // name once the server answers.
                    DIContainerWeb.IsRequestRunningOnServer = true;
                    DIContainerWeb.LogicLayer.FetchSpecificClans(clansToGet, FinishedFetchingClans);
                }
                else
                {
                    m_clanContribution.text = "0";
                    m_clanBanner.gameObject.SetActive(false);
                    m_clanName.transform.parent.gameObject.SetActive(false);
                }
            }
            else
            {
                m_clanContribution.text = "0";
                m_clanBanner.gameObject.SetActive(false);
                m_clanName.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            m_clanContribution.text = "0";
            m_clanBanner.gameObject.SetActive(false);
            m_clanName.transform.parent.gameObject.SetActive(false);
        }
    }

    public void SetLocalPlayerInfo(string parentUI)
    {
        // "clan" shows the contribution row and the self-view clan state. "arena" hides the row.
        // Any other value fires neither pair of triggers and leaves the row as it was.
        if (parentUI == "clan")
        {
            m_animator.SetTrigger("Clan_ViewSelf");
            m_animator.SetTrigger("Friend_Self");
            m_clanContribution.transform.parent.parent.gameObject.SetActive(true);
        }
        else if (parentUI == "arena")
        {
            m_animator.SetTrigger("Clan_ViewNormal");
            m_animator.SetTrigger("Friend_Self");
            m_clanContribution.transform.parent.parent.gameObject.SetActive(false);
        }

        m_playerName.text = DIContainer.Player.SocialEnvironment.Data.SocialPlayerName;
        // With no current clan, the name is empty and the banner gets null data.
        m_clanName.text = DIContainer.Player.SocialEnvironment.CurrentClan != null ? DIContainer.Player.SocialEnvironment.CurrentClan.Data.Name : string.Empty;
        m_avatarDisplay.SetPlayerData(false, false, false);
        m_clanBanner.SetData(DIContainer.Player.SocialEnvironment.CurrentClan != null ? DIContainer.Player.SocialEnvironment.CurrentClan.Data.Banner : null);

        for (int i = 0; i < m_teamFlockers.Count; i++)
        {
            if (m_teamFlockers[i] == null)
            {
                continue;
            }
            m_teamFlockers[i].GetComponent<Animator>().SetBool("IsEmpty", DIContainer.Player.PublicPlayer.PublicInventory.Flockers.Count <= i);

            if (DIContainer.Player.PublicPlayer.PublicInventory.Flockers.Count <= i)
            {
                m_teamFlockers[i].SetData(null, null, true, false);
            }
            else
            {
                FlockerSharedGameData flocker = new FlockerSharedGameData(DIContainer.Player.PublicPlayer.PublicInventory.Flockers[i], DIContainerBalancing.FlockerBalancingDataProvider);
                m_teamFlockers[i].gameObject.SetActive(true);
                m_teamFlockers[i].SetData(flocker, null, true, false);

                // A slot is flagged when its flocker is in SelectedFlockerList. It is marked as
                // leader when it is the first entry of that list.
                m_teamFlockers[i].SetLeaderSkillFlags(DIContainer.Player.SelectedFlockerList.Contains(flocker.Data.UniqueId), DIContainer.Player.SelectedFlockerList[0] == flocker.Data.UniqueId);
            }
        }

        m_friendshipDisplay.transform.parent.parent.gameObject.SetActive(false);

        m_teamPower.text = DIContainer.Player.GetTeamPower(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider).ToString();
        m_clanContribution.text = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_clan_contribution", string.Empty).ToString();

        // Puts the rank toggles into read-only mode with the local player's own role highlighted.
        ViewClanStatus();
    }

    public void FinishedFetchingClans(FetchSpecificClansSharedDataObject response)
    {
        DIContainerWeb.IsRequestRunningOnServer = false;
        // On an error, or when the response holds anything other than exactly one clan, the banner
        // and name are left as they were.
        if (response.Error != FetchClanRequestError.None)
        {
            return;
        }

        if (response.ClanDatas.Count != 1)
        {
            return;
        }

        m_clanBanner.gameObject.SetActive(true);
        m_clanName.transform.parent.gameObject.SetActive(true);
        m_clanName.enabled = true;
        m_clanName.text = response.ClanDatas[0].Name;
        m_clanBanner.SetData(response.ClanDatas[0].Banner);

    }

    /// <summary>
    /// Decides the clan controls in order. A running clan-invite timer fires Clan_RequestPending
    /// and stops. Next, a local player ranked above Member, in a clan not set to invitation join,
    /// viewing someone outside that clan gets Clan_NotInClan. Having no clan, being a Member, or
    /// being in an invitation-join clan gives Clan_ViewNormal. Otherwise, when both players share
    /// the clan, the two roles are compared.
    /// </summary>
    public void SetClanInviteStatus()
    {
        TimerSharedGameData clanInviteTimer;
        if (DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory, "timer_pending_clan_invitation", m_friend.Data.SocialId, out clanInviteTimer))
        {
            if (!clanInviteTimer.IsFinished(null))
            {
                m_animator.SetTrigger("Clan_RequestPending");
                return;
            }
        }

        if (DIContainer.Player.SocialEnvironment.IsInClan() && !IsFriendInMyClan())
        {
            if (DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(DIContainer.Player.SocialEnvironment.Data.SocialId) > ClanTitle.Member &&
                DIContainer.Player.SocialEnvironment.CurrentClan.Data.JoinType != ClanJoinType.Invitation)
            {
                m_animator.SetTrigger("Clan_NotInClan");
                return;
            }
        }

        if (!DIContainer.Player.SocialEnvironment.IsInClan() || DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(DIContainer.Player.SocialEnvironment.Data.SocialId) == ClanTitle.Member ||
            (DIContainer.Player.SocialEnvironment.IsInClan() && DIContainer.Player.SocialEnvironment.CurrentClan.Data.JoinType == ClanJoinType.Invitation))
        {
            m_animator.SetTrigger("Clan_ViewNormal");
            return;
        }
        else if (IsFriendInMyClan())
        {
            ClanTitle playerRole = DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(DIContainer.Player.SocialEnvironment.Data.SocialId);
            ClanTitle otherPlayerRole = DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(m_friend.Data.SocialId);

            // Leader controls appear only when the local role value is strictly greater than the
            // other player's, so equal ranks get the normal view.
            if (playerRole <= otherPlayerRole)
            {
                m_animator.SetTrigger("Clan_ViewNormal");
            }
            else
            {
                m_animator.SetTrigger("Clan_ViewLeader");
            }
        }
    }

    /// <summary>
    /// Linear scan of the current clan's member list by SocialId. Returns false when the local
    /// player has no clan.
    /// </summary>
    bool IsFriendInMyClan()
    {
        if (!DIContainer.Player.SocialEnvironment.IsInClan())
        {
            return false;
        }

        foreach (ClanMember clanMember in DIContainer.Player.SocialEnvironment.CurrentClan.Data.ClanMembers)
        {
            if (clanMember.SocialId == m_friend.Data.SocialId)
            {
                return true;
            }
        }
        return false;
    }

    public void SendFriendInvitation()
    {
        if (!m_friendInviteSent)
        {
            m_friendInviteSent = true;
            m_animator.SetTrigger("Friend_RequestPending");
            // Arguments are the message key, an empty string, 0, and a one-entry recipient list
            // holding the viewed player's SocialId.
            DIContainerWeb.LogicLayer.SendMessages("message_friend_invitation_request", string.Empty, 0, new List<string>() { m_friend.Data.SocialId }, InviteSent);
        }
        else
        {
            DebugLog.Error("Preventing spammed friend invites");
        }
    }

    private void InviteSent(GenericSharedDataObject genericSharedDataObject)
    {
        m_friendInviteSent = false;
        // A false result from GetAndHandleServerErrors means the call failed. The error is logged
        // and no changes are applied, but the in-flight flag was already cleared above.
        if (!DIContainerWeb.GetAndHandleServerErrors(genericSharedDataObject.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while sending message \"message_friend_invitation_request\": " + genericSharedDataObject.ServerError);
            return;
        }
        genericSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        // FriendsUI must be registered at this point, because its lists are refreshed without a
        // null check.
        FriendsUI friendUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<FriendsUI>();
        friendUI.GetAcceptedFriends();
        friendUI.RecommendedClicked();
    }

    public void RemoveFriendAfterConfirmation()
    {
        Dictionary<string, string> replacements = new Dictionary<string, string>();
        replacements.Add("{friend}", m_friend.Data.SocialPlayerName);
        // RemoveFriend runs only if the confirmation is accepted. The "{friend}" placeholder in
        // the label is replaced with the viewed player's name.
        UIRoot.ShowConfirmationPopup(DIContainer.GetLocaService().Tr("common_warning_confirmation_kickfriend_header"), DIContainer.GetLocaService().Tr("common_warning_confirmation_kickfriend_label", replacements), () =>
        {
            RemoveFriend();
        }, null);
    }

    public void RemoveFriend()
    {
        DIContainerWeb.LogicLayer.RemoveAcceptedFriends(new List<string>() { m_friend.Data.SocialId }, FriendRemoved);
    }

    private void FriendRemoved(GenericSharedDataObject genericSharedDataObject)
    {
        if (!DIContainerWeb.GetAndHandleServerErrors(genericSharedDataObject.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while removing accepted friends: " + genericSharedDataObject.ServerError);
            return;
        }
        genericSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        // After the removal is applied locally, the removed player is sent a removal message, and
        // the panel's IsFriend flag is cleared.
        DIContainerWeb.LogicLayer.SendMessages("message_friend_removal_response", string.Empty, 0, new List<string>() { m_friend.Data.SocialId }, OnRemoveMessagesSend);
        m_animator.SetBool("IsFriend", false);
    }

    public void SendRemoveMessage()
    {
        DIContainerWeb.LogicLayer.SendMessages("message_friend_removal_response", string.Empty, 0, new List<string>() { m_friend.Data.SocialId }, OnRemoveMessagesSend);
    }

    private void OnRemoveMessagesSend(GenericSharedDataObject genericSharedDataObject)
    {
        if (!DIContainerWeb.GetAndHandleServerErrors(genericSharedDataObject.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while sending message \"message_friend_removal_response\": " + genericSharedDataObject.ServerError);
            return;
        }
        // When the server accepts the call but reports an error, SendRemoveMessage is scheduled by
        // name 10 seconds later. This repeats until the message succeeds or a server error stops
        // it.
        if (genericSharedDataObject.Error != GenericSharedError.None)
        {
            Invoke("SendRemoveMessage", 10);

        }
        else
        {
            genericSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
            // On success, FriendsUI is reloaded so the removed friend disappears from its lists.
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<FriendsUI>().SetData();
        }
    }

    public void SendClanInvitation()
    {
        // The flag blocks a second request while the first is in flight; ClanInviteSent clears it
        // whether or not the server call succeeded.
        if (!m_clanInviteSent && DIContainer.Player.SocialEnvironment.IsInClan())
        {
            m_clanInviteSent = true;
            m_animator.SetTrigger("Clan_RequestPending");
            // The local player's current clan id is passed as the second argument, so the invite
            // names that clan.
            DIContainerWeb.LogicLayer.SendMessages("message_clan_invitation_request", DIContainer.Player.SocialEnvironment.Data.CurrentClanId, 0, new List<string>() { m_friend.Data.SocialId }, ClanInviteSent);
        }
    }

    private void ClanInviteSent(GenericSharedDataObject genericSharedDataObject)
    {
        // Cleared before the error check, so another invite can be sent even after a failed call.
        m_clanInviteSent = false;
        if (!DIContainerWeb.GetAndHandleServerErrors(genericSharedDataObject.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while sending message \"message_clan_invitation_request\": " + genericSharedDataObject.ServerError);
            return;
        }
        genericSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
    }

    public void KickFromClan()
    {
        Dictionary<string, string> replacements = new Dictionary<string, string>();
        // Fills the "{player}" placeholder of the confirmation label. ConfirmKickMember runs only
        // if the popup is accepted.
        replacements["{player}"] = m_friend.Data.SocialPlayerName;

        UIRoot.ShowConfirmationPopup(DIContainer.GetLocaService().Tr("social_clan_kick_member_confirm_header"), DIContainer.GetLocaService().Tr("social_clan_kick_member_confirm_label", replacements), () =>
        {
            ConfirmKickMember();
        }, null);
    }

    public void ConfirmKickMember()
    {
        DIContainerWeb.LogicLayer.KickMemberFromClan(m_friend.Data.SocialId, KickPlayerFromClanResponse);
    }

    private void KickPlayerFromClanResponse(EditClanSharedDataObject response)
    {
        // Applies the kick result and refreshes data first. The kicked-player message is then sent
        // whatever the result of EditClanResponse.
        EditClanResponse(response);
        DIContainerWeb.LogicLayer.SendMessages("message_clan_player_kicked", DIContainer.Player.SocialEnvironment.Data.CurrentClanId, 0, new List<string>() { m_friend.Data.SocialId }, PlayerRemoveNotificationSend);
    }

    public void PlayerRemoveNotificationSend(GenericSharedDataObject response)
    {

    }

    /// <summary>
    /// Shared callback for kicking and role changes. It clears the request flag and stops on an
    /// error. Otherwise it applies the changes, refetches the viewed player through
    /// FriendDataRefreshResponse, and reloads ClanMembersUI when one is registered.
    /// </summary>
    private void EditClanResponse(EditClanSharedDataObject response)
    {
        DIContainerWeb.IsRequestRunningOnServer = false;
        if (response.Error != EditClanRequestError.None)
        {
            return;
        }

        response.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);
        List<string> otherPlayers = new List<string>();
        otherPlayers.Add(m_friend.Data.SocialId);
        DIContainerWeb.IsRequestRunningOnServer = true;
        DIContainerWeb.LogicLayer.GetSpecificFriends(otherPlayers, FriendDataRefreshResponse);

        ClanMembersUI clanMembersUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanMembersUI>();
        // Unity's object-to-bool conversion is false for a null or destroyed component, so a
        // missing ClanMembersUI is skipped.
        if (clanMembersUI)
        {
            clanMembersUI.SetData();
        }
    }

    public void SetClanPageButtons()
    {
        // Without another player, there is nobody to kick, so the variant without the kick control
        // is shown.
        if (m_friend == null)
        {
            m_animator.SetTrigger("Clan_Edit_NoKick");
        }
        else
        {
            m_animator.SetTrigger("Clan_Edit");
        }
    }

    /// <summary>
    /// Rebuilds the viewed player's data from a response expected to hold exactly one player. If
    /// that player is no longer a member of the local clan, for example after a kick, the panel
    /// removes its own UI state. Otherwise the fresh data replaces m_friend. In both cases
    /// "InvokeUpdateClan" is scheduled 0.1 seconds later.
    /// </summary>
    void FriendDataRefreshResponse(PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsSharedDataObject response)
    {
        DIContainerWeb.IsRequestRunningOnServer = false;
        DebugLog.Error("FRIEND DATA RESPONSE2: " + response.Error.ToString());
        if (response.FriendPublicPlayerDatas.Count != 1)
        {
            DebugLog.Error("Player count not equal to 1");
            return;
        }
        FriendSharedGameData friendGameData = new FriendSharedGameData(response.FriendPublicPlayerDatas[0]);
        // The public inventory is wrapped, given the inventory service and filled before being
        // attached to the new friend data.
        InventorySharedGameData friendInventory = new InventoryGameData(response.FriendPublicPlayerDatas[0].PublicInventory, DIContainerBalancing.InventoryBalancingDataProvider).SetInventoryService(DIContainerLogic.InventoryService);
        friendInventory.FillDictionary(response.FriendPublicPlayerDatas[0].PublicInventory);
        if (friendInventory == null)
        {
            return;
        }
        friendGameData.SetInventory(friendInventory);

        if (friendGameData == null)
        {
            DebugLog.Error("Created friend data is null");
            return;
        }
        else
        {
            if (!DIContainer.Player.SocialEnvironment.CurrentClan.IsMember(friendGameData.Data.SocialId))
            {
                UIChild child = GetComponent<UIChild>();
                child.RemoveCurrentUiState();
                DebugLog.Error("Player is removed and is empty");
            }
            else
            {
                m_friend = friendGameData;
            }
        }
        DIContainer.CronJobInvoker.Invoke("InvokeUpdateClan", 0.1f);
    }

    public void SaveClanRoleChanges()
    {
        if (m_friend == null)
        {
            return;
        }

        // Takes the first toggle that is on as the chosen role. For example, toggles [off, off,
        // on, off] give index 2, sent as (ClanTitle)2.
        int enabledToggle = -1;
        for (int i = 0; i < m_clanRankToggles.Count; i++)
        {
            if (m_clanRankToggles[i].isOn)
            {
                enabledToggle = i;
                break;
            }
        }
        // Nothing is sent when no toggle is on or the chosen role equals the player's current
        // role.
        if (enabledToggle == -1)
        {
            return;
        }

        int originalTitle = ((int)(DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(m_friend.Data.SocialId)));
        if (enabledToggle == originalTitle)
        {
            return;
        }

        DIContainerWeb.IsRequestRunningOnServer = true;
        DIContainerWeb.LogicLayer.ChangeClanMemberRole(m_friend.Data.SocialId, (ClanTitle)enabledToggle, EditClanResponse);
    }

    private void SetEditClanMemberInfo()
    {
        // Every toggle is re-enabled first, so restrictions from an earlier viewer role do not
        // carry over.
        for (int i = 0; i < 4; i++)
        {
            m_clanRankToggles[i].gameObject.GetComponent<Animator>().SetBool("Disabled", false);
        }

        // An Officer viewer gets toggles 1 to 3 disabled, and a CoLeader gets toggle 3 disabled.
        // Other roles keep all four enabled. A Member here logs an error and fires the "Flockers"
        // trigger instead.
        switch (DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(DIContainer.Player.SocialEnvironment.Data.SocialId))
        {
            case ClanTitle.Member:
                {
                    DebugLog.Error(GetType(), "Hatchling is in the edit clan status. How is this possible?");
                    m_animator.SetTrigger("Flockers");
                    break;
                }
            case ClanTitle.Officer:
                {
                    m_clanRankToggles[1].gameObject.GetComponent<Animator>().SetBool("Disabled", true);
                    m_clanRankToggles[2].gameObject.GetComponent<Animator>().SetBool("Disabled", true);
                    m_clanRankToggles[3].gameObject.GetComponent<Animator>().SetBool("Disabled", true);
                    break;
                }
            case ClanTitle.CoLeader:
                {
                    m_clanRankToggles[3].gameObject.GetComponent<Animator>().SetBool("Disabled", true);
                    break;
                }
        }
    }

    /// <summary>
    /// Read-only view. All four toggles are disabled, and only the one at the local player's role
    /// index is marked Active. Toggles without an Animator are skipped, and nothing happens without
    /// a current clan.
    /// </summary>
    public void ViewClanStatus()
    {
        if (DIContainer.Player.SocialEnvironment.CurrentClan == null)
        {
            return;
        }
        for (int i = 0; i < 4; i++)
        {
            Animator toggleAnimator = m_clanRankToggles[i].gameObject.GetComponent<Animator>();

            if (toggleAnimator == null)
            {
                continue;
            }
            toggleAnimator.SetBool("Disabled", true);
            if (i == (int)DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(DIContainer.Player.SocialEnvironment.Data.SocialId))
            {
                toggleAnimator.SetBool("Active", true);
            }
            else
            {
                toggleAnimator.SetBool("Active", false);
            }
        }
    }
}
