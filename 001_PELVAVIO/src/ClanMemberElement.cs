/*
 * Fills one clan member row from a FriendSharedGameData and opens that player's info when the row
 * is clicked. SetData stores the player, then fills the banner, name, localized rank, clan trophy
 * count, friendship and avatar. ShowPlayerInfo reads the stored data later, so SetData must run
 * before any click. Rows for the local player take their avatar and info view from the player's
 * own social environment instead.
 */
using UnityEngine;
using UnityEngine.UI;
using Chimera.UI;

using TMPro;
using Chimera.Library.Components.DotNet;


using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;

using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

public class ClanMemberElement : MonoBehaviour
{
    private enum PlayerListBlindType
    {
        ClanMember,
        FriendList
    }

    /// <summary>
    /// SetData resets this to ClanMember on every call, so a reused row always opens player info on
    /// click.
    /// </summary>
    private PlayerListBlindType m_currentBlindType = PlayerListBlindType.ClanMember;

    [SerializeField]
    private AvatarDisplay m_avatarDisplay;

    [SerializeField]
    private TextMeshProUGUI m_playerName;

    [SerializeField]
    private TextMeshProUGUI m_playerRank;

    [SerializeField]
    private GameObject m_friendshipLevel;

    [SerializeField]
    private FriendshipDisplay m_friendshipDisplay;

    [SerializeField]
    private GameObject m_clanIcon;

    [SerializeField]
    private ClanBannerElement m_clanBanner;

    [SerializeField]
    private TextMeshProUGUI m_clanTrophyAmount;

    [SerializeField]
    private Image m_powerIcon;

    private FriendSharedGameData m_data;

    public void Awake()
    {
        // Unity null check: the clan trophy sprite is loaded once, only when an icon is assigned.
        if (m_powerIcon)
            m_powerIcon.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("Icon_Attribute_ClanTrophy") as Sprite;
    }

    public void SetData(FriendSharedGameData player, ClanTitle rank)
    {
        m_currentBlindType = PlayerListBlindType.ClanMember;
        m_data = player;
        m_clanBanner.SetData(m_data.Data.Banner);

        DebugLog.Error("Set the data for player: " + player.Data.SocialPlayerName + " with clan ID: " + player.Data.ClanID);
        string playerName = player.Data.SocialPlayerName;
        // A null or empty name shows the localized unknown-player text instead.
        if (playerName == null || playerName == string.Empty)
            playerName = DIContainer.GetLocaService().Tr("common_unknownplayer_name");
        m_playerName.text = playerName;

        // The key is built from the lowercased enum name, so a rank value named Officer would look
        // up "social_clan_rank_name_officer".
        m_playerRank.text = DIContainer.GetLocaService().Tr("social_clan_rank_name_" + rank.ToString().ToLower());

        // The trophy count is the player's inventory amount of the clan contribution item.
        m_clanTrophyAmount.text = DIContainerLogic.InventoryService.GetItemValue(player.Inventory, "item_currency_clan_contribution").ToString();

        m_friendshipDisplay.SetData(m_data);
        // Matching social ids means this row is the local player, so the avatar and level come
        // from the player's own data rather than the model in player.
        if (player.Data.SocialId == DIContainer.Player.SocialEnvironment.Data.SocialId)
        {
            m_avatarDisplay.SetInternalSprite(DIContainer.Player.SocialEnvironment.Data.InternalAvatarName, false);
            m_avatarDisplay.SetPlayerData(true, true, false);
            m_avatarDisplay.SetLevelLabel(DIContainer.Player.GetLevel(DIContainerLogic.InventoryService));
        }
        else
        {
            m_avatarDisplay.SetModel(player);
        }
    }

    public void ShowPlayerInfo()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        uiRoot.AddUiState("PlayerInfo", "", MenuAnimationTransition.None);
        // The same self check as in SetData: the local player gets the "clan" variant of their own
        // info page.
        if (m_data.Data.SocialId == DIContainer.Player.SocialEnvironment.Data.SocialId)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerInfoMainUI>().SetLocalPlayerInfo("clan");
        }
        else
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerInfoMainUI>().SetData(m_data, true);
        }
    }

    public void OnClicked()
    {
        switch (m_currentBlindType)
        {
            case PlayerListBlindType.ClanMember:
                ShowPlayerInfo();
                break;
            // Rows of the FriendList type do nothing when clicked.
            case PlayerListBlindType.FriendList:
                break;
        }
    }
}
