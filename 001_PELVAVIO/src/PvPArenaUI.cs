/*
 * Drives the PvP arena screen, which has an arena tab and a ranking tab. InitializeData refreshes
 * the league state setup. It then fills both tabs, asks the server to claim daily tickets, and can
 * add the "PvPArena" UI state. Ticket labels are set from local data at once, and again after a
 * successful claim has been applied to the player. The add and remove transitions wait on the
 * "Visibility" animator layer before reporting completion to the UI child.
 */
using System.Collections;
using System.Collections.Generic;
using Chimera.AssetManagement;
using Chimera.UI;
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.League;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TMPro;

public class PvPArenaUI : BaseUIScene
{
    [SerializeField] private ArenaUI m_arenaUI = null;
    [SerializeField] private ArenaRankingUI m_rankingUI = null;
    [SerializeField] private AnimatedToggle m_arenaTabToggle = null;

    FetchCompetitorsRequestSharedDataObject competitors = null;
    FetchFriendsSharedDataObject friends = null;

    LeagueEnvironmentSharedGameData leagueEnvironment;

    /// <summary>
    /// Registering by type lets other code look up this screen through the MonoBehaviourRegistry.
    /// OnDestroy removes it only while the registry still exists.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    public void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<PvPArenaUI>();
        }
    }

    /// <summary>
    /// Call this before OnRankingClicked or FinishGetLeagueInformation, since both read
    /// leagueEnvironment and it is only assigned here.
    /// </summary>
    public void InitializeData(bool showUI)
    {
        // Make sure our data is up to date
        leagueEnvironment = DIContainer.Player.SocialEnvironment.LeagueEnvironment;
        LeagueStateSetup setup = leagueEnvironment.UpdateCurrentLeagueStateSetup(DIContainerBalancing.LeagueSetupBalancingDataProvider, DIContainerBalancing.LeagueBalancingDataProvider, 
            DIContainerBalancing.LeagueScheduleBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, 
            DIContainer.Logger, false);

        GetLeagueInformation(showUI);
    }

    public void OnArenaClick()
    {
        m_arenaUI.SetData();
    }

    public void ReloadRanking()
    {
        m_rankingUI.ForceReload();
        m_arenaUI.SetData();
    }

    public void OnRankingClicked()
    {
        // Reads the league setup refreshed in InitializeData. The ranking tab gets the
        // leaderboard, the player's "item_unlock_league" item value, the competitors and the
        // current league's per-rank loot tables.
        LeagueBalancingData leagueBalancingData = leagueEnvironment.LeagueStateSetup.CurrentLeagueBalancing;

        m_rankingUI.SetData(leagueEnvironment.LeagueLeaderboardScores, DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_league", string.Empty),
            leagueEnvironment.LeagueCompetitors, leagueBalancingData.LeagueLootTablesPerRank, leagueBalancingData);
    }

    public void GetLeagueInformation(bool showUI)
    {
        competitors = null;
        friends = null;

        m_UiRoot.StartCoroutine(EvaluateGetLeagueInformation(showUI));
    }

    private void QueryFreeTickets()
    {
        // IsRequestRunningOnServer is a static flag on DIContainerWeb. While any request is in
        // flight the claim is skipped, and the flag is set before sending so a second call cannot
        // start another claim.
        if (DIContainerWeb.IsRequestRunningOnServer)
            return;

        DIContainerWeb.IsRequestRunningOnServer = true;
        DIContainerWeb.LogicLayer.ClaimDailyTickets(OnClaimDailyTickets);
    }

    private void OnClaimDailyTickets(GenericSharedDataObject changes)
    {
        // The flag is cleared before the error check, so a failed claim does not block later
        // requests.
        DIContainerWeb.IsRequestRunningOnServer = false;

        // When the error check returns false, the claim is only logged and the ticket changes are
        // not applied to the player.
        if (!DIContainerWeb.GetAndHandleServerErrors(changes.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while querying free arena tickets: " + changes.ServerError);
            return;
        }

        changes.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

        UpdateTickets();
    }

    public void UpdateTickets()
    {
        if (m_arenaUI != null)
        {
            m_arenaUI.SetTicketAmount();
            m_arenaUI.SetStartBattleCost();
        }
    }

    private IEnumerator EvaluateGetLeagueInformation(bool showUI)
    {
        List<string> currentCompetitors = GetCurrentCompetitorsFromLeaderboard();

        // StartCoroutine runs this up to the yield break at once, so FinishGetLeagueInformation
        // completes before GetLeagueInformation returns.
        FinishGetLeagueInformation(showUI);

        yield break;
    }

    private List<string> GetCurrentCompetitorsFromLeaderboard()
    {
        List<string> currentCompetitors = new List<string>();
        if (DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores != null && DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores.LeaderBoardEntries != null)
        {
            foreach (LeaderBoardScore lboard in DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores.LeaderBoardEntries)
            {
                currentCompetitors.Add(lboard.UniqueId);
            }
        }
        return currentCompetitors;
    }

    private void FinishGetLeagueInformation(bool showUI)
    {
        // Both tabs are filled before the optional AddUiState, so the screen has data when it
        // appears.
        OnArenaClick();
        OnRankingClicked();

        QueryFreeTickets();

        // Shows the local ticket count right away. UpdateTickets refreshes it when the daily claim
        // response arrives.
        m_arenaUI.SetTicketAmount();

        if (showUI)
        {
            m_UiRoot.AddUiState("PvPArena");
        }
    }

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    { 
        Debug.LogError("PvPArenaUI Open");
        base.StartAddUiStateTransition(_eMenuTransition);
        m_arenaUI.SetVisualState();
        // Selecting the arena toggle on each add and refresh brings the screen up on the arena
        // tab.
        m_arenaTabToggle.Select();

        // Trigger arena quests
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().RegisterClientTrigger(new QuestTriggerSetup(PELVAVIO.Shared.vLatest.BalancingData.TargetType.VisitScreen, "arena"));
    }

    public override void StartRefreshUiTransition()
    {
        base.StartRefreshUiTransition();
        m_arenaUI.SetVisualState();
        m_arenaTabToggle.Select();
    }

    protected override IEnumerator AddUiStateCoroutine(MenuAnimationTransition menuTransition)
    {
        if (anim.runtimeAnimatorController != null)
        {
            // Waits one frame before firing Show, then polls the "Visibility" layer each frame
            // until its state name or tag is "Visible". Without an animator controller, only the
            // fixed delay below applies.
            yield return null;
            anim.SetTrigger("Show");

            if (m_impacter != null)
            {
                m_impacter.enabled = true;
            }

            AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility"));

            while (!stateInfo.IsName("Visible") && !stateInfo.IsTag("Visible"))
            {
                yield return null;
                stateInfo = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility"));
            }
        }

        // Another 0.2 seconds pass in either case before the UI child is told the add has
        // finished.
        yield return new WaitForSeconds(0.2f);
        m_uiChild.OnAddFinished();
    }

    public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        if (m_impacter != null)
        {
            m_impacter.enabled = false;
        }

        StartCoroutine(RemoveUiStateCoroutine(_eMenuTransition));
    }

    private IEnumerator RemoveUiStateCoroutine(MenuAnimationTransition menuTransition)
    {
        if (this.anim.runtimeAnimatorController != null)
        {
            this.anim.SetTrigger("Hide");

            // Unlike the add path, only the state name "Hidden" ends this wait; a tag does not.
            while (!this.anim.GetCurrentAnimatorStateInfo(this.anim.GetLayerIndex("Visibility")).IsName("Hidden"))
            {
                yield return null;
            }

            // The arena tab is reselected and switched on while hidden, so the next opening starts
            // on it.
            m_arenaTabToggle.Select();
            m_arenaTabToggle.isOn = true;
        }

        m_uiChild.OnRemoveFinished();

        // After removal, the map child's animator, if it has one, gets Show.
        Animator anim = m_UiRoot.GetUiChildForState("Map").GetComponent<Animator>();
        if (anim != null)
        {
            anim.SetTrigger("Show");
        }
    }
}
