/*
 * Fills one clan row from a PublicClanSharedDataObject and, in the search list, sends a join
 * request for that clan. SetData draws the shared parts of the row and decides whether the join
 * button shows. SetRankingData calls SetData first and then changes the row for the ranking view:
 * it hides the join button and adds rank, score and a rolled reward preview. JoinClicked and its
 * callback use the shared IsRequestRunningOnServer flag. A successful direct join connects to the
 * clan chat, stores the clan level and refreshes the clan screen through the registry.
 */
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One clan row, used in the clan search and recommendation list and in the clan rankings. It shows
/// name, level, members, join type and banner; in the list a tap on join sends the join request.
/// </summary>
public class ClanListElement : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_clanName;
    [SerializeField]
    private TextMeshProUGUI m_clanLevel;
    [SerializeField]
    private TextMeshProUGUI m_memberCount;
    [SerializeField]
    private TextMeshProUGUI m_joinType;
    [SerializeField]
    private ClanBannerElement m_banner;
    [SerializeField]
    private GameObject m_joinButton;

    [Header("Ranking")]
    [SerializeField]
    private TextMeshProUGUI m_rankLabel;
    [SerializeField]
    private TextMeshProUGUI m_scoreLabel;
    [SerializeField]
    private Image m_scoreIcon;
    [SerializeField]
    private List<Image> m_rewardIcons = new List<Image>();

    /// <summary>
    /// Used for the join request and the error log; null while the row is hidden.
    /// </summary>
    private PublicClanSharedDataObject m_clan;

    public PublicClanSharedDataObject Clan
    {
        get { return m_clan; }
    }

    /// <summary>
    /// A null clan hides the row.
    /// </summary>
    public void SetData(PublicClanSharedDataObject clan)
    {
        m_clan = clan;
        // The row is hidden before the null return, so a reused row with no clan disappears.
        gameObject.SetActive(clan != null);
        if (clan == null)
        {
            return;
        }

        if (m_clanName != null)
        {
            m_clanName.text = clan.Name;
        }
        if (m_clanLevel != null)
        {
            Dictionary<string, string> replacements = new Dictionary<string, string>();
            replacements["{level}"] = clan.Level.ToString();
            // The "{level}" placeholder in the loca text is replaced by the clan level; for
            // example, level 7 puts "7" in its place.
            m_clanLevel.text = DIContainer.GetLocaService().Tr("social_clan_clandetails_clanlevel_label", replacements);
        }
        if (m_memberCount != null)
        {
            // The member cap comes from the game play values for this clan's level, so each row
            // works it out again. For example, 12 members in a clan whose level allows 20 shows
            // "12/20".
            int maxMembers = ClanSharedGameData.GetMaxClanMembers(DIContainerBalancing.GlobalGamePlayValuesProvider, clan.Level);
            m_memberCount.text = clan.MemberCount + "/" + maxMembers;
        }
        if (m_joinType != null)
        {
            // The loca key is built from the lowercased join type name, so Anyone gives
            // social_clan_jointype_anyone; the type name itself is also passed to Tr.
            m_joinType.text = DIContainer.GetLocaService().Tr("social_clan_jointype_" + clan.JoinType.ToString().ToLower(), clan.JoinType.ToString());
        }
        if (m_banner != null)
        {
            m_banner.SetData(clan.Banner);
        }
        if (m_joinButton != null)
        {
            // Only a player without a clan can join, and only clans that take requests or anyone.
            bool canJoin = !DIContainer.Player.SocialEnvironment.IsInClan() && (clan.JoinType == ClanJoinType.Anyone || clan.JoinType == ClanJoinType.Request);
            m_joinButton.SetActive(canJoin);
        }
    }

    /// <summary>
    /// Ranking row: rank, score with its icon and the rank rewards; a null reward list leaves the
    /// reward slots hidden.
    /// </summary>
    public void SetRankingData(long points, int rank, List<LootDropTable> rankRewards, PublicClanSharedDataObject clan, Sprite scoreIcon)
    {
        SetData(clan);
        if (clan == null)
        {
            return;
        }
        if (m_joinButton != null)
        {
            // SetData may have shown the join button, but a ranking row never offers it.
            m_joinButton.SetActive(false);
        }
        if (m_rankLabel != null)
        {
            m_rankLabel.text = "#" + rank;
        }
        if (m_scoreLabel != null)
        {
            m_scoreLabel.text = points.ToString();
        }
        if (m_scoreIcon != null)
        {
            m_scoreIcon.gameObject.SetActive(scoreIcon != null);
            m_scoreIcon.sprite = scoreIcon;
        }

        // All slots are hidden first, so slots left from an earlier, longer reward list do not
        // stay visible.
        foreach (Image rewardIcon in m_rewardIcons)
        {
            if (rewardIcon != null)
            {
                rewardIcon.gameObject.SetActive(false);
            }
        }

        if (rankRewards == null || rankRewards.Count == 0)
        {
            return;
        }

        // The rewards are rolled once for the preview; each slot shows the icon of one item.
        List<LootDropResult> results = DIContainerLogic.LootService.GenerateLoot(rankRewards, DIContainer.Player.GetLevel(DIContainerLogic.InventoryService), DIContainer.Player);
        List<IInventoryItemSharedGameData> items = DIContainerLogic.LootService.GetItemsFromLoot(results, false);
        int slot = 0;
        foreach (IInventoryItemSharedGameData item in items)
        {
            // Stops at the first missing slot or when the slots run out; any further items are not
            // shown.
            if (slot >= m_rewardIcons.Count || m_rewardIcons[slot] == null)
            {
                break;
            }
            // Items of type None are skipped without using a slot, so items [None, A] put A in
            // slot 0.
            if (item.ItemBalancing.ItemType == InventoryItemType.None)
            {
                continue;
            }
            m_rewardIcons[slot].sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(item.ItemAssetName) as Sprite;
            m_rewardIcons[slot].gameObject.SetActive(true);
            slot++;
        }
    }

    public void JoinClicked()
    {
        // Same single-request guard as the other server calls; a tap while a request is pending
        // does nothing.
        if (m_clan == null || DIContainerWeb.IsRequestRunningOnServer)
        {
            return;
        }
        DIContainerWeb.IsRequestRunningOnServer = true;
        DIContainerWeb.LogicLayer.JoinClan(m_clan.ID, m_clan.JoinType, OnJoinClanResponse);
    }

    private void OnJoinClanResponse(JoinClanSharedDataObject response)
    {
        DIContainerWeb.IsRequestRunningOnServer = false;
        // GetAndHandleServerErrors deals with a server error itself, and the row then does nothing
        // more.
        if (!DIContainerWeb.GetAndHandleServerErrors(response.ServerError))
        {
            return;
        }

        // A full clan and failed join requirements each show a popup, and any other error is only
        // logged; every one of these returns before the player data changes.
        switch (response.Error)
        {
            case JoinClanRequestError.None:
                break;
            case JoinClanRequestError.ClanAlreadyFull:
                Chimera.UI.UIRoot.ShowNotificationPopup(DIContainer.GetLocaService().Tr("social_clan_join_full_header"), DIContainer.GetLocaService().Tr("social_clan_join_full_content"));
                return;
            case JoinClanRequestError.JoinRequirementFailed:
                Chimera.UI.UIRoot.ShowNotificationPopup(DIContainer.GetLocaService().Tr("social_clan_join_requirement_header"), DIContainer.GetLocaService().Tr("social_clan_join_requirement_content"));
                return;
            default:
                DebugLog.Error(GetType(), "Joining clan " + m_clan.ID + " failed: " + response.Error);
                return;
        }

        response.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);

        // A clan that takes requests answers with a pending request and no clan data yet.
        if (response.ClanData == null)
        {
            if (m_joinButton != null)
            {
                m_joinButton.SetActive(false);
            }
            return;
        }

        DIContainerWeb.Chat.ConnectToChatRoom(response.ClanData.ChatRoomName, false);
        // Stores the clan's level at the moment of joining under ClanLastSeenLevel.
        DIContainer.PersistantKeyValueStorage.SetInt("ClanLastSeenLevel", response.ClanData.Level);
        DIContainer.PersistantKeyValueStorage.Save(b => { });

        ClanManagerUI clanManager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanManagerUI>();
        if (clanManager != null)
        {
            // Set so that the refresh of the clan screen after the join keeps the clan details tab
            // as its default.
            clanManager.m_defaultToClan = true;
            clanManager.StartRefreshUiTransition();
        }
    }
}
