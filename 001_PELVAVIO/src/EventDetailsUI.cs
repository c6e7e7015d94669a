/*
 * Runs a tabbed event details screen with event info, clan task and ranking panels. On add, it
 * takes the player's event environment, subscribes to setup changes, stores a NumberOfTabs
 * animator integer derived from the score archetype and selects the event tab toggle for that
 * layout. The two-tab and three-tab layouts each have their own toggles, and NumberOfTabs chooses
 * between them everywhere. TabClicked switches the tab highlight and content state and loads
 * ranking or clan task data. Every frame, Update closes the screen once the event leaves its
 * joined states. A refresh re-reads the environment, and removal unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;

using Chimera.UI;

using PELVAVIO.Shared.vLatest.Generic;

[RequireComponent(typeof(Animator))]
public class EventDetailsUI : BaseUIScene
{
    /// <summary>
    /// Null until the first add. Update and StartRefreshUiTransition treat null as "never shown"
    /// and do nothing.
    /// </summary>
    private PELVAVIO.Shared.vLatest.SharedGameData.EventStateSetup m_currentEventStateSetup;
    private PELVAVIO.Shared.vLatest.SharedGameData.EventEnvironmentSharedGameData m_currentEventEnvironment;

    [SerializeField]
    private Animator m_tabAnimator;

    [SerializeField]
    private EventInfo m_eventInfo;

    [SerializeField]
    private EventRanking m_eventRanking;

    [SerializeField]
    private ClanEventTaskList m_clanEventTaskList;

    /// <summary>
    /// Toggles ending in 2 belong to the layout with at most two tabs, those ending in 3 to the
    /// three-tab layout.
    /// </summary>
    [SerializeField]
    private AnimatedToggle m_eventTabToggle2;

    [SerializeField]
    private AnimatedToggle m_eventTabToggle3;

    [SerializeField]
    private AnimatedToggle m_rankingTabToggle2;

    [SerializeField]
    private AnimatedToggle m_rankingTabToggle3;

    [SerializeField]
    private AnimatedToggle m_clanTabToggle;

    [SerializeField]
    private List<Animator> m_windowContentAnimators;

    protected override void Awake()
    {
        base.Awake();
        // Once the removal animation finishes, OnRemoveFinished reselects the event tab, so the
        // next opening starts there.
        m_uiChild.RemoveFinished.AddListener(OnRemoveFinished);
    }

    public void Start()
    {
        // The registry entry is added in Start but removed in OnDestroy.
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<EventDetailsUI>(this);
    }

    private void OnRemoveFinished()
    {
        // Same rule as elsewhere: 1 or 2 tabs use the two-tab toggle. For example, Collection (1)
        // selects m_eventTabToggle2 and PLAYER_CLAN_COLLECTION (3) selects m_eventTabToggle3.
        if(anim.GetInteger("NumberOfTabs") <= 2)
        {
            m_eventTabToggle2.Select();
            m_eventTabToggle2.isOn = true;
        }
        else
        {
            m_eventTabToggle3.Select();
            m_eventTabToggle3.isOn = true;
        }
    }

    private void OnDestroy()
    {
        // Removing the listener stops a destroyed screen from still receiving RemoveFinished.
        m_uiChild.RemoveFinished.RemoveListener(OnRemoveFinished);
        if(MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<EventDetailsUI>();
        }
    }

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition(_eMenuTransition);
        SetSubstate("Default");

        m_currentEventEnvironment = DIContainer.Player.SocialEnvironment.EventEnvironment;
        m_currentEventStateSetup = m_currentEventEnvironment.EventStateSetup;
        // Removing before adding leaves exactly one subscription however often the screen is
        // added.
        m_currentEventEnvironment.EventSetupChanged -= CurrentEventEnvironmentOnEventSetupChanged;
        m_currentEventEnvironment.EventSetupChanged += CurrentEventEnvironmentOnEventSetupChanged;

        // Tab count per archetype: PlayerRankings 2, PLAYER_CLAN_COLLECTION 3, Collection 1,
        // ClanRankings 2. Any other value throws, so a new archetype needs a case here.
        switch(m_currentEventEnvironment.EventStateSetup.m_EventBalanicng.EventScoreArchetype)
        {
            case EventScoreArchetype.PlayerRankings:
                anim.SetInteger("NumberOfTabs", 2);
                break;
            case EventScoreArchetype.PLAYER_CLAN_COLLECTION:
                anim.SetInteger("NumberOfTabs", 3);
                break;
            case EventScoreArchetype.Collection:
                anim.SetInteger("NumberOfTabs", 1);
                break;
            case EventScoreArchetype.ClanRankings:
                anim.SetInteger("NumberOfTabs", 2);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        // Reads back the value just set. Unlike OnRemoveFinished, this path only calls Select and
        // leaves isOn alone.
        if (anim.GetInteger("NumberOfTabs") <= 2)
        {
            m_eventTabToggle2.Select();
        }
        else
        {
            m_eventTabToggle3.Select();
        }

        // The info panel is filled on every add, so it always reflects the setup read above.
        m_eventInfo.Refresh(m_currentEventEnvironment, m_currentEventStateSetup);
    }

    /// <summary>
    /// 0 is the event overview, 1 the clan tasks and 2 the ranking; any other index changes
    /// nothing. Each case sets one trigger on the tab highlight animator and one on this screen's
    /// animator, and clan and ranking then load their data.
    /// </summary>
    public void TabClicked(int index)
    {
        if(index == 0)
        {
            m_tabAnimator.SetTrigger("Left");
            anim.SetTrigger("State_EventOverview");
        }
        if(index == 1)
        {
            m_tabAnimator.SetTrigger("Middle");
            anim.SetTrigger("State_Clan");
            OnClanTasksClicked();
        }
        if(index == 2)
        {
            m_tabAnimator.SetTrigger("Right");
            anim.SetTrigger("State_Ranking");
            OnRankingClicked();
        }
    }

    private void CurrentEventEnvironmentOnEventSetupChanged()
    {
        // Same guard as the main screen: refresh only while this screen is the current UI state.
        if(m_UiRoot.CurrentState == name)
        {
            m_UiRoot.RefreshUiState(name);
        }
    }

    public void OnRankingClicked()
    {
        // Toggle choice follows the event tab rule: at most two tabs uses the "2" toggle.
        if (anim.GetInteger("NumberOfTabs") <= 2)
        {
            m_rankingTabToggle2.Select();
            m_rankingTabToggle2.isOn = true;
        }
        else
        {
            m_rankingTabToggle3.Select();
            m_rankingTabToggle3.isOn = true;
        }

        // One call carries both leaderboards. The player's own scores and competitors go with the
        // primary loot tables, the other scores and competing clans with the secondary ones.
        m_eventRanking.SetEventData(m_currentEventStateSetup.m_EventBalanicng.NameId, m_currentEventEnvironment.OwnLeaderboardScores, m_currentEventEnvironment.OwnCompetitors, m_currentEventStateSetup.m_EventBalanicng.PrimaryEventLootTablesPerRank,
            m_currentEventEnvironment.OtherLeaderboardScores, m_currentEventEnvironment.CompetingClans, m_currentEventStateSetup.m_EventBalanicng.SecondaryEventLootTablesPerRank);
    }

    public void OnClanTasksClicked()
    {
        m_clanTabToggle.Select();
        m_clanTabToggle.isOn = true;

        // RefreshBlinds runs as a coroutine owned by this component, so its work can span several
        // frames.
        StartCoroutine(m_clanEventTaskList.RefreshBlinds());
    }

    public override void StartRefreshUiTransition()
    {
        base.StartRefreshUiTransition();
        // A refresh that arrives before the first add, or while another state is current, returns
        // after the base call without touching the panels.
        if(m_UiRoot.CurrentState != name ||
           m_currentEventEnvironment == null ||
           m_currentEventStateSetup == null)
        {
            return;
        }

        // Re-reading the environment picks up a replaced EventStateSetup rather than the object
        // captured at add time.
        m_currentEventEnvironment = DIContainer.Player.SocialEnvironment.EventEnvironment;
        m_currentEventStateSetup = m_currentEventEnvironment.EventStateSetup;

        // Besides reloading ranking data, this reselects the ranking toggle for the current
        // layout.
        OnRankingClicked();

        m_eventInfo.Refresh(m_currentEventEnvironment, m_currentEventStateSetup);
    }

    private void Update()
    {
        if(m_currentEventStateSetup == null)
        {
            return;
        }

        // Checked every frame. Any state other than JoinedRunning or JoinedFinished closes the
        // screen, but only while it is the current state.
        if(m_currentEventStateSetup.m_EventState != PELVAVIO.Shared.vLatest.SharedGameData.EventState.JoinedRunning &&
           m_currentEventStateSetup.m_EventState != PELVAVIO.Shared.vLatest.SharedGameData.EventState.JoinedFinished )
        {
            if(m_UiRoot.CurrentState == name)
            {
                m_UiRoot.RemoveUiState();
            }
        }
    }

    public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartRemoveUiStateTransition(_eMenuTransition);
        // The quest log is told the window is closing only if one is registered.
        var questLog = MonoBehaviourRegistry.Instance.GetMonoBehaviour<QuestLogUIElement>();
        if (questLog != null)
        {
            questLog.OnCloseWindow();
        }
        // Pairs with the subscription made in StartAddUiStateTransition.
        m_currentEventEnvironment.EventSetupChanged -= CurrentEventEnvironmentOnEventSetupChanged;
    }

    public void OnJoinClanClicked()
    {
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if(uiRoot == null)
        {
            return;
        }

        // The switch happens before the clan manager is looked up. If no ClanManagerUI is
        // registered, the switch still stands and only the flag is skipped.
        uiRoot.SwitchUiState("ClanManager");
        var clanManager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ClanManagerUI>();
        if (clanManager == null)
        {
            return;
        }
        clanManager.m_defaultToClan = false;
    }
}
