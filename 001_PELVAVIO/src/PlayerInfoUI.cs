/*
 * Shows another player's profile panel (team power, trophy score, flockers, clan name and banner)
 * and drives the friend and clan actions offered on it. SetData stores the FriendSharedGameData in
 * m_friend, which every later action reads, so it must run before any button handler. It also sets
 * the animator triggers and bools that choose which buttons and states are visible. Each action
 * sends a request through DIContainerWeb.LogicLayer and continues in a private callback, which
 * checks for errors, applies the returned changes to the local player and may refresh this panel
 * or the FriendsUI. Clan edits chain EditClanResponse into a fresh fetch of the friend's data,
 * which either re-runs SetData or closes the panel when the player is no longer a member.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfoUI : global::Chimera.UI.BaseUIScene
{
	/// <summary>
	/// Registers this instance in MonoBehaviourRegistry under PlayerInfoUI so other code can look
	/// it up by type; OnDestroy removes the entry again.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		global::MonoBehaviourRegistry.Instance.AddMonoBehaviour<PlayerInfoUI>(this);
	}

	public void OnDestroy()
	{
		if (global::MonoBehaviourRegistry.Instance != null)
		{
			global::MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<PlayerInfoUI>();
		}
	}

	public override void StartAddUiStateTransition(global::Chimera.UI.MenuAnimationTransition _eMenuTransition)
	{
		base.StartAddUiStateTransition(_eMenuTransition);
		// Each time the panel is added it returns to the "Default" substate, so a sub-view left
		// open earlier is not shown again.
		this.SetSubstate("Default");
	}

	public void SetData(FriendSharedGameData friend, bool fromClanManager = false)
	{
		this.m_friend = friend;
		// Resetting both flags lets SendFriendInvitation and SendClanInvitation each send one new
		// invite for the newly shown player.
		this.m_friendInviteSent = false;
		this.m_clanInviteSent = false;
		this.SetPlayerClanStatus();
		this.SetClanInviteStatus();
		this.m_teamPowerLabel.text = friend.GetTeamPower(global::DIContainerBalancing.CombatValueProgressionBalancingDataProvider, global::DIContainerBalancing.GlobalGamePlayValuesProvider, null).ToString();
		// Fills the fixed pool of flocker slots from the friend's public inventory: slot i shows
		// flocker i, and slots beyond the flocker count are cleared and hidden. Example: 5 slots
		// and 3 flockers leave slots 3 and 4 hidden. Null slots are skipped.
		for (int i = 0; i < this.m_flockerPoolElementList.Count; i++)
		{
			if (!(this.m_flockerPoolElementList[i] == null))
			{
				if (this.m_friend.Data.PublicInventory.Flockers.Count <= i)
				{
					this.m_flockerPoolElementList[i].SetModel(null, false, false, true);
					this.m_flockerPoolElementList[i].gameObject.SetActive(false);
				}
				else
				{
					FlockerSharedGameData flocker = new FlockerSharedGameData(this.m_friend.Data.PublicInventory.Flockers[i], global::DIContainerBalancing.FlockerBalancingDataProvider);
					this.m_flockerPoolElementList[i].gameObject.SetActive(true);
					// The last argument is true only when the shown player is the local player,
					// compared by SocialId.
					this.m_flockerPoolElementList[i].SetModel(flocker, true, false, global::DIContainer.Player.Data.SocialEnvironment.SocialId == this.m_friend.Data.SocialId);
					this.m_flockerPoolElementList[i].SetContent();
					global::DIContainerLogic.InventoryService.GetItemValue(this.m_friend.Inventory, "item_currency_clan_contribution", string.Empty);
				}
			}
		}
		// Friendship is looked up by SocialId in the local player's friend dictionary; the
		// pending-invite bool is only updated for non-friends.
		bool flag = global::DIContainer.Player.SocialEnvironment.Friends.ContainsKey(this.m_friend.Data.SocialId);
		this.anim.SetBool("IsFriend", flag);
		if (!flag)
		{
			TimerSharedGameData timerGameData;
			// An invite counts as pending while a "timer_pending_friend_invitation" timer keyed by
			// the friend's SocialId exists in the local inventory and has not finished.
			this.anim.SetBool("IsFriendInvitePending", global::DIContainerLogic.InventoryService.TryGetTimerGameData(global::DIContainer.Player.Inventory, "timer_pending_friend_invitation", this.m_friend.Data.SocialId, out timerGameData) && !timerGameData.IsFinished(null));
		}
		this.m_friendinfo.SetData(this.m_friend);
		// Name and rank labels are filled only when both players share the current clan; both
		// labels are optional and null-checked.
		if (global::DIContainer.Player.SocialEnvironment.IsInClan() && this.m_friend.Data.ClanID == global::DIContainer.Player.SocialEnvironment.Data.CurrentClanId)
		{
			if (this.m_clanMemmberPlayerName != null)
			{
				this.m_clanMemmberPlayerName.text = this.m_friend.Data.SocialPlayerName;
			}
			if (this.m_clanMemberRank != null)
			{
				this.m_clanMemberRank.text = global::DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(this.m_friend.Data.SocialId).ToString();
			}
		}
		this.m_trophyScoreLabel.text = this.m_friend.GetTrophyScore().ToString();
		// Clan name and banner are fetched by ClanID; IsRequestRunningOnServer stays true until
		// FinishedFetchingClans clears it.
		if (!string.IsNullOrEmpty(this.m_friend.Data.ClanID))
		{
			List<string> list = new List<string>();
			list.Add(this.m_friend.Data.ClanID);
			global::DIContainerWeb.IsRequestRunningOnServer = true;
			global::DIContainerWeb.LogicLayer.FetchSpecificClans(list, new Action<FetchSpecificClansSharedDataObject>(this.FinishedFetchingClans));
		}
	}

	/// <summary>
	/// Picks a clan status trigger. No ClanID means not in a clan; an empty or different local
	/// CurrentClanId means another clan; a match with the loaded CurrentClan means the same clan.
	/// The trophy object is hidden only in the no-clan case. If the IDs match but the last check
	/// fails, no trigger is set.
	/// </summary>
	public void SetPlayerClanStatus()
	{
		if (string.IsNullOrEmpty(this.m_friend.Data.ClanID))
		{
			this.anim.SetTrigger("ClanStatus_NotInClan");
			this.m_clanTrophyObject.SetActive(false);
		}
		else if (global::DIContainer.Player.SocialEnvironment.Data.CurrentClanId == string.Empty || global::DIContainer.Player.SocialEnvironment.Data.CurrentClanId != this.m_friend.Data.ClanID)
		{
			this.anim.SetTrigger("ClanStatus_InOtherClan");
			this.m_clanTrophyObject.SetActive(true);
		}
		else if (global::DIContainer.Player.SocialEnvironment.IsInClan() && this.m_friend.Data.ClanID == global::DIContainer.Player.SocialEnvironment.CurrentClan.Data.UniqueId)
		{
			this.anim.SetTrigger("ClanStatus_InYourClan");
			this.m_clanTrophyObject.SetActive(true);
		}
	}

	/// <summary>
	/// Checks run in order and the first match wins. A running "timer_pending_clan_invitation"
	/// timer gives InvitePending. Invite is offered when the local player is in a clan, ranks above
	/// Member, the clan's JoinType is not Nobody and the friend is in another clan. Disabled
	/// follows when the local player has no clan, is a Member, or the clan's JoinType is Nobody.
	/// Otherwise a friend in the same clan gets EditClan or Disabled.
	/// </summary>
	public void SetClanInviteStatus()
	{
		TimerSharedGameData timerGameData;
		if (global::DIContainerLogic.InventoryService.TryGetTimerGameData(global::DIContainer.Player.Inventory, "timer_pending_clan_invitation", this.m_friend.Data.SocialId, out timerGameData) && !timerGameData.IsFinished(null))
		{
			this.anim.SetTrigger("ClanInviteStatus_InvitePending");
			return;
		}
		if (global::DIContainer.Player.SocialEnvironment.IsInClan() && this.m_friend.Data.ClanID != global::DIContainer.Player.SocialEnvironment.CurrentClan.Data.UniqueId && global::DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(global::DIContainer.Player.SocialEnvironment.Data.SocialId) > ClanTitle.Member && global::DIContainer.Player.SocialEnvironment.CurrentClan.Data.JoinType != ClanJoinType.Nobody)
		{
			this.anim.SetTrigger("ClanInviteStatus_Invite");
			return;
		}
		if (!global::DIContainer.Player.SocialEnvironment.IsInClan() || global::DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(global::DIContainer.Player.SocialEnvironment.Data.SocialId) == ClanTitle.Member || (global::DIContainer.Player.SocialEnvironment.IsInClan() && global::DIContainer.Player.SocialEnvironment.CurrentClan.Data.JoinType == ClanJoinType.Nobody))
		{
			this.anim.SetTrigger("ClanInviteStatus_Disabled");
			return;
		}
		if (global::DIContainer.Player.SocialEnvironment.IsInClan() && this.m_friend.Data.ClanID == global::DIContainer.Player.SocialEnvironment.CurrentClan.Data.UniqueId)
		{
			ClanTitle playerRoleInClan = global::DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(global::DIContainer.Player.SocialEnvironment.Data.SocialId);
			ClanTitle playerRoleInClan2 = global::DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(this.m_friend.Data.SocialId);
			// Editing is only offered over a strictly lower rank; equal ranks, for example, give
			// Disabled.
			if (playerRoleInClan <= playerRoleInClan2)
			{
				this.anim.SetTrigger("ClanInviteStatus_Disabled");
				return;
			}
			this.anim.SetTrigger("ClanInviteStatus_EditClan");
		}
	}

	/// <summary>
	/// m_clanInviteSent allows one clan invite per SetData call. The pending trigger is set before
	/// the request, so the pending state shows before the server replies.
	/// </summary>
	public void SendClanInvitation()
	{
		if (!this.m_clanInviteSent && global::DIContainer.Player.SocialEnvironment.IsInClan())
		{
			this.anim.SetTrigger("ClanInviteStatus_InvitePending");
			// The message carries the local CurrentClanId and is addressed to the friend's
			// SocialId.
			global::DIContainerWeb.LogicLayer.SendMessages("message_clan_invitation_request", global::DIContainer.Player.SocialEnvironment.Data.CurrentClanId, 0, new List<string>
			{
				this.m_friend.Data.SocialId
			}, new Action<GenericSharedDataObject>(this.ClanInviteSent));
			this.m_clanInviteSent = true;
		}
	}

	private void ClanInviteSent(GenericSharedDataObject genericSharedDataObject)
	{
		// GetAndHandleServerErrors returning false means a server error; the error is logged and
		// no changes are applied to the player.
		if (!global::DIContainerWeb.GetAndHandleServerErrors(genericSharedDataObject.ServerError))
		{
			global::DIContainer.Logger.Error(base.GetType(), "ServerError while sending message \"message_clan_invitation_request\": " + genericSharedDataObject.ServerError);
			return;
		}
		genericSharedDataObject.ApplyChangesOnPlayer(global::DIContainer.Player, global::DIContainerLogic.InventoryService, global::DIContainer.TimingService, global::DIContainerBalancing.QuestBalancingDataProvider, global::DIContainerBalancing.TaskBalancingDataProvider);
	}

	public void FinishedFetchingClans(FetchSpecificClansSharedDataObject response)
	{
		// The busy flag is cleared first so it is reset even on the early returns. Only a response
		// with exactly one clan updates the name and banner; otherwise the previous values stay.
		global::DIContainerWeb.IsRequestRunningOnServer = false;
		if (response.Error != FetchClanRequestError.None)
		{
			return;
		}
		if (response.ClanDatas.Count != 1)
		{
			return;
		}
		this.m_clanName.enabled = true;
		this.m_clanName.text = response.ClanDatas[0].Name;
		this.m_clanBanner.SetData(response.ClanDatas[0].Banner);
	}

	public void SendFriendInvitation()
	{
		// After the first send for the current SetData, further calls only log an error, so a
		// double tap sends one request.
		if (!this.m_friendInviteSent)
		{
			this.anim.SetBool("IsFriendInvitePending", true);
			global::DIContainerWeb.LogicLayer.SendMessages("message_friend_invitation_request", string.Empty, 0, new List<string>
			{
				this.m_friend.Data.SocialId
			}, new Action<GenericSharedDataObject>(this.InviteSent));
			this.m_friendInviteSent = true;
			return;
		}
		global::DebugLog.Error("Preventing spammed friend invites");
	}

	private void InviteSent(GenericSharedDataObject genericSharedDataObject)
	{
		if (!global::DIContainerWeb.GetAndHandleServerErrors(genericSharedDataObject.ServerError))
		{
			global::DIContainer.Logger.Error(base.GetType(), "ServerError while sending message \"message_friend_invitation_request\": " + genericSharedDataObject.ServerError);
			return;
		}
		genericSharedDataObject.ApplyChangesOnPlayer(global::DIContainer.Player, global::DIContainerLogic.InventoryService, global::DIContainer.TimingService, global::DIContainerBalancing.QuestBalancingDataProvider, global::DIContainerBalancing.TaskBalancingDataProvider);
		// After the changes are applied, both the accepted-friends list and the recommended view
		// of the registered FriendsUI are refreshed.
		global::MonoBehaviourRegistry.Instance.GetMonoBehaviour<FriendsUI>().GetAcceptedFriends();
		global::MonoBehaviourRegistry.Instance.GetMonoBehaviour<FriendsUI>().RecommendedClicked();
	}

	public void RemoveFriendAfterConfirmation()
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// The friend's name replaces {friend} in the localized label; RemoveFriend runs only from
		// the confirm callback.
		dictionary.Add("{friend}", this.m_friend.Data.SocialPlayerName);
		global::Chimera.UI.UIRoot.ShowConfirmationPopup(global::DIContainer.GetLocaService().Tr("common_warning_confirmation_kickfriend_header"), global::DIContainer.GetLocaService().Tr("common_warning_confirmation_kickfriend_label", dictionary), delegate
		{
			this.RemoveFriend();
		}, null, false);
	}

	public void RemoveFriend()
	{
		global::DIContainerWeb.LogicLayer.RemoveAcceptedFriends(new List<string>
		{
			this.m_friend.Data.SocialId
		}, new Action<GenericSharedDataObject>(this.FriendRemoved));
	}

	private void FriendRemoved(GenericSharedDataObject genericSharedDataObject)
	{
		if (!global::DIContainerWeb.GetAndHandleServerErrors(genericSharedDataObject.ServerError))
		{
			global::DIContainer.Logger.Error(base.GetType(), "ServerError while removing accepted friends: " + genericSharedDataObject.ServerError);
			return;
		}
		genericSharedDataObject.ApplyChangesOnPlayer(global::DIContainer.Player, global::DIContainerLogic.InventoryService, global::DIContainer.TimingService, global::DIContainerBalancing.QuestBalancingDataProvider, global::DIContainerBalancing.TaskBalancingDataProvider);
		// On success the removed player is sent a "message_friend_removal_response". The panel
		// switches to the not-friend state without waiting for that message.
		global::DIContainerWeb.LogicLayer.SendMessages("message_friend_removal_response", string.Empty, 0, new List<string>
		{
			this.m_friend.Data.SocialId
		}, new Action<GenericSharedDataObject>(this.OnRemoveMessagesSend));
		this.anim.SetTrigger("Friend_NotFriend");
	}

	private void OnRemoveMessagesSend(GenericSharedDataObject genericSharedDataObject)
	{
		// A server error stops here. A response-level Error schedules SendRemoveMessage after 10
		// seconds, which resends and lands here again, so the message is retried until no Error is
		// reported.
		if (!global::DIContainerWeb.GetAndHandleServerErrors(genericSharedDataObject.ServerError))
		{
			global::DIContainer.Logger.Error(base.GetType(), "ServerError while sending message \"message_friend_removal_response\": " + genericSharedDataObject.ServerError);
			return;
		}
		if (genericSharedDataObject.Error != GenericSharedError.None)
		{
			// Invoke finds SendRemoveMessage by its name string, so renaming that method breaks
			// the retry.
			base.Invoke("SendRemoveMessage", 10f);
			return;
		}
		genericSharedDataObject.ApplyChangesOnPlayer(global::DIContainer.Player, global::DIContainerLogic.InventoryService, global::DIContainer.TimingService, global::DIContainerBalancing.QuestBalancingDataProvider, global::DIContainerBalancing.TaskBalancingDataProvider);
		global::MonoBehaviourRegistry.Instance.GetMonoBehaviour<FriendsUI>().SetData();
	}

	private void SendRemoveMessage()
	{
		global::DIContainerWeb.LogicLayer.SendMessages("message_friend_removal_response", string.Empty, 0, new List<string>
		{
			this.m_friend.Data.SocialId
		}, new Action<GenericSharedDataObject>(this.OnRemoveMessagesSend));
	}

	public void EditClanStatus()
	{
		// The "Rights" trigger opens the role editor; the coroutine then waits for its checkboxes
		// before setting them up.
		this.anim.SetTrigger("Rights");
		base.StartCoroutine(this.SetEditClanStatusData());
	}

	public IEnumerator SetEditClanStatusData()
	{
		// Waits one frame at a time until the first checkbox is active in the hierarchy, so the
		// Animator lookups below find active objects.
		while (!this.m_roleCheckboxes[0].gameObject.activeInHierarchy)
		{
			yield return null;
		}
		// All four checkboxes are enabled first; the switch then disables the roles the local
		// player may not assign.
		this.m_roleCheckboxes[0].gameObject.GetComponent<Animator>().SetBool("Disabled", false);
		this.m_roleCheckboxes[1].gameObject.GetComponent<Animator>().SetBool("Disabled", false);
		this.m_roleCheckboxes[2].gameObject.GetComponent<Animator>().SetBool("Disabled", false);
		this.m_roleCheckboxes[3].gameObject.GetComponent<Animator>().SetBool("Disabled", false);
		// An Officer may only pick checkbox 0, a CoLeader checkboxes 0 to 2, and a Leader all
		// four. A Member is logged and sent back to the Flockers state.
		switch (global::DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(global::DIContainer.Player.SocialEnvironment.Data.SocialId))
		{
		case ClanTitle.Member:
			global::DebugLog.Error("Hatchling is in the edit clan status. How is this possible?");
			this.anim.SetTrigger("Flockers");
			break;
		case ClanTitle.Officer:
			this.m_roleCheckboxes[1].gameObject.GetComponent<Animator>().SetBool("Disabled", true);
			this.m_roleCheckboxes[2].gameObject.GetComponent<Animator>().SetBool("Disabled", true);
			this.m_roleCheckboxes[3].gameObject.GetComponent<Animator>().SetBool("Disabled", true);
			break;
		case ClanTitle.CoLeader:
			this.m_roleCheckboxes[3].gameObject.GetComponent<Animator>().SetBool("Disabled", true);
			break;
		case ClanTitle.Leader:
			break;
		}
		// The friend's current role is kept for SaveClanRoleChanges and checks toggle (int)role,
		// so the toggle order must match the ClanTitle values.
		this.m_intialRole = global::DIContainer.Player.SocialEnvironment.CurrentClan.GetPlayerRoleInClan(this.m_friend.Data.SocialId);
		this.m_roleCheckboxes[(int)this.m_intialRole].isOn = true;
		yield break;
	}

	public void KickFromClan()
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// The player's name replaces {player} in the label; the kick request is only sent from the
		// confirm callback.
		dictionary["{player}"] = this.m_friend.Data.SocialPlayerName;
		global::Chimera.UI.UIRoot.ShowConfirmationPopup(global::DIContainer.GetLocaService().Tr("social_clan_kick_member_confirm_header"), global::DIContainer.GetLocaService().Tr("social_clan_kick_member_confirm_label", dictionary), delegate
		{
			this.ConfirmKickMember();
		}, null, false);
	}

	public void ConfirmKickMember()
	{
		global::DIContainerWeb.LogicLayer.KickMemberFromClan(this.m_friend.Data.SocialId, new Action<EditClanSharedDataObject>(this.KickPlayerFromClanResponse));
	}

	public void SaveClanRoleChanges()
	{
		// The first checked box gives the new role as (ClanTitle)index. With none checked nothing
		// happens, and the unchanged role only returns to Flockers without a request. Example:
		// initial role 1 with box 2 checked sends ChangeClanMemberRole with (ClanTitle)2.
		int num = -1;
		for (int i = 0; i < 4; i++)
		{
			if (this.m_roleCheckboxes[i].isOn)
			{
				num = i;
				break;
			}
		}
		if (num == -1)
		{
			return;
		}
		if (num == (int)this.m_intialRole)
		{
			this.anim.SetTrigger("Flockers");
			return;
		}
		global::DIContainerWeb.IsRequestRunningOnServer = true;
		global::DIContainerWeb.LogicLayer.ChangeClanMemberRole(this.m_friend.Data.SocialId, (ClanTitle)num, new Action<EditClanSharedDataObject>(this.EditClanResponse));
	}

	private void KickPlayerFromClanResponse(EditClanSharedDataObject response)
	{
		// Runs the shared edit handling first, then notifies the kicked player with
		// "message_clan_player_kicked". The notification is sent whatever Error the kick response
		// carries.
		this.EditClanResponse(response);
		global::DIContainerWeb.LogicLayer.SendMessages("message_clan_player_kicked", global::DIContainer.Player.SocialEnvironment.Data.CurrentClanId, 0, new List<string>
		{
			this.m_friend.Data.SocialId
		}, new Action<GenericSharedDataObject>(this.PlayerRemoveNotificationSend));
	}

	public void PlayerRemoveNotificationSend(GenericSharedDataObject response)
	{
	}

	/// <summary>
	/// Shared completion for role changes and kicks. On success it applies the changes and
	/// refetches the friend's public data, so FriendDataRefreshResponse can redraw or close the
	/// panel.
	/// </summary>
	private void EditClanResponse(EditClanSharedDataObject response)
	{
		global::DIContainerWeb.IsRequestRunningOnServer = false;
		if (response.Error != EditClanRequestError.None)
		{
			return;
		}
		response.ApplyChangesOnPlayer(global::DIContainer.Player, global::DIContainerLogic.InventoryService, global::DIContainer.TimingService, global::DIContainerBalancing.QuestBalancingDataProvider, global::DIContainerBalancing.TaskBalancingDataProvider, global::DIContainer.Logger);
		List<string> list = new List<string>();
		list.Add(this.m_friend.Data.SocialId);
		global::DIContainerWeb.IsRequestRunningOnServer = true;
		global::DIContainerWeb.LogicLayer.GetSpecificFriends(list, new Action<FetchFriendsSharedDataObject>(this.FriendDataRefreshResponse));
	}

	private void FriendDataRefreshResponse(FetchFriendsSharedDataObject response)
	{
		global::DIContainerWeb.IsRequestRunningOnServer = false;
		global::DebugLog.Error("FRIEND DATA RESPONSE2: " + response.Error.ToString());
		// Exactly one player is expected; any other count only logs and returns.
		if (response.FriendPublicPlayerDatas.Count != 1)
		{
			global::DebugLog.Error("Player count not equal to 1");
			return;
		}
		// A fresh FriendSharedGameData is built with an inventory filled from the returned public
		// inventory, so SetData sees current flockers and values.
		FriendSharedGameData friendSharedGameData = new FriendSharedGameData(response.FriendPublicPlayerDatas[0]);
		InventorySharedGameData inventory = new InventoryGameData(response.FriendPublicPlayerDatas[0].PublicInventory, global::DIContainerBalancing.InventoryBalancingDataProvider).SetInventoryService(global::DIContainerLogic.InventoryService);
		inventory.FillDictionary(response.FriendPublicPlayerDatas[0].PublicInventory);
		if (inventory == null)
		{
			return;
		}
		friendSharedGameData.SetInventory(inventory);
		if (friendSharedGameData == null)
		{
			global::DebugLog.Error("Created friend data is null");
			return;
		}
		// A player no longer in the local clan closes the panel; otherwise the panel is redrawn
		// from the refreshed data.
		if (!global::DIContainer.Player.SocialEnvironment.CurrentClan.IsMember(friendSharedGameData.Data.SocialId))
		{
			this.anim.SetTrigger("Flockers");
			this.m_uiChild.RemoveCurrentUiState();
			global::DebugLog.Error("Player is removed and is empty");
		}
		else
		{
			this.anim.SetTrigger("Flockers");
			this.SetData(friendSharedGameData, false);
		}
		// Schedules the "InvokeUpdateClan" job after 0.1 seconds in both outcomes.
		global::DIContainer.CronJobInvoker.Invoke("InvokeUpdateClan", 0.1f);
	}

	public void DisableInviteTab()
	{
		this.m_clanInviteButton.SetActive(false);
	}

	public void CloseWindow()
	{
		this.anim.SetTrigger("Flockers");
		// The flag is true only when the previous UI child has the same non-empty overlay type. It
		// is passed to RemoveCurrentUiState and decides whether the transparent hooked overlay is
		// re-depthed to the child two steps back.
		bool flag = this.m_uiChild.PreviousUIChild != null && !string.IsNullOrEmpty(this.m_uiChild.PreviousUIChild.OverlayType) && this.m_uiChild.PreviousUIChild.OverlayType == this.m_uiChild.OverlayType;
		this.m_uiChild.RemoveCurrentUiState(flag);
		if (flag)
		{
			global::Chimera.UI.BaseUIOverlay uiOverlayByType = this.m_UiRoot.GetUiOverlayByType(this.m_uiChild.OverlayType);
			if (uiOverlayByType is global::Chimera.UI.UIOverlayPreviousStateHookedTransparent)
			{
				(uiOverlayByType as global::Chimera.UI.UIOverlayPreviousStateHookedTransparent).SetDepthTo(this.m_uiChild.PreviousUIChild.PreviousUIChild);
			}
		}
	}

	[SerializeField]
	private List<FlockerPoolElement> m_flockerPoolElementList;

	[SerializeField]
	private TextMeshProUGUI m_teamPowerLabel;

	[SerializeField]
	private TextMeshProUGUI m_trophyScoreLabel;

	[SerializeField]
	private FriendListElement m_friendinfo;

	[SerializeField]
	private ClanBannerElement m_clanBanner;

	[SerializeField]
	private TextMeshProUGUI m_clanName;

	[Header("EditClanStatus")]
	[SerializeField]
	private GameObject KickFromClanButton;

	[SerializeField]
	private GameObject m_clanInviteButton;

	[SerializeField]
	private GameObject m_clanTrophyObject;

	[Header("ClanMember")]
	[SerializeField]
	private TextMeshProUGUI m_clanMemmberPlayerName;

	[SerializeField]
	private TextMeshProUGUI m_clanMemberRank;

	private bool m_friendInviteSent;

	private bool m_clanInviteSent;

	/// <summary>
	/// The friend's role when the editor opened; SaveClanRoleChanges compares the new choice
	/// against it.
	/// </summary>
	private ClanTitle m_intialRole;

	/// <summary>
	/// Player shown by the panel; set by SetData and read by every action.
	/// </summary>
	private FriendSharedGameData m_friend;

	[SerializeField]
	private AnimatedToggle[] m_roleCheckboxes = new AnimatedToggle[4];
}
