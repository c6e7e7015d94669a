/*
 * Drives the pre-battle screen for a map hotspot. SetData stores the hotspot and marker, picks a
 * difficulty and calls ResetUIState, which fills power labels, loot, icons, zone bonus, timer and
 * co-op widgets from balancing data and the player's inventory. Difficulty is a single index from
 * 0 to 2, shared by the lever, the slot buttons, the arena opponent slots (read at 2 minus the
 * index) and the battle request, where it becomes 1 to 3. Slot clicks and lever drags both end in
 * MoveLeverToSlot, and the end of its tween refreshes the power labels. Arena screens are filled
 * asynchronously by SetArenaData, which fetches opponent data from the server before refreshing.
 * The show transition waits for m_dataSet, which data setup raises and the hide transition clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Client;
using PELVAVIO.Client.GameDatas;
using Chimera.UI;
using Chimera;

public class BattlePreperationUI : BaseUIScene
{
    /// <summary>
    /// Lever rotation angles in degrees, indexed by difficulty: 0 insane, 1 hard, 2 normal, as
    /// CheckAutoBattleRequirements maps them. HandleLeverDrag clamps between the first and last
    /// entry, so the list is expected in ascending order.
    /// </summary>
    [Header("Lever Attributes")]
    [SerializeField] private List<float> m_leverPositions = new List<float>();
    /// <summary>
    /// Chosen in SetData from the mission type. Its enum name is appended to "CombatStartState" to
    /// build the tutorial guide id once the screen has finished showing.
    /// </summary>
    private CombatStartState m_combatStartState;
    [SerializeField] private CHRotationTween m_leverTween;
    [SerializeField] private Animator m_leverAnimator;
    [SerializeField] private Animator m_leverHandleAnimator;
    /// <summary>
    /// Lever speed in degrees per second. MoveLeverToSlot divides the angle to travel by this value
    /// to get the tween duration.
    /// </summary>
    [SerializeField] private float m_rotationTweenVelocityPerSecond = 15f;

    /// <summary>
    /// One entry per arena opponent slot, in the same order as the league's matchmaking parameters
    /// and the difficulty buttons. Difficulty index d reads slot 2 - d.
    /// </summary>
    [SerializeField] private List<PlayerListItem> m_arenaOpponents;
    /// <summary>
    /// Ordered opposite to m_leverPositions: GetNearestLeverSlot checks button Count - 1 - i for
    /// lever slot i, and SetArenaData disables button i together with opponent slot i.
    /// </summary>
    [SerializeField] private List<AnimatedButton> m_difficultyButtons;

    [Header("Center Attributes")]
    [SerializeField] private List<Image> m_iconFlockers;
    /// <summary>
    /// Enemy images. For non-arena missions SetPigIcon writes the same sprite to each one, and for
    /// arena missions SetArenaOpponent fills the image at the opponent's slot index.
    /// </summary>
    [SerializeField] private List<Image> m_iconEnemys;

    [SerializeField] private List<LootPreviewContainer> m_lootPreviews;

    /// <summary>
    /// Every label in each list shows the same value. OpenAutoBattleUiCoroutine copies the text of
    /// the first entry of this list and of m_labelEnemyPower into the auto battle screen.
    /// </summary>
    [SerializeField] private List<TextMeshProUGUI> m_labelFlockerPower;
    [SerializeField] private List<TextMeshProUGUI> m_labelEnemyPower;

    [SerializeField] private RawImage m_iconStoryPresenter;

    /// <summary>
    /// Lifetime label for the scout target. SetAndActivateTimer writes the remaining time in a
    /// coarse unit, and ResetUIState makes its parent visible.
    /// </summary>
    [Header("Footer Attributes")]
    [SerializeField] private TextMeshProUGUI m_labelLifetimeTimer;
    [SerializeField] private TextMeshProUGUI m_labelMissionObjective;
    [SerializeField] private TextMeshProUGUI m_labelSpeechBubble;
    [SerializeField] private TextMeshProUGUI m_keyAmountLabel;
    [SerializeField] private TextMeshProUGUI m_dungeonCostLabel;

    [SerializeField] private AnimatedButton m_EditTeamButton;

    [SerializeField] private GameObject m_zoneBonusRoot;
    [SerializeField] private TextMeshProUGUI m_labelzonePowerBonus;
    [SerializeField] private Image m_iconZoneBonus;

    [SerializeField] private Animator m_buttonsAnimator;

    [SerializeField] private GameObject m_autoBattleLock;

    [Header("Coop Attributes")]
    [SerializeField] private CoopFriendUI m_coopPartnerRight;
    [SerializeField] private CoopFriendUI m_coopPartnerLeft;

    private ScoutTargetHotspotMarker m_hotspotMarker;
    private ScoutTargetHotspotSharedGameData m_hotspot;
    private Animator m_rootAnimator;

    private Animator m_coopPartnerRightAnimator;
    private Animator m_coopPartnerLeftAnimator;

    /// <summary>
    /// Difficulty index from 0 to 2, where 2 is the default slot. Consumers convert it:
    /// TeamPowerByDifficulty receives 3 - index, and the battle request receives 2 - index + 1.
    /// </summary>
    private int m_selectedDifficulty;
    private bool m_leverAnimationRunning = false;
    /// <summary>
    /// Direction flag for the next lever tween. The slot handlers set it to true when the target
    /// index is higher than the current one, and the flag also picks the LockLever trigger when the
    /// tween ends.
    /// </summary>
    private bool m_clockwiseRotation = false;

    /// <summary>
    /// True between OnLeverDragStart and OnLeverDragEnded, so repeated start or end events are
    /// ignored.
    /// </summary>
    private bool m_isLeverDragged;

    /// <summary>
    /// -1 means no co-op partner is chosen, 0 is the left partner (ConnectedFriends[0]) and 1 is
    /// the right partner (ConnectedFriends[1]).
    /// </summary>
    private int m_selectedFriend = -1;

    /// <summary>
    /// Difficulty for which the root animator's Difficulty value was last set after a lever move.
    /// OnLeverTweenAnimationFinished compares against it to skip redundant updates.
    /// </summary>
    private int m_leverPositionIndex;

    /// <summary>
    /// Screen position of the lever pivot, recomputed on every drag event.
    /// </summary>
    private Vector2 anchorPos = Vector2.zero;
    /// <summary>
    /// Set when ResetUIState is called while the object is inactive. Update runs the deferred
    /// refresh once the object is active again.
    /// </summary>
    private bool m_pendingRefresh;

    /// <summary>
    /// Requirement paid to open the arena screen. It is kept to warn when the screen is closed and
    /// passed again when the opponents are rerolled.
    /// </summary>
    private Requirement m_usedBuyRequirement;

    /// <summary>
    /// Gate for the show transition: SetData and ResetUIState raise it,
    /// StartRemoveUiStateTransition lowers it, and AddUiStateCoroutine waits for it.
    /// </summary>
    private bool m_dataSet = false;

    /// <summary>
    /// Enemy team power from the last SetPowerLabels run. AddUiStateCoroutine also compares it with
    /// the player's team power to choose the tutorial variant.
    /// </summary>
    private int m_pigPower;

    protected override void Awake()
    {
        base.Awake();
        // Registration lets other screens reach this one through
        // MonoBehaviourRegistry.GetMonoBehaviour. OnDestroy removes it again.
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
        }


        // Caches the root and partner animators. The partner animators are used to hide a panel
        // when the other side is chosen and when the screen is closed.
        m_rootAnimator = GetComponent<Animator>();
        if (m_coopPartnerRight != null)
        {
            m_coopPartnerRightAnimator = m_coopPartnerRight.GetComponent<Animator>();
        }
        if (m_coopPartnerLeft != null)
        {
            m_coopPartnerLeftAnimator = m_coopPartnerLeft.GetComponent<Animator>();
        }
        // Restores the difficulty saved by OnBattleStart, defaulting to index 2 when nothing has
        // been saved yet.
        m_selectedDifficulty = DIContainer.PersistantKeyValueStorage.GetInt("lastDifficulty", 2);
        SetDifficulty(m_selectedDifficulty);

    }

    public void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<BattlePreperationUI>();
        }
    }

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        StartCoroutine(AddUiStateCoroutine(_eMenuTransition));
        m_uiChild.AdjustElementInfoToSubstate("Default");
    }

    private IEnumerator AddUiStateCoroutine(MenuAnimationTransition menuTransition)
    {
        // Holds the show animation until SetData or ResetUIState has raised m_dataSet, so the
        // panel never animates in with unfilled widgets.
        yield return new WaitWhile(() => !m_dataSet);

        if (m_EditTeamButton != null)
        {
            // The button stays disabled while the player holds the lock item checked by
            // IsEditTeamUnlocked.
            m_EditTeamButton.interactable = IsEditTeamUnlocked();
        }

        if (anim.runtimeAnimatorController != null)
        {
            // After one frame, fires Show and then polls each frame until the Visibility layer
            // reaches the Visible state. The tutorial check and OnAddFinished therefore run only
            // once the panel is fully shown.
            yield return null;

            anim.SetTrigger("Show");

            if (m_impacter != null)
            {
                m_impacter.enabled = true;
            }

            while (!anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility")).IsName("Visible"))
            {
                yield return null;
            }
        }

        const string numeratorNameId = "enemy_team_strengthratio_for_tutorial";
        float ratio = 100f;
        if (DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat(numeratorNameId, out ratio) == false)
        {
            ratio = 100f;
        }

        // Compares enemy power with the player's team power, scaled by a percentage from balancing
        // data (100 when unset). For example, team 1000 at ratio 120 gives a threshold of 1200.
        // At or below it, the plain tutorial guide is shown. Otherwise the "Stronger" variant is shown.
        if (m_pigPower <= DIContainer.Player.GetTeamPower(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider) / 100f * ratio)
        {
            // The guide id joins the enum name. For example, an Arena hotspot gives
            // "CombatStartStateLeaguePvP", or "CombatStartStateLeaguePvPStronger" when the enemy
            // is stronger.
            StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("CombatStartState" + m_combatStartState, string.Empty));
        } else
        {
            StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("CombatStartState" + m_combatStartState + "Stronger", string.Empty));
        }

        m_uiChild.OnAddFinished();
    }

    private bool IsEditTeamUnlocked()
    {
        // Unlocked while the player holds zero of this item (or a negative count). Any positive
        // count keeps Edit Team locked.
        return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_lock_editteam", string.Empty) <= 0;
    }

    private void Update()
    {
        if (!m_pendingRefresh)
        {
            return;
        }
        ResetUIState();
        m_pendingRefresh = false;
    }

    /// <summary>
    /// Coroutine that fills the arena opponent slots. It gathers every candidate id across the
    /// league's matchmaking parameters, fetches their public data in one request, then gives each
    /// slot the first of its candidates found in the response. Slots whose parameter has no list
    /// are hidden and their button disabled. It ends with ResetUIState, except when no ids were
    /// gathered or the request failed; in those cases the widgets stay as they were.
    /// </summary>
    public IEnumerator SetArenaData(Dictionary<string, List<string>> opponents, Requirement buyRequirement)
    {
        List<string> summedOpponents = new List<string>();

        // Refreshes the league state so the matchmaking parameter list matches the current league.
        // The order of that list defines slot i.
        PELVAVIO.Shared.vLatest.SharedGameData.League.LeagueStateSetup leagueStateSetup =
            DIContainer.Player.SocialEnvironment.LeagueEnvironment.UpdateCurrentLeagueStateSetup(
                DIContainerBalancing.LeagueSetupBalancingDataProvider, 
                DIContainerBalancing.LeagueBalancingDataProvider, 
                DIContainerBalancing.LeagueScheduleBalancingDataProvider,
                DIContainerLogic.InventoryService,
                DIContainer.Player.Inventory,
                DIContainer.TimingService, 
                DIContainer.Logger);

        m_usedBuyRequirement = buyRequirement;

        // All buttons are re-enabled first, so slots disabled by an earlier call recover if their
        // list is present now.
        foreach (AnimatedButton d in m_difficultyButtons)
        {
            d.interactable = true;
        }

        for (int i = 0; i < leagueStateSetup.CurrentLeagueSetupBalancing.MatchmakingStrategyOpponentsParameters.Count; i++)
        {
            List<string> leagueOpponents;
            if (opponents.TryGetValue(leagueStateSetup.CurrentLeagueSetupBalancing.MatchmakingStrategyOpponentsParameters[i], out leagueOpponents) == false)
            {
                Debug.LogError("could not get opponent list for " + leagueStateSetup.CurrentLeagueSetupBalancing.MatchmakingStrategyOpponentsParameters[i]);
                SetArenaOpponentNoMatch(m_arenaOpponents[i], m_difficultyButtons[i]);
                continue;
            }

            summedOpponents.AddRange(leagueOpponents);
        }

        // With no candidates at all, the coroutine stops before making any server request.
        if (summedOpponents.Count <= 0)
            yield break;

        FetchFriendsSharedDataObject friendsResult = null;
        
        // The callback only stores the result. The WaitWhile below resumes the coroutine once the
        // result is non-null.
        DIContainerWeb.LogicLayer.GetSpecificFriends(summedOpponents, delegate (FetchFriendsSharedDataObject friends)
        {
            friendsResult = friends;
        });

        yield return new WaitWhile(() => friendsResult == null);

        // A false result from GetAndHandleServerErrors, or a non-None error code below, ends the
        // coroutine without a refresh.
        if (!DIContainerWeb.GetAndHandleServerErrors(friendsResult.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "Server error while getting league competitor friend data: " + friendsResult.ServerError);
            yield break;
        }

        if (friendsResult.Error != PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FetchFriendsError.None)
        {
            DIContainer.Logger.Error(GetType(), "Error while getting league competitor friend data: " + friendsResult.Error + " - " + friendsResult.ErrorText);
            yield break;
        }

        // The second pass repeats the lookup per slot. A slot's candidate list is walked in order
        // and the first id present in the response wins: candidates [a, b] with only b returned
        // gives b.
        for (int i = 0; i < leagueStateSetup.CurrentLeagueSetupBalancing.MatchmakingStrategyOpponentsParameters.Count; i++)
        {
            List<string> leagueOpponents;
            if (opponents.TryGetValue(leagueStateSetup.CurrentLeagueSetupBalancing.MatchmakingStrategyOpponentsParameters[i], out leagueOpponents) == false)
            {
                Debug.LogError("could not get opponent list for " + leagueStateSetup.CurrentLeagueSetupBalancing.MatchmakingStrategyOpponentsParameters[i]);
                SetArenaOpponentNoMatch(m_arenaOpponents[i], m_difficultyButtons[i]);
                continue;
            }

            foreach (string leagueOpponent in leagueOpponents)
            {
                PublicPlayerSharedDataObject opponentPublicPlayerData = null;

                foreach (PublicPlayerSharedDataObject f in friendsResult.FriendPublicPlayerDatas)
                {
                    if (f.SocialId != leagueOpponent)
                    {
                        continue;
                    }
                    opponentPublicPlayerData = f;
                    break;
                }

                if (opponentPublicPlayerData == null)
                {
                    continue;
                }

                SetArenaOpponent(opponentPublicPlayerData, m_arenaOpponents[i], m_iconEnemys[i]);
                break;
            }
        }

        ResetUIState();
    }

    /// <summary>
    /// Rebuilds every widget from m_hotspot and the current difficulty. The Set* helpers called at
    /// the end read m_hotspot without null checks, so a hotspot from SetData must already be
    /// present. The method ends by raising m_dataSet.
    /// </summary>
    public void ResetUIState()
    {
        if (!gameObject.activeInHierarchy)
        {
            m_pendingRefresh = true;
            return;
        }

        if (m_hotspot != null)
        {
            // The root animator takes the inverted index here: index 2 becomes 0 and index 0
            // becomes 2.
            m_rootAnimator.SetInteger("Difficulty", 2 - m_selectedDifficulty);
            m_rootAnimator.SetTrigger("SetDifficulty");
            m_rootAnimator.SetBool("ChoosePlayer", m_hotspot.BalancingData.MissionType == MissionTemplateType.CoOp);

            if (m_labelLifetimeTimer != null)
                m_labelLifetimeTimer.transform.parent.gameObject.SetActive(true);

            // Snaps the lever to the stored difficulty's angle without a tween.
            m_leverTween.transform.localEulerAngles = new Vector3(0, 0, m_leverPositions[m_selectedDifficulty]);
            // Each mission type picks a root animator layout and the objective and bubble texts.
            // None, SideStory, SubMission and Tutorial leave whatever texts were set before.
            switch (m_hotspot.BalancingData.MissionType)
            {
                case MissionTemplateType.None:
                case MissionTemplateType.SideStory:
                case MissionTemplateType.SubMission:
                case MissionTemplateType.Tutorial:
                    m_rootAnimator.SetTrigger("CombatType_Default");
                    break;
                case MissionTemplateType.Combat:
                case MissionTemplateType.Event:
                    m_labelMissionObjective.text = DIContainer.GetLocaService().Tr("startcombat_goal_defeatpigs_label");
                    m_rootAnimator.SetTrigger("CombatType_Default");
                    break;
                case MissionTemplateType.PvP:
                    m_rootAnimator.SetTrigger("CombatType_PVP");
                    m_labelMissionObjective.text = DIContainer.GetLocaService().Tr("startcombat_goal_pvp_label");
                    m_labelSpeechBubble.text = DIContainer.GetLocaService().Tr("startcombat_bubble_pvp_desc");
                    break;
                case MissionTemplateType.Story:
                    m_rootAnimator.SetTrigger("CombatType_Story");
                    m_labelMissionObjective.text = DIContainer.GetLocaService().Tr("startcombat_goal_defeatpigs_label");
                    m_labelSpeechBubble.text = DIContainer.GetLocaService().Tr(m_hotspot.BalancingData.LocaId);
                    break;
                case MissionTemplateType.Dungeon:
                    m_labelMissionObjective.text = DIContainer.GetLocaService().Tr("startcombat_goal_dungeon_label");
                    m_rootAnimator.SetTrigger("CombatType_Dungeon_Key");

                    // The key count drives both the label and the cost label colour. A named
                    // colour entry is looked up in ColorReferencesAccessor: Text_ButtonValue when
                    // keys are left, Text_Negative when there are none. A negative count matches
                    // neither and leaves the colour unchanged.
                    int keyAmount = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_key_dungeon", string.Empty);
                    m_keyAmountLabel.text = keyAmount.ToString();

                    ColorBinding cb = m_dungeonCostLabel.GetComponent<ColorBinding>();
                    cb.Awake();

                    int wantedColorIndex = -1;
                    for (int i = 0; i < ColorReferencesAccessor.m_Names.Count; i++)
                    {
                        if(keyAmount > 0 && ColorReferencesAccessor.m_Names[i].Equals("Text_ButtonValue"))
                        {
                            wantedColorIndex = i;
                            break;
                        }
                        else if (keyAmount == 0 && ColorReferencesAccessor.m_Names[i].Equals("Text_Negative"))
                        {
                            wantedColorIndex = i;
                            break;
                        }
                    }
                    // The binding is updated only when the wanted entry exists and differs from
                    // the current one.
                    if(wantedColorIndex >= 0 && cb.m_SelectedIndex != wantedColorIndex)
                    {
                        cb.m_SelectedIndex = wantedColorIndex;
                        cb.UpdateColor(cb.m_SelectedIndex);
                    }

                    break;
                case MissionTemplateType.CoOp:
                    // Partner panels are filled before the Coop trigger fires.
                    SetCoopPartnerData();
                    m_labelMissionObjective.text = DIContainer.GetLocaService().Tr("startcombat_goal_defeatpigs_label");
                    m_rootAnimator.SetTrigger("CombatType_Coop");
                    break;
                case MissionTemplateType.Arena:
                    m_rootAnimator.SetTrigger("CombatType_Arena");
                    m_labelMissionObjective.text = DIContainer.GetLocaService().Tr("startcombat_goal_arena_label");
                    m_labelSpeechBubble.text = DIContainer.GetLocaService().Tr("startcombat_bubble_arena_desc");
                    break;
                default:
                    break;
            }
        }
        SetPowerLabels();
        SetLootIcon();
        SetPigIcon();
        SetFlockerIcon();
        SetZoneBonus();
        SetAndActivateTimer();
        SetMissionDescription();
        SetAutoBattleLock();
        // Passing true re-applies the side chosen earlier without hiding the other partner panel.
        SetCoopFriendSelectionState(true);

        SetStoryPresenter();
        // Raising the flag here releases a pending AddUiStateCoroutine.
        m_dataSet = true;
    }

    /// <summary>
    /// Entry point for a new hotspot. Story missions always use index 2 and ignore the stored
    /// difficulty, while other types restore the last saved one. The friend choice is cleared so an
    /// earlier co-op pick cannot carry over. The player's current zone is set from the hotspot
    /// before the refresh.
    /// </summary>
    public void SetData(ScoutTargetHotspotSharedGameData hotspot, ScoutTargetHotspotMarker hotspotMarker)
    {
        m_dataSet = true;

        m_hotspotMarker = hotspotMarker;
        m_hotspot = hotspot;
        m_selectedDifficulty = (hotspot != null && hotspot.BalancingData.MissionType == MissionTemplateType.Story) ? 2 : DIContainer.PersistantKeyValueStorage.GetInt("lastDifficulty", 2);
        // Keeps the lever bookkeeping in step, so the first tween end does not register a change.
        m_leverPositionIndex = m_selectedDifficulty;

        m_selectedFriend = -1;

        DIContainer.Player.SetCurrentZoneAndRegion(m_hotspot.Data.ZoneIndex, DIContainerBalancing.RegionBalancingDataProvider);

        foreach (AnimatedButton d in m_difficultyButtons)
        {
            d.interactable = true;
        }

        if (hotspot != null)
        {
            // The chosen state names the tutorial guide. Types not listed, such as Event, fall
            // back to Random, as Combat does.
            switch (hotspot.BalancingData.MissionType)
            {
                case MissionTemplateType.Combat:
                    m_combatStartState = CombatStartState.Random;
                    break;
                case MissionTemplateType.Story:
                    m_combatStartState = CombatStartState.Story;
                    break;
                case MissionTemplateType.Dungeon:
                    m_combatStartState = CombatStartState.Dungeon;
                    break;
                case MissionTemplateType.PvP:
                    m_combatStartState = CombatStartState.WorldPvP;
                    break;
                case MissionTemplateType.CoOp:
                    m_combatStartState = CombatStartState.Coop;
                    break;
                case MissionTemplateType.Arena:
                    m_combatStartState = CombatStartState.LeaguePvP;
                    break;
                default:
                    m_combatStartState = CombatStartState.Random;
                    break;
            }
        }

        ResetUIState();
    }

    /// <summary>
    /// Polls every frame, at least once, until the arena slot for the current difficulty has player
    /// data, then refreshes once. OnLeagueOpponentsReceived starts it by name so a running instance
    /// can be stopped by name before restarting.
    /// </summary>
    private IEnumerator WaitForOpponents()
    {
        do
        {
            yield return null;
        } while (m_arenaOpponents[2 - m_selectedDifficulty].GetPlayerData() == null);

        ResetUIState();
    }

    private void UpdateData()
    {
        SetPowerLabels();
    }

    /// <summary>
    /// Maps difficulty numbers to the pig team power of the player progression balancing row at
    /// that level: 3 gives insane, 2 gives hard and anything else gives normal. Callers pass 3 -
    /// index, so index 0 gives 3, index 1 gives 2 and index 2 gives 1.
    /// </summary>
    public float TeamPowerByDifficulty(int difficulty, int level)
    {
        if (difficulty == 3)
        {
            return PELVAVIO.Shared.vLatest.Logic.BalancingHelper.GetBalancingDataOfTypeAndLevel(DIContainerBalancing.PigProgressionBalancingDataProvider, "playerprogression", level, DIContainer.Logger).PigTeamPowerInsane;
        }
        if (difficulty == 2)
        {
            return PELVAVIO.Shared.vLatest.Logic.BalancingHelper.GetBalancingDataOfTypeAndLevel(DIContainerBalancing.PigProgressionBalancingDataProvider, "playerprogression", level, DIContainer.Logger).PigTeamPowerHard;
        }
        return PELVAVIO.Shared.vLatest.Logic.BalancingHelper.GetBalancingDataOfTypeAndLevel(DIContainerBalancing.PigProgressionBalancingDataProvider, "playerprogression", level, DIContainer.Logger).PigTeamPowerNormal;
    }

    /// <summary>
    /// Works out the enemy power by the first rule that applies. PvP uses the first connected
    /// friend's team; Arena uses the opponent in slot 2 - index; a positive ForcedTeamPower is used
    /// as is; otherwise a level-based lookup applies. m_pigPower starts at 0, so a missing PvP or
    /// arena opponent shows 0. Every enemy label then shows the value, and the player power is
    /// refreshed.
    /// </summary>
    private void SetPowerLabels()
    {
                m_pigPower = 0;

        if (m_hotspot.BalancingData.MissionType == MissionTemplateType.PvP)
        {
            if (m_hotspot.ConnectedFriends.Count < 1)
            {
                Debug.LogError("No valid opponent existing for pvp battle! Unable to set power level.");
            }
            else
            {
                m_pigPower = GetTeamPower(m_hotspot.ConnectedFriends[0].Data.SelectedFlockers, m_hotspot.ConnectedFriends[0].Inventory);
            }
        }
        else if (m_hotspot.BalancingData.MissionType == MissionTemplateType.Arena)
        {
            if (m_arenaOpponents[m_selectedDifficulty] == null)
            {
                Debug.LogError("m_arenaOpponents[m_selectedDifficulty] is null");
            } else if (m_arenaOpponents[m_selectedDifficulty].GetPlayerData() == null)
            {
                Debug.LogError("m_arenaOpponents[m_selectedDifficulty].GetPlayerData() is nul");
            } else if (m_arenaOpponents[m_selectedDifficulty].GetPlayerData().Data == null)
            {
                Debug.LogError("m_arenaOpponents[m_selectedDifficulty].GetPlayerData().Data is null");
            }

            // Power is computed only once the slot has player data. WaitForOpponents runs the
            // refresh again when that data arrives.
            if (m_arenaOpponents[2 - m_selectedDifficulty].GetPlayerData() != null) {
                m_pigPower = GetTeamPower(m_arenaOpponents[2 - m_selectedDifficulty].GetPlayerData().Data.SelectedFlockers, m_arenaOpponents[2 - m_selectedDifficulty].GetPlayerData().Inventory);
            }
        }
        else if (m_hotspot.BalancingData.ForcedTeamPower > 0)
        {
            m_pigPower = m_hotspot.BalancingData.ForcedTeamPower;
        }
        else
        {
            // For the relative types, the balancing level is an offset. For example, offset 2 with
            // RelativeToPlayer and player level 18 gives level 20; at index 1 that becomes
            // TeamPowerByDifficulty(2, 20), the hard value.
            int level = m_hotspot.BalancingData.Level;

            switch (m_hotspot.BalancingData.LevelType)
            {
                // Dynamic level based
                case PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.RelativeToPlayer:
                    level += DIContainer.Player.GetLevel(DIContainerLogic.InventoryService);
                    m_pigPower = (int)TeamPowerByDifficulty(3 - m_selectedDifficulty, level);
                    break;

                // Dynamic progression based
                case PELVAVIO.Shared.vLatest.Generic.RelativeLevelType.RelativeToProgression:
                    level += DIContainer.Player.GetProgressionLevel(DIContainerLogic.InventoryService);
                    m_pigPower = (int)TeamPowerByDifficulty(3 - m_selectedDifficulty, level);
                    break;

                // events etc. based on balancing data base level
                default:
                    m_pigPower = (int)TeamPowerByDifficulty(3 - m_selectedDifficulty, level);
                    break;
            }
        }

        foreach (TextMeshProUGUI label in m_labelEnemyPower)
        {
            // Unity's implicit bool skips labels that are unassigned or destroyed.
            if (label)
            {
                label.text = m_pigPower.ToString();
            }
        }

        SetFlockerPowerLevel();
    }

    /// <summary>
    /// Sums the player's selected flockers, truncating each flocker's power before adding. So 120.7
    /// and 80.4 give 200, not 201.
    /// </summary>
    private int GetTeamPower()
    {
        List<int> teamList = DIContainer.Player.SelectedFlockerList;
        int power = 0;

        for (int i = 0; i < teamList.Count; i++)
        {
            int flockerUId = teamList[i];
            FlockerSharedGameData flockerData = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, flockerUId);
            power += (int)flockerData.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
        }
        return power;
    }

    /// <summary>
    /// Same truncating sum for any flocker list and inventory, used for PvP friends and arena
    /// opponents.
    /// </summary>
    private int GetTeamPower(List<int> selectedFlockers, InventorySharedGameData inventory)
    {
        int power = 0;

        for (int i = 0; i < selectedFlockers.Count; i++)
        {
            int flockerUId = selectedFlockers[i];
            FlockerSharedGameData flockerData = FlockerSharedGameData.GetFlockerByUniqueId(inventory, flockerUId);
            power += (int)flockerData.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
        }
        return power;
    }

    /// <summary>
    /// Chooses one table from the list named battle_prep_loot_preview_ plus the lower-case mission
    /// type, for example battle_prep_loot_preview_dungeon. The table index is 2 - index, so normal
    /// uses 0 and insane uses 2. Story and PvP always use 0 because their difficulty is fixed. Each
    /// preview container receives that single table.
    /// </summary>
    private void SetLootIcon()
    {
        int index = 2 - m_selectedDifficulty;
        if (m_hotspot.BalancingData.MissionType == MissionTemplateType.Story || m_hotspot.BalancingData.MissionType == MissionTemplateType.PvP)
        {
            index = 0;
        }

        List<LootDropTable> lootTables = null;
        DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetLootTable("battle_prep_loot_preview_" + m_hotspot.BalancingData.MissionType.ToString().ToLower(), out lootTables);

        for (int i = 0; i < m_lootPreviews.Count; ++i)
        {
            if (m_lootPreviews[i] == null)
            {
                continue;
            }

            // The list must hold more entries than the index. Otherwise each container logs an
            // error and stays unfilled.
            if (lootTables != null && lootTables.Count > index)
            {
                if (m_hotspot.BalancingData.MissionType == MissionTemplateType.Event)
                {
                    // Event previews resolve the {event} placeholder in asset ids to the running
                    // event's asset base id.
                    Dictionary<string, string> replacements = new Dictionary<string, string>();
                    replacements.Add("{event}", DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventBalanicng.AssetBaseId);

                    string providerName = "AssetProviderSprites";

                    m_lootPreviews[i].FillCustomSlots(m_hotspotMarker, new List<LootDropTable> {lootTables[index]}, providerName, replacements);
                }
                else
                {
                    m_lootPreviews[i].FillCustomSlots(m_hotspotMarker, new List<LootDropTable> {lootTables[index]}, "AssetProviderSprites");
                }

            }
            else
            {
                Debug.LogError("Unable to locate loot table \"battle_prep_loot_preview_" + m_hotspot.BalancingData.MissionType.ToString().ToLower() + "\" containing loot preview asset identifiers!");
            }
        }
    }

    /// <summary>
    /// Chooses the enemy icon and writes it to every enemy image: for PvP, the connected friend's
    /// strongest flocker; for other non-arena types, the hotspot's EnemyIconId. The arena branch
    /// writes into the flocker images by slot instead.
    /// </summary>
    private void SetPigIcon()
    {
        string assetId = string.Empty;

        if (m_hotspot.BalancingData.MissionType == MissionTemplateType.PvP)
        {
            if (m_hotspot.ConnectedFriends.Count < 1)
            {
                Debug.LogError("No valid opponent existing for pvp battle! Unable to set icon.");
                return;
            }

            FlockerSharedGameData flocker = FlockerSharedGameData.GetStrongestFlocker(m_hotspot.ConnectedFriends[0].Inventory, DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
            if (flocker != null)
            {
                assetId = flocker.BalancingData.AssetBaseId;
            }

        }
        else if (m_hotspot.BalancingData.MissionType == MissionTemplateType.Arena)
        {
            // Opponent slot 2 - i feeds flocker image i. Slots without player data are skipped.
            for (int i = 0; i < 3; i++)
            {
                if (m_arenaOpponents[2 - i].GetPlayerData() == null)
                {
                    continue;
                }

                FlockerSharedGameData flocker = FlockerSharedGameData.GetStrongestFlocker(m_arenaOpponents[2 - i].GetPlayerData().Inventory, DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
                if (flocker != null)
                {
                    assetId = flocker.BalancingData.AssetBaseId;

                    SetSprite(assetId, m_iconFlockers[i]);
                }
            }

            //never overwrite the info
            assetId = string.Empty;
        }
        else
        {
            assetId = m_hotspot.BalancingData.EnemyIconId;
        }

        if (!string.IsNullOrEmpty(assetId))
        {
            foreach (Image icon in m_iconEnemys)
            {
                SetSprite(assetId, icon);
            }
        }
        else
        {
            Debug.LogError("no asset id");
        }
    }

    /// <summary>
    /// Finds the selected flocker with the highest truncated power; because the comparison is
    /// strict, ties keep the earlier flocker. The icon loop reads the result directly, so at least
    /// one selected flocker must have power above zero.
    /// </summary>
    private void SetFlockerIcon()
    {
        List<int> teamList = DIContainer.Player.SelectedFlockerList;
        int power = 0;
        FlockerSharedGameData bestFlocker = null;

        for (int i = 0; i < teamList.Count; i++)
        {
            int flockerUId = teamList[i];
            FlockerSharedGameData flockerData = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, flockerUId);
            if ((int)flockerData.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider) > power)
            {
                bestFlocker = flockerData;
                power = (int)flockerData.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
            }
        }

        foreach (Image icon in m_iconFlockers)
        {
            SetSprite(bestFlocker.BalancingData.AssetBaseId, icon);
        }
    }

    /// <summary>
    /// Collects unlocked RegionCombatBonus perks grouped by application type, then shows one label
    /// for the first group below AllFlockers. Each perk's first parameter pair gives the combat
    /// skill id as key and the application type name as value; Enum.Parse throws if that name is
    /// not a member. The amount shown is the first parameter of the skill's first effect,
    /// truncated.
    /// </summary>
    private void SetZoneBonus()
    {
        Dictionary<PerkApplicationType, List<CombatSkillBalancingData>> regionBonus = new Dictionary<PerkApplicationType, List<CombatSkillBalancingData>>();

        foreach (PerkBalancingData perk in DIContainerBalancing.PerkBalancingDataProvider.GetBalancingDataList())
        {
            if (perk.PerkType != PELVAVIO.Shared.vLatest.Generic.PerkType.RegionCombatBonus || !DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, perk.UnlockRequirements))
            {
                continue;
            }

            KeyValuePair<string, string> firstPair = new KeyValuePair<string, string>();
            foreach (KeyValuePair<string, string> pair in perk.PerkParameters)
            {
                firstPair = pair;
                break;
            }

            string technical = firstPair.Value;
            PerkApplicationType ptype = (PerkApplicationType) Enum.Parse(typeof(PerkApplicationType), technical);

            if (!regionBonus.ContainsKey(ptype))
            {
                regionBonus.Add(ptype, new List<CombatSkillBalancingData>());
            }

            regionBonus[ptype].Add(DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(firstPair.Key));
        }

        // activate zone bonus
        if (regionBonus.Count <= 0 || m_zoneBonusRoot == null)
        {
            if (m_zoneBonusRoot != null)
                m_zoneBonusRoot.SetActive(false);

            return;
        }

        m_zoneBonusRoot.SetActive(true);

        //set zone bonus infos
        PerkApplicationType pApplicationType = PerkApplicationType.AllFlockers;
        CombatSkillBalancingData bestCombatSkill = null;

        foreach (KeyValuePair<PerkApplicationType, List<CombatSkillBalancingData>> skillCategory in regionBonus)
        {
            // Application types from AllFlockers upward are skipped. The first remaining
            // category and its first skill provide the label.
            if (skillCategory.Key >= PerkApplicationType.AllFlockers)
            {
                continue;
            }

            pApplicationType = skillCategory.Key;
            bestCombatSkill = skillCategory.Value[0];
            break;
        }

        // Only skipped types: no bonus to show.
        if (bestCombatSkill == null)
        {
            m_zoneBonusRoot.SetActive(false);
            return;
        }

        AttackEffectBalancingData effect = DIContainerBalancing.AttackEffectBalancingDataProvider.GetBalancingData(bestCombatSkill.Effects[0]);

        int bonusAmount = 0;
        foreach (KeyValuePair<string, float> pair in effect.Parameters)
        {
            bonusAmount = (int) pair.Value;
            break;
        }

        // The loca key drops ColorBonus from the type name: a type named XColorBonus gives
        // startcombat_regionbonus_x_label, with {value} formatted as a battle stat.
        string readable = pApplicationType.ToString().Replace("ColorBonus", string.Empty);
        Dictionary<string, string> replacements = new Dictionary<string, string>()
        {
            {"{value}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(bonusAmount)}
        };

        m_labelzonePowerBonus.text = DIContainer.GetLocaService().Tr("startcombat_regionbonus_" + readable.ToLower() + "_label", replacements);
    }

    /// <summary>
    /// The left panel shows ConnectedFriends[0] and the right panel ConnectedFriends[1], matching
    /// m_selectedFriend values 0 and 1. A panel is switched on only when its friend exists, and
    /// this method never switches a panel off.
    /// </summary>
    private void SetCoopPartnerData()
    {
        if (m_coopPartnerRight != null)
        {
            if (m_hotspot.ConnectedFriends.Count > 1)
            {
                m_coopPartnerRight.gameObject.SetActive(true);
                m_coopPartnerRight.SetData(m_hotspot.ConnectedFriends[1]);
            }
        }

        if (m_coopPartnerLeft != null)
        {
            if (m_hotspot.ConnectedFriends.Count > 0)
            {
                m_coopPartnerLeft.gameObject.SetActive(true);
                m_coopPartnerLeft.SetData(m_hotspot.ConnectedFriends[0]);
            }
        }
    }

    /// <summary>
    /// The lock overlay depends on the current difficulty, so MoveLeverToSlot calls this again
    /// after each lever move.
    /// </summary>
    private void SetAutoBattleLock()
    {
        if (m_autoBattleLock != null)
        {
            if (CheckAutoBattleRequirements())
            {
                m_autoBattleLock.SetActive(false);
            }
            else
            {
                m_autoBattleLock.SetActive(true);
            }
        }
    }



    /// <summary>
    /// Shows the time left on the scout target's lifetime timer, keyed by the target's unique id,
    /// in the largest whole unit. Under a minute shows &lt;1min, 90 minutes shows 1h and 30 hours
    /// shows 1d; values are truncated, not rounded. Without a marker, label or timer, the label
    /// keeps its previous text.
    /// </summary>
    private void SetAndActivateTimer()
    {
        if (m_hotspotMarker == null || m_labelLifetimeTimer == null)
        {
            return;
        }


        TimerSharedGameData timerData;
        if (!DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory, "timer_scout_target_lifetime", m_hotspotMarker.GetScoutTarget().Model.Data.UniqueId.ToString(), out timerData))
        {
            return;
        }

        var timespan = timerData.TimeLeftTillFinished(DIContainer.Player.Inventory);

        if (timespan.TotalSeconds < 60)
            m_labelLifetimeTimer.text = "<1min";
        else if (timespan.TotalMinutes < 60)
            m_labelLifetimeTimer.text = ((int)timespan.TotalMinutes).ToString() + "min";
        else if (timespan.TotalHours < 24)
            m_labelLifetimeTimer.text = ((int)timespan.TotalHours).ToString() + "h";
        else
            m_labelLifetimeTimer.text = ((int)timespan.TotalDays).ToString() + "d";
    }


    private IEnumerator UpdateTimerCoroutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
        }
    }

    private void SetMissionDescription()
    {
    }

    /// <summary>
    /// Stores the index and sends it to the root animator's Difficulty value with a SetDifficulty
    /// trigger. The lever is snapped to a stored angle without a tween.
    /// </summary>
    public void SetDifficulty(int index)
    {
        m_leverTween.transform.localEulerAngles = new Vector3(0, 0, m_leverPositions[m_selectedDifficulty]);
        m_selectedDifficulty = index;

        m_rootAnimator.SetInteger("Difficulty", m_selectedDifficulty);
        m_rootAnimator.SetTrigger("SetDifficulty");


    }

    /// <summary>
    /// Slot handlers ignore Story and PvP hotspots, whose difficulty is fixed. They also ignore
    /// clicks while a lever tween runs and clicks on the slot already chosen. Easy is the highest
    /// index, so a move to it is always flagged clockwise.
    /// </summary>
    public void OnEasySlotClicked()
    {
        if (m_hotspot != null)
        {
            if (m_hotspot.BalancingData.MissionType == MissionTemplateType.Story || m_hotspot.BalancingData.MissionType == MissionTemplateType.PvP)
            {
                return;
            }
        }
        if (m_selectedDifficulty == 2 || m_leverAnimationRunning)
        {
            return;
        }

        m_selectedDifficulty = 2;
        m_clockwiseRotation = true;

        MoveLeverToSlot();
    }

    public void OnHardSlotClicked()
    {
        if (m_hotspot != null)
        {
            if (m_hotspot.BalancingData.MissionType == MissionTemplateType.Story || m_hotspot.BalancingData.MissionType == MissionTemplateType.PvP)
            {
                return;
            }
        }
        if (m_selectedDifficulty == 1 || m_leverAnimationRunning)
        {
            return;
        }

        // Hard sits between the other two slots, so the flag is true only when coming from insane
        // (index 0).
        m_clockwiseRotation = m_selectedDifficulty == 0;
        m_selectedDifficulty = 1;

        MoveLeverToSlot();
    }

    public void OnInsaneSlotClicked()
    {
        if (m_hotspot != null)
        {
            if (m_hotspot.BalancingData.MissionType == MissionTemplateType.Story || m_hotspot.BalancingData.MissionType == MissionTemplateType.PvP)
            {
                return;
            }
        }
        if (m_selectedDifficulty == 0 || m_leverAnimationRunning)
        {
            return;
        }

        m_selectedDifficulty = 0;
        // Insane is index 0, so every move to it is flagged the other way.
        m_clockwiseRotation = false;

        MoveLeverToSlot();
    }

    /// <summary>
    /// Checks every open requirement first. The first unmet one stops the start, and for dungeons
    /// it also shows the missing currency info.
    /// </summary>
    public void OnBattleStart()
    {
        if (m_hotspot.BalancingData.OpenRequirements != null && m_hotspot.BalancingData.OpenRequirements.Count > 0)
        {
            foreach (Requirement r in m_hotspot.BalancingData.OpenRequirements)
            {
                if (!DIContainerLogic.RequirementService.CheckRequirement(DIContainer.Player, r))
                {
                    if (m_hotspot.BalancingData.MissionType == MissionTemplateType.Dungeon)
                    {
                        UIRoot.ShowMissingCurrencyInfo(r);
                    }
                    return;
                }
            }
        }

        // Story always uses index 2, so it does not overwrite the choice saved for other missions.
        if (m_hotspot.BalancingData.MissionType != MissionTemplateType.Story) 
        {
            DIContainer.PersistantKeyValueStorage.SetInt("lastDifficulty", m_selectedDifficulty);
            DIContainer.PersistantKeyValueStorage.Save((bool b) => { });
        }
        // The screen is removed before the battle request. The marker's spawn location is then
        // saved under lastlocation.
        m_UiRoot.RemoveUiState();
        if (m_hotspotMarker != null)
        {
            DIContainer.PersistantKeyValueStorage.SetString("lastlocation", m_hotspotMarker.GetScoutTarget().Model.Data.SpawnLocationId);
            DIContainer.PersistantKeyValueStorage.Save((bool b) => { });
        }

        // The partner argument is the chosen co-op friend, the PvP friend or the arena opponent of
        // the current slot. It is null for other types and for an invalid co-op choice.
        FriendSharedGameData coopPartner = null;
        if (m_hotspot.BalancingData.MissionType == MissionTemplateType.CoOp)
        {
            if (m_selectedFriend >= 0 && m_selectedFriend < m_hotspot.ConnectedFriends.Count)
            {
                coopPartner = m_hotspot.ConnectedFriends[m_selectedFriend];
            }
            else
            {
                Debug.LogError("Invalid friend selected! " + (m_selectedFriend + 1) + " of " + m_hotspot.ConnectedFriends.Count);
            }
        }
        else if (m_hotspot.BalancingData.MissionType == MissionTemplateType.PvP)
        {
            if (m_hotspot.ConnectedFriends.Count > 0)
            {
                coopPartner = m_hotspot.ConnectedFriends[0];
            }
        }
        else if (m_hotspot.BalancingData.MissionType == MissionTemplateType.Arena)
        {
            coopPartner = m_arenaOpponents[2 - m_selectedDifficulty].GetPlayerData();
        }

        // The difficulty number is 2 - index + 1: normal gives 1, hard gives 2 and insane gives 3.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>().StartBattleOnPlayground(
                                                                        m_hotspot.Data.NameId,
                                                                        m_hotspot.Data.UniqueId,
                                                                        2 - m_selectedDifficulty + 1,
                                                                        coopPartner
                                                                        );
    }

    /// <summary>
    /// Auto battle is limited to Combat and CoOp missions and to difficulties whose unlock
    /// requirements the player meets.
    /// </summary>
    public void OnAutoBattleStart()
    {
        if (m_hotspot.BalancingData.MissionType != MissionTemplateType.Combat && m_hotspot.BalancingData.MissionType != MissionTemplateType.CoOp)
        {
            Debug.LogError("Cannot use auto battle feature for mission type " + m_hotspot.BalancingData.MissionType);
            return;
        }

        if (!CheckAutoBattleRequirements())
        {
            DebugLog.Error("Player does not have sufficient requirements for autobattle");
            return;
        }

        FriendSharedGameData coopPartner = null;
        if (m_hotspot.BalancingData.MissionType == MissionTemplateType.CoOp)
        {
            if (m_selectedFriend >= 0 && m_selectedFriend < m_hotspot.ConnectedFriends.Count)
            {
                coopPartner = m_hotspot.ConnectedFriends[m_selectedFriend];
            }
            else
            {
                Debug.LogError("Invalid friend selected! " + (m_selectedFriend + 1) + " of " + m_hotspot.ConnectedFriends.Count);
            }
        }

        StartCoroutine(OpenAutoBattleUiCoroutine(coopPartner));
    }

    private IEnumerator OpenAutoBattleUiCoroutine(FriendSharedGameData coopPartner)
    {
        // Loads the AutoFight scene if needed. It then hands over the hotspot, difficulty number
        // and partner, plus the first icon and power texts of this screen, before switching state.
        yield return StartCoroutine(m_UiRoot.LoadUISceneOnDemandIfNecessary("AutoFight"));

        AutoBattleUI ui = m_UiRoot.GetUiChildForState("AutoFight").GetComponent<AutoBattleUI>();
        ui.Init(m_hotspot, m_hotspotMarker, 2 - m_selectedDifficulty + 1, coopPartner);
        ui.InitVisual(m_iconFlockers[0].sprite, m_iconEnemys[0].sprite, m_labelFlockerPower[0].text, m_labelEnemyPower[0].text);
        m_uiChild.SwitchUiState("AutoFight");
    }

    /// <summary>
    /// Choosing a side hides the other partner panel and adds this partner's best flocker power to
    /// the player label.
    /// </summary>
    public void OnCoopPartnerRight()
    {
        if (m_hotspot.BalancingData.MissionType != MissionTemplateType.CoOp)
        {
            return;
        }

        m_selectedFriend = 1;
        SetCoopFriendSelectionState(false);
    }

    public void OnCoopPartnerLeft()
    {
        if (m_hotspot.BalancingData.MissionType != MissionTemplateType.CoOp)
        {
            return;
        }

        m_selectedFriend = 0;
        SetCoopFriendSelectionState(false);
    }

    public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        // Cleared first so the next show waits for fresh data.
        m_dataSet = false;

        if (m_impacter != null)
        {
            m_impacter.enabled = false;
        }
        
        StartCoroutine(RemoveUiStateCoroutine(_eMenuTransition));
    }

    /// <summary>
    /// Fires Hide and polls each frame until the Visibility layer is Hidden. It then stops the
    /// presenter render and reports the removal as finished.
    /// </summary>
    private IEnumerator RemoveUiStateCoroutine(MenuAnimationTransition menuTransition)
    {
        if (anim.runtimeAnimatorController != null)
        {
            anim.SetTrigger("Hide");

            while (!anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility")).IsName("Hidden"))
            {
                yield return null;
            }
        }

        StopRenderingStoryPresenter();
        m_uiChild.OnRemoveFinished();
    }

    /// <summary>
    /// Non-co-op missions clear both partner flags. With set true (from ResetUIState), the chosen
    /// side's flag is raised and the other lowered. With set false (from a partner click), the
    /// other panel's animator gets Hide. With no choice, both sides stay up. In every co-op case
    /// the player power label is recomputed.
    /// </summary>
    private void SetCoopFriendSelectionState(bool set)
    {
        if (m_hotspot.BalancingData.MissionType != MissionTemplateType.CoOp)
        {
            anim.SetBool("LeftCoop", false);
            anim.SetBool("RightCoop", false);
            return;
        }

        if (m_buttonsAnimator != null)
        {
            // The battle buttons appear only after a partner has been chosen.
            if (m_selectedFriend != -1)
            {
                m_buttonsAnimator.SetTrigger("Show");
            }
        }

        anim.SetBool("ChoosePlayer", false);

        if (m_selectedFriend == 0)
        {
            if (set)
            {
                anim.SetBool("LeftCoop", true);
                anim.SetBool("RightCoop", false);
            }
            else
            {
                StartCoroutine(HideAndDisable(m_coopPartnerRightAnimator));
            }
        }
        else if (m_selectedFriend == 1)
        {
            if (set)
            {
                anim.SetBool("LeftCoop", false);
                anim.SetBool("RightCoop", true);
            }
            else
            {
                StartCoroutine(HideAndDisable(m_coopPartnerLeftAnimator));
            }
        }
        else
        {
            anim.SetBool("LeftCoop", true);
            anim.SetBool("RightCoop", true);
        }

        SetFlockerPowerLevel();
    }

    /// <summary>
    /// Renders the presenter model into the raw image. The special id team_leader resolves to the
    /// first selected flocker's name id, so the team needs at least one member. The id is tried as
    /// a flocker first, then as a pig, and the model key is its asset id plus _UI. An id found in
    /// neither is rendered with an empty content list.
    /// </summary>
    private void SetStoryPresenter()
    {
        if (string.IsNullOrEmpty(m_hotspot.BalancingData.PresenterId))
        {
            return;
        }

        List<ContentNameAndModelPair> content = new List<ContentNameAndModelPair>();

        string id = m_hotspot.BalancingData.PresenterId;

        if (id == "team_leader")
        {
            int firstFlocker = DIContainer.Player.SelectedFlockerList[0];
            FlockerSharedGameData flocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, firstFlocker);
            id = flocker.BalancingData.NameId;
        }

        PigBalancingData pig = null;
        FlockerBalancingData fb = null;
        if (DIContainerBalancing.FlockerBalancingDataProvider.TryGetBalancingData(id, out fb))
        {
            FlockerSharedGameData data = new FlockerSharedGameData(id, DIContainerBalancing.FlockerBalancingDataProvider);

            if (data == null)
            {
                Debug.LogError("Unable to load FlockerSharedGameData for specified story presenter " + id +"!");
                return;
            }

            content.Add(new ContentNameAndModelPair(data.BalancingData.AssetBaseId + "_UI", data));
        }
        else if (DIContainerBalancing.PigBalancingDataProvider.TryGetBalancingData(id, out pig))
        {
            // The pig model is built from a participant object that carries only the name id.
            PigGameData data = new PigGameData(pig, new PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatParticipantSharedDataObject {NameId = pig.NameId}, 0, 1);

            if (data == null)
            {
                Debug.LogError("Unable to load FlockerSharedGameData for specified story presenter " + id + "!");
                return;
            }

            content.Add(new ContentNameAndModelPair(data.BalancingData.CharacterAssetId + "_UI", data));
        }
            
         
        m_uiChild.m_RenderTextureManager.RenderContent("StoryPresenter", content, m_iconStoryPresenter);
    }

    private void StopRenderingStoryPresenter()
    {
        m_uiChild.m_RenderTextureManager.StopRenderContent("StoryPresenter");
    }

    /// <summary>
    /// Player power is the team sum plus the selected partner's best flocker power. For example,
    /// 900 plus a left partner at 300 gives 1200; with no partner it is the team sum alone.
    /// </summary>
    private void SetFlockerPowerLevel()
    {
        int playerPower = GetTeamPower();

        if (m_selectedFriend == 1)
        {
            playerPower += m_coopPartnerRight.BestFlockerPower;
        }
        else if (m_selectedFriend == 0)
        {
            playerPower += m_coopPartnerLeft.BestFlockerPower;
        }

        foreach (TextMeshProUGUI label in m_labelFlockerPower)
        {
            if (label)
            {
                label.text = playerPower.ToString();
            }
        }
    }

    /// <summary>
    /// Sends Hide to a partner animator. A missing animator is ignored.
    /// </summary>
    private IEnumerator HideAndDisable(Animator anim)
    {
        if (anim == null)
        {
            yield break;
        }
        anim.SetTrigger("Hide");
    }

    /// <summary>
    /// Both partner panels are hidden first. Leaving a paid arena screen asks for confirmation,
    /// naming the amount and the currency from the requirement's item data; confirming switches to
    /// the PvPArena state. If the item data is missing, the screen simply closes.
    /// </summary>
    public void OnClickedClose()
    {
        if (m_coopPartnerRightAnimator != null)
        {
            m_coopPartnerRightAnimator.SetTrigger("Hide");
        }
        if (m_coopPartnerLeftAnimator != null)
        {
            m_coopPartnerLeftAnimator.SetTrigger("Hide");
        }

        if (m_hotspot.BalancingData.MissionType == MissionTemplateType.Arena && m_usedBuyRequirement != null)
        {
            BasicItemBalancingData bibd = DIContainerBalancing.BasicItemBalancingDataProvider.GetBalancingData(m_usedBuyRequirement.NameId);

            if (bibd == null)
            {
                m_uiChild.RemoveCurrentUiState();
                return;
            }

            Dictionary<string, string> replaceDictionary = new Dictionary<string, string>();
            replaceDictionary.Add("{amount}", DIContainer.NumberFormatProvider.GetResourceAmountFormat((int)m_usedBuyRequirement.Value));
            replaceDictionary.Add("{currency}", DIContainer.GetLocaService().Tr((bibd).LocaBaseId + "_name"));

            UIRoot.ShowConfirmationPopup(DIContainer.GetLocaService().Tr("common_warning_confirmation_leavepvpbps_header"), DIContainer.GetLocaService().Tr("common_warning_confirmation_leavepvpbps_label", replaceDictionary),
            delegate
            {
                ReturnToArena();
            }, null, false);

            return;
        }


        m_uiChild.RemoveCurrentUiState();
    }

    private void ReturnToArena()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        uiRoot.SwitchUiState("PvPArena");

    }

    /// <summary>
    /// Tweens the lever from its current angle to the slot for m_selectedDifficulty, in the
    /// direction given by m_clockwiseRotation. Euler angles come back in the range 0 to 360, so a
    /// start above 180 is shifted down: 340 becomes -20. If the end lies on the wrong side for the
    /// wanted direction, it is moved by 360.
    /// </summary>
    private void MoveLeverToSlot()
    {
        m_leverAnimationRunning = true;

        m_leverTween.m_StartRotation = new Vector3(0, 0, m_leverTween.transform.localEulerAngles.z);
        m_leverTween.m_EndRotation = new Vector3(0, 0, m_leverPositions[m_selectedDifficulty]);

        

        if (m_leverTween.m_StartRotation.z > 180)
            m_leverTween.m_StartRotation.z -= 360;

        // apply clockwise rotation animation
        if (m_clockwiseRotation && m_leverTween.m_StartRotation.z > m_leverTween.m_EndRotation.z)
        {
            m_leverTween.m_EndRotation = new Vector3(0, 0, m_leverPositions[m_selectedDifficulty] + 360);
        }
        // apply counter-clockwise rotation animation
        else if (!m_clockwiseRotation && m_leverTween.m_StartRotation.z < m_leverTween.m_EndRotation.z)
        {
            m_leverTween.m_EndRotation = new Vector3(0, 0, m_leverPositions[m_selectedDifficulty] - 360);
        }

        // Duration grows with distance: 60 degrees at 15 degrees per second takes 4 seconds.
        m_leverTween.m_DurationInSeconds = Mathf.Abs(m_leverTween.m_EndRotation.z - m_leverTween.m_StartRotation.z) / m_rotationTweenVelocityPerSecond;
        // The handler removes itself when it runs, so each move adds one subscription and then
        // drops it again.
        m_leverTween.Finished += OnLeverTweenAnimationFinished;
        m_leverTween.Play();
        // If the tween is not playing right after Play, the finish handler runs at once. That
        // clears the running flag and removes the subscription.
        if (!m_leverTween.IsPlaying)
        {
            OnLeverTweenAnimationFinished();
        }

        SetAutoBattleLock();
    }

    /// <summary>
    /// Fires the lever lock animation for the direction travelled. When the slot changed, the root
    /// animator gets Count - 1 - index (with three slots, index 0 gives 2), and then the power
    /// labels are refreshed for the new difficulty.
    /// </summary>
    private void OnLeverTweenAnimationFinished()
    {
        m_leverTween.Finished -= OnLeverTweenAnimationFinished;
       
        if ((bool)m_rootAnimator)
        { 
            m_rootAnimator.SetTrigger(m_clockwiseRotation ? "LockLever_ToLeft" : "LockLever_ToRight");
        }

        if (m_leverPositionIndex != m_selectedDifficulty)
        {
            m_rootAnimator.SetInteger("Difficulty", m_leverPositions.Count - 1 - m_selectedDifficulty);
            m_leverPositionIndex = m_selectedDifficulty;
        }

        m_leverAnimationRunning = false;
        UpdateData();
    }

    /// <summary>
    /// Finds the slot angle nearest the current lever angle whose button is interactable, using the
    /// signed shortest difference from Mathf.DeltaAngle. It returns true when that difference is
    /// positive: moving from 350 to a slot at 10 gives a delta of 20, so true.
    /// </summary>
    private bool GetNearestLeverSlot(out int bestIndex)
    {
        float currentStep = m_leverTween.transform.localEulerAngles.z;

        float bestDistance = float.MaxValue;
        bool bestClockwiseDirection = true;
        bestIndex = -1;

        for (int i = 0; i < m_leverPositions.Count; i++)
        {
            float deltaAngle = Mathf.DeltaAngle(currentStep, m_leverPositions[i]);
            float absDeltaAngle = Mathf.Abs(deltaAngle);
            if (absDeltaAngle < bestDistance && m_difficultyButtons[m_leverPositions.Count - 1 - i].interactable)
            {
                bestDistance = absDeltaAngle;
                bestIndex = i;
                bestClockwiseDirection = deltaAngle > 0;
            }
        }
        return bestClockwiseDirection;
    }

    public void OnLeverDragEnded()
    {
        if (m_hotspot != null)
        {
            if (m_hotspot.BalancingData.MissionType == MissionTemplateType.Story || m_hotspot.BalancingData.MissionType == MissionTemplateType.PvP)
            {
                return;
            }
        }
        if (!m_isLeverDragged)
        {
            return;
        }

        m_isLeverDragged = false;

        m_rootAnimator.SetBool("Knob_Pressed", false);

        if ((bool)m_leverAnimator)
        {
            m_leverAnimator.SetBool("Highlight", false);
            m_leverAnimator.SetBool("Press", false);
        }

        // The nearest slot is written straight into m_selectedDifficulty before the lever tweens
        // to it.
        m_clockwiseRotation = GetNearestLeverSlot(out m_selectedDifficulty);
        MoveLeverToSlot();
    }

    public void OnLeverDragStart()
    {
        if (m_hotspot != null)
        {
            if (m_hotspot.BalancingData.MissionType == MissionTemplateType.Story || m_hotspot.BalancingData.MissionType == MissionTemplateType.PvP)
            {
                return;
            }
        }
        if (m_isLeverDragged)
        {
            return;
        }

        m_isLeverDragged = true;
        m_rootAnimator.SetBool("Knob_Pressed", true);

        if ((bool)m_leverAnimator)
        {
            m_leverAnimator.SetBool("Highlight", true);
            m_leverAnimator.SetBool("Press", true);
        }
    }

    /// <summary>
    /// Turns the pointer position into a lever angle. The angle is measured between straight up and
    /// the pointer's offset from the lever pivot on screen, from 0 to 180, and made negative when
    /// the pointer is on the right half of the screen. The result is clamped to the first and last
    /// slot angles and applied directly, without a tween.
    /// </summary>
    public void HandleLeverDrag(BaseEventData data)
    {
        if (m_hotspot != null)
        {
            if (m_hotspot.BalancingData.MissionType == MissionTemplateType.Story || m_hotspot.BalancingData.MissionType == MissionTemplateType.PvP)
            {
                return;
            }
        }
        Vector2 newStep = Input.mousePosition;

        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        Camera camera = uiRoot.m_InterfaceCamera;

        anchorPos = camera.WorldToScreenPoint(m_leverTween.transform.position);

        float angle = Vector2.Angle(new Vector2(0, 300), newStep - anchorPos);

        if (Input.mousePosition.x > Screen.width / 2)
        {
            angle = -angle;
        }

        if (angle < m_leverPositions[0])
        {
            angle = m_leverPositions[0];
        }
        if (angle > m_leverPositions[m_leverPositions.Count - 1])
        {
            angle = m_leverPositions[m_leverPositions.Count - 1];
        }

        m_leverTween.transform.localEulerAngles = new Vector3(0, 0, angle);
    }

    /// <summary>
    /// Swaps this screen for the team manager, opening its Team tab with a return path to battle
    /// preparation. It then reports entry to the teammanager state as a quest trigger.
    /// </summary>
    public void EditTeam()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        uiRoot.RemoveUiState(true);
        uiRoot.AddUiState("TeamManager");

        UIChild child = uiRoot.GetUiChildForState("TeamManager");

        TeamManagerMainUI[] teamManager = child.GetComponentsInChildren<TeamManagerMainUI>(true);
        if (teamManager.Length > 0)
        {
            teamManager[0].SetTab("Team");
            teamManager[0].SetBattlePrepReturn();
        }

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().RegisterClientTrigger(new PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.QuestTriggerSetup(PELVAVIO.Shared.vLatest.BalancingData.TargetType.EnterUiState, "teammanager"));
    }


    /// <summary>
    /// Loads a sprite by name from the sprite asset provider, letting an IconPlacementHandler on
    /// the image adjust the name first. A missing image is ignored, and an object that is not a
    /// Sprite yields null.
    /// </summary>
    public void SetSprite(string spriteName, Image image)
    {
        if (!image)
            return;

        IconPlacementHandler handler = image.GetComponent<IconPlacementHandler>();
        if (handler != null)
        {
            image.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(handler.GetIconNameAdjustments(spriteName)) as Sprite;
        }
        else
        {
            image.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(spriteName) as Sprite;
        }
    }

    /// <summary>
    /// Indexes 2, 1 and 0 map to the normal, hard and insane unlock requirement lists. If the list
    /// is not found, the check passes after logging an error.
    /// </summary>
    private bool CheckAutoBattleRequirements()
    {
        string diff = "normal";
        switch (m_selectedDifficulty)
        {
            case 2:
                diff = "normal";
                break;
            case 1:
                diff = "hard";
                break;
            case 0:
                diff = "insane";
                break;
        }

        List<Requirement> instaReq = null;
        DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetRequirements("instabattle_unlock_" + diff, out instaReq);

        if (instaReq != null)
        {
            return DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, instaReq);
        }
        else
        {
            Debug.LogError("Unable to find requirements for instabattle_unlock_" + diff + "! Check succeeds automatically.");
            return true;
        }
    }

    private IEnumerator GoToAutoBattle()
    {
        yield return StartCoroutine(m_UiRoot.LoadUISceneOnDemandIfNecessary("AutoFight"));

        AutoBattleUI ui = m_UiRoot.GetUiChildForState("AutoFight").GetComponent<AutoBattleUI>();
        ui.Init(m_hotspot, m_hotspotMarker, 2 - m_selectedDifficulty + 1);
        ui.StartAutoBattle();

        m_UiRoot.AddUiState("AutoFight");
    }

    public void OnOpponentsFrienddatasReceived(Dictionary<string, List<string>> opponents, FetchFriendsSharedDataObject result)
    {

    }

    /// <summary>
    /// A hidden slot also disables its difficulty button, so GetNearestLeverSlot skips that slot.
    /// </summary>
    private void SetArenaOpponentNoMatch(PlayerListItem playerListItem, AnimatedButton difficultyButton)
    {
        playerListItem.gameObject.SetActive(false);
        difficultyButton.interactable = false;
    }
    /// <summary>
    /// Builds a friend object from the opponent's public data and inventory, hands it to the list
    /// item and shows the first selected flocker's icon. The opponent therefore needs at least one
    /// selected flocker.
    /// </summary>
    private void SetArenaOpponent(PublicPlayerSharedDataObject player, PlayerListItem opponent, Image icon)
    {
        InventorySharedGameData opponentInventory = new InventoryGameData(player.PublicInventory, DIContainerBalancing.InventoryBalancingDataProvider).SetInventoryService(DIContainerLogic.InventoryService);

        opponent.gameObject.SetActive(true);
        opponentInventory.FillDictionary(player.PublicInventory);
        FriendSharedGameData friend = new PELVAVIO.Shared.vLatest.SharedGameData.Friends.FriendSharedGameData(player);
        friend.SetInventory(opponentInventory);
        opponent.SetData(null, friend);

        List<int> flockerUIds = opponent.GetPlayerData().Data.SelectedFlockers;
        int flockerUId = flockerUIds[0];
        FlockerSharedGameData flockerData = FlockerSharedGameData.GetFlockerByUniqueId(opponent.GetPlayerData().Inventory, flockerUId);

        SetSprite(flockerData.BalancingData.AssetBaseId, icon);
    }

    /// <summary>
    /// Opens player info for the opponent in the current difficulty slot.
    /// </summary>
    public void OnViewOpponentTeamClicked()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerInfoMainUI>().SetData(m_arenaOpponents[2 - m_selectedDifficulty].GetPlayerData());
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("PlayerInfo");
    }

    /// <summary>
    /// The shared request flag blocks repeat taps while any server request is marked as running.
    /// The response handler clears it.
    /// </summary>
    public void OnChangeOpponentsClicked()
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            return;
        }
        DIContainerWeb.IsRequestRunningOnServer = true;

        DIContainerWeb.LogicLayer.GetLeaguePvPOpponents(true, OnLeagueOpponentsReceived);
    }

    /// <summary>
    /// The flag is cleared before the error checks, so a failed response also unblocks the button.
    /// On success the new opponents are applied to the player, and the slots are refilled with the
    /// earlier buy requirement. Arena screens restart WaitForOpponents by name so only one poll
    /// runs at a time.
    /// </summary>
    public void OnLeagueOpponentsReceived(GetLeaguePvPOpponentsSharedDataObject result)
    {
        DIContainerWeb.IsRequestRunningOnServer = false;
        if (!DIContainerWeb.GetAndHandleServerErrors(result.ServerError))
        {
            DIContainer.Logger.Error("OnLeagueOpponentsReceived ServerError : " + result.ServerError);
            return;
        }
        if (result.Error != PELVAVIO.Shared.vLatest.Generic.GetPvPOpponentError.None)
        {
            DIContainer.Logger.Error("OnLeagueOpponentsReceived Error : " + result.Error);
            return;
        }

        result.ApplyChangesOnPlayer(
            DIContainer.Player,
            DIContainerLogic.InventoryService,
            DIContainer.TimingService,
            DIContainerBalancing.QuestBalancingDataProvider,
            DIContainerBalancing.TaskBalancingDataProvider,
            DIContainerBalancing.LeagueSetupBalancingDataProvider,
            DIContainerBalancing.LeagueBalancingDataProvider,
            DIContainer.Logger);

        StartCoroutine(SetArenaData(result.Opponents, m_usedBuyRequirement));
        if (m_hotspot.BalancingData.MissionType == MissionTemplateType.Arena)
        {
            StopCoroutine("WaitForOpponents");
            StartCoroutine("WaitForOpponents");
        }
        else
        {
            ResetUIState();
        }
    }
}
