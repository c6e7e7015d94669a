/*
 * A UI scene that registers itself in a registry on Awake and removes itself on destroy. It passes
 * event or league ranking data to its RankingContent, sets animator parameters for the tabbed
 * event layout or the league layout, and on close returns to the UI state whose name was given
 * along with the data.
 */
using Chimera.UI;
using System.Collections.Generic;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.League;
using UnityEngine;

public class RankingResultUI : BaseUIScene
{
    [SerializeField]
    private RankingContent m_rankingContent;

    /// <summary>
    /// Name of the UI state to return to. OnCloseClicked empties it.
    /// </summary>
    private string m_previousUI;

    protected override void Awake()
    {
        base.Awake();
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<RankingResultUI>(this);
    }

    protected void OnDestroy()
    {
        // On shutdown the registry may already be gone, hence the null check.
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<RankingResultUI>();
        }
    }

    public void SetEventData(string eventId, LeaderboardScores scores,
                             Dictionary<string, FriendSharedGameData> participants,
                             List<KeyedLootDropTable> playerRankRewards,
                             LeaderboardScores clanScores,
                             Dictionary<string, PublicClanSharedDataObject> clans,
                             List<KeyedLootDropTable> clanRankRewards,
                             string previousUI)
    {
        m_previousUI = previousUI;

        m_rankingContent.SetEventData(eventId, scores, participants, playerRankRewards, clanScores, clans, clanRankRewards);

        // The event view shows both the player tab and the clan tab.
        anim.SetBool("HasTabs", true);
    }

    public void SetLeagueData(LeaderboardScores scores, Dictionary<string, FriendSharedGameData> participants,
                              List<KeyedLootDropTable> playerRankRewards, LeagueBalancingData league, LeagueStateSetup finishedLeagueStateSetup, int leagueLevel, string previousUI)
    {
        m_previousUI = previousUI;
        m_rankingContent.SetLeagueData(scores, participants, playerRankRewards, league, leagueLevel, finishedLeagueStateSetup);

        // The league view has only player data, so the tabs are turned off.
        anim.SetTrigger("State_League");
        anim.SetBool("HasTabs", false);
    }

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition(_eMenuTransition);

        SetSubstate("Default");
    }

    public void OnCloseClicked()
    {
        UIChild previousUIChild = m_UiRoot.GetUiChildForState(m_previousUI);

        // The previous state counts as an overlay only when its OverlayType is not empty and
        // equals this scene's OverlayType.
        bool previousIsOverlay = previousUIChild != null && !string.IsNullOrEmpty(previousUIChild.OverlayType) && previousUIChild.OverlayType.Equals(m_uiChild.OverlayType);

        m_uiChild.RemoveCurrentUiState(previousIsOverlay);

        if (previousIsOverlay)
        {
            BaseUIOverlay overlay = m_UiRoot.GetUiOverlayByType(m_uiChild.OverlayType);

            // A transparent hooked overlay has its depth set to the state two levels back.
            if (overlay is UIOverlayPreviousStateHookedTransparent)
            {
                (overlay as UIOverlayPreviousStateHookedTransparent).SetDepthTo(m_uiChild.PreviousUIChild.PreviousUIChild);
            }
        }

        if (previousUIChild != null)
            previousUIChild.ResetSubstate();

        m_previousUI = string.Empty;
    }
}
