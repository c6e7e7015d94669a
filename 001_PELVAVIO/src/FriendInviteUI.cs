/*
 * Shows a friend and their strongest flocker, and sends that friend an invitation. m_inviteSend
 * stays true from sending until a server failure or the return to the map, so repeat taps send
 * nothing. On success the reply is applied to the player and the screen closes three seconds
 * later.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;
using UnityEngine.UI;

public class FriendInviteUI : MonoBehaviour
{

    [SerializeField] Chimera.UI.UIChild m_uiChild = null;
    [SerializeField] Animator m_animator = null;
    [SerializeField] RawImage m_renderTexture = null;
    [SerializeField] FriendListElement m_playerDisplay = null;

    bool m_inviteSend = false;

    FriendSharedGameData m_friend;

    public void SetData(FriendSharedGameData friend)
    {
        m_inviteSend = false;
        m_friend = friend;

        m_playerDisplay.SetData(m_friend);

        FlockerSharedGameData flocker = FlockerSharedGameData.GetStrongestFlocker(friend.Inventory, DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
        // Rendered under the fixed key "flockerinvite" rather than a key for each object.
        m_uiChild.m_RenderTextureManager.RenderContent("flockerinvite", new List<ContentNameAndModelPair>() { new ContentNameAndModelPair(flocker.BalancingData.AssetBaseId + "_UI", flocker) }, m_renderTexture);
    }

    public void SendFriendInviteMessage()
    {
        if(m_inviteSend)
        {
            return;
        }

        m_animator.SetTrigger("IsSending");
        m_inviteSend = true;

        DIContainerWeb.LogicLayer.SendMessages("message_friend_invitation_request", string.Empty, 0, new List<string>() { m_friend.Data.SocialId }, InviteSent);
    }

    private void InviteSent(GenericSharedDataObject genericSharedDataObject)
    {
        // A false result means a server error: it is logged and the flag is cleared so the player
        // can retry.
        if (!DIContainerWeb.GetAndHandleServerErrors(genericSharedDataObject.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while sending message \"message_friend_invitation_request\": " + genericSharedDataObject.ServerError);
            m_inviteSend = false;
            return;
        }

        genericSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        m_animator.SetTrigger("SendFriendRequestComplete");
        // Invoke looks the method up by name, so renaming ReturnToMap breaks this delayed call.
        Invoke("ReturnToMap", 3.0f);
    }

    private void ReturnToMap()
    {
        m_uiChild.RemoveCurrentUiState();
        // The map is loaded only when the base root state is not already "Map".
        if(MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().BaseRootState != "Map")
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().LoadMap();
        }

        m_inviteSend = false;
    }
}
