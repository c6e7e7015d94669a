/*
 * Renders one player row: rank and points labels, a league icon, the player's level, and an avatar
 * that is either a model or an external texture. The three SetData overloads chain from the
 * richest one (score plus player) down to the plain score-and-rank one. Each optional label or
 * icon is skipped when its reference is unassigned, but the model avatar is not checked.
 */
using Chimera.AssetManagement;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlayerListItem : MonoBehaviour
{
    [SerializeField] private AvatarDisplay m_avatar = null;
    [SerializeField] private RawImage m_externalAvatar = null;
    [SerializeField] private Image m_country = null;
    [SerializeField] private TextMeshProUGUI m_rankLabel = null;
    [SerializeField] private TextMeshProUGUI m_leaguePointsLabel = null;
    [SerializeField] private IconPlacementHandler m_leagueIcon = null;
    [SerializeField] private TextMeshProUGUI m_playerRankLabel = null;

    FriendSharedGameData m_player;

    public void SetData(LeaderBoardScore score)
    {
        SetData((int)score.Points, score.Rank);
    }

    public void SetData(int score, int rank)
    {
        if (m_rankLabel != null)
        {
            m_rankLabel.text = "#" + rank;
        }

        if (m_leaguePointsLabel != null)
        {
            m_leaguePointsLabel.text = score.ToString();
        }

        // The icon comes from the local player's current league balancing, not from the listed
        // player, so the rows show the local player's league icon.
        if (m_leagueIcon != null)
        {
            string str = m_leagueIcon.GetIconNameAdjustments(DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueStateSetup.CurrentLeagueBalancing.AssetBaseId);
            var mySprite = DIContainer.GetAssetProvider("AssetProviderSocial").GetObject(str) as Sprite;
            m_leagueIcon.SetIcon(mySprite, null);
        }
    }

    public void SetData(LeaderBoardScore score, FriendSharedGameData player)
    {
        m_player = player;
        m_avatar.SetModel(player);
        
        if (m_playerRankLabel != null)
        {
            m_playerRankLabel.text = player.GetLevel(DIContainerLogic.InventoryService).ToString();
        }

        // A null score leaves the rank, points and league icon untouched, so only the avatar and
        // level are updated.
        if (score != null)
        {
            SetData(score);
        }
    }

    public FriendSharedGameData GetPlayerData()
    {
        return m_player;
    }

    public void SetAvatar(Texture sprite)
    {
        // A null texture is only logged. The model avatar is still hidden and the external image
        // is shown with no texture.
        if(sprite == null)
        {
            Debug.LogError("sprite is null");
        }
        m_avatar.gameObject.SetActive(false);
        if(m_externalAvatar != null)
        {
            m_externalAvatar.gameObject.SetActive(true);
            m_externalAvatar.texture = sprite;
        }
    }
}
