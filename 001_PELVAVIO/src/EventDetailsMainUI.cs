/*
 * Runs an event details screen. When added as a UI state, it reads the player's current event
 * environment, subscribes to its setup changes and fires an animator trigger chosen by the event's
 * score archetype. The button handlers then pass data from that environment to the ranking and
 * clan task panels, or leave the screen for the clan view. StartAddUiStateTransition must run
 * before the click handlers, because they read the fields it fills. The instance registers itself
 * with MonoBehaviourRegistry in Awake and unregisters in OnDestroy.
 */
using UnityEngine;

using Chimera.UI;

public class EventDetailsMainUI : BaseUIScene
{
    [SerializeField]
    private EventUI m_event;

    [SerializeField]
    private EventRankingUI m_eventRanking;

    [SerializeField]
    private ClanTaskMainUI m_clanTask;

    [SerializeField]
    private AnimatedToggle m_toggle;

    /// <summary>
    /// Both stay null until StartAddUiStateTransition assigns them, and OnRankingClicked and
    /// OnClanTaskClicked dereference them without checks.
    /// </summary>
    private PELVAVIO.Shared.vLatest.SharedGameData.EventStateSetup m_currentEventStateSetup;
    private PELVAVIO.Shared.vLatest.SharedGameData.EventEnvironmentSharedGameData m_currentEventEnvironment;

    protected override void Awake()
    {
        base.Awake();
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<EventDetailsMainUI>(this);
    }

    public void OnDestroy()
    {
        // The registry may already be gone during teardown, so removal only happens when it still
        // exists.
        if(MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<EventDetailsMainUI>();
        }
        if(m_currentEventEnvironment != null)
        {
            // The null check covers a screen destroyed before it was ever added.
            m_currentEventEnvironment.EventSetupChanged -= CurrentEventEnvironmentOnEventSetupChanged;
        }
    }

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition(_eMenuTransition);
        // Substate and toggle are reset on every add, so each opening starts on the default tab.
        SetSubstate("Default");
        m_toggle.Select();
        m_toggle.isOn = true;
        m_currentEventEnvironment = DIContainer.Player.SocialEnvironment.EventEnvironment;
        m_currentEventStateSetup = m_currentEventEnvironment.EventStateSetup;
        // Removing before adding keeps a single subscription when the screen is added repeatedly;
        // removing a handler that was never attached does nothing for a C# event.
        m_currentEventEnvironment.EventSetupChanged -= CurrentEventEnvironmentOnEventSetupChanged;
        m_currentEventEnvironment.EventSetupChanged += CurrentEventEnvironmentOnEventSetupChanged;

        // Only three archetypes fire a trigger. Any other value, such as ClanRankings, falls to
        // default and fires none, so the animator keeps its previous tab layout.
        switch(m_currentEventStateSetup.m_EventBalanicng.EventScoreArchetype)
        {
            case PELVAVIO.Shared.vLatest.Generic.EventScoreArchetype.PLAYER_CLAN_COLLECTION:
                anim.SetTrigger("AllTabs");
                break;
            case PELVAVIO.Shared.vLatest.Generic.EventScoreArchetype.Collection:
                anim.SetTrigger("OnlyEvent");
                break;
            case PELVAVIO.Shared.vLatest.Generic.EventScoreArchetype.PlayerRankings:
                anim.SetTrigger("NoClan");
                break;
            default:
            break;
        }

        m_event.SetData();
    }

    private void CurrentEventEnvironmentOnEventSetupChanged()
    {
        // The GameObject name is the UI state key, so the refresh only happens while this screen
        // is the current state.
        if(m_UiRoot.CurrentState == name)
        {
            m_UiRoot.RefreshUiState(name);
        }
    }

    public void OnRankingClicked()
    {
        // Primary loot tables pair with the player's own leaderboard, and secondary tables pair
        // with the other leaderboard and competing clans.
        m_eventRanking.SetData(m_currentEventStateSetup.m_EventBalanicng.EventScoreArchetype, m_currentEventStateSetup.m_EventBalanicng.NameId, m_currentEventEnvironment.OwnLeaderboardScores, m_currentEventEnvironment.OwnCompetitors, m_currentEventStateSetup.m_EventBalanicng.PrimaryEventLootTablesPerRank);
        m_eventRanking.SetClanData(m_currentEventEnvironment.OtherLeaderboardScores, m_currentEventEnvironment.CompetingClans, m_currentEventStateSetup.m_EventBalanicng.SecondaryEventLootTablesPerRank);
    }

    public void OnClanTaskClicked()
    {
        // The last viewed task states are stored as serialized text under a fixed key.
        var oldViewedEventSetupJson = DIContainer.PersistantKeyValueStorage.GetString("oldViewedEventSetup", string.Empty);
        // The stored task states are what the player last saw; when nothing is stored the key
        // yields an empty string, read as nothing seen.
        var previousClanTaskStates = DIContainer.GetPlayerPrefsSerializer().Deserialize<System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState>>(oldViewedEventSetupJson)
            ?? new System.Collections.Generic.List<PELVAVIO.Shared.vLatest.SharedDataObjects.Clan.ClanEventTaskState>();

        m_clanTask.SetData(m_currentEventStateSetup, previousClanTaskStates);
    }

    public void OnJoinClanClicked()
    {
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>();
        // The current state is removed before either branch, so the screen closes even when the
        // early return below is taken.
        uiRoot.RemoveUiState();

        // Outside the town substate, the town loads first and the clan follows.
        if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>().IsInTownSubstate() == false)
        {
            ContentLoader contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
            if (contentLoader == null)
            {
                return;
            }
            contentLoader.LoadTownAndClanAfterwards();
        }
        else
        {
            CoreTownState coreTownState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
            // Already in town, the clan opens directly.
            coreTownState.OpenClan(true);
        }
    }
}
