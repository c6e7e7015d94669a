/*
 * Runs the screen shown before a battle on a map hotspot. SetData stores the hotspot, maps its
 * mission type to a start state and calls ResetUIState, which fills the portraits, powers, danger
 * level, loot, rule text, presenter and animator flags. For arena missions, SetArenaData later
 * fetches the opponents' public data from the server, fills three opponent slots and refreshes the
 * screen again. The selected difficulty, the chosen coop friend and the two computed powers are
 * shared state read by the label, icon and start methods. OnBattleStart and the auto battle screen
 * pass the difficulty on as a one-based level.
 */
using Chimera.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using System.Linq;
using PELVAVIO.Shared.vLatest.SharedGameData.League;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;

public class BattlePreparationMainUI : BaseUIScene
{

    /// <summary>
    /// Root animator whose bools select the visible panels: PvP, Coop, Story, Dungeon, SpecialRule,
    /// OpponentChangeable, Tutorial and AutoBattle. ResetRootAnimatorStateBools clears all of them
    /// except AutoBattle before each refresh.
    /// </summary>
    [SerializeField]
    [Header("General")]
    Animator m_rootAnimator;
    [SerializeField]
    TMPro.TextMeshProUGUI m_labelSpeechBubble;
    /// <summary>
    /// SetLootIcon skips null entries and gives every other preview the same single loot table row
    /// for the current difficulty.
    /// </summary>
    [SerializeField]
    List<LootPreviewContainer> m_lootPreviews;
    [SerializeField]
    RawImage m_StoryPresenterImage;
    [SerializeField]
    TMPro.TextMeshProUGUI m_specialRuleLabel;
    [SerializeField]
    GameObject m_EditTeamButton;
    [SerializeField]
    AvatarDisplay m_wordPvPAvatarDisplay;
    [SerializeField]
    GameObject m_enemyInfoButton;

    [SerializeField]
    TMPro.TextMeshProUGUI m_startCombatLabel;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_dungeonCostLabel;
    /// <summary>
    /// Receives the IsBoss bool and the OpponentDangerLevel integer (0 to 2). Both setters return
    /// early when this animator is not assigned.
    /// </summary>
    [SerializeField]
    Animator m_powerDisplayAnimator; 
    [SerializeField]
    UnityEvent OnEditTeamEvent;
    [SerializeField]
    [Header("Flocker Dispaly")]
    Image m_iconFlockerPortrait;
    [SerializeField]
    TMPro.TextMeshProUGUI m_powerLabelFlocker;
    [SerializeField]
    [Header("Enemy Display")]
    Image m_iconEnemyPortrait;
    [SerializeField]
    TMPro.TextMeshProUGUI m_powerLabelEnemy;

    /// <summary>
    /// Arena opponent slots indexed by the zero-based difficulty, so slot 0 belongs to the first
    /// toggle. SetArenaData fills them and OnLeagueOpponentsReceived clears their models.
    /// WaitForOpponents polls slots 0 to 2 until all of them hold a model.
    /// </summary>
    [SerializeField]
    List<AvatarDisplay> m_arenaOpponents;
    /// <summary>
    /// Parallel to m_arenaOpponents: SetArenaData writes the player name of the opponent in slot i
    /// to entry i.
    /// </summary>
    [SerializeField]
    List<TMPro.TextMeshProUGUI> m_arenaNames;
    [SerializeField]
    Animator m_opponentAnimator;
    //CoopPartner
    [SerializeField]
    [Header("Coop Attributes")]
    CoopFriendUI m_coopPartnerRight;
    /// <summary>
    /// The left widget shows ConnectedFriends[0] and matches friend index 0. The right widget above
    /// shows ConnectedFriends[1] and matches index 1, as SetCoopPartnerData and
    /// SetFlockerPowerLabel pair them.
    /// </summary>
    [SerializeField]
    CoopFriendUI m_coopPartnerLeft;

    //Dungeon
    [Header("Coop Attributes")]
    [SerializeField]
    TMPro.TextMeshProUGUI m_dungeonKeyLabel;
    [SerializeField]
    TMPro.TextMeshProUGUI m_dungeonKeyPartLabel;
    /// <summary>
    /// Its fill shows dungeon key parts out of ten, computed as key_part / 10f.
    /// </summary>
    [SerializeField]
    Image m_dungeonKeyPartImage;

    /// <summary>
    /// Its IsWaiting bool follows SetChangeOpponentsWaiting while a new opponent set is being
    /// requested.
    /// </summary>
    [SerializeField]
    [Header("Arena Change Opponents")]
    Animator m_changeOpponentsButton;
    /// <summary>
    /// Hidden when the player's change-opponent requirement list is null or empty, which means the
    /// change is free.
    /// </summary>
    [SerializeField]
    GameObject m_changeOpponentsPriceRoot;
    [SerializeField]
    TMPro.TextMeshProUGUI m_changeOpponentsPriceLabel;
    [SerializeField]
    IconPlacementHandler m_changeOpponentsPriceIcon;

    /// <summary>
    /// SetNormalButtonState turns on and selects the arena toggle for Arena missions and this
    /// toggle for every other mission type.
    /// </summary>
    [SerializeField]
    AnimatedToggle m_normalToggle;
    [SerializeField]
    AnimatedToggle m_pvpNormalToggle;

    /// <summary>
    /// Made non-interactable while an opponent change is pending, unless the caller passes false
    /// for applyWaitingStateToStartButton.
    /// </summary>
    [SerializeField]
    AnimatedButton m_startCombatButton;


    /// <summary>
    /// Stays null until SetData runs, and AddUiStateCoroutine waits for it before going on. Nearly
    /// every setter below dereferences it.
    /// </summary>
    ScoutTargetHotspotSharedGameData m_hotSpot;
    ScoutTargetHotspotMarker m_hotSpotMarker;
    /// <summary>
    /// Index of the chosen coop friend, with -1 meaning none is chosen. Index 0 is
    /// ConnectedFriends[0] (left widget) and 1 is ConnectedFriends[1] (right widget). It is reset
    /// to -1 on opening and in SetData.
    /// </summary>
    int m_selectedFriendIndex = -1;

    /// <summary>
    /// Zero-based difficulty selection, also used as the index of the arena or PvP opponent. It is
    /// stored as is but passed to battle start, auto battle and TeamPowerByDifficulty as difficulty
    /// + 1.
    /// </summary>
    int m_currentSelectedDifficulty;
    /// <summary>
    /// Filled by SetFlockerPowerLabel and SetPigPowerLabel. The flocker power must be computed
    /// first because the pig power cap reads it, and both values feed the danger level and the
    /// tutorial choice.
    /// </summary>
    int m_flockerPower;
    int m_pigPower;
    
    bool m_waitingForOpponents;
    /// <summary>
    /// Derived from the mission type in SetData. Its name is appended to "CombatStartState" to
    /// build the tutorial guide key in AddUiStateCoroutine.
    /// </summary>
    CombatStartState m_combatStartState;

    /// <summary>
    /// Passed in by SetArenaData. When it is non-null on an arena hotspot, closing asks for
    /// confirmation that names its amount and currency.
    /// </summary>
    Requirement m_usedBuyRequirement;

    /// <summary>
    /// Registers this screen with MonoBehaviourRegistry so GetMonoBehaviour lookups can find it;
    /// OnDestroy removes it again.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    public void OnDestroy()
    {
        // monobehaviour registry is null on application quit
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<BattlePreparationMainUI>();
        }
    }

    /// <summary>
    /// Set when the screen opens. The next SetDifficulty call on an arena or unset hotspot clears
    /// it instead of firing the opponent Change trigger, so that first selection plays no change
    /// animation.
    /// </summary>
    bool m_blockInitalChange = false;

    /// <summary>
    /// Resets the difficulty and coop selection for a fresh opening and starts the show coroutine
    /// itself instead of calling the base transition. The substate change on the next line runs
    /// once StartCoroutine returns, which happens when the coroutine reaches its first yield.
    /// </summary>
    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        m_currentSelectedDifficulty = 0;
        m_selectedFriendIndex = -1;
        m_blockInitalChange = true;
        
        StartCoroutine(AddUiStateCoroutine(_eMenuTransition));
        m_uiChild.AdjustElementInfoToSubstate("Default");
    }

    public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartRemoveUiStateTransition(_eMenuTransition);
    }

    /// <summary>
    /// A non-arena mission just removes the current UI state, and an arena mission without a buy
    /// requirement returns to the arena. With a buy requirement, a popup fills {amount} with the
    /// requirement value cast to int and {currency} with the item's localized name. Only the
    /// confirm callback returns to the arena; the cancel callback is null.
    /// </summary>
    public void OnClickedClose()
    {
        if (m_hotSpot.BalancingData.MissionType != MissionTemplateType.Arena || (this.m_usedBuyRequirement == null))
        {
            if (m_hotSpot.BalancingData.MissionType == MissionTemplateType.Arena)
            {
                ReturnToArena();
            }
            else
            {
                m_uiChild.RemoveCurrentUiState();
            }
        }
        else
        {
            BasicItemBalancingData _buyItemBalancingData = DIContainerBalancing.BasicItemBalancingDataProvider.GetBalancingData(this.m_usedBuyRequirement.NameId);

            if (_buyItemBalancingData == null)
            {
                // should never be true;
                this.ReturnToArena();
                return;
            }

            // The keys include the braces because they are replaced literally inside the localized
            // label text.
            var _fillDictionary = new Dictionary<string, string>();
            _fillDictionary.Add("{amount}", DIContainer.NumberFormatProvider.GetResourceAmountFormat((int)this.m_usedBuyRequirement.Value));
            _fillDictionary.Add("{currency}", DIContainer.GetLocaService().Tr(_buyItemBalancingData.LocaBaseId + "_name"));

            // Show warning popup that battle preparation data will be lost.
            UIRoot.ShowConfirmationPopup
            (
                DIContainer.GetLocaService().Tr("common_warning_confirmation_leavepvpbps_header"),
                DIContainer.GetLocaService().Tr("common_warning_confirmation_leavepvpbps_label", _fillDictionary),
                () => { this.ReturnToArena(); },
                null
            ); 
        }
    }

    /// <summary>
    /// Removes this UI state, then has the arena screen initialize its data again, passing true.
    /// </summary>
    private void ReturnToArena()
    {
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        uiRoot.RemoveUiState(false);

        var _pvpArenaUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<PvPArenaUI>();
        _pvpArenaUI.InitializeData(true);
    }

    /// <summary>
    /// When an animator controller is assigned, it waits one frame, fires Show, enables the
    /// impacter and then polls the Visibility layer every frame. The loop ends once the current
    /// state is named or tagged Visible.
    /// </summary>
    protected override IEnumerator AddUiStateCoroutine(MenuAnimationTransition menuTransition)
    {
        if (anim.runtimeAnimatorController != null)
        {
            yield return null;
            anim.SetTrigger("Show");

            if (m_impacter != null)
            {
                m_impacter.enabled = true;
            }
            for (AnimatorStateInfo _stateInfo = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility")); !_stateInfo.IsName("Visible")
                        && !_stateInfo.IsTag("Visible"); _stateInfo = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility")))
            {
                yield return null;
            }
        }

        // Blocks until SetData has supplied a hotspot, since every step below reads it.
        yield return new WaitUntil(() => {
            return m_hotSpot != null;
        });
        
        // Uses the most recently rendered StoryPresenter object. PresenterId is stripped of spaces
        // and split on ';'. With exactly two tokens the second is the trigger name, so "name;Wave"
        // fires Wave; any other token count fires Talk.
        List<GameObject> contentContainers = m_uiChild.m_RenderTextureManager.GetRenderedContent("StoryPresenter");
        if (contentContainers.Count > 0)
        {
            int count = (contentContainers.Count - 1);
            Animator _animator = contentContainers[count].GetComponent<Animator>();
            var tokens = m_hotSpot.BalancingData.PresenterId.Replace(" ", string.Empty).Split(';');
            if (_animator && tokens.Length != 2)
            {
                _animator.SetTrigger("Talk");
            }
            else if (_animator)
            {
                _animator.SetTrigger(tokens[1]);
            }
        }
        // After a half-second pause, the normal difficulty toggle is selected.
        yield return new WaitForSeconds(0.5f);
        SetNormalButtonState();
        // The guide variant compares enemy power with player team power scaled by a balancing
        // percentage, which falls back to 100 if missing. Example: team power 1000 and ratio 80
        // give a threshold of 1000 / 100 * 80 = 800. Pig power 750 shows "CombatStartState" plus
        // the state name; pig power 900 shows the same key with "Stronger" appended.
        float enemyStrengthMaxValForTutorial = 100f;
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("enemy_team_strengthratio_for_tutorial", out enemyStrengthMaxValForTutorial))
        {
            enemyStrengthMaxValForTutorial = 100f;
        }
        if (m_pigPower <= DIContainer.Player.GetTeamPower(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider) / 100f * enemyStrengthMaxValForTutorial)
        {
            StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("CombatStartState" + m_combatStartState, string.Empty));
        }
        else
        {
            StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("CombatStartState" + m_combatStartState + "Stronger", string.Empty));
        }

        //
        // now the event can start, at this point all the elements are rendered to show
        //
        m_uiChild.OnAddFinished();

        // Input is re-enabled only after OnAddFinished, and only if a ContentLoader is registered.
        ContentLoader _contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
        if (_contentLoader != null)
        {
            _contentLoader.m_LoadingChain.EnableInputInstantly(true);
        }
    }

    public void SetNormalButtonState()
    {
        if (this.m_hotSpot.BalancingData.MissionType == MissionTemplateType.Arena)
        {
            this.m_pvpNormalToggle.isOn = true;
            this.m_pvpNormalToggle.Select();
        }
        else
        {
            this.m_normalToggle.isOn = true;
            this.m_normalToggle.Select();
        }
    }

    /// <summary>
    /// Returns true when the player holds none of the lock item (value 0 or less). ResetUIState
    /// shows the edit-team button only in that case.
    /// </summary>
    private bool IsEditTeamUnlocked()
    {
        return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_lock_editteam") <= 0;
    }

    /// <summary>
    /// Stores the hotspot and marker, clears the coop selection and sets the player's current zone
    /// from the hotspot. Mission types not listed fall back to Random. Arena also sets
    /// WaitForPlayersLoaded, which SetArenaData clears once opponents are loaded, so the first
    /// arena ResetUIState runs before any opponent exists.
    /// </summary>
    public void SetData(ScoutTargetHotspotSharedGameData hotspot, ScoutTargetHotspotMarker hotspotMarker)
    {
        m_hotSpot = hotspot;
        m_hotSpotMarker = hotspotMarker;
        m_selectedFriendIndex = -1;
        DIContainer.Player.SetCurrentZoneAndRegion(hotspot.Data.ZoneIndex, DIContainerBalancing.RegionBalancingDataProvider);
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
                anim.SetBool("WaitForPlayersLoaded", true);
                break;
            default:
                m_combatStartState = CombatStartState.Random;
                break;
        }
        ResetUIState();

    }
    /// <summary>
    /// Order matters. SetRootState clears the animator bools and, for PvP, resets the difficulty to
    /// 0 before later steps read it. SetMissionDescription sets SpecialRule again after that reset.
    /// SetAutoBattleState reads the difficulty for its requirement key.
    /// </summary>
    public void ResetUIState()
    {
        SetRootState();
        SetPortraits();
        SetPowerLabels();
        SetSpeechBubbleLabel();
        SetLootIcon();
        SetMissionDescription();
        SetAutoBattleState();
        SetAvailableDifficulties();
        SetStoryPresenter();
        SetStartBattleLabel();
        SetBossFlag();

        if (m_EditTeamButton != null)
        {
            m_EditTeamButton.SetActive(IsEditTeamUnlocked());
        }
    }

    /// <summary>
    /// Gives 1 in the arena tutorial, otherwise 1 plus the unlock item amount, so holding 2 yields
    /// 3 selectable difficulties.
    /// </summary>
    private void SetAvailableDifficulties()
    {
        this.anim.SetInteger(
            "Difficulties", 
            this.IsInArenaTutorial() 
                ? 1
                : 1 + DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_difficulty")
        );
    }

    private void SetBossFlag()
    {
        if (m_powerDisplayAnimator == null)
        {
            return;
        }
        m_powerDisplayAnimator.SetBool("IsBoss", m_hotSpot != null && m_hotSpot.BalancingData.IsBoss);
    }

    private void SetStartBattleLabel()
    {
        if (m_startCombatLabel == null)
        {
            return;
        }

        // More than one wave uses the wave label with {waves} filled as a whole number, e.g. 3; a
        // single wave uses the plain fight label.
        if (m_hotSpot.BalancingData.WaveCount > 1)
        {
            m_startCombatLabel.text = DIContainer.GetLocaService().Tr("startcombat_buttons_wave_fight_label", new Dictionary<string, string>() { { "{waves}", m_hotSpot.BalancingData.WaveCount.ToString("0") } });
        }
        else
        {
            m_startCombatLabel.text = DIContainer.GetLocaService().Tr("startcombat_buttons_fight_label");
        }

    }

    public void ShowEnemyTeamInfo()
    {
        // Requires the list to exist, the index to be in range and the entry to be non-null before
        // opening the PlayerInfo state over a blurred overlay and handing it that friend.
        if (m_hotSpot.ConnectedFriends == null || m_hotSpot.ConnectedFriends.Count <= m_currentSelectedDifficulty || m_hotSpot.ConnectedFriends[m_currentSelectedDifficulty] == null)
        {
            Debug.LogError("no friend found for difficulty " + m_currentSelectedDifficulty);
            return;
        }

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("PlayerInfo", "BlurredOverlay");

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerInfoMainUI>().SetData(m_hotSpot.ConnectedFriends[m_currentSelectedDifficulty]);
    }

    /// <summary>
    /// Only Arena, PvP and Story write text; any other type keeps whatever the label last held. PvP
    /// replaces {playername} with the friend at the selected difficulty, which SetRootState has set
    /// to 0 for PvP.
    /// </summary>
    private void SetSpeechBubbleLabel()
    {
        switch (m_hotSpot.BalancingData.MissionType)
        {
            case MissionTemplateType.Arena:
                m_labelSpeechBubble.text = DIContainer.GetLocaService().Tr("startcombat_bubble_arena_desc");
                break;
            case MissionTemplateType.PvP:
                m_labelSpeechBubble.text = DIContainer.GetLocaService().Tr("startcombat_bubble_pvpencounter_desc_01");
                m_labelSpeechBubble.text = m_labelSpeechBubble.text.Replace("{playername}", m_hotSpot.ConnectedFriends[m_currentSelectedDifficulty].Data.SocialPlayerName);
                break;
            case MissionTemplateType.Story:
                m_labelSpeechBubble.text = DIContainer.GetLocaService().Tr(m_hotSpot.BalancingData.LocaId);
                break;
        }
    }
    private void SetPortraits()
    {
        SetFlockerIcon();
        SetPigIcon();
    }

    public void SetSelectedFriendIndex(int index)
    {
        m_selectedFriendIndex = index;
    }


    /// <summary>
    /// Only stores the zero-based selection and, for an arena or unset hotspot, may play the change
    /// animation; it recomputes no labels itself.
    /// </summary>
    public void SetDifficulty(int diff)
    {
        m_currentSelectedDifficulty = diff;
        if (m_hotSpot == null || m_hotSpot.BalancingData.MissionType == MissionTemplateType.Arena)
        {
            // only play change animation for pvp or not yet initialized m_hotSpot
            if(m_blockInitalChange)
            {
                m_blockInitalChange = false;
            }
            else
            {
                m_opponentAnimator.SetTrigger("Change");
            }
        }
    }

    /// <summary>
    /// Among the selected flockers, picks the one with the highest power truncated to int. Only a
    /// strictly higher power replaces the current pick, so on a tie the earlier flocker in the list
    /// wins. Its AssetBaseId becomes the portrait sprite.
    /// </summary>
    private void SetFlockerIcon()
    {
        //get the best flocker
        List<int> flockers = DIContainer.Player.SelectedFlockerList;
        int power = 0;
        FlockerSharedGameData bestFlocker = null;
        for (int i = 0; i < flockers.Count; i++)
        {
            int uid = flockers[i];
            FlockerSharedGameData f = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, uid);
            if ((int)f.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider) > power)
            {
                bestFlocker = f;
                power = (int)f.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
            }
        }
        string iconName = bestFlocker.BalancingData.AssetBaseId;
        SetSprite(iconName, m_iconFlockerPortrait);
    }

    /// <summary>
    /// PvP uses the strongest flocker of the first connected friend, or an empty name if there is
    /// none. Arena uses the strongest flocker of the opponent slot at the selected difficulty.
    /// Other types use the hotspot's EnemyIconId. The arena branch sets the sprite itself and
    /// returns, so the previous sprite stays when no model or flocker is found.
    /// </summary>
    public void SetPigIcon()
    {
        string iconName = string.Empty;

        if (m_hotSpot.BalancingData.MissionType == MissionTemplateType.PvP)
        {
            if (m_hotSpot.ConnectedFriends.Count < 1)
            {
                Debug.LogError("No valid opponent existing for pvp battle! Unable to set icon.");
                return;
            }
            FlockerSharedGameData f = FlockerSharedGameData.GetStrongestFlocker(m_hotSpot.ConnectedFriends[0].Inventory, DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
            if (f != null)
            {
                iconName = f.BalancingData.AssetBaseId;
            }
        }
        else if (m_hotSpot.BalancingData.MissionType == MissionTemplateType.Arena)
        {
            if (m_arenaOpponents[m_currentSelectedDifficulty].GetModel() == null)
            {
                Debug.LogError("PlayerData not set");
                return;
            }

            FlockerSharedGameData _bestFlocker = FlockerSharedGameData.GetStrongestFlocker(
                m_arenaOpponents[m_currentSelectedDifficulty].GetModel().Inventory,
                DIContainerBalancing.CombatValueProgressionBalancingDataProvider,
                DIContainerBalancing.GlobalGamePlayValuesProvider
            );

            if (_bestFlocker != null)
            {
                iconName = _bestFlocker.BalancingData.AssetBaseId;
                SetSprite(iconName, m_iconEnemyPortrait);
            }
            else
            {
                Debug.LogError("There is no best flocker");
            }
            return;
        }
        else
        {
            iconName = m_hotSpot.BalancingData.EnemyIconId;
        }

        SetSprite(iconName, m_iconEnemyPortrait);
    }

    /// <summary>
    /// A missing image is skipped through Unity's object null check. If the image has an
    /// IconPlacementHandler, the name goes through its adjustments first. The asset is cast with
    /// as, so a non-sprite asset sets a null sprite.
    /// </summary>
    public void SetSprite(string spriteName, Image image)
    {
        if (image)
        {
            IconPlacementHandler _iconPlacementHandler = image.GetComponent<IconPlacementHandler>();
            if (_iconPlacementHandler != null)
            {
                image.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(_iconPlacementHandler.GetIconNameAdjustments(spriteName)) as Sprite;
            }
            else
            {
                image.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(spriteName) as Sprite;
            }
        }
    }


    /// <summary>
    /// Builds the region or dungeon bonus text. With dungeon true it first moves the player's
    /// current zone to the hotspot's OverrideZone, which changes the RegionIndex that
    /// SetMissionDescription reads right after.
    /// </summary>
    private string GetZoneBonusDescription(bool dungeon = false)
    {
        if (dungeon)
        {
            DIContainer.Player.SetCurrentZoneAndRegion(m_hotSpot.BalancingData.OverrideZone, DIContainerBalancing.RegionBalancingDataProvider);
        }

        var perkType2BonusBalancingList = new Dictionary<PerkApplicationType, List<CombatSkillBalancingData>>();

        // Only RegionCombatBonus perks whose unlock requirements pass are collected, grouped by
        // application type.
        foreach (var singlePerkBalancingData in DIContainerBalancing.PerkBalancingDataProvider.GetBalancingDataList())
        {
            if (singlePerkBalancingData.PerkType != PerkType.RegionCombatBonus 
                || !DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, singlePerkBalancingData.UnlockRequirements))
            {
                // skill not added to balancing fetch loop
                continue;
            }

            // Only the first parameter pair is used: its key is the combat skill id and its value
            // must name a PerkApplicationType member, because Enum.Parse throws for any other
            // string.
            var perkParameter = new KeyValuePair<string, string>();
            foreach (var perkParameterPair in singlePerkBalancingData.PerkParameters)
            {
                perkParameter = perkParameterPair;
                break;
            }

            var combatSkillParameter = perkParameter.Value;
            var perkType = ((PerkApplicationType)Enum.Parse(typeof(PerkApplicationType), combatSkillParameter));

            if (!perkType2BonusBalancingList.ContainsKey(perkType))
            {
                perkType2BonusBalancingList.Add(perkType, new List<CombatSkillBalancingData>());
            }
            perkType2BonusBalancingList[perkType].Add(DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(perkParameter.Key));
        }

        if (perkType2BonusBalancingList.Count <= 0)
        {
            return string.Empty;
        }

        // Takes the first group met while enumerating whose type is below AllFlockers, together
        // with that group's first skill. If no group qualifies, the text is empty.
        var perkType2Bonus = PerkApplicationType.AllFlockers;
        CombatSkillBalancingData balancingData = null;
        foreach (var singlePerkType2Bonus in perkType2BonusBalancingList)
        {
            if (singlePerkType2Bonus.Key >= PerkApplicationType.AllFlockers)
            {
                // it is only possible to use bonus types, so we have to skip other types
                continue;
            }

            perkType2Bonus = singlePerkType2Bonus.Key;
            balancingData = singlePerkType2Bonus.Value[0];
            break;
        }

        if (balancingData == null)
        {
            return string.Empty;
        }

        AttackEffectBalancingData effectBalancingData = DIContainerBalancing.AttackEffectBalancingDataProvider.GetBalancingData(
            balancingData.Effects[0]
        );

        // The bonus is the first parameter value of the skill's first effect, truncated to int.
        int bonusAmount = 0;
        foreach (var parameter in effectBalancingData.Parameters)
        {
            bonusAmount = (int)parameter.Value;
            break;
        }

        // The localization key comes from the enum name with "ColorBonus" removed and lowercased.
        // For example, a type named FooColorBonus gives startcombat_regionbonus_foo_label, or the
        // dungeonbonus key when dungeon is true. {value} receives the formatted bonus.
        var bonusTypeText = perkType2Bonus.ToString().Replace("ColorBonus", string.Empty);
        var formatValues = new Dictionary<string, string>() { { "{value}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(bonusAmount) } };

        if (dungeon)
        {
            string zoneDescription = DIContainer.GetLocaService().Tr("startcombat_dungeonbonus_" + bonusTypeText.ToLower() + "_label", formatValues);
            return zoneDescription;
        }

        return DIContainer.GetLocaService().Tr("startcombat_regionbonus_" + bonusTypeText.ToLower() + "_label", formatValues);
    }

    private void SetLootIcon()
    {
        // Story and PvP always use row 0; other types use the difficulty as the row.
        int index = m_currentSelectedDifficulty;
        if (m_hotSpot.BalancingData.MissionType == MissionTemplateType.Story || m_hotSpot.BalancingData.MissionType == MissionTemplateType.PvP)
        {
            index = 0;
        }
        List<LootDropTable> lootTable = null;
        // The table name is built from the mission type, e.g. battle_prep_loot_preview_combat.
        DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetLootTable("battle_prep_loot_preview_" + m_hotSpot.BalancingData.MissionType.ToString().ToLower(), out lootTable);
        for (int i = 0; i < m_lootPreviews.Count; i++)
        {
            if (m_lootPreviews[i] == null)
            {
                continue;
            }
            // If the table is missing or shorter than index + 1, each preview gets an empty list,
            // which clears it.
            if (lootTable!=null && lootTable.Count > index)
            {
                if (m_hotSpot.BalancingData.MissionType == MissionTemplateType.Event)
                {
                    // For events, {event} is filled with the current event's AssetBaseId so the
                    // slot sprite names can include it.
                    var fillValues = new Dictionary<string, string>();
                    fillValues.Add("{event}", DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup.m_EventBalanicng.AssetBaseId);
                    string providerName = "AssetProviderSprites";
                    m_lootPreviews[i].FillCustomSlots(m_hotSpotMarker, new List<LootDropTable> { lootTable[index] }, providerName, fillValues);
                }
                else
                {
                    m_lootPreviews[i].FillCustomSlots(m_hotSpotMarker, new List<LootDropTable> { lootTable[index] } , "AssetProviderSprites");
                }
            }
            else
            {
                m_lootPreviews[i].FillCustomSlots(m_hotSpotMarker, new List<LootDropTable>(), "AssetProviderSprites");

            }
        }
    }

    /// <summary>
    /// The flocker power must come first because the pig power cap uses it; the danger level then
    /// compares both.
    /// </summary>
    public void SetPowerLabels()
    {
        SetFlockerPowerLabel();
        SetPigPowerLabel();
        UpdateOpponentDangerLevel();
    }

    /// <summary>
    /// Here the difficulty is one-based: 3 is insane, 2 is hard and any other value is normal.
    /// Callers pass m_currentSelectedDifficulty + 1, so selections 0, 1 and 2 map to normal, hard
    /// and insane. The level picks the playerprogression row.
    /// </summary>
    public float TeamPowerByDifficulty(int difficulty, int level)
    {
        if (difficulty == 3)
        {
            return BalancingHelper.GetBalancingDataOfTypeAndLevel(DIContainerBalancing.PigProgressionBalancingDataProvider, "playerprogression", level, DIContainer.Logger).PigTeamPowerInsane;
        }
        else if (difficulty == 2)
        {
            return BalancingHelper.GetBalancingDataOfTypeAndLevel(DIContainerBalancing.PigProgressionBalancingDataProvider, "playerprogression", level, DIContainer.Logger).PigTeamPowerHard;
        }
        else
        {
            return BalancingHelper.GetBalancingDataOfTypeAndLevel(DIContainerBalancing.PigProgressionBalancingDataProvider, "playerprogression", level, DIContainer.Logger).PigTeamPowerNormal;
        }
    }

    /// <summary>
    /// PvP sums the selected flockers of the friend at the selected index. Arena does the same for
    /// the slot's model and stays 0 when the slot has no model. A positive ForcedTeamPower
    /// overrides the computation. Otherwise the power comes from the progression tables.
    /// </summary>
    public void SetPigPowerLabel()
    {
        m_pigPower = 0;

        if (m_hotSpot.BalancingData.MissionType == MissionTemplateType.PvP)
        {
            // Power level is display for friend chosen in m_currentSelectedDifficulty.
            if (m_hotSpot.ConnectedFriends.Count < 1)
            {
                Debug.LogError("No valid opponent existing for pvp battle! Unable to set power level.");
            }
            else
            {
                m_pigPower = GetTeamPower(m_hotSpot.ConnectedFriends[m_currentSelectedDifficulty].Data.SelectedFlockers,
                                          m_hotSpot.ConnectedFriends[m_currentSelectedDifficulty].Inventory);
            }
        }
        else if (m_hotSpot.BalancingData.MissionType == MissionTemplateType.Arena)
        {
            if (m_arenaOpponents[m_currentSelectedDifficulty] == null)
            {
                Debug.LogError("m_arenaOpponents[" + m_currentSelectedDifficulty + "] is null");
            }
            if (m_arenaOpponents[m_currentSelectedDifficulty].GetModel() != null)
            {
                m_pigPower = GetTeamPower(m_arenaOpponents[m_currentSelectedDifficulty].GetModel().Data.SelectedFlockers,
                                          m_arenaOpponents[m_currentSelectedDifficulty].GetModel().Inventory);
            }
        }
        else if (m_hotSpot.BalancingData.ForcedTeamPower > 0)
        {
            m_pigPower = m_hotSpot.BalancingData.ForcedTeamPower;
        }
        else
        {
            // For relative types the hotspot level is an offset. Example: hotspot level 2, player
            // level 10 and selection 1 give hard power at level 12. Other level types use the
            // hotspot level as is.
            int level = m_hotSpot.BalancingData.Level;
            switch (m_hotSpot.BalancingData.LevelType)
            {
                case RelativeLevelType.RelativeToPlayer:
                    level += DIContainer.Player.GetLevel(DIContainerLogic.InventoryService);
                    m_pigPower = (int)TeamPowerByDifficulty(m_currentSelectedDifficulty + 1, level);
                    break;
                case RelativeLevelType.RelativeToProgression:
                    level += DIContainer.Player.GetProgressionLevel(DIContainerLogic.InventoryService);
                    m_pigPower = (int)TeamPowerByDifficulty(m_currentSelectedDifficulty + 1, level);
                    // The cap applies only on the lowest difficulty for Combat and CoOp. Example:
                    // flocker power 1000 and a coop increase of 20 give a target of 1200. A pig
                    // power of 1500 is then replaced by the normal power at the level
                    // GetLevelByTeamPower finds for 1200.
                    float increasePercentage = GetPigPowerCapIncreasePercentage();
                    if(IsPigTeamPowerCapped() && m_pigPower > m_flockerPower*increasePercentage)
                    {
                        m_pigPower = (int)TeamPowerByDifficulty(1, BalancingHelper.GetLevelByTeamPower(DIContainerBalancing.PigProgressionBalancingDataProvider, "playerprogression", 1, m_flockerPower * increasePercentage));
                    }
                    break;
                default:
                    m_pigPower = (int)TeamPowerByDifficulty(m_currentSelectedDifficulty + 1, level);
                    break;
            }
        }
        m_powerLabelEnemy.text = m_pigPower.ToString();
    }

    /// <summary>
    /// True only for the lowest difficulty on Combat or CoOp missions.
    /// </summary>
    private bool IsPigTeamPowerCapped()
    {
        return m_currentSelectedDifficulty == 0 && (m_hotSpot.BalancingData.MissionType == MissionTemplateType.Combat || m_hotSpot.BalancingData.MissionType == MissionTemplateType.CoOp);
    }
    
    /// <summary>
    /// CoOp returns 1 plus the balancing percentage over 100, so 20 gives 1.2; a missing value
    /// counts as 0. Every other type returns 1. The float cast keeps the division from truncating
    /// to 0.
    /// </summary>
    private float GetPigPowerCapIncreasePercentage()
    {
        float percentage = 1;
        if (m_hotSpot.BalancingData.MissionType == MissionTemplateType.CoOp)
        {
            int increasePercentage = 0;
            if(!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("teampowercap_coop_increasepercentage", out increasePercentage))
            {
                increasePercentage = 0;
            }
            percentage += (((float)increasePercentage) / 100);
        }
        return percentage;
    }


    /// <summary>
    /// Adds the chosen coop partner's best flocker power to the player's own team power. Index 1
    /// uses the right widget, 0 the left, and -1 adds nothing. Example: 800 + 300 = 1100.
    /// </summary>
    public void SetFlockerPowerLabel()
    {
        m_flockerPower = GetTeamPower(DIContainer.Player.SelectedFlockerList,
                                      DIContainer.Player.Inventory);
        
        if (m_selectedFriendIndex == 1 )
        {
            m_flockerPower += m_coopPartnerRight.BestFlockerPower;
        }
        else if (m_selectedFriendIndex == 0)
        {
            m_flockerPower += m_coopPartnerLeft.BestFlockerPower;
        }
        m_powerLabelFlocker.text = m_flockerPower.ToString();
    }

    public void UpdateOpponentDangerLevel()
    {
        SetOpponentDangerLevel(m_flockerPower, m_pigPower);
    }

    /// <summary>
    /// The level is 0 when the flockers are at least as strong, 1 when they are weaker, and 2 when
    /// pig / flocker is also at least 1 + limit / 100. With a limit of 50: 1000 against 1200 gives
    /// 1.2 and level 1; 1000 against 1600 gives level 2. A missing limit or zero flocker power
    /// stays at 1.
    /// </summary>
    private void SetOpponentDangerLevel(float flockerPower, float pigPower)
    {
        if (m_powerDisplayAnimator == null)
        {
            return;
        }        

        int dangerLevel = 0;

        if (flockerPower < pigPower)
        {
            ++dangerLevel;
            float maxDangerLevelLimit = 0;
            if(DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("max_dangerlevel_limit", out maxDangerLevelLimit)
               && flockerPower > 0 && (pigPower / flockerPower) >= (maxDangerLevelLimit/100) +1 )
            {
                ++dangerLevel;
            }
        }
        
        m_powerDisplayAnimator.SetInteger("OpponentDangerLevel", dangerLevel);
        
    }

    /// <summary>
    /// Sums the int-truncated power of each listed unique id, so an id listed twice counts twice.
    /// Ids not found in the inventory are logged and skipped; a null inventory gives 0.
    /// </summary>
    private int GetTeamPower(List<int> selectedFlockers, InventorySharedGameData inventory)
    {
        if (inventory == null)
        {
            return 0;
        }
        int teamPower = 0;
        for (int i = 0; i < selectedFlockers.Count; i++)
        {
            int uniqueId = selectedFlockers[i];
            FlockerSharedGameData f = FlockerSharedGameData.GetFlockerByUniqueId(inventory, uniqueId);
            if (f == null)
            {
                Debug.LogError("could not get flocker with uid " + uniqueId);
                continue;
            }
            int power = (int)f.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
            teamPower += power;
        }
        return teamPower;
    }



    /// <summary>
    /// The cost label reads Free when a PayItem requirement for the dungeon key exists and the
    /// player holds 0 keys; otherwise it reads 1. Without open requirements the cost label is not
    /// touched.
    /// </summary>
    private void SetDungeonAttributes()
    {
        int key = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_key_dungeon");
        int key_part = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_key_dungeon_part");
        m_dungeonKeyLabel.text = "" + key;

        // check if cost are 0
        if (m_hotSpot.BalancingData.OpenRequirements != null)
        {
            bool costFree = false;
            foreach (Requirement requirement in m_hotSpot.BalancingData.OpenRequirements)
            {
                if (requirement.RequirementType == RequirementType.PayItem &&
                    requirement.NameId == "item_key_dungeon" &&
                    key == 0)
                {
                    costFree = true;
                }
            }
            if (costFree)
            {
                m_dungeonCostLabel.text = DIContainer.GetLocaService().Tr("dungeon_free_label", "Free");
            }
            else
            {
                m_dungeonCostLabel.text = "1";
            }
        }

        m_dungeonKeyPartLabel.text = "" + key_part;
        // For example, 4 key parts fill the image to 0.4.
        m_dungeonKeyPartImage.fillAmount = (key_part / 10f);
    }

    /// <summary>
    /// First sets AutoBattle from the difficulty's requirement check. Only when that passes does
    /// the mission type refine it: Combat, CoOp and Event use AllowQuickBattle, the other listed
    /// types force false, and unlisted types log an error and keep true.
    /// </summary>
    private void SetAutoBattleState()
    {
        bool eligiableForAutobattle = CheckAutoBattleRequirements();
        m_rootAnimator.SetBool("AutoBattle", eligiableForAutobattle);
        if (!eligiableForAutobattle)
        {
            return;
        }

        switch (m_hotSpot.BalancingData.MissionType)
        {
            case MissionTemplateType.Combat:
            case MissionTemplateType.CoOp:
            case MissionTemplateType.Event:
                m_rootAnimator.SetBool("AutoBattle", m_hotSpot.BalancingData.AllowQuickBattle);
                break;

            case MissionTemplateType.Story:
            case MissionTemplateType.Dungeon:
            case MissionTemplateType.PvP:
            case MissionTemplateType.Arena:
                m_rootAnimator.SetBool("AutoBattle", false);
                break;

            default:
                DebugLog.Error("SetAutoBattleState Unhandled MissionType : " + m_hotSpot.BalancingData.MissionType);
                break;
        }
    }

    /// <summary>
    /// Without a hotspot, it shows the arena info text.
    /// </summary>
    public void SetMissionDescription()
    {
        if (m_hotSpot == null)
        {
            m_rootAnimator.SetBool("SpecialRule", true);
            m_specialRuleLabel.text = DIContainer.GetLocaService().Tr("startcombat_arenainfo_label");
            return;
        }
        switch (m_hotSpot.BalancingData.MissionType)
        {
            case MissionTemplateType.Combat:
            case MissionTemplateType.Story:
            case MissionTemplateType.PvP:
            case MissionTemplateType.CoOp:
            case MissionTemplateType.Event:
                // For these types SpecialRule is visible only when the bonus text is non-empty;
                // {regionname} is then filled from the current RegionIndex.
                m_specialRuleLabel.text = GetZoneBonusDescription();
                m_rootAnimator.SetBool("SpecialRule", !String.IsNullOrEmpty(m_specialRuleLabel.text));
                m_specialRuleLabel.text = m_specialRuleLabel.text.Replace("{regionname}", DIContainer.GetLocaService().Tr("common_region" + DIContainer.Player.RegionIndex + "_name"));
                break;
            case MissionTemplateType.Arena:
                m_rootAnimator.SetBool("SpecialRule", true);
                m_specialRuleLabel.text = DIContainer.GetLocaService().Tr("startcombat_arenainfo_label");
                if (m_hotSpot.ConnectedFriends != null && m_hotSpot.ConnectedFriends.Count > m_currentSelectedDifficulty && m_hotSpot.ConnectedFriends[m_currentSelectedDifficulty] != null)
                {
                    m_specialRuleLabel.text = m_specialRuleLabel.text.Replace("{playername}", m_hotSpot.ConnectedFriends[m_currentSelectedDifficulty].Data.SocialPlayerName);
                }
                else
                {
                    Debug.LogError("no enemy set - skip parsing playername");
                }

                break;
            case MissionTemplateType.Dungeon:
                m_rootAnimator.SetBool("SpecialRule", true);
                // GetZoneBonusDescription(true) has just moved the zone, and the names use
                // RegionIndex - 1: RegionIndex 3 gives common_region2_name and
                // common_dungeon2_name.
                m_specialRuleLabel.text = GetZoneBonusDescription(true);
                m_specialRuleLabel.text = m_specialRuleLabel.text.Replace("{regionname}", DIContainer.GetLocaService().Tr("common_region" + (DIContainer.Player.RegionIndex - 1) + "_name"));
                m_specialRuleLabel.text = m_specialRuleLabel.text.Replace("{dungeonname}", DIContainer.GetLocaService().Tr("common_dungeon" + (DIContainer.Player.RegionIndex - 1) + "_name"));
                break;
            default:
                Debug.LogError("SetMissionDescription Unhandled MissionType : " + m_hotSpot.BalancingData.MissionType);
                break;
        }
    }

    /// <summary>
    /// True for arena missions while the player holds the first-arena unlock item (value above 0).
    /// </summary>
    public bool IsInArenaTutorial()
    {
        return m_hotSpot.BalancingData.MissionType == MissionTemplateType.Arena && DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_first_arena_pvp_combat") > 0;
    }

    /// <summary>
    /// The PvP avatar is shown only for PvP, and the enemy info button only for PvP and Arena.
    /// Combat and Event keep just the cleared bools. PvP resets the difficulty to 0 so every PvP
    /// lookup uses the first friend.
    /// </summary>
    private void SetRootState()
    {
        ResetRootAnimatorStateBools();

        m_wordPvPAvatarDisplay.gameObject.SetActive(m_hotSpot.BalancingData.MissionType == MissionTemplateType.PvP);
        m_enemyInfoButton.SetActive(m_hotSpot.BalancingData.MissionType == MissionTemplateType.PvP || m_hotSpot.BalancingData.MissionType == MissionTemplateType.Arena);
        switch (m_hotSpot.BalancingData.MissionType)
        {
            case MissionTemplateType.Arena:
                m_rootAnimator.SetBool("PvP", true);
                m_rootAnimator.SetBool("OpponentChangeable", true);
                m_rootAnimator.SetBool("Tutorial", IsInArenaTutorial());
                break;
            case MissionTemplateType.CoOp:
                m_rootAnimator.SetBool("Coop", true);
                SetCoopPartnerData();
                break;
            case MissionTemplateType.Combat:
            case MissionTemplateType.Event:
                break;
            case MissionTemplateType.PvP:
                m_currentSelectedDifficulty = 0;
                m_rootAnimator.SetBool("Story", true);
                if (m_hotSpot.ConnectedFriends != null && m_hotSpot.ConnectedFriends.Count > 0)
                {
                    m_wordPvPAvatarDisplay.SetModel(m_hotSpot.ConnectedFriends[0]);
                }
                else
                {
                    Debug.LogError("Try to set the avatar dispaly for pvp but no enemy is here");
                }
                break;
            case MissionTemplateType.Story:
                m_rootAnimator.SetBool("Story", true);
                break;
            case MissionTemplateType.Dungeon:
                m_rootAnimator.SetBool("Dungeon", true);
                SetDungeonAttributes();
                break;
            default:
                Debug.LogError("Unhandled MissionType : " + m_hotSpot.BalancingData.MissionType);
                break;
        }
    }

    private void ResetRootAnimatorStateBools()
    {
        m_rootAnimator.SetBool("Story", false);
        m_rootAnimator.SetBool("Coop", false);
        m_rootAnimator.SetBool("SpecialRule", false);
        m_rootAnimator.SetBool("PvP", false);
        m_rootAnimator.SetBool("Dungeon", false);
        m_rootAnimator.SetBool("OpponentChangeable", false);
        m_rootAnimator.SetBool("Tutorial", false);
    }

    /// <summary>
    /// An empty PresenterId leaves the previously rendered content untouched. The first token names
    /// the presenter, and two placeholder names are replaced by real flocker names.
    /// </summary>
    private void SetStoryPresenter()
    {
        if (String.IsNullOrEmpty(m_hotSpot.BalancingData.PresenterId) )
        {
            return;
        }
        var contentNameAndModelList = new List<ContentNameAndModelPair>();

       
        string[] tokens = null;

        tokens = m_hotSpot.BalancingData.PresenterId.Replace(" ", string.Empty).Split(';');

        if (tokens.Length == 0)
        {
            DebugLog.Error(this.GetType(), "PresenterId is empty!");
            return;
        }

        string presenterName = tokens[0];
        if (presenterName == "team_leader")
        {
            // team_leader takes the first entry of the player's selected flocker list.
            int flockerUniqueId = DIContainer.Player.SelectedFlockerList[0];
            FlockerSharedGameData flockerSGD = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, flockerUniqueId);
            presenterName = flockerSGD.BalancingData.NameId;
        }
        else if (presenterName == "enemy_team_leader")
        {
            // enemy_team_leader takes the strongest flocker of the friend at the selected
            // difficulty.
            FlockerSharedGameData f = FlockerSharedGameData.GetStrongestFlocker(m_hotSpot.ConnectedFriends[m_currentSelectedDifficulty].Inventory, DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
            presenterName = f.BalancingData.NameId;
        }
        PigBalancingData pbd = null;
        FlockerBalancingData fbd = null;
        string objectName;
        // Flocker data is checked before pig data, and the prefab name adds _UI to the asset id.
        // If neither lookup matches, RenderContent still runs with an empty list.
        if (DIContainerBalancing.FlockerBalancingDataProvider.TryGetBalancingData(presenterName, out fbd))
        {
            FlockerSharedGameData flockerSGD = new FlockerSharedGameData(presenterName, DIContainerBalancing.FlockerBalancingDataProvider);
            if (flockerSGD == null)
            {
                Debug.LogError("Unable to load FlockerSharedGameData for specified story presenter " + presenterName + "!");
                return;
            }

            objectName = flockerSGD.BalancingData.AssetBaseId + "_UI";
            contentNameAndModelList.Add(new ContentNameAndModelPair(objectName, flockerSGD));
        }
        else if (DIContainerBalancing.PigBalancingDataProvider.TryGetBalancingData(presenterName, out pbd))
        {
            PELVAVIO.Client.GameDatas.PigGameData pigGD = new PELVAVIO.Client.GameDatas.PigGameData(pbd, new CombatParticipantSharedDataObject() { NameId = pbd.NameId }, 0, 1);
            if (pigGD == null)
            {
                Debug.LogError("Unable to load FlockerSharedGameData for specified story presenter " + presenterName + "!");
                return;
            }

            objectName = pigGD.BalancingData.CharacterAssetId + "_UI";
            contentNameAndModelList.Add(new ContentNameAndModelPair(objectName, pigGD));
        }
       
        
        m_uiChild.m_RenderTextureManager.RenderContent("StoryPresenter", contentNameAndModelList, m_StoryPresenterImage);
    }

    /// <summary>
    /// Only activates and fills widgets when enough friends exist; neither widget is deactivated
    /// here when there are fewer.
    /// </summary>
    private void SetCoopPartnerData()
    {

        if (m_coopPartnerRight != null && m_hotSpot.ConnectedFriends.Count > 1)
        {
            m_coopPartnerRight.gameObject.SetActive(true);
            m_coopPartnerRight.SetData(m_hotSpot.ConnectedFriends[1]);
            
        }

        if (m_coopPartnerLeft != null && m_hotSpot.ConnectedFriends.Count > 0)
        {
            m_coopPartnerLeft.gameObject.SetActive(true);
            m_coopPartnerLeft.SetData(m_hotSpot.ConnectedFriends[0]);
            
        }


    }

    /// <summary>
    /// Fires the edit event, removes this state (passing true) and adds TeamManager. The first
    /// TeamManagerMainUI found, inactive ones included, is set to the Team tab and told to return
    /// to battle preparation. A quest trigger for entering teammanager is then registered.
    /// </summary>
    public void EditTeam()
    {        
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if(OnEditTeamEvent!=null)
        {
            OnEditTeamEvent.Invoke();
        }
        uiRoot.RemoveUiState(true);
        uiRoot.AddUiState("TeamManager", string.Empty);
        var teamManagerUIChild = uiRoot.GetUiChildForState("TeamManager");
        var teamManagerToActivate = teamManagerUIChild.GetComponentsInChildren<TeamManagerMainUI>(true);
        if (teamManagerToActivate.Length > 0)
        {
            teamManagerToActivate[0].SetTab("Team");
            teamManagerToActivate[0].SetBattlePrepReturn();

        }
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().RegisterClientTrigger(new QuestTriggerSetup(TargetType.EnterUiState, "teammanager"));
        
    }

    /// <summary>
    /// Coroutine that loads the arena opponents. It stores the buy requirement, refreshes the
    /// change cost and clears the waiting state, then resolves the opponent ids per matchmaking
    /// strategy. Next it fetches their public data, fills the opponent slots and refreshes the
    /// screen.
    /// </summary>
    public IEnumerator SetArenaData(Dictionary<string, List<string>> opponents, Requirement buyRequirement)
    {
        List<string> summedOpponents = new List<string>();
        this.m_usedBuyRequirement = buyRequirement;
        this.SetChangeOpponentsCost();

        // gui defaults
        SetChangeOpponentsWaiting(false);

        LeagueStateSetup leagueStateSetup = DIContainer.Player.SocialEnvironment.LeagueEnvironment.UpdateCurrentLeagueStateSetup(
                            DIContainerBalancing.LeagueSetupBalancingDataProvider,
                            DIContainerBalancing.LeagueBalancingDataProvider,
                            DIContainerBalancing.LeagueScheduleBalancingDataProvider,
                            DIContainerLogic.InventoryService,
                            DIContainer.Player.Inventory,
                            DIContainer.TimingService,
                            DIContainer.Logger);
        // Each matchmaking strategy parameter is a key into opponents; all listed social ids are
        // merged so one request covers them. Missing keys and null lists are skipped.
        for (int i = 0; i < leagueStateSetup.CurrentLeagueSetupBalancing.MatchmakingStrategyOpponentsParameters.Count; i++)
        {
            List<string> leagueOpponents;
            if(!opponents.TryGetValue(leagueStateSetup.CurrentLeagueSetupBalancing.MatchmakingStrategyOpponentsParameters[i], out leagueOpponents))
            {
                Debug.LogError("could not get opponent list for " +leagueStateSetup.CurrentLeagueSetupBalancing.MatchmakingStrategyOpponentsParameters[i]);
                continue;
            }
            if (leagueOpponents == null)
                continue;
            summedOpponents.AddRange(leagueOpponents);
        }

        // With no ids at all, the coroutine ends with WaitForPlayersLoaded still set and the slots
        // unchanged.
        if (summedOpponents.Count <= 0)
            yield break;

        FetchFriendsSharedDataObject friendsResult = null;
        DIContainerWeb.LogicLayer.GetSpecificFriends(summedOpponents, new Action<FetchFriendsSharedDataObject>((FetchFriendsSharedDataObject friends) =>
        {
            friendsResult = friends;
        }));
        // The callback stores the result, and the wait checks each frame until it is non-null.
        yield return new WaitWhile(() => { return friendsResult == null; });

        // A server error handled as a failure, or a fetch error, logs and ends the coroutine
        // without touching the slots.
        if(!DIContainerWeb.GetAndHandleServerErrors(friendsResult.ServerError))
        {
            DIContainer.Logger.Error(this.GetType(),"Server error while getting league competitor friend data: "+ friendsResult.ServerError);
            yield break;
        }

        if (friendsResult.Error != FetchFriendsError.None)
        {
            DIContainer.Logger.Error(this.GetType(), "Error while getting league competitor friend data: " + friendsResult.Error+" - "+ friendsResult.ErrorText);
            yield break;
        }

        // ConnectedFriends is replaced by three null entries so strategy index i can be assigned
        // directly. The same i also indexes m_arenaOpponents and m_arenaNames; a strategy with no
        // match leaves its slot null.
        m_hotSpot.ConnectedFriends.Clear();
        for (int i = 0; i < 3; i++)
        {
            m_hotSpot.ConnectedFriends.Add(null);
        }

        for (int i = 0; i < leagueStateSetup.CurrentLeagueSetupBalancing.MatchmakingStrategyOpponentsParameters.Count; i++)
        {
            List<string> leagueOpponents = new List<string>();
            if (!opponents.TryGetValue(leagueStateSetup.CurrentLeagueSetupBalancing.MatchmakingStrategyOpponentsParameters[i], out leagueOpponents))
            {
                Debug.LogError("could not get opponent list for " + leagueStateSetup.CurrentLeagueSetupBalancing.MatchmakingStrategyOpponentsParameters[i]);
                continue;
            }
            if (leagueOpponents == null)
                continue;
            // Within a strategy, the first id with matching public data fills the slot and the
            // loop breaks, so later ids for that strategy are ignored.
            foreach (string leagueOpponent in leagueOpponents)
            {
                PublicPlayerSharedDataObject opponentPublicPlayerData = null;
                foreach (var f in friendsResult.FriendPublicPlayerDatas)
                {
                    if (f.SocialId != leagueOpponent)
                        continue;
                    opponentPublicPlayerData = f;
                    break;
                }
                if (opponentPublicPlayerData == null)
                {
                    Debug.LogError("opponentPublicPlayerData is null");
                    continue;
                }

                // The opponent's inventory is built from its public inventory, given the inventory
                // service and filled before it is attached to the new friend object.
                InventorySharedGameData inventory = new InventoryGameData(opponentPublicPlayerData.PublicInventory, DIContainerBalancing.InventoryBalancingDataProvider).SetInventoryService(DIContainerLogic.InventoryService);
                inventory.FillDictionary(opponentPublicPlayerData.PublicInventory);

                FriendSharedGameData friend = new FriendSharedGameData(opponentPublicPlayerData);
                friend.SetInventory(inventory);
                m_hotSpot.ConnectedFriends[i] = friend;
                m_arenaOpponents[i].SetModel(friend);
                m_arenaNames[i].text = friend.Data.SocialPlayerName;
                break;
            }
        }

        // Clearing the flag and calling ResetUIState recomputes portraits, powers and labels with
        // the loaded opponents.
        this.anim.SetBool("WaitForPlayersLoaded", false);

        ResetUIState();
    }

    public void SetChangeOpponentsWaiting(bool waiting, bool applyWaitingStateToStartButton = true)
    {
        this.m_waitingForOpponents = waiting;

        if (this.m_changeOpponentsButton != null)
        {
            this.m_changeOpponentsButton.SetBool("IsWaiting", waiting);
        }

        if (this.m_startCombatButton != null && applyWaitingStateToStartButton)
        {
            this.m_startCombatButton.interactable = !waiting;
        }
    }

    /// <summary>
    /// Only the first requirement is shown. Its amount is rounded to the nearest int, so 49.6 shows
    /// 50, and the icon comes from the item's AssetBaseId through the handler's adjustments.
    /// </summary>
    private void SetChangeOpponentsCost()
    {
        List<Requirement> _changeOpponentCosts = DIContainer.Player.GetArenaChangeOpponentRequirements(
            DIContainerLogic.InventoryService,
            DIContainerBalancing.GlobalGamePlayValuesProvider
        );

        bool _hideCostObject = (_changeOpponentCosts == null || !(_changeOpponentCosts.Count > 0));

        if (this.m_changeOpponentsPriceRoot != null)
        {
            this.m_changeOpponentsPriceRoot.SetActive(!_hideCostObject);
        }

        if (_hideCostObject)
        {
            // deactivate visuals for buy opponent action
            return;
        }

        float _amount = _changeOpponentCosts[0].Value;

        if (this.m_changeOpponentsPriceLabel != null)
        {
            this.m_changeOpponentsPriceLabel.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(Mathf.RoundToInt(_amount));
        }

        BasicItemBalancingData _buyItemBalancingData = DIContainerBalancing.BasicItemBalancingDataProvider.GetBalancingData(_changeOpponentCosts[0].NameId);
        
        if (_buyItemBalancingData != null && this.m_changeOpponentsPriceIcon != null)
        {
            var _sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(this.m_changeOpponentsPriceIcon.GetIconNameAdjustments(_buyItemBalancingData.AssetBaseId)) as Sprite;
            this.m_changeOpponentsPriceIcon.SetIcon(_sprite);
        }
    }

    /// <summary>
    /// Uses the global request flag: it returns if a request is running, otherwise sets the flag
    /// before checking. Each early return clears it again, and OnLeagueOpponentsReceived clears it
    /// after the reply.
    /// </summary>
    public void OnChangeOpponentsClicked()
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            return;
        }
        DIContainerWeb.IsRequestRunningOnServer = true;

        List<Requirement> _changeOpponentCosts = DIContainer.Player.GetArenaChangeOpponentRequirements(
            DIContainerLogic.InventoryService,
            DIContainerBalancing.GlobalGamePlayValuesProvider
        );


        // no costs = free change
        if (_changeOpponentCosts != null && _changeOpponentCosts.Count > 0)
        {
            List<Requirement> _missingRequirements = null;
            bool _requirementsCheck = DIContainerLogic.RequirementService.CheckGenericRequirements(
                DIContainer.Player,
                _changeOpponentCosts,
                out _missingRequirements
            );

            // Only HaveItem and PayItem failures on the first missing requirement open the
            // missing-currency info; any other type just ends without feedback.
            if (!_requirementsCheck)
            {
                switch (_missingRequirements[0].RequirementType)
                {
                    case RequirementType.HaveItem:
                    case RequirementType.PayItem:
                        UIRoot.ShowMissingCurrencyInfo(_missingRequirements[0]); // open missing requirements window
                        break;
                }
                DIContainerWeb.IsRequestRunningOnServer = false;
                return;
            }
        }

        // Marks the change as pending, which disables the start button until a reply arrives.
        SetChangeOpponentsWaiting(true);
        DIContainerWeb.LogicLayer.GetLeaguePvPOpponents(false, OnLeagueOpponentsReceived);
    }

    public void OnLeagueOpponentsReceived(GetLeaguePvPOpponentsSharedDataObject result)
    {
        // The flag is cleared first so a failed reply still allows another request. The error
        // paths end waiting without changing the start button's interactable state.
        DIContainerWeb.IsRequestRunningOnServer = false;
        if(!DIContainerWeb.GetAndHandleServerErrors(result.ServerError))
        {
            DIContainer.Logger.Error("OnLeagueOpponentsReceived ServerError : " + result.ServerError);
            SetChangeOpponentsWaiting(false, false);
            return;
        }

        if(result.Error != GetPvPOpponentError.None)
        {
            DIContainer.Logger.Error("OnLeagueOpponentsReceived Error : " + result.Error);
            SetChangeOpponentsWaiting(false, false);
            return;
        }

        // update player data
        result.ApplyChangesOnPlayer(
            DIContainer.Player,
            DIContainerLogic.InventoryService,
            DIContainer.TimingService,
            DIContainerBalancing.QuestBalancingDataProvider,
            DIContainerBalancing.TaskBalancingDataProvider,
            DIContainerBalancing.LeagueSetupBalancingDataProvider,
            DIContainerBalancing.LeagueBalancingDataProvider,
            DIContainer.Logger
        );

        // update visuals
        foreach (var _currencyChanges in result.InventoryChanges.GetCurrencyChanges(DIContainerBalancing.InventoryItemBalancingDataProvider))
        {
            // Each changed currency refreshes its display, addressed as CurrenciesDisplay followed
            // by the currency key.
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay." + _currencyChanges.Key);
        }
        // Models are cleared so WaitForOpponents sees empty slots until SetArenaData fills them
        // again.
        foreach (var avatarDisplay in m_arenaOpponents)
        {
            avatarDisplay.SetModel(null);
        }
        // The same buy requirement is passed on. The string overloads let StopCoroutine cancel a
        // previous wait started by name before a new one starts.
        StartCoroutine(this.SetArenaData(result.Opponents, this.m_usedBuyRequirement));
        if (m_hotSpot.BalancingData.MissionType == MissionTemplateType.Arena)
        {
            StopCoroutine("WaitForOpponents");
            StartCoroutine("WaitForOpponents");
        }
        else
        {
            ResetUIState();
        }
    }

    /// <summary>
    /// Waits at least one frame, then checks each frame until slots 0 to 2 all hold a model, and
    /// finally refreshes the screen.
    /// </summary>
    IEnumerator WaitForOpponents()
    {
        do
        {
            yield return null;
        }
        while (m_arenaOpponents[0].GetModel() == null || m_arenaOpponents[1].GetModel() == null || m_arenaOpponents[2].GetModel() == null);

        ResetUIState();
    }

    /// <summary>
    /// Every open requirement is checked, and the first failure aborts the start; for dungeons it
    /// also shows the missing-currency info.
    /// </summary>
    public void OnBattleStart()
    {
        if (m_hotSpot.BalancingData.OpenRequirements != null && m_hotSpot.BalancingData.OpenRequirements.Count > 0)
        {
            foreach (Requirement requirement in m_hotSpot.BalancingData.OpenRequirements)
            {
                if (!DIContainerLogic.RequirementService.CheckRequirement(DIContainer.Player, requirement))
                {
                    Debug.LogError("Skip Battle Start requirement not fullfilled");
                    if (m_hotSpot.BalancingData.MissionType == MissionTemplateType.Dungeon)
                    {
                        UIRoot.ShowMissingCurrencyInfo(requirement);
                    }

                    return;
                }
            }
        }
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        // Input is deregistered and a menu transition is marked running before the battle is
        // started.
        uiRoot.DeRegisterInput();
        uiRoot.IsInMenuTransitionRunning = true;
        if (m_hotSpot.BalancingData.MissionType != MissionTemplateType.Story)
        {
            // The zero-based difficulty is saved for every type except Story; the save callback
            // ignores its result.
            DIContainer.PersistantKeyValueStorage.SetInt("lastDifficulty", m_currentSelectedDifficulty);
            DIContainer.PersistantKeyValueStorage.Save((bool b) => { });
        }
        if (m_hotSpotMarker != null)
        {
            // Stores the spawn location id of the marker's scout target as the last location.
            DIContainer.PersistantKeyValueStorage.SetString("lastlocation", m_hotSpotMarker.GetScoutTarget().Model.Data.SpawnLocationId);
            DIContainer.PersistantKeyValueStorage.Save((bool b) => { });
        }
        // The partner passed to the battle is the chosen coop friend, the first connected friend
        // for PvP, or the arena slot model at the selected difficulty.
        FriendSharedGameData coopPartner = null;
        
        if (m_hotSpot.BalancingData.MissionType == MissionTemplateType.CoOp)
        {
            if (m_selectedFriendIndex >= 0 && m_selectedFriendIndex < m_hotSpot.ConnectedFriends.Count)
            {
                coopPartner = m_hotSpot.ConnectedFriends[m_selectedFriendIndex];
            }
            else
            {
                Debug.LogError("Invalid friend selected! " + (m_selectedFriendIndex + 1) + " of " + m_hotSpot.ConnectedFriends.Count);
            }
        }
        else if (m_hotSpot.BalancingData.MissionType == MissionTemplateType.PvP)
        {
            if (m_hotSpot.ConnectedFriends.Count > 0)
            {
                coopPartner = m_hotSpot.ConnectedFriends[0];
            }
        }
        else if (m_hotSpot.BalancingData.MissionType == MissionTemplateType.Arena)
        {
            coopPartner = m_arenaOpponents[m_currentSelectedDifficulty].GetModel();
        }

        CoreMapState coreMapState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();
        if(coreMapState != null)
        {
            coreMapState.StopNonBlockingInit();
        }

        // This state is removed before the battle starts. The level is passed one-based, so
        // selection 2 starts level 3.
        m_uiChild.RemoveCurrentUiState();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>().StartBattleOnPlayground(m_hotSpot.Data.NameId, m_hotSpot.Data.UniqueId, m_currentSelectedDifficulty + 1, coopPartner);
    }

    /// <summary>
    /// Auto battle is allowed only for Combat, CoOp and Event hotspots with AllowQuickBattle, and
    /// only when the difficulty requirements pass.
    /// </summary>
    public void OnAutoBattleStart()
    {
        if ((m_hotSpot.BalancingData.MissionType != MissionTemplateType.Combat
            && m_hotSpot.BalancingData.MissionType != MissionTemplateType.CoOp
            && m_hotSpot.BalancingData.MissionType != MissionTemplateType.Event)
            || !m_hotSpot.BalancingData.AllowQuickBattle)
        {
            // cannot use auto battle feature for this mission type or hotspot!
            Debug.LogError("Cannot use auto battle feature for mission type " + m_hotSpot.BalancingData.MissionType + " or hotspot " + m_hotSpot.BalancingData.NameId);
            return;
        }

        if (!CheckAutoBattleRequirements())
        {
            DebugLog.Error("Player does not have sufficient requirements for autobattle");
            return;
        }


        FriendSharedGameData coopPartner = null;
        if (m_hotSpot.BalancingData.MissionType == MissionTemplateType.CoOp)
        {
            if (m_selectedFriendIndex >= 0 && m_selectedFriendIndex < m_hotSpot.ConnectedFriends.Count)
            {
                coopPartner = m_hotSpot.ConnectedFriends[m_selectedFriendIndex];
            }
            else
            {
                Debug.LogError("Invalid friend selected! " + (m_selectedFriendIndex + 1) + " of " + m_hotSpot.ConnectedFriends.Count);
            }
        }

        StartCoroutine(OpenAutoBattleUiCoroutine(coopPartner));
    }

    /// <summary>
    /// Loads the AutoFight scene if needed and waits for it. It then passes the same hotspot,
    /// one-based difficulty and partner, plus the portraits and power texts shown here, so the auto
    /// fight screen shows the same values.
    /// </summary>
    private IEnumerator OpenAutoBattleUiCoroutine(FriendSharedGameData coopPartner)
    {
        yield return StartCoroutine(m_UiRoot.LoadUISceneOnDemandIfNecessary("AutoFight"));
        var ui = m_UiRoot.GetUiChildForState("AutoFight").GetComponent<AutoBattleUI>();
        ui.Init(m_hotSpot, m_hotSpotMarker, m_currentSelectedDifficulty + 1, coopPartner);
        ui.InitVisual(m_iconFlockerPortrait.sprite, m_iconEnemyPortrait.sprite, m_powerLabelFlocker.text, m_powerLabelEnemy.text);
        m_uiChild.SwitchUiState("AutoFight");
    }

    /// <summary>
    /// Maps selection 0, 1 and 2 to normal, hard and insane; any other value stays normal. The key
    /// read is instabattle_unlock_ plus that name, and a missing entry logs an error and passes.
    /// </summary>
    private bool CheckAutoBattleRequirements()
    {
        string difficulty = "normal";
        switch (m_currentSelectedDifficulty)
        {
            case 0:
                difficulty = "normal";
                break;

            case 1:
                difficulty = "hard";
                break;

            case 2:
                difficulty = "insane";
                break;
        }

        List<Requirement> requirements = null;
        DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetRequirements("instabattle_unlock_" + difficulty, out requirements);
        if (requirements != null)
        {
            return DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, requirements);
        }
        // no requirements ~> everything is fine
        Debug.LogError("Unable to find requirements for instabattle_unlock_" + difficulty + "! Check succeeds automatically.");
        return true;
    }
}
