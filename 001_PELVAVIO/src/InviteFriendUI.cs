/*
 * Screen offering to send a friend invitation to one recommended player. SetData fills the friend
 * element and the "current/max" friend count. Accepting sends one invitation request through the
 * web logic layer, and both accept and decline end in ReturnToMap. The pressedInvite flag blocks
 * repeat sends until the reply reports an error or the screen returns to the map.
 */
using Chimera.UI;
using TMPro;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using UnityEngine;
using System.Collections.Generic;

public class InviteFriendUI : BaseUIScene 
{
    [SerializeField]
    private FriendListElement m_FriendListElement;

    [SerializeField]
    private TextMeshProUGUI m_messageLabel;

    [SerializeField]
    private TextMeshProUGUI m_friendListCount;


    private bool pressedInvite = false;
    private FriendSharedGameData m_recommondedFriend;

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition(_eMenuTransition);
        // The screen starts in the "Default" substate each time it is added.
        SetSubstate("Default");
    }

    public void SetData(FriendSharedGameData friend)
    {
        int maxFriendsAllowed = 10;

        DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("max_friends", out maxFriendsAllowed);

        // For example, 4 friends and a limit of 10 display as "Friendlist: 4/10".
        m_friendListCount.text = $"Friendlist: {DIContainer.Player.SocialEnvironment.Friends.Count}/{maxFriendsAllowed}";

        m_recommondedFriend = friend;
        m_FriendListElement.SetData(friend);
    }

    public void OnDeclineClicked()
    {
        ReturnToMap();
    }

    public void OnAcceptClicked()
    {
        if(!pressedInvite)
        {
            pressedInvite = true;

            // Sends one message addressed to the recommended friend's social id, with an empty
            // string and 0 as the other arguments; InviteSent receives the reply.
            DIContainerWeb.LogicLayer.SendMessages("message_friend_invitation_request", string.Empty, 0, new List<string> { m_recommondedFriend.Data.SocialId }, InviteSent);
        }
    }

    private void InviteSent(GenericSharedDataObject genericSharedDataObject)
    {
        // A false result from GetAndHandleServerErrors is handled as a failure: it is logged and
        // the flag is cleared so the player can try again.
        if (!DIContainerWeb.GetAndHandleServerErrors(genericSharedDataObject.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while sending message \"message_friend_invitation_request\": " + genericSharedDataObject.ServerError);
            pressedInvite = false;
            return;
        }
        else
        {
            // The reply's changes are applied to the local player before the screen closes.
            genericSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
            ReturnToMap();
        }
    }

    private void ReturnToMap()
    {
        m_uiChild.RemoveCurrentUiState();

        // The map is loaded only when the root state is not already "Map".
        if(m_UiRoot.BaseRootState != "Map")
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().LoadMap();
        }
        // Clearing the flag lets the same screen send another invitation if it is shown again.
        pressedInvite = false;
    }

}
