/*
 * Fills a chat row. Messages sent by the player take their name, rank, avatar and flag from the
 * local player's data. Other messages take them from the message model. Clicking the avatar
 * requests the sender's public data, opens the PlayerInfo state, switches the chat phone toggle
 * off, and hooks ReopenChat so the toggle turns back on when that state is removed.
 */
using System.Collections.Generic;
using Chimera.UI;
using TMPro;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine;
using UnityEngine.UI;
using Bellanor.UI;

public class PlayerChatMessage : ChatMessage
{
    public Image m_senderAvatar;
    public RawImage m_senderExternalAvatar;
    public TextMeshProUGUI m_senderRank;
    public Image m_socialNetwork;
    public Image m_senderCountry;
    public TextMeshProUGUI m_senderName;
    [SerializeField] private AvatarDisplay m_avatar;
        
    public override void SetModel(ChatMessageStructure message, bool self)
    {
        base.SetModel(message, self);
            
        // After base.SetModel, m_sentByPlayer selects the local-player path, and the model fields
        // below are then not used.
        if (m_sentByPlayer)
        {
            UpdateIfSelf();
            return;
        }
            
        SetSenderName(m_model.senderName);
        SetSenderRank(m_model.rank);
        SetSenderCountry(m_model.country);
            
        // The two enums are compared by numeric value. In the Race channel the sprite name is
        // "Icon_" plus the message avatar, so "bird" becomes "Icon_bird".
        if ((int) message.channel == (int) PlayerChatChannel.Race)
        {
            if (m_avatar != null)
            {
                m_avatar.HideDisplayElements();
                m_avatar.SetInternalSprite("Icon_" + message.avatar, true);
            }
        }
        else
        {
            if (m_avatar != null)
            {
                m_avatar.SetInternalSprite(m_model.avatar);
            }
        }
    }

    public void SetSprite(Texture sprite)
    {
        if (sprite == null) Debug.LogError("sprite is null");
        
        // Hides the internal avatar image and shows the external texture in its place.
        m_senderAvatar.gameObject.SetActive(false);

        if (m_senderExternalAvatar != null)
        {
            m_senderExternalAvatar.gameObject.SetActive(true);
            m_senderExternalAvatar.texture = sprite;
        }
    }

    public void SetSenderRank(int rank)
    {
        if (m_senderRank != null)
        {
            m_senderRank.text = rank.ToString();
        }
        else
        {
            Debug.LogError("m_messageField - is null!!!!");
        }
    }

    public void SetSocialNetwork()
    {
    }

    public void SetSenderCountry(string country)
    {
        // The country string is the asset id in the social asset provider. A result that is
        // missing or not a Sprite leaves the current flag unchanged.
        Sprite response= DIContainer.GetAssetProvider("AssetProviderSocial").GetObject
                 (country) as Sprite;

        if (response == null || m_senderCountry == null)
        {
            return;
        }
        m_senderCountry.sprite = response;
    }

    public void SetSenderName(string name)
    {
        if (m_senderName == null)
        {
            return;
        }
        m_senderName.text = name;
    }
    
    public override void UpdateIfSelf()
    {
        // Only valid for the player's own messages. Rank shows the player's level.
        if (!m_sentByPlayer)
        {
            DebugLog.Error("Message NOT sent by player");
            return;
        }
        SetSenderName(DIContainer.Player.SocialEnvironment.Data.SocialPlayerName);
        SetSenderRank(DIContainer.Player.GetLevel(DIContainerLogic.InventoryService));

        if (m_avatar)
        {
            m_avatar.SetInternalSprite(DIContainer.Player.SocialEnvironment.Data.InternalAvatarName);
        }

        SetSenderCountry(DIContainer.Player.SocialEnvironment.Data.CountyFlagAssetId);
    }

    public void ShowSenderDetails()
    {
        var playerId = new List<string>();
        playerId.Add(m_model.senderId);
        // The running-request flag is set before the request and cleared first thing in
        // RecievedSenderDetails, so it is cleared on every return path of the callback.
        DIContainerWeb.IsRequestRunningOnServer = true;
        DIContainerWeb.LogicLayer.GetSpecificFriends(playerId, RecievedSenderDetails);
    }

    public void RecievedSenderDetails(FetchFriendsSharedDataObject friends)
    {
        DIContainerWeb.IsRequestRunningOnServer = false;

        // Server errors are checked first, then the fetch error. The friend data is applied to the
        // player before the count check, so it is applied even when the panel is not shown.
        if (!DIContainerWeb.GetAndHandleServerErrors(friends.ServerError))
        {
            DebugLog.Error(GetType(), "Unable to fetch chat player info. Server Error: " + friends.ServerError.ToString());
            return;
        }

        if (friends.Error != FetchFriendsError.None)
        {
            DebugLog.Error(GetType(), "Unable to fetch chat player info. Error: " + friends.Error.ToString());
            return;
        }
            
        friends.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        
        // The panel needs exactly one player entry, matching the single id that was requested.
        if (friends.FriendPublicPlayerDatas.Count != 1)    
        {
            DebugLog.Error(GetType(), "Unable to display chat player info since no friend data was retrieved.");
            return;
        }
        
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        // The PlayerInfo state is added before its UI is looked up in the registry and given the
        // data.
        uiRoot.AddUiState("PlayerInfo", string.Empty, MenuAnimationTransition.None);
        
        PlayerInfoMainUI gui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerInfoMainUI>();
        var data = new PELVAVIO.Shared.vLatest.SharedGameData.Friends.FriendSharedGameData(friends.FriendPublicPlayerDatas[0]);
        gui.SetData(data, false);

        UIChild uiChild = uiRoot.GetUiChildForState("PlayerInfo");
        if (uiChild != null)
        {
            // ReopenChat runs when the PlayerInfo state finishes being removed.
            uiChild.RemoveFinished.AddListener(ReopenChat);
        }
        
        ChatUIElement chatUI = uiRoot.GetUIElementForState("Chat") as ChatUIElement;
        if (chatUI != null)
        {
            AnimatedToggle animator = chatUI.PhoneButtonAnimator.GetComponent<AnimatedToggle>();
            if (animator != null)
                animator.isOn = false;
        }

    }

    public void OpenClanManager()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (uiRoot == null) return;
         // A zero value of item_unlock_clans stops the method before any state is added. The
         // recommended list is shown only when the clan feature check also passes.
         int  clanUnlocked =  DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_clans");

         if(clanUnlocked == 0) return;
            
        uiRoot.AddUiState("ClanManager", string.Empty, MenuAnimationTransition.None);
        ClanManagerUI currentGui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanManagerUI>();
        if (currentGui == null) return;
        if (DIContainer.Player.IsClanFeatureUnlocked(DIContainerLogic.InventoryService))
            currentGui.SwitchToClanListRecommended();
    }
        
    public override void OnAvatarClicked()
    {
        ShowSenderDetails();
    }


    private void ReopenChat()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (uiRoot != null)
        {
            ChatUIElement chatUI = uiRoot.GetUIElementForState("Chat") as ChatUIElement;

            if (chatUI != null)
            {
                AnimatedToggle animator = chatUI.PhoneButtonAnimator.GetComponent<AnimatedToggle>();
                if (animator != null)
                    animator.isOn = true;
            }
            
            UIChild uiChild = uiRoot.GetUiChildForState("PlayerInfo");
            if (uiChild != null)
            {
                // Unsubscribes itself, so each opening of the profile triggers one reopen.
                uiChild.RemoveFinished.RemoveListener(ReopenChat);
            }


        }
    }
    
}
