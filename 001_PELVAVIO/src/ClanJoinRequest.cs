/*
 * Shows one clan join request and sends the leader's answer to the server. SetMessage fills the
 * text and, once the sender is loaded, the sender's name and level. AcceptClicked and
 * MessageRejected each send one server request guarded by the shared IsRequestRunningOnServer
 * flag. Their callbacks clear that flag, apply the response to the local player and then call
 * RefreshLists, which rebuilds the owning list and the clan attention marker.
 */
using System;
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using UnityEngine;

/// <summary>
/// Entry for a player's request to join the clan. Accepting reads the message on the server, which
/// sends the join response to the requester; rejecting removes the message.
/// </summary>
public class ClanJoinRequest : BaseMessageListElement
{
    [SerializeField]
    private TextMeshProUGUI m_messageText;
    [SerializeField]
    private TextMeshProUGUI m_senderName;
    [SerializeField]
    private TextMeshProUGUI m_senderLevel;

    public override void SetMessage(IMailboxMessageSharedGameData data, MessageUI parent)
    {
        // This must run first, because the lines below read m_data, which the base call stores.
        base.SetMessage(data, parent);

        if (m_messageText != null)
        {
            m_messageText.text = m_data.ContentDescription;
        }

        // The sender is only known once the friend download for this message has finished.
        bool hasSender = m_data.Sender != null && m_data.Sender.Data != null;
        if (m_senderName != null)
        {
            m_senderName.text = hasSender ? m_data.Sender.Data.SocialPlayerName : string.Empty;
        }
        if (m_senderLevel != null)
        {
            m_senderLevel.text = hasSender ? m_data.Sender.GetLevel(DIContainerLogic.InventoryService).ToString() : string.Empty;
        }
    }

    public void AcceptClicked()
    {
        // The shared flag lets only one server request run at a time; a tap while another request
        // is pending does nothing.
        if (m_data == null || DIContainerWeb.IsRequestRunningOnServer)
        {
            return;
        }
        DIContainerWeb.IsRequestRunningOnServer = true;
        DIContainerWeb.LogicLayer.ReadMessages(new List<IMailboxMessageSharedGameData> { m_data }, OnMessageAccepted);
    }

    public void MessageRejected()
    {
        if (m_data == null || DIContainerWeb.IsRequestRunningOnServer)
        {
            return;
        }
        DIContainerWeb.IsRequestRunningOnServer = true;
        DIContainerWeb.LogicLayer.RemoveMessages(new List<IMailboxMessageSharedGameData> { m_data }, OnMessageRejected);
    }

    private void OnMessageAccepted(ReadMessageSharedDataObject response)
    {
        // The flag is cleared before errors are checked, so a failed answer does not block later
        // requests.
        DIContainerWeb.IsRequestRunningOnServer = false;
        if (!DIContainerWeb.GetAndHandleServerErrors(response.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while accepting a clan join request: " + response.ServerError);
            return;
        }
        // The response is applied to the local player before the lists rebuild, so the rebuild
        // reads the updated mailbox.
        response.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        RefreshLists();
    }

    private void OnMessageRejected(GenericSharedDataObject response)
    {
        DIContainerWeb.IsRequestRunningOnServer = false;
        // Same order as for accepting: clear the flag, check for errors, apply the changes, then
        // refresh.
        if (!DIContainerWeb.GetAndHandleServerErrors(response.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while rejecting a clan join request: " + response.ServerError);
            return;
        }
        response.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        RefreshLists();
    }

    /// <summary>
    /// The owning list drops the handled message on its rebuild, and the clan screen updates its
    /// member list and request marker.
    /// </summary>
    private void RefreshLists()
    {
        if (m_messageUI != null)
        {
            m_messageUI.SetData();
        }

        // ClanMembersUI is looked up through the registry. When none is registered, only the
        // owning list is refreshed.
        ClanMembersUI clanMembers = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanMembersUI>();
        if (clanMembers != null)
        {
            clanMembers.SetClanAttationMarker();
        }
    }
}
