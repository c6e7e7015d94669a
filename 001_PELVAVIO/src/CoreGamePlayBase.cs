/*
 * Runs a turn-based battle between the player's flocker team and a set of pigs, arena props and
 * rubble, as a partial Unity MonoBehaviour that registers itself in MonoBehaviourRegistry so other
 * components can reach it. Start creates the shooting HUD, curve manager, loot root and pig attack
 * manager. Init then builds both teams from a PersistentCombatContainer, which must already be
 * stored through SetCombatContainer because SetupPigTeam reads it. The turn steps are separate
 * coroutines that share the State property, the participant lists, the clan perk countdowns and
 * the end-state fields. Hit, crit, skill and prop counters gathered during play become quest
 * triggers in GameEnd, and the reply stored by EndCombatServerRequest feeds the won screen in
 * ShowBattleRewards.
 */
using Chimera.Library.Components.DotNet;
using System;
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Client.Loot;
using PELVAVIO.Combat;
using PELVAVIO.Combat.AI;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;

public partial class CoreGamePlayBase : MonoBehaviour {
#pragma warning disable 0108
    public GameLoopStates State { get; set; }
#pragma warning restore 0108

    public bool FlockerUpdateMode { get; set; }

    /// <summary>
    /// CheckForGameEnd resets this to false on every call before testing, so it reflects only the
    /// latest check; Surrender sets it directly, and ToggleAutoBattle does nothing once it is true.
    /// </summary>
    protected bool m_gameFinished;

    /// <summary>
    /// Outcome read by Outro, ShowBattleRewards and ShowBattleResult. It is written only by
    /// CheckForGameEnd, Surrender and GameEndCheat, so it stays at its default until one of them
    /// runs.
    /// </summary>
    protected WaveEndState m_waveEndState;

    public bool IsGameFinished
    {
        get { return m_gameFinished; }
    }

    /// <summary>
    /// The base version reports every moment as the player's turn; derived loops can override it.
    /// </summary>
    public virtual bool IsPlayerTurn { get { return true; } }

    public FlockerTeam m_PlayerFlockerTeam;
    /// <summary>
    /// Start points this at the player team. AddComboHit compares it with m_PlayerFlockerTeam to
    /// tell the combo meter whether the player's side is acting, and the launch, skill timer and
    /// damage boost code all act on this team.
    /// </summary>
    public FlockerTeam m_CurrentFlockerTeam;
    /// <summary>
    /// Instantiated in Start. OnFlockerLaunched checks whether it is active to decide if a launch
    /// uses up the turn or only moves the flockers to their attack positions.
    /// </summary>
    protected ShootingHUD m_shootingHUD;
    [SerializeField]
    protected Transform m_pigRoot;
    [SerializeField]
    private GameObject m_shootingHelper;
    [SerializeField]
    private InputManager m_inputManager;
    /// <summary>
    /// Created in Start from the combat asset provider; GetCurve forwards to it, so GetCurve cannot
    /// be used before Start has run.
    /// </summary>
    protected CurveManager m_curveManager;
    protected GameObject m_middleLine;
    [SerializeField]
    protected CombatCameraController m_cameraController;

    [SerializeField]
    private Transform m_arenaBorderRoot;
    [SerializeField]
    protected Transform m_arenaPropRoot;
    [SerializeField]
    protected Transform m_effectZoneRoot;

    /// <summary>
    /// Stored through SetCombatContainer. SetupPigTeam, CheckIfCanShootFlocker,
    /// AddDefeatedParticipant and the end-of-battle code all read its CombatStartSharedDataObject.
    /// </summary>
    public PersistentCombatContainer m_persistentCombatContainer;

    /// <summary>
    /// Incremented once for each launch that uses up a turn in OnFlockerLaunched, and written into
    /// the start data as TurnCount when the battle is won.
    /// </summary>
    private int m_turnsUsed;
    /// <summary>
    /// Grows by unscaled time in Update, so it keeps counting while time is paused, in slow motion
    /// or sped up by auto battle.
    /// </summary>
    private float m_battleDuration;
    /// <summary>
    /// Set the first time auto battle is toggled, in either direction, and never cleared here;
    /// reported as AutoBattleUsed on a win.
    /// </summary>
    private bool m_quickBattleUsed;

    [HideInInspector]
    public GameObject m_lootRoot;

    public PELVAVIO.Shared.vLatest.SharedGameData.Friends.FriendSharedGameData CoopPartner { get; protected set; }

    [SerializeField]
    private float m_showShootingTutorialThreshold = 5.0f;
    [SerializeField]
    public float m_MinTimeForPigTurnExecutionInSec = 1.75f;

    protected bool m_FirstTurn = true;
    public bool m_canShowTutorial = true;

    public virtual bool IsRevivePossible
    {
        get { return true; }
    }

    protected bool m_startDialogShown;
    /// <summary>
    /// The three dialog ids are copied from the start data in Init; an empty id turns off the
    /// matching dialog.
    /// </summary>
    protected string m_startDialogId = string.Empty;
    protected bool m_outroFinished;
    protected string m_endDialogId = string.Empty;
    protected string m_lastHitDialogId = string.Empty;

    public bool HasPerkFirstAidKit { get; protected set; }
    protected bool m_firstAidKitSpawned;
    protected string m_firstAidKitAsset = string.Empty;
    /// <summary>
    /// Turns left before the first-aid power-up drops. UpdateClanPerks lowers it once per EndTurn,
    /// and PreparePowerUpClanPerk falls back to 3 when balancing gives no interval.
    /// </summary>
    protected int m_firstAidKitSpawnTime = 3;

    public bool HasPerkSmartBomb { get; protected set; }

    protected bool m_smartBombSpawned;
    protected string m_smartBombAsset = string.Empty;
    protected int m_smartBombSpawnTime = 3;
    /// <summary>
    /// Created only in PrepareClanPerks, and only when the player belongs to a clan; keys carry the
    /// "item_" prefix that GetPerkLevel also tries.
    /// </summary>
    protected Dictionary<string, int> m_perkLevels;

    protected List<PigCharacterController> m_pigList = new List<PigCharacterController>();
    protected List<ArenaProp> m_arenaPropList = new List<ArenaProp>();
    protected List<RubblePiece> m_rubbleList = new List<RubblePiece>();
    protected List<Animator> m_rubbleAnimatorList = new List<Animator>();
    /// <summary>
    /// Pigs whose attack already ran, and pigs queued for an extra attack.
    /// AddAdditionallyAttackingPig refuses any pig in either list, and PigAttacks clears only the
    /// queue before each run.
    /// </summary>
    protected List<PigCharacterController> m_finishedPigAttacks = new List<PigCharacterController>();
    protected List<PigCharacterController> m_queuedAttackingPigs = new List<PigCharacterController>();

    /// <summary>
    /// Seconds that EndTurn and WaitForPigAttacks wait for attacks before moving on; Start fills it
    /// from the "maximum_pig_attack_duration" balancing value.
    /// </summary>
    protected float m_maximumTimeToWait;

    /// <summary>
    /// Raised at the start of PreparePigTurn, before any passive skill timers are updated.
    /// </summary>
    public event Action OnPigTurn;

    protected float m_requiredPlayerSpace;
    /// <summary>
    /// Both spaces come from the GamePlayInitalization object in Init. The player space shrinks the
    /// free zone at each end of the arena in the near-player checks, and the border space pads the
    /// sphere tested against the arena borders.
    /// </summary>
    protected float m_requiredBorderSpace;
    protected string m_clanParachuteAssetName = "ArenaProp_Parachute";

    /// <summary>
    /// The hit, crit, skill and destroyed-prop counters are only incremented during the battle and
    /// are reported together as AddValue quest triggers in GameEnd.
    /// </summary>
    private int m_hitCount;
    private int m_critCount;
    private int m_skillsUsedCount;
    private int m_arenaPropsDestroyed;
    private SpaceReservationManager m_spaceReservationManager;
    private int m_playerTurnCount;

    public float RequiredPlayerSpace
    {
        get { return m_requiredPlayerSpace; }
    }

    public float RequiredBorderSpace
    {
        get { return m_requiredBorderSpace; }
    }

    /// <summary>
    /// Created on first access, so the reservation store exists even when asked for before Start;
    /// PreparePlayerTurn clears all reservations each player turn.
    /// </summary>
    public SpaceReservationManager SpaceManager
    {
        get
        {
            if (m_spaceReservationManager == null)
            {
                m_spaceReservationManager = new SpaceReservationManager();
            }
            return m_spaceReservationManager;
        }
    }

    public bool AutoBattleActive { get; protected set; }
    public bool AutoBattleSpeedIncreased { get; protected set; }
    /// <summary>
    /// Incremented at the start of every WaitForPlayerInput, including turns played by the
    /// auto-battle surrogate.
    /// </summary>
    public int PlayerTurnCount
    {
        get
        {
            return m_playerTurnCount;
        }
        protected set
        {
            m_playerTurnCount = value;
        }
    }

    /// <summary>
    /// Created in Init only if auto battle is unlocked at that moment; every auto-battle path also
    /// checks it for null.
    /// </summary>
    private IAIPlayer m_playerAISurrogate;
    private PigAttackExecutionManager m_pigAttackManager;

    /// <summary>
    /// Unity calls this when the application gains or loses focus. On regaining focus during plain
    /// combat (UI in base state, time not already stopped), it opens the CombatPause state and
    /// pauses time, so the battle waits for the player.
    /// </summary>
    public void OnApplicationFocus(bool focus)
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (uiRoot != null && focus && uiRoot.IsInBaseState() && Time.timeScale > 0.0f)
        {
            uiRoot.AddUiState("CombatPause");
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<TimeScaleMgr>().SetPause(true);
        }
    }

    /// <summary>
    /// Same as the focus handler, but triggered when the application resumes after a pause (pause
    /// is false).
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (uiRoot != null && !pause && uiRoot.IsInBaseState() && Time.timeScale > 0.0f)
        {
            uiRoot.AddUiState("CombatPause");
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<TimeScaleMgr>().SetPause(true);
        }
    }

    /// <summary>
    /// Looked up in the registry on first use and cached; while no ComboMeter is registered each
    /// access queries again.
    /// </summary>
    public ComboMeter CurrentComboMeter
    {
        get
        {
            if (m_comboMeter == null)
            {
                m_comboMeter = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ComboMeter>();
            }

            return m_comboMeter;
        }
    }
    private ComboMeter m_comboMeter;

    /// <summary>
    /// Null until the server answers the end-combat request; EndCombatServerRequest polls for it
    /// and ShowBattleRewards passes it to the won screen.
    /// </summary>
    private CombatEndSharedDataObject m_endDataObject;



    /// <summary>
    /// Makes sure a registry exists before registering, so the first combat scene can run without
    /// one set up elsewhere.
    /// </summary>
    protected virtual void Awake()
    {
        CheckForMonoBehaviourRegistry();

        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.AddMonoBehaviour<CoreGamePlayBase>(this);
        }
    }

    public virtual void Start()
    {
        m_CurrentFlockerTeam = m_PlayerFlockerTeam;

        // The HUD is built from the "AssetProviderCombat" prefab and parented under this object,
        // so it is removed together with the gameplay object.
        GameObject asset = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject("ShootingHUD") as GameObject;
        m_shootingHUD = ((GameObject)Instantiate(asset)).GetComponent<ShootingHUD>();

        m_shootingHUD.transform.parent = transform;

        GameObject curveTemp = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject("CurveManager") as GameObject;
        curveTemp = Instantiate<GameObject>(curveTemp);
        curveTemp.transform.parent = transform;

        m_curveManager = curveTemp.GetComponent<CurveManager>();
        FlockerUpdateMode = false;

        m_lootRoot = new GameObject();
        m_lootRoot.name = "Loot";
        m_lootRoot.transform.parent = gameObject.transform;

        // Preset to infinity, then passed as the out argument for the balancing lookup of the pig
        // attack timeout.
        m_maximumTimeToWait = float.PositiveInfinity;
        DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("maximum_pig_attack_duration", out m_maximumTimeToWait);

        // Created last. Pigs added before this point are not handed to the attack manager by
        // AddPig, so Start must run before SetupPigTeam.
        m_pigAttackManager = new PigAttackExecutionManager(this);
    }

    public void Update()
    {
        m_battleDuration += Time.unscaledDeltaTime;
    }

    /// <summary>
    /// Creates a GameObject carrying a MonoBehaviourRegistry when none exists and keeps it alive
    /// across scene loads with DontDestroyOnLoad.
    /// </summary>
    protected void CheckForMonoBehaviourRegistry()
    {
        if (MonoBehaviourRegistry.Instance == null)
        {
            GameObject mni = new GameObject();
            mni.name = "MonoBehaviourRegistry";
            mni.AddComponent<MonoBehaviourRegistry>();

            DontDestroyOnLoad(mni);
        }
    }

    public float GetBattleduration()
    {
        return m_battleDuration;
    }

    /// <summary>
    /// Returns true only when the prop was listed and has now been removed; it does not destroy the
    /// prop.
    /// </summary>
    public bool RemoveProp(ArenaProp prop)
    {
        if (m_arenaPropList.Contains(prop))
        {
            m_arenaPropList.Remove(prop);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Unregisters by type, mirroring the registration in Awake.
    /// </summary>
    public virtual void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<CoreGamePlayBase>();
        }
    }

    protected void SetCombatContainer(PersistentCombatContainer container)
    {
        m_persistentCombatContainer = container;
    }

    public Transform GetPigRoot()
    {
        return m_pigRoot;
    }

    /// <summary>
    /// For each requested parameter, collects every pig and then every arena prop, skipping the
    /// seeker, whose OptionalParameter list contains it. Each object appears once, in the order it
    /// first matched. Example: parameters ["a","b"], pig P tagged ["b"], prop Q tagged ["a"] gives
    /// [Q, P], because "a" is processed first.
    /// </summary>
    public List<GameObject> GetGameObjectWithOptionalParameter(List<string> parameterList, GameObject seeker)
    {
        List<GameObject> result = new List<GameObject>();

        foreach (String param in parameterList)
        {
            foreach (PigCharacterController pcc in m_pigList)
            {
                if (pcc.gameObject == seeker)
                    continue;
                if (pcc.OptionalParameter != null)
                {
                    foreach (String thisParam in pcc.OptionalParameter)
                    {
                        // Stops scanning this object's tags after the first match, since one match
                        // per parameter is enough to include it.
                        if (thisParam != param)
                            continue;
                        if (!result.Contains(pcc.gameObject))
                        {
                            result.Add(pcc.gameObject);
                        }

                        break;
                    }
                }
            }

            foreach (ArenaProp ap in m_arenaPropList)
            {
                if (ap.gameObject == seeker)
                    continue;
                if (ap.OptionalParameter != null)
                {
                    foreach (String thisParam in ap.OptionalParameter)
                    {
                        if (thisParam != param)
                            continue;
                        if (!result.Contains(ap.gameObject))
                        {
                            result.Add(ap.gameObject);
                        }

                        break;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// With a null reference object the inspector-assigned fields stay as they are. Otherwise every
    /// scene reference is replaced, and the shooting helper is hidden at once, so ShootingHelper
    /// must be set on the reference object.
    /// </summary>
    protected virtual void SetReferences(GamePlayInitalization referenceObject)
    {
        if (referenceObject == null)
            return;

        m_PlayerFlockerTeam = referenceObject.PlayerFlockerTeam;
        m_pigRoot = referenceObject.PigRoot;
        m_arenaPropRoot = referenceObject.ArenaPropRoot;
        m_effectZoneRoot = referenceObject.EffectZoneRoot;
        m_arenaBorderRoot = referenceObject.ArenaBorderRoot;
        m_shootingHelper = referenceObject.ShootingHelper;
        m_inputManager = referenceObject.InputMgr;
        m_cameraController = referenceObject.CameraController;
        m_middleLine = referenceObject.MiddleLine;
        m_shootingHelper.SetActive(false);
        m_clanParachuteAssetName = referenceObject.m_ParachuteAssetName;
    }

    /// <summary>
    /// Coroutine that needs Start to have run (HUD, attack manager) and the combat container to be
    /// set. It sets up the player team and waits for it, attaches the health bar, spawns pigs and
    /// props, wires input, then prepares clan perks, the auto-battle surrogate and an empty loot
    /// display.
    /// </summary>
    public virtual IEnumerator Init(PersistentCombatContainer combatContainer, FriendSharedGameData coopPartner, GamePlayInitalization referenceObject)
    {
        State = GameLoopStates.Init;

        CoopPartner = coopPartner;

        m_startDialogId = combatContainer.CombatStartSharedDataObject.StartDialogId;
        m_endDialogId = combatContainer.CombatStartSharedDataObject.EndDialogId;
        m_lastHitDialogId = combatContainer.CombatStartSharedDataObject.LastHitDialogId;

        m_requiredPlayerSpace = referenceObject.m_RequiredPlayerSpace;
        m_requiredBorderSpace = referenceObject.m_RequiredBorderSpace;

        // The base UI state is set to "Combat" before switching to it, so later IsInBaseState
        // checks treat plain combat as the base state.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().BaseRootState = "Combat";
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().SwitchUiState("Combat");

        // Init player flocker team
        yield return StartCoroutine(m_PlayerFlockerTeam.Setup(DIContainer.Player.SelectedFlockerList,
                                                              DIContainer.Player.Inventory,
                                                              true,
                                                              coopPartner,null, combatContainer));

        // Assigned only after the team Setup coroutine has finished.
        m_PlayerFlockerTeam.m_healthBar = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().m_playerHealthBar;

        yield return StartCoroutine(SetupPigTeam(combatContainer.CombatStartSharedDataObject.Wave.Participants));

        // Requires the HUD created in Start and the camera controller set in the inspector or by
        // SetReferences.
        m_inputManager.Init(this, m_shootingHUD, m_cameraController);

        if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<DeveloperConsoleUIElement>() != null)
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<DeveloperConsoleUIElement>().SetSubstateInstant("Combat");

        PrepareClanPerks();
        SpawnBattleCollectible();

        // Auto battle is only available if unlocked when Init runs; unlocking later leaves the
        // surrogate null and the auto-battle branches skipped.
        if (IsAutoBattleUnlocked())
        {
            m_playerAISurrogate = new SurrogateAIPlayer();
            m_playerAISurrogate.Initialize(this, m_PlayerFlockerTeam);
        }

        UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (root != null)
        {
            CombatLootUIElement element = root.GetUIElementForState("CombatLootDisplay") as CombatLootUIElement;
            if (element != null)
            {
                element.Clear();
            }
        }
    }

    /// <summary>
    /// Spawns each participant by type. Pigs and balanced props are created by their factories,
    /// registered, placed under their root with the server position and a yaw turned by 180
    /// degrees, and tagged with their OptionalParameter. Afterwards passive perks are applied and
    /// the attack subgroups shuffled.
    /// </summary>
    protected IEnumerator SetupPigTeam(List<CombatParticipantSharedDataObject> participantDataObjects)
    {
        foreach (CombatParticipantSharedDataObject participantDataObject in participantDataObjects)
        {
            if (participantDataObject.PartType == ParticipantType.Pig)
            {
                PigCharacterController pig = CombatPigFactory.CreatePig(participantDataObject,
                                                                                     m_persistentCombatContainer.ForcedTeamPower,
                                                                                     m_persistentCombatContainer.CombatStartSharedDataObject.DifficultyLevel);

                // Registering happens before parenting and placement, so new-participant actions
                // see the pig as the factory left it.
                AddPig(pig);

                pig.transform.parent = m_pigRoot;
                pig.transform.localPosition = new Vector3(participantDataObject.Position.X,
                                                          participantDataObject.Position.Y,
                                                          participantDataObject.Position.Z);

                // Adds 180 degrees to the server yaw; props below get the same offset.
                pig.transform.localEulerAngles = new Vector3(participantDataObject.Rotation.X,
                                                             participantDataObject.Rotation.Y + 180.0f,
                                                             participantDataObject.Rotation.Z);

                // Saved in world space, after parenting and local placement.
                pig.StartPos = pig.transform.position;
                pig.OptionalParameter = participantDataObject.OptionalParameter;
            }
            else if (participantDataObject.PartType == ParticipantType.Prop)
            {
                // apply-level item by participant.NameId for ArenaProp
                // abort creating the participant if there is no apply level item for it
                ArenaPropBalancingData participantBalancing = DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingData(participantDataObject.NameId);
                // Props with no balancing entry are logged and left out of the battle.
                if (participantBalancing != null)
                {
                    ArenaProp arenaProp = CombatArenaPropFactory.CreateArenaProp(participantDataObject, null);

                    AddArenaProp(arenaProp);

                    arenaProp.transform.parent = m_arenaPropRoot;
                    arenaProp.transform.localPosition = new Vector3(participantDataObject.Position.X,
                                                                    participantDataObject.Position.Y,
                                                                    participantDataObject.Position.Z);

                    arenaProp.transform.localEulerAngles = new Vector3(participantDataObject.Rotation.X,
                                                                       participantDataObject.Rotation.Y + 180.0f,
                                                                       participantDataObject.Rotation.Z);

                    arenaProp.OptionalParameter = participantDataObject.OptionalParameter;
                    // LateInit runs after placement and after the OptionalParameter list is set,
                    // so it can use both.
                    arenaProp.LateInit();
                }
                else
                {
                    Debug.LogError("could not get balancing for arena prop " + participantDataObject.NameId);
                }
            }
            else if (participantDataObject.PartType == ParticipantType.Prop)
            {
                // directly create the participant, there is no apply level necessary for props
                GameObject prop = DIContainer.GetAssetProvider("AssetProviderArenaProps").GetObject(participantDataObject.NameId) as GameObject;
                if (prop == null)
                {
                    Debug.LogError("could not load " + participantDataObject.NameId);
                    continue;
                }

                prop = Instantiate<GameObject>(prop);
                prop.name = prop.name.Replace("(Clone)", string.Empty);

                prop.transform.parent = m_arenaPropRoot;

                prop.transform.localPosition = new Vector3(participantDataObject.Position.X,
                                                           participantDataObject.Position.Y,
                                                           participantDataObject.Position.Z);

                prop.transform.localEulerAngles = new Vector3(participantDataObject.Rotation.X,
                                                              participantDataObject.Rotation.Y + 180.0f,
                                                              participantDataObject.Rotation.Z);
                AddRubble(prop.GetComponent<RubblePiece>());
            }

        }

        // Applied after every participant exists, and only to pigs that allow the perk's
        // application type; props receive no passive perks.
        foreach (KeyValuePair<PerkApplicationType, List<string>> perk in m_persistentCombatContainer.CombatStartSharedDataObject.AppliedPassivePerks)
        {
            foreach (PigCharacterController pig in m_pigList)
            {
                if (pig.IsPerkApplicationAllowed(perk.Key))
                {
                    pig.RegisterPassiveSkills(perk.Value);
                }
            }
        }

        // Needs the attack manager from Start, since every pig was added to it through AddPig.
        m_pigAttackManager.ShuffleAllSubgroups();

        yield return null;
    }

    /// <summary>
    /// Without a clan nothing happens: both perk flags stay false and the level table is not
    /// created. Otherwise each perk's flag, asset and spawn turn count are read, the perk item
    /// levels are stored, and a countdown is shown in the combat UI for each active perk.
    /// </summary>
    private void PrepareClanPerks()
    {
        if (DIContainer.Player.SocialEnvironment.CurrentClan == null)
        {
            return;
        }

        m_perkLevels = new Dictionary<string, int>();

        HasPerkFirstAidKit = PreparePowerUpClanPerk("clan_perk_powerups_health", out m_firstAidKitAsset, out m_firstAidKitSpawnTime);
        // Stored under the "item_" id; GetPerkLevel accepts either form of the id.
        m_perkLevels.Add("item_clan_perk_powerups_health",
                         DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_clan_perk_powerups_health", string.Empty));

        HasPerkSmartBomb = PreparePowerUpClanPerk("clan_perk_powerups_damage", out m_smartBombAsset, out m_smartBombSpawnTime);
        m_perkLevels.Add("item_clan_perk_powerups_damage",
                         DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_clan_perk_powerups_damage", string.Empty));

        CombatUI combatUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>();
        if (combatUI != null)
        {
            if (HasPerkFirstAidKit)
            {
                combatUI.ShowClanPerkCountdown("clan_perk_powerups_health", m_firstAidKitSpawnTime);
            }
            if (HasPerkSmartBomb)
            {
                combatUI.ShowClanPerkCountdown("clan_perk_powerups_damage", m_smartBombSpawnTime);
            }
        }
    }

    private void SpawnBattleCollectible()
    {
        GameObject spawnRoot = GameObject.Find("BattleCollectible");
        if (spawnRoot == null)
        {
            DebugLog.Error(GetType(), "There is no battle collectible root found for this arena");
            return;
        }
        if (spawnRoot.transform.childCount == 0)
        {
            DebugLog.Error(GetType(), "There is no place to spawn this collectible");
            return;
        }
    }

    /// <summary>
    /// Checks an IsPerkActive requirement with value 1 for the player. Without the perk it returns
    /// false with 3 turns and no asset. Otherwise the turn count comes from
    /// "&lt;perkId&gt;_spawnintervall": a missing or empty list gives 3, one entry gives that
    /// value, and two or more give a random value from the first to the second entry, both
    /// included.
    /// </summary>
    private bool PreparePowerUpClanPerk(string perkId, out string asset, out int spawnTime)
    {
        Requirement perkRequirement = new Requirement();
        perkRequirement.RequirementType = RequirementType.IsPerkActive;
        perkRequirement.NameId = perkId;
        perkRequirement.Value = 1f;

        bool hasPerk = DIContainerLogic.RequirementService.CheckRequirement(DIContainer.Player, perkRequirement);
        if (!hasPerk)
        {
            spawnTime = 3;
            asset = string.Empty;
            return false;
        }

        List<int> spawnIntervall;
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetIntList(perkId + "_spawnintervall", out spawnIntervall) ||
            spawnIntervall == null || spawnIntervall.Count < 1)
        {
            spawnTime = 3;
        }
        else if (spawnIntervall.Count > 1)
        {
            // Integer Random.Range excludes its upper bound, hence the +1; [2, 4] yields 2, 3 or
            // 4.
            spawnTime = UnityEngine.Random.Range(spawnIntervall[0], spawnIntervall[1] + 1);
        }
        else
        {
            spawnTime = spawnIntervall[0];
        }

        // A missing "<perkId>_asset" value leaves the asset empty while still reporting the perk
        // as active.
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetString(perkId + "_asset", out asset))
        {
            asset = string.Empty;
        }

        return true;
    }

    /// <summary>
    /// Each flocker and then each pig gets its own empty parameter dictionary, so a skill that
    /// writes to it cannot affect the others.
    /// </summary>
    protected virtual void TriggerCombatStartPassiveSkills()
    {
        foreach (FlockerCharacterController flocker in m_PlayerFlockerTeam.GetFlockerList())
        {
            flocker.TriggerPassiveSkills(BehaviourTriggers.CombatStart, null, new Dictionary<string, object>());
        }

        foreach (PigCharacterController pig in m_pigList)
        {
            pig.TriggerPassiveSkills(BehaviourTriggers.CombatStart, null, new Dictionary<string, object>());
        }
    }

    /// <summary>
    /// Reports the four battle counters as AddValue quest triggers. The speed-up choice is saved to
    /// PlayerPrefs only when auto battle is both unlocked and active, then the speed and
    /// slow-motion factor are restored to normal.
    /// </summary>
    protected virtual IEnumerator GameEnd()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().RegisterClientTrigger(new QuestTriggerSetup(TargetType.HitEnemy, string.Empty, TriggerRequirementOperationType.AddValue, m_hitCount));
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().RegisterClientTrigger(new QuestTriggerSetup(TargetType.CritEnemy, string.Empty, TriggerRequirementOperationType.AddValue, m_critCount));
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().RegisterClientTrigger(new QuestTriggerSetup(TargetType.UseFlockerSkill, string.Empty, TriggerRequirementOperationType.AddValue, m_skillsUsedCount));

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().RegisterClientTrigger(new QuestTriggerSetup(TargetType.DestroyArenaProp, string.Empty, TriggerRequirementOperationType.AddValue, m_arenaPropsDestroyed));
        if (IsAutoBattleUnlocked() && AutoBattleActive)
        {
            PlayerPrefs.SetInt("AutoBattleSpeedIncreased", AutoBattleSpeedIncreased ? 1 : 0);
        }
        ResetAutoBattleSpeed();
        TimeScaleMgr time = MonoBehaviourRegistry.Instance.GetMonoBehaviour<TimeScaleMgr>();
        if (time != null && time.m_TimeScaleAnimator != null)
            time.m_TimeScaleAnimator.SetFloat("SlowMotionFactor", 1.0f);

        yield break;
    }

    /// <summary>
    /// Stopping by name only affects a coroutine started by the same name, which is why GameLoop is
    /// always started with a string here. The start dialog is shown once per battle; the loop then
    /// starts from the dialog's callback instead of at once.
    /// </summary>
    public void RestartGameLoop()
    {
        StopCoroutine("GameLoop");

        if (!m_startDialogShown && !string.IsNullOrEmpty(m_startDialogId))
        {
            m_startDialogShown = true;
            UIRoot.ShowDialogSequence(
                m_startDialogId,
                delegate
                {
                    StartCoroutine("GameLoop");
                    return;
                },
                true,
                false);
            return;
        }

        StartCoroutine("GameLoop");
    }

    /// <summary>
    /// A pig counts as alive only if it is non-null, has a model and balancing data, and has health
    /// above zero; pigs missing model or balancing are logged and ignored. The win test runs first,
    /// so if the last pig and the player team fall together the result is a win.
    /// </summary>
    public virtual bool CheckForGameEnd()
    {
        m_gameFinished = false;
        bool isDefenseAlive = false;
        foreach (PigCharacterController item in m_pigList)
        {
            if (item == null)
                continue;
            if (item.GetModel() == null)
            {
                Debug.LogError("Model is null");
                continue;
            }
            if (item.GetModel().BalancingData == null)
            {
                Debug.LogError("balancing data is null");
                continue;
            }
            if (item == null || item.CurrentHealth <= 0.0f)
                continue;

            isDefenseAlive = true;
            break;
        }

        if (!isDefenseAlive)
        {
            m_gameFinished = true;
            m_waveEndState = WaveEndState.PlayerFlockersWon;
        }
        else if (m_PlayerFlockerTeam.Health <= 0.0f)
        {
            m_waveEndState = WaveEndState.PlayerFlockersLost;
            m_gameFinished = true;
        }

        return m_gameFinished;
    }

    /// <summary>
    /// Stops the loop, marks the battle finished and lost, then starts GameLoop again with that
    /// state already set.
    /// </summary>
    public void Surrender()
    {
        StopCoroutine("GameLoop");
        m_gameFinished = true;
        m_waveEndState = WaveEndState.PlayerFlockersLost;
        StartCoroutine("GameLoop");
    }

    /// <summary>
    /// Runs only once, only after a win, and only when an end dialog id exists; it waits frame by
    /// frame until the dialog callback sets m_outroFinished.
    /// </summary>
    protected IEnumerator Outro()
    {
        if (m_outroFinished || 
            m_waveEndState != WaveEndState.PlayerFlockersWon ||
            string.IsNullOrEmpty(m_endDialogId))
        {
            yield break;
        }

        UIRoot.ShowDialogSequence(m_endDialogId, () => { m_outroFinished = true; }, false, false);
        while (!m_outroFinished)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Every player turn starts with all space reservations freed and slow motion cleared for the
    /// turn; the auto-battle surrogate prepares its move here when active.
    /// </summary>
    protected IEnumerator PreparePlayerTurn(bool firstTurn = false)
    {
        SpaceManager.FreeAllReservations();

        TimeScaleMgr timeScaleMgr = MonoBehaviourRegistry.Instance.GetMonoBehaviour<TimeScaleMgr>();
        timeScaleMgr.SlowMotionActiveThisTurn = false;

        State = GameLoopStates.PreparePlayerTurn;

        m_PlayerFlockerTeam.CheckIfAllFlockersExhausted();

        if (AutoBattleActive && m_playerAISurrogate != null)
        {
            yield return StartCoroutine(m_playerAISurrogate.PrepareTurn());
        }

        yield return null;
    }

    /// <summary>
    /// Both adjustments run as independent coroutines; this method returns at once without waiting
    /// for either.
    /// </summary>
    protected void InitiateParticipantPositionAdjustments()
    {
        StartCoroutine(AdjustPropPositions());
        StartCoroutine(AdjustPigPositionsAtTurnStart());
    }

    /// <summary>
    /// Clears the player zones in three steps. Non-moveable props inside a zone shrunk by half the
    /// required space are destroyed, moveable props near the player are pushed, and any prop still
    /// in the shrunk zone is then destroyed whether moveable or not.
    /// </summary>
    protected IEnumerator AdjustPropPositions()
    {
        bool isPvP = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>() != null;

        //remove small ones, move big ones
        //check at "bottom area"
        List<ArenaProp> propsToRemove = GetPropsNearPlayer(isPvP, false, 0.5f);
        // Example: required space 4 and modifier 0.5 give a limit of 10 - 2 = 8, so a prop at z =
        // -7.5 with radius 1 reaches -8.5 and is listed.
        for (int i = propsToRemove.Count - 1; i >= 0; i--)
        {
            if (propsToRemove[i] == null || propsToRemove[i].IsMoveable)
            {
                continue;
            }

            propsToRemove[i].DestroyInstantly(null);
        }



        List<ArenaPropMoveable> propsToMove = GetMoveableArenaPropsNearPlayer(isPvP);
        //set push to move away bigger ones from players
        int tryCounter = 0;
        // Sets a velocity of length 30 pointing from the prop toward the arena origin, re-checks
        // every 0.25 seconds, and gives up after 5 pushes (about 1.25 seconds) even if props
        // remain near the player.
        if (propsToMove.Count > 0)
        {
            do
            {
                foreach (ArenaPropMoveable prop in propsToMove)
                {
                    prop.SetSpeed(-prop.transform.position.normalized * 30);
                }
                tryCounter++;
                yield return new WaitForSeconds(0.25f);
                propsToMove = GetMoveableArenaPropsNearPlayer(isPvP);
            }
            while (propsToMove.Count > 0 && tryCounter < 5);
        }

        //double check

        propsToRemove = GetPropsNearPlayer(isPvP, false, 0.5f);
        // This pass destroys moveable props too, so anything the pushes did not clear is removed.
        for (int i = propsToRemove.Count - 1; i >= 0; i--)
        {
            if (propsToRemove[i] == null)
            {
                continue;
            }

            propsToRemove[i].DestroyInstantly(null);
        }



        yield break;
    }

    /// <summary>
    /// Moves pigs that overlap a player zone or come too close to the arena borders, then polls
    /// every frame, with no time limit, until none of them is walking.
    /// </summary>
    protected IEnumerator AdjustPigPositionsAtTurnStart()
    {
        List<PigCharacterController> pigsToMove = GetPigsNearPlayer(this is CoreGamePlayPvP);
        pigsToMove.AddRange(GetPigsNearBorders());

        foreach (PigCharacterController pig in pigsToMove)
        {
            pig.CorrectPosition(0.1f, 0.1f);
        }

            bool allFinished = false;
            while (!allFinished)
            {
                yield return null;
                allFinished = true;
                foreach (PigCharacterController pig in pigsToMove)
                {
                    if (!pig.IsWalking)
                    {
                        continue;
                    }

                    allFinished = false;
                }
            }
    }

    /// <summary>
    /// Lists pigs whose capsule reaches past z = -(10 - required space), and in PvP also past +(10
    /// - required space). Example: required space 4 gives a limit of 6, so a pig at z = -5.6 with
    /// radius 0.5 reaches -6.1 and is listed.
    /// </summary>
    public List<PigCharacterController> GetPigsNearPlayer(bool isPvP)
    {
        float playerMin = 10f - m_requiredPlayerSpace;

        List<PigCharacterController> pigs = new List<PigCharacterController>();

        foreach (PigCharacterController pig in m_pigList)
        {
            if (pig == null)
            {
                continue;
            }

            if ((pig.transform.position.z - pig.GetCapsuleCollider().radius < -playerMin) ||
                (isPvP && pig.transform.position.z + pig.GetCapsuleCollider().radius > playerMin))
            {
                pigs.Add(pig);
            }
        }

        return pigs;
    }

    /// <summary>
    /// The mask is built from the "ArenaBorders" layer index, and the sphere is the capsule radius
    /// padded by the required border space.
    /// </summary>
    public List<PigCharacterController> GetPigsNearBorders()
    {
        List<PigCharacterController> pigs = new List<PigCharacterController>();

        foreach (PigCharacterController pig in m_pigList)
        {
            if (Physics.CheckSphere(
                    pig.transform.position,
                    pig.GetCapsuleCollider().radius + m_requiredBorderSpace,
                    1 << LayerMask.NameToLayer("ArenaBorders")))
            {
                pigs.Add(pig);
            }
        }

        return pigs;
    }

    /// <summary>
    /// Applies the same zone and border tests as the two list methods to one pig, taking PvP from
    /// this object's type.
    /// </summary>
    public bool IsValidPigPosition(PigCharacterController pig)
    {
        float playerMin = 10f - m_requiredPlayerSpace;
        if (((pig.transform.position.z - pig.GetCapsuleCollider().radius) < -playerMin ||
             (this is CoreGamePlayPvP && (pig.transform.position.z + pig.GetCapsuleCollider().radius) > playerMin)))
        {
            return false;
        }

        if (Physics.CheckSphere(
                pig.transform.position,
                pig.GetCapsuleCollider().radius + m_requiredBorderSpace,
                1 << LayerMask.NameToLayer("ArenaBorders")))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Uses a fixed limit of 6 and the prop's centre alone, regardless of the required player space
    /// or the prop's size.
    /// </summary>
    public List<ArenaPropMoveable> GetMoveableArenaPropsNearPlayer(bool isPvP)
    {
        float playerMin = 10 - 4;
        List<ArenaPropMoveable> props = new List<ArenaPropMoveable>();

        foreach (ArenaProp ap in m_arenaPropList)
        {
            if (ap == null)
            {
                continue;
            }

            ArenaPropMoveable moveable = ap.gameObject.GetComponent<ArenaPropMoveable>();
            if (moveable == null)
                continue;

            if (ap.transform.position.z < -playerMin ||
                (isPvP && ap.transform.position.z > playerMin))
            {
                props.Add(moveable);
            }
        }

        return props;
    }

    /// <summary>
    /// A prop's radius is the length of its collider's bounds extents, that is half the box
    /// diagonal, or 1 when it has no collider.
    /// </summary>
    public List<ArenaPropMoveable> GetMoveableArenaPropsNearBorders()
    {
        List<ArenaPropMoveable> props = new List<ArenaPropMoveable>();

        foreach (ArenaProp ap in m_arenaPropList)
        {
            ArenaPropMoveable moveable = ap.gameObject.GetComponent<ArenaPropMoveable>();
            if (moveable == null)
                continue;

            Collider coll = ap.gameObject.GetComponent<Collider>();
            float radius = 1f;
            if (coll != null)
                radius = coll.bounds.extents.magnitude;

            if (Physics.CheckSphere(ap.transform.position,
                                    radius,
                                    1 << LayerMask.NameToLayer("ArenaBorders")))
            {
                props.Add(moveable);
            }
        }

        return props;
    }

    /// <summary>
    /// The modifier scales only the required space: with space 4 and modifier 1 the limit is 6,
    /// with modifier 0.5 it is 8. useLongerBoxSide is passed on to GetColliderRadius.
    /// </summary>
    public List<ArenaProp> GetPropsNearPlayer(bool isPvP, bool useLongerBoxSide = true, float spaceModifier = 1f)
    {
        float playerMin = 10f - (m_requiredPlayerSpace * spaceModifier);

        List<ArenaProp> props = new List<ArenaProp>();
        float colliderRadius = 0;
        foreach (ArenaProp ap in m_arenaPropList)
        {
            if (ap == null)
            {
                continue;
            }

            colliderRadius = ap.GetColliderRadius(useLongerBoxSide);
            if ((ap.transform.position.z - colliderRadius < -playerMin) ||
                (isPvP && ap.transform.position.z + colliderRadius > playerMin))
            {
                props.Add(ap);
            }
        }

        return props;
    }

    /// <summary>
    /// Counts the turn, then either lets the surrogate play it (PreparePlayerTurn already prepared
    /// it) or waits for a launch. The handler is removed before it is added so it is subscribed
    /// exactly once. The wait also ends when a derived class reports game end or auto battle is
    /// switched on mid-turn.
    /// </summary>
    protected IEnumerator WaitForPlayerInput()
    {
        PlayerTurnCount++;
        if (AutoBattleActive && m_playerAISurrogate != null)
        {
            yield return StartCoroutine(m_playerAISurrogate.PerformTurn());
            yield break;
        }

        State = GameLoopStates.WaitForPlayerInput;
        m_inputManager.FlockerLaunched -= OnFlockerLaunched;
        m_inputManager.FlockerLaunched += OnFlockerLaunched;

        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        m_canShowTutorial = true;
        while (State == GameLoopStates.WaitForPlayerInput)
        {
            // Hides the HUD whenever another UI state is open on top of combat.
            if (m_shootingHUD.isActiveAndEnabled && !uiRoot.IsInBaseState())
            {
                m_shootingHUD.gameObject.SetActive(false);
            }

            if (CheckForGameEndWhileWaiting())
            {
                m_inputManager.FlockerLaunched -= OnFlockerLaunched;
                EnableShootingHelper(false);
                m_CurrentFlockerTeam.DragStarted = false;
                yield break;
            }

            if (AutoBattleActive && m_playerAISurrogate != null)
            {
                m_inputManager.FlockerLaunched -= OnFlockerLaunched;
                EnableShootingHelper(false);
                m_CurrentFlockerTeam.DragStarted = false;
                yield return StartCoroutine(m_playerAISurrogate.PrepareTurn());
                yield return StartCoroutine(m_playerAISurrogate.PerformTurn());
                yield break;
            }
            yield return null;
        }

        // Reached only when a launch changed State; the early exits above leave the damage
        // modifier display as it is.
        CurrentComboMeter.ShowDamageModifier(false);

        yield break;
    }

    /// <summary>
    /// With the HUD hidden a launch only moves the flockers to their attack positions and turns the
    /// combo bonus off, leaving the turn open. With the HUD shown it uses up the turn: the flocker
    /// is fired along its facing at the launch speed plus its minimum start speed, and its turn
    /// counter is hidden.
    /// </summary>
    public void OnFlockerLaunched(float speed)
    {
        EnableShootingHelper(false);
        if (m_shootingHUD.isActiveAndEnabled == false)
        {
            StartCoroutine(m_CurrentFlockerTeam.MoveFlockersToAttackPosition());
            CurrentComboMeter.ActivateComboBonusOnFlocker(false, m_CurrentFlockerTeam.CurrentCharacter);
        }
        else
        {
            m_turnsUsed++;
            m_CurrentFlockerTeam.DragStarted = false;
            m_inputManager.FlockerLaunched -= OnFlockerLaunched;
            State = GameLoopStates.PlayerMovement;

            CurrentComboMeter.ResetComboTextPosition();
            m_CurrentFlockerTeam.CurrentCharacter.PlayFiredSound();
            m_CurrentFlockerTeam.CurrentCharacter.TurnAvailable = false;
            m_CurrentFlockerTeam.CurrentCharacter.AttackBehaviour.DisableHealthChange();
            m_CurrentFlockerTeam.CurrentCharacter.MoveSpeed = m_CurrentFlockerTeam.CurrentCharacter.transform.forward * (speed + m_CurrentFlockerTeam.CurrentCharacter.MovementBehaviour.MinimumStartSpeed);
            m_CurrentFlockerTeam.CurrentCharacter.EnableAttackEffect(false);
            StartCoroutine(m_CurrentFlockerTeam.CurrentCharacter.Attack(m_CurrentFlockerTeam.CurrentCharacter.transform.forward * (speed + m_CurrentFlockerTeam.CurrentCharacter.MovementBehaviour.MinimumStartSpeed), true));
            m_shootingHUD.gameObject.SetActive(false);

            // A launch made while the flocker's turn counter is at 0 is counted as a skill use for
            // the quest trigger in GameEnd.
            if (m_CurrentFlockerTeam.CurrentCharacter.TurnCounter == 0)
            {
                m_skillsUsedCount++;
            }

            m_CurrentFlockerTeam.CurrentCharacter.HideTurnCounter();
            if (m_CurrentFlockerTeam.CurrentCharacter.IsReadyForAttack())
            {
                // The counter is re-initialised in WaitTillAllMoved after the movement settles,
                // not here.
                m_CurrentFlockerTeam.CurrentCharacter.m_ResetTurnCounterNextTurn = true;
            }
        }
    }

    /// <summary>
    /// Hook for derived loops; the base never ends the wait early.
    /// </summary>
    protected virtual bool CheckForGameEndWhileWaiting()
    {
        return false;
    }

    public int GetTurnsUsed()
    {
        return m_turnsUsed;
    }

    /// <summary>
    /// Waits at least one frame, then until the current flocker's movement and attack have finished
    /// and no pig is still being pushed; there is no time limit. It then cleans up the attack,
    /// shows the skill-finished tutorial for its bird type when the counter is at or below zero,
    /// and resets the counter if flagged.
    /// </summary>
    protected IEnumerator WaitTillAllMoved()
    {
        bool allMovementsFinished = false;
        do
        {
            yield return null;
            if (m_CurrentFlockerTeam.CurrentCharacter.MovementBehaviour.IsMovementFinished() && m_CurrentFlockerTeam.CurrentCharacter.AttackBehaviour.IsAttackFinished())
            {
                allMovementsFinished = true;
                foreach (PigCharacterController pig in m_pigList)
                {
                    if (pig != null && pig.MovementBehaviour.IsPushRunning)
                    {
                        allMovementsFinished = false;
                    }
                }
            }
        } while (!allMovementsFinished);

        m_CurrentFlockerTeam.CurrentCharacter.AttackBehaviour.CleanUpAttackState();

        if (m_CurrentFlockerTeam.CurrentCharacter.TurnCounter <= 0)
        {
            // The cached flocker is set only for the tutorial call and cleared right after it.
            DIContainer.Player.CachedDialogFlocker = m_CurrentFlockerTeam.CurrentCharacter.FlockerCombatant.DataObject as FlockerSharedGameData;
            yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("SkillFinished" + m_CurrentFlockerTeam.CurrentCharacter.BalancingData.BirdType, string.Empty));
            DIContainer.Player.CachedDialogFlocker = null;
        }

        if (m_CurrentFlockerTeam.CurrentCharacter.m_ResetTurnCounterNextTurn)
            m_CurrentFlockerTeam.CurrentCharacter.ReInitalizeTurnCounter();
    }

    /// <summary>
    /// Hides the bars of living pigs only; bars of defeated pigs are left as they are.
    /// </summary>
    protected void UpdatePigHealthBars()
    {
        foreach (PigCharacterController item in m_pigList)
        {
            if (item == null)
                continue;
            if (item.CurrentHealth > 0.0f)
            {
                item.HideHealthBar();
            }
        }
    }

    /// <summary>
    /// Moves the shooting helper onto the newly selected flocker.
    /// </summary>
    public void SetSelectedCharacter(FlockerCharacterController hittedBird)
    {
        m_PlayerFlockerTeam.CurrentCharacter = hittedBird;
        m_shootingHelper.transform.position = m_PlayerFlockerTeam.CurrentCharacter.transform.position;
    }

    public bool m_frameTrapDisabled;

    /// <summary>
    /// While any pig is alive, null props are dropped from the list for good, every intact prop
    /// starts its attack at once, and the loop waits until each is destroyed or finished or the
    /// timeout passes. Then every intact prop ends its turn, the loop waits for blocking props,
    /// counts down clan perks, and waits for pig pushes to finish.
    /// </summary>
    protected IEnumerator EndTurn()
    {
        TimeScaleMgr time = MonoBehaviourRegistry.Instance.GetMonoBehaviour<TimeScaleMgr>();
        if (time != null && time.m_TimeScaleAnimator != null)
            time.m_TimeScaleAnimator.SetFloat("SlowMotionFactor", 1.0f);

        if (GetAlivePigAmount() > 0)
        {
            for (int i=m_arenaPropList.Count-1;i>=0;i--)
            {
                if (m_arenaPropList[i] == null)
                {
                    m_arenaPropList.RemoveAt(i);
                }
            }

            for (int i = m_arenaPropList.Count - 1; i >= 0; i--)
            {
                ArenaProp prop = m_arenaPropList[i];
                if (prop == null || prop.IsDestroyed)
                {
                    continue;
                }
                StartCoroutine(prop.ExecuteAttack());
            }

            float abortTimer = 0f;
            // Works on a copy, so only props present when the attacks began are awaited.
            List<ArenaProp> attackingProps = new List<ArenaProp>(m_arenaPropList);
            while (attackingProps.Count > 0)
            {
                for (int i = attackingProps.Count - 1; i >= 0; i--)
                {
                    if (attackingProps != null && !attackingProps[i].IsDestroyed && !attackingProps[i].IsAttackFinished())
                    {
                        continue;
                    }

                    attackingProps.RemoveAt(i);
                }

                yield return null;

                // Counts scaled time, so the timeout runs slower in slow motion and faster when
                // time is sped up.
                abortTimer += Time.deltaTime;
                if (abortTimer >= m_maximumTimeToWait)
                {
                    break;
                }
            }
        }

        foreach (ArenaProp prop in m_arenaPropList)
        {
            if (prop == null || prop.IsDestroyed)
            {
                continue;
            }
            prop.EndTurn();
        }

        bool blocking = true;
        while (blocking)
        {
            yield return null;
            blocking = false;
            for (int i = m_arenaPropList.Count - 1; i >= 0; i--)
            {
                if (m_arenaPropList[i] == null || !m_arenaPropList[i].IsBlocking())
                {
                    continue;
                }

                blocking = true;
                break;
            }
        }

        UpdateClanPerks();

        blocking = true;
        while (blocking)
        {
            yield return null;
            blocking = false;
            foreach (PigCharacterController pig in m_pigList)
            {
                if (pig == null || !pig.MovementBehaviour.IsPushRunning)
                {
                    continue;
                }

                blocking = true;
                break;
            }
        }
    }

    /// <summary>
    /// Each call lowers the countdown by one turn and updates the UI. Example: a count of 3 drops
    /// the power-up at the end of the third EndTurn, and the spawned flag then stops further
    /// countdowns for the rest of the battle.
    /// </summary>
    private void UpdateClanPerks()
    {
        if (HasPerkFirstAidKit && !m_firstAidKitSpawned)
        {
            m_firstAidKitSpawnTime--;
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().SetClanPerkCountdown(
                "clan_perk_powerups_health",
                m_firstAidKitSpawnTime);

            if (m_firstAidKitSpawnTime <= 0)
            {
                DropClanPowerUp(m_firstAidKitAsset);
                m_firstAidKitSpawned = true;
            }
        }

        if (HasPerkSmartBomb && !m_smartBombSpawned)
        {
            m_smartBombSpawnTime--;
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().SetClanPerkCountdown(
                "clan_perk_powerups_damage",
                m_smartBombSpawnTime);

            if (m_smartBombSpawnTime <= 0)
            {
                DropClanPowerUp(m_smartBombAsset);
                m_smartBombSpawned = true;
            }
        }
    }

    public Transform GetArenaPropRoot()
    {
        return m_arenaPropRoot;
    }

    public Transform GetEffectZoneRoot()
    {
        return m_effectZoneRoot;
    }

    /// <summary>
    /// Adds the prop after one frame, without the duplicate check or new-participant actions that
    /// AddArenaProp performs.
    /// </summary>
    public IEnumerator AddArenaPropDelayed(ArenaProp prop)
    {
        yield return null;
        m_arenaPropList.Add(prop);
    }

    /// <summary>
    /// A null prop is logged and ignored and a duplicate is ignored silently; new-participant
    /// actions run only when the prop is first added.
    /// </summary>
    public void AddArenaProp(ArenaProp prop)
    {
        if (prop == null)
        {
            DIContainer.Logger.Error(GetType(), "Trying to add new arena prop which is <NULL>, ignoring!");
            return;
        }

        if (!m_arenaPropList.Contains(prop))
        {
            m_arenaPropList.Add(prop);
            ExecuteNewParticipantActions(prop);
        }
    }

    /// <summary>
    /// Order matters here: the OnPigTurn event first, then flocker timers and flocker passives,
    /// then pig timers and pig passives, each passive skill finishing before the next begins.
    /// </summary>
    protected IEnumerator PreparePigTurn(bool firstTurn = false)
    {
        if (OnPigTurn != null)
            OnPigTurn();

        UpdateFlockerPassiveSkillTimers();
        yield return StartCoroutine(TriggerFlockerPassiveSkills(firstTurn));

        UpdatePigPassiveSkillTimers();
        yield return StartCoroutine(TriggerPigPassiveSkills(firstTurn));
    }

    public void BeginCombat()
    {
        StartCoroutine(FinalizeStartCombat());
    }

    /// <summary>
    /// The base does nothing; BeginCombat only starts this coroutine for derived loops to fill.
    /// </summary>
    public virtual IEnumerator FinalizeStartCombat() { yield break; }

    protected virtual void UpdateFlockerPassiveSkillTimers()
    {
        foreach (FlockerCharacterController flocker in m_PlayerFlockerTeam.GetFlockerList())
        {
            flocker.UpdatePassiveSkillTimers(m_CurrentFlockerTeam);
        }
    }

    protected virtual IEnumerator TriggerFlockerPassiveSkills(bool firstTurn = false)
    {
        foreach (FlockerCharacterController flocker in m_PlayerFlockerTeam.GetFlockerList())
        {
            yield return StartCoroutine(flocker.TriggerPassiveSkillsBlocking(
                    BehaviourTriggers.EnemyTurnStart, 
                    m_CurrentFlockerTeam, 
                    new Dictionary<string, object>()));
        }
    }

    /// <summary>
    /// Living pigs are collected first, so pigs added or removed while timers update do not break
    /// the loop.
    /// </summary>
    protected void UpdatePigPassiveSkillTimers()
    {
        List<PigCharacterController> pigs = new List<PigCharacterController>();
        foreach (PigCharacterController pig in m_pigList)
        {
            if (pig == null || pig.IsDefeated || pig.CurrentHealth <= 0f)
            {
                continue;
            }
            pigs.Add(pig);
        }

        foreach (PigCharacterController pig in pigs)
        {
            pig.UpdatePassiveSkillTimers(m_CurrentFlockerTeam);
        }
    }

    /// <summary>
    /// Runs each living pig's passive skills one after another; a pig defeated by an earlier skill
    /// is still triggered because the list was collected beforehand.
    /// </summary>
    protected IEnumerator TriggerPigPassiveSkills(bool firstTurn = false)
    {
        List<PigCharacterController> livingPigs = new List<PigCharacterController>();
        foreach (PigCharacterController pig in m_pigList)
        {
            if (pig == null || pig.IsDefeated || pig.CurrentHealth <= 0f)
            {
                continue;
            }
            livingPigs.Add(pig);
        }

        foreach (PigCharacterController pig in livingPigs)
        {
            yield return StartCoroutine(pig.TriggerPassiveSkillsBlocking(
                    BehaviourTriggers.EnemyTurnStart, 
                    m_CurrentFlockerTeam, 
                    new Dictionary<string, object>()));
        }

        yield break;
    }

    /// <summary>
    /// Updates the counter of each living pig; if any pig ends up with exactly one turn left, the
    /// one-turn-left tutorial is shown once.
    /// </summary>
    protected IEnumerator UpdatePigTurnCounters(bool firstTurn)
    {
        bool fireOneTurnLeftTutorial = false;
        foreach (PigCharacterController pig in m_pigList)
        {
            if (pig == null || pig.IsDefeated || pig.CurrentHealth <= 0f)
            {
                continue;
            }

            pig.UpdateTurnCounter();
            pig.UpdateTurnCounterOnTurnSwitched(true);
            if (pig.TurnCounter == 1)
            {
                fireOneTurnLeftTutorial = true;
            }
        }

        if (fireOneTurnLeftTutorial)
        {
            yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("EnemyTimerOneLeft", string.Empty));
        }
    }

    /// <summary>
    /// Clears the extra-attack queue before the manager runs the attacks; the finished list is left
    /// untouched here.
    /// </summary>
    protected IEnumerator PigAttacks(List<PigCharacterController> pigs)
    {
        if (m_pigAttackManager == null)
        {
            DIContainer.Logger.Error(GetType(), "Missing pig attack execution manager, unable to execute pig attacks!");
            yield break;
        }
        
        m_queuedAttackingPigs.Clear();
        yield return StartCoroutine(m_pigAttackManager.ExecuteAttacks(pigs));
    }

    public void AddAdditionallyAttackingPig(PigCharacterController pig)
    {
        if (m_finishedPigAttacks.Contains(pig) || m_queuedAttackingPigs.Contains(pig))
        {
            return;
        }

        m_queuedAttackingPigs.Add(pig);
    }

    public void RemoveAdditionallyAttackingPig(PigCharacterController pig)
    {
        if (!m_queuedAttackingPigs.Contains(pig))
        {
            return;
        }

        m_queuedAttackingPigs.Remove(pig);
    }

    /// <summary>
    /// Records a pig once; later calls for the same pig are ignored.
    /// </summary>
    public void RegisterTriggeredPigAttack(PigCharacterController pig)
    {
        if (m_finishedPigAttacks.Contains(pig))
        {
            return;
        }

        m_finishedPigAttacks.Add(pig);
    }

    /// <summary>
    /// Follows every pig until it is dead or its attack has finished, checking once per frame until
    /// the timeout, then offers the "EnemyAttacked" tutorial whether or not any pig attacked.
    /// </summary>
    protected IEnumerator WaitForPigAttacks()
    {
        float abortTimer = 0f;

        bool hasAtLeastOneAttackedPig = false;
        List<PigCharacterController> attackingPigs = new List<PigCharacterController>(m_pigList);
        while (attackingPigs.Count > 0)
        {
            for (int i = attackingPigs.Count - 1; i >= 0; i--)
            {
                if (attackingPigs[i].CurrentHealth > 0 && !attackingPigs[i].AttackBehaviour.IsAttackFinished())
                {
                    continue;
                }

                attackingPigs.RemoveAt(i);
            }

            yield return null;

            if (attackingPigs.Count > 0)
                hasAtLeastOneAttackedPig = true;

            abortTimer += Time.deltaTime;
            if (abortTimer >= m_maximumTimeToWait)
            {
                break;
            }
        }

        yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("EnemyAttacked", string.Empty));
    }

    protected virtual IEnumerator UpdatePigs()
    {
        yield return null;
    }

    /// <summary>
    /// Looks for the projectile handler on the character, then its children. Only when gear is used
    /// as the projectile and its animator is in the "Remove" state of the Base Layer is "Spawn"
    /// triggered to bring the gear back.
    /// </summary>
    protected void UpdateProjectileGear(BaseCharacterController character)
    {
        CharacterProjectileHandler proj = character.GetComponent<CharacterProjectileHandler>();
        if (proj == null)
        {
            proj = character.GetComponentInChildren<CharacterProjectileHandler>();
        }
        if (proj == null || !proj.m_GearUsedAsProjectile || proj.m_ProjectileGear == null)
            return;

        Animator anim = proj.m_ProjectileGear.GetComponent<Animator>();

        if (anim == null || !anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Base Layer")).IsName("Remove"))
            return;

        anim.SetTrigger("Spawn");
    }

    /// <summary>
    /// Refreshes the player health bar before testing for the end of the battle.
    /// </summary>
    protected virtual IEnumerator PigTurnEvaluation()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().m_playerHealthBar.UpdateHealth();
        if (CheckForGameEnd())
        {
            yield break;
        }

        yield return null;
    }

    /// <summary>
    /// Duplicates are ignored. A new pig is handed to the attack manager when it exists and then
    /// run through the new-participant actions.
    /// </summary>
    public void AddPig(PigCharacterController pig)
    {
        if (!m_pigList.Contains(pig))
        {
            m_pigList.Add(pig);

            if (m_pigAttackManager != null)
            {
                m_pigAttackManager.AddPig(pig);
            }

            ExecuteNewParticipantActions(pig);
        }
    }

    /// <summary>
    /// Always forwards to the attack manager, even when the pig was not in the list.
    /// </summary>
    public void RemovePig(PigCharacterController pig)
    {
        if (m_pigList.Contains(pig))
        {
            m_pigList.Remove(pig);
        }

        if (m_pigAttackManager != null)
        {
            m_pigAttackManager.RemovePig(pig);
        }
    }

    internal void KillPigs()
    {
        foreach (PigCharacterController pigCharacterController in GetPigList())
        {
            // Deals float.MaxValue damage to each pig so that any remaining health is exceeded.
            pigCharacterController.GetHit(null, float.MaxValue, Vector3.zero, false, false, true);
        }
    }

    /// <summary>
    /// Cancels an aim in progress: hides the helper, ends the drag and resets the player's current
    /// flocker rotation.
    /// </summary>
    public void AbortPlayerInput()
    {
        EnableShootingHelper(false);
        m_PlayerFlockerTeam.DragStarted = false;
        m_PlayerFlockerTeam.CurrentCharacter.transform.rotation = Quaternion.identity;
    }

    public void EnableShootingHelper(bool flag)
    {
        m_shootingHelper.SetActive(flag);
    }

    public void GameEndActions(Transform lastDefeatedTarget, bool isPvP)
    {
        TryToMakeScreenShot(lastDefeatedTarget, isPvP);
    }

    /// <summary>
    /// Shows the last-hit dialog only in PvE, only after every pig is down, and only when a dialog
    /// id exists. Time is paused after the dialog is requested and resumed in its callback.
    /// </summary>
    protected void ShowLastHitDialog()
    {
        //only show in PvE
        if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>() != null || IsAtLeastOnePigAlive())
        {
            return;
        }

        if (string.IsNullOrEmpty(m_lastHitDialogId))
        {
            return;
        }

        UIRoot.ShowDialogSequence(m_lastHitDialogId, () => { MonoBehaviourRegistry.Instance.GetMonoBehaviour<TimeScaleMgr>().SetPause(false); }, true, false);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<TimeScaleMgr>().SetPause(true);
    }

    /// <summary>
    /// In PvE the snapshot waits until no pig is alive; in PvP it is always attempted.
    /// </summary>
    public void TryToMakeScreenShot(Transform lastDefeatedTarget, bool isPvP)
    {
        if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>() == null && IsAtLeastOnePigAlive())
        {
            return;
        }

        StartCoroutine(MakeSnapshotCoroutine(lastDefeatedTarget, isPvP));
    }

    /// <summary>
    /// In PvE it waits a random time between the x and y of the pig asset's SnapshotDelay, so the
    /// transform must carry a PigCharacterController. Nothing is taken when the won screen is not
    /// registered.
    /// </summary>
    private IEnumerator MakeSnapshotCoroutine(Transform defeatedPig, bool isPvP)
    {
        if (defeatedPig == null)
        {
            yield break;
        }

        if (!isPvP)
        {
            AssetController asset = defeatedPig.GetComponent<PigCharacterController>().GetAssetController();
            yield return new WaitForSeconds(UnityEngine.Random.Range(asset.SnapshotDelay.x, asset.SnapshotDelay.y));
        }

        CombatWonMainUI resultUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatWonMainUI>();
        if (resultUI == null)
        {
            yield break;
        }

        resultUI.MakeSnapshotAtPosition(defeatedPig, isPvP);
    }

    /// <summary>
    /// Adds a participant only when it is non-null, marked defeated, and not already in the start
    /// data's defeated list.
    /// </summary>
    public virtual void AddDefeatedParticipant(CombatParticipantSharedDataObject participant, BaseCharacterController attacker)
    {
        if (participant == null || 
            !participant.Defeated || 
            m_persistentCombatContainer.CombatStartSharedDataObject.DefeatedParticipants.Contains(participant))
        {
            return;
        }

        m_persistentCombatContainer.CombatStartSharedDataObject.DefeatedParticipants.Add(participant);
    }

    public void AddRubble(RubblePiece rubble)
    {
        if (rubble == null)
            return;

        if (!m_rubbleList.Contains(rubble))
        {
            m_rubbleList.Add(rubble);
            ExecuteNewParticipantActions(rubble);
        }
    }

    public void RemoveRubble(RubblePiece rubble)
    {
        if (m_rubbleList.Contains(rubble))
        {
            m_rubbleList.Remove(rubble);
        }
    }

    /// <summary>
    /// Keeps at most five rubble animators. Adding a sixth triggers "Remove" on the oldest and
    /// drops it from the list.
    /// </summary>
    public void AddRubbleRoot(Animator rubble)
    {
        if (!m_rubbleAnimatorList.Contains(rubble))
        {
            m_rubbleAnimatorList.Add(rubble);
        }

        if (m_rubbleAnimatorList.Count > 5)
        {
            if (m_rubbleAnimatorList[0] != null)
            {
                m_rubbleAnimatorList[0].SetTrigger("Remove");
            }
            m_rubbleAnimatorList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Distance is measured between centres with a strict less-than, so rubble exactly at the
    /// distance is excluded.
    /// </summary>
    public List<RubblePiece> GetAllRubbleWithinDistance(Vector3 point, float distance)
    {
        List<RubblePiece> result = new List<RubblePiece>();

        foreach (RubblePiece rubble in m_rubbleList)
        {
            if (rubble == null)
            {
                continue;
            }

            if ((point - rubble.transform.position).magnitude < distance)
            {
                result.Add(rubble);
            }
        }

        return result;
    }

    /// <summary>
    /// Pads the distance with each prop's shorter-side collider radius and skips the calling prop.
    /// Example: distance 1 and radius 0.5 include a prop whose centre is less than 1.5 away.
    /// </summary>
    public List<ArenaProp> GetAllArenaPropsWithinDistance(Vector3 point, float distance, ArenaProp callingProp)
    {
        List<ArenaProp> result = new List<ArenaProp>();

        foreach (ArenaProp ap in m_arenaPropList)
        {
            if (ap == null || ap == callingProp)
            {
                continue;
            }

            float colliderRadius = ap.GetColliderRadius(useLongerBoxSide: false);
            if ((point - ap.transform.position).magnitude < (distance + colliderRadius))
            {
                result.Add(ap);
            }
        }

        return result;
    }

    /// <summary>
    /// Matches by reference to the creator object, excluding the calling prop.
    /// </summary>
    public List<ArenaProp> GetArenaPropsOfCreator(GameObject creator, ArenaProp callingProp)
    {
        List<ArenaProp> result = new List<ArenaProp>();

        foreach (ArenaProp ap in m_arenaPropList)
        {
            if (ap == null || ap == callingProp || ap.Creator != creator)
            {
                continue;
            }

            result.Add(ap);
        }

        return result;
    }

    public FlockerTeam GetPlayerFlockerTeam()
    {
        return m_PlayerFlockerTeam;
    }

    /// <summary>
    /// Returns the first prop in list order, other than the given one, whose balancing lists the
    /// effect among its received hit effects, or null when none does.
    /// </summary>
    public ArenaProp GetArenaPropWithHitEffect(string effect, ArenaProp prop)
    {
        foreach (ArenaProp ap in m_arenaPropList)
        {
            if (ap == prop)
            {
                continue;
            }

            ArenaPropBalancingData pcc = ap.GetBalancing();
            if (pcc == null || pcc.RecieveHitEffects == null)
                continue;

            foreach (KeyValuePair<String, float> pair in pcc.RecieveHitEffects)
            {
                if (!pair.Key.Equals(effect))
                    continue;

                return ap;
            }
        }

        return null;
    }

    public List<PigCharacterController> GetPigList()
    {
        return m_pigList;
    }

    public List<ArenaProp> GetArenaPropList()
    {
        return m_arenaPropList;
    }

    public List<RubblePiece> GetRubblePieceList()
    {
        return m_rubbleList;
    }

    public CombatStartSharedDataObject GetStartCombatSharedDataObject()
    {
        return m_persistentCombatContainer.CombatStartSharedDataObject;
    }

    public ShootingHUD GetShootingHUD()
    {
        return m_shootingHUD;
    }

    public AnimationCurve GetCurve(string id)
    {
        return m_curveManager.GetCurve(id);
    }

    public bool IsAtLeastOnePigAlive()
    {
        foreach (PigCharacterController pig in m_pigList)
        {
            if (pig == null)
            {
                continue;
            }

            if (pig.CurrentHealth > 0.0f)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True for exactly one living pig; it stops with false as soon as a second is found. Example:
    /// healths [0, 5, 3] return false when the third pig is reached.
    /// </summary>
    public bool IsOnePigAlive()
    {
        int pigCounter = 0;

        foreach (PigCharacterController pig in m_pigList)
        {
            if (pig == null)
            {
                continue;
            }

            if (pig.CurrentHealth > 0.0f)
            {
                pigCounter++;
            }

            if (pigCounter > 1)
            {
                return false;
            }
        }
        return pigCounter == 1;
    }

    public PigCharacterController GetAlivePig()
    {
        foreach (PigCharacterController pig in m_pigList)
        {
            if (pig == null)
            {
                continue;
            }

            if (pig.CurrentHealth > 0.0f)
            {
                return pig;
            }
        }
        return null;
    }

    internal int GetAlivePigAmount()
    {
        int counter = 0;
        foreach (PigCharacterController pig in m_pigList)
        {
            if (pig != null && pig.CurrentHealth > 0)
            {
                counter++;
            }
        }
        return counter;
    }

    /// <summary>
    /// Counts pigs that are alive, not defeated and ready to attack this turn.
    /// </summary>
    public int GetAttackingPigAmount()
    {
        int counter = 0;
        foreach (PigCharacterController pig in m_pigList)
        {
            if (pig != null && pig.CurrentHealth > 0 && !pig.IsDefeated && pig.IsReadyForAttack())
            {
                counter++;
            }
        }
        return counter;
    }

    /// <summary>
    /// Tries random points on the ground inside [-10 + radius, 10 - radius] on x and z until no
    /// living pig lies within radius plus its capsule radius. There is no attempt limit, and props
    /// and reservations are not checked.
    /// </summary>
    public Vector3 GetFreePigPosition(float radius)
    {
        Vector3 position = Vector3.zero;
        do
        {
            position = new Vector3(
                UnityEngine.Random.Range(-10f + radius, 10f - radius),
                0,
                UnityEngine.Random.Range(-10f + radius, 10f - radius)
            );
        }
        while (GetAllEnemiesWithinDistance(position, radius, false).Count > 0);

        return position;
    }

    /// <summary>
    /// Tries up to 1000 random points at an angle within half the cone angle of forward (90 gives
    /// -45 to 45) and a distance from radiusMin to radiusMax times the length of forward. Each
    /// point is clamped inside x in [-10, 10] and z in [-6, 6], inset by size. On failure it
    /// returns an unclamped point straight ahead and false.
    /// </summary>
    public bool GetUnoccupiedPositionWithinCone(Vector3 center, Vector3 forward, float angle, float radiusMin, float radiusMax, float size, out Vector3 position)
    {
        Vector2 xRange = new Vector2(
            Mathf.Max(center.x - radiusMax, -10f) + size,
            Mathf.Min(center.x + radiusMax, 10f) - size
        );

        Vector2 zRange = new Vector2(
          Mathf.Max(center.z - radiusMax, -6f) + size,
          Mathf.Min(center.z + radiusMax, 6f) - size
        );

        position = Vector3.zero;
        int tryCount = 1000;

        float halfAngle = angle / 2;
        float randomAngle = 0;
        for (int i = 0; i < tryCount; i++)
        {
            randomAngle = UnityEngine.Random.Range(-halfAngle, halfAngle);
            position = center + Quaternion.AngleAxis(randomAngle, Vector3.up) * forward * UnityEngine.Random.Range(radiusMin, radiusMax);

            position.x = Mathf.Clamp(position.x, xRange.x, xRange.y);
            position.z = Mathf.Clamp(position.z, zRange.x, zRange.y);

            if (GetAllEnemiesWithinDistance(position, size, false).Count > 0 ||
              GetAllArenaPropsWithinDistance(position, size, null).Count > 0 ||
              SpaceManager.IsReserved(position, size))
            {
                continue;
            }
            return true;
        }

        position = center + forward * UnityEngine.Random.Range(radiusMin, radiusMax);
        return false;
    }

    public bool GetUnoccupiedPosition(Vector3 center, float radius, float size, out Vector3 position)
    {
        return GetUnoccupiedPosition(center, 0f, radius, size, out position);
    }

    /// <summary>
    /// Looks for a spot free of living pigs, arena props and reserved space at a random distance
    /// between radiusMin and radiusMax from center, in any direction. Candidates are clamped inside
    /// x in [-10, 10] and z in [-6, 6], inset by size. With a radius of zero only the center itself
    /// is tested. On failure the position is the center and false is returned.
    /// </summary>
    public bool GetUnoccupiedPosition(Vector3 center, float radiusMin, float radiusMax, float size, out Vector3 position)
    {
        Vector2 xRange = new Vector2(-10f + size, 10f - size);
        Vector2 zRange = new Vector2(-6f + size, 6f - size);

        int tryCount = radiusMax > 0f ? 1000 : 1;
        for (int i = 0; i < tryCount; i++)
        {
            float randomAngle = UnityEngine.Random.Range(0f, 360f);
            position = center + Quaternion.AngleAxis(randomAngle, Vector3.up) * Vector3.forward * UnityEngine.Random.Range(radiusMin, radiusMax);

            // Example: a centre at x = 9.5 with size 1 is clamped to x = 9.
            position.x = Mathf.Clamp(position.x, xRange.x, xRange.y);
            position.z = Mathf.Clamp(position.z, zRange.x, zRange.y);

            if (GetAllEnemiesWithinDistance(position, size, false).Count > 0 ||
              GetAllArenaPropsWithinDistance(position, size, null).Count > 0 ||
              SpaceManager.IsReserved(position, size))
            {
                continue;
            }
            return true;
        }

        position = center;
        return false;
    }

    /// <summary>
    /// Looks for a spot free of living pigs, arena props and reserved space inside the box around
    /// center with the given half extents on x (extents.x) and z (extents.y), kept inside the
    /// battlefield of [-10, 10] on both axes, inset by size. On failure the position is the center
    /// and false is returned.
    /// </summary>
    public bool GetUnoccupiedPositionWithinBox(Vector3 center, Vector2 extents, float size, out Vector3 position)
    {
        Vector2 xRange = new Vector2(
            Mathf.Max(center.x - extents.x, -10f + size),
            Mathf.Min(center.x + extents.x, 10f - size)
        );

        Vector2 zRange = new Vector2(
            Mathf.Max(center.z - extents.y, -10f + size),
            Mathf.Min(center.z + extents.y, 10f - size)
        );

        int tryCount = 1000;
        for (int i = 0; i < tryCount; i++)
        {
            // Keeps the centre's height. Unlike the cone and radius searches, which cap z at ±6, z
            // here may reach ±10 minus size.
            position = new Vector3(UnityEngine.Random.Range(xRange.x, xRange.y), center.y, UnityEngine.Random.Range(zRange.x, zRange.y));

            if (GetAllEnemiesWithinDistance(position, size, false).Count > 0 ||
              GetAllArenaPropsWithinDistance(position, size, null).Count > 0 ||
              SpaceManager.IsReserved(position, size))
            {
                continue;
            }
            return true;
        }

        position = center;
        return false;
    }

    /// <summary>
    /// Only living pigs count. A pig is within range when its centre is closer than distance plus
    /// its capsule radius, or 0.5 without a capsule; with requireInteractableLayer its capsule must
    /// also be on the "Interactables" layer.
    /// </summary>
    public List<BaseCharacterController> GetAllEnemiesWithinDistance(Vector3 point, float distance, bool requireInteractableLayer = false)
    {
        List<BaseCharacterController> result = new List<BaseCharacterController>();

        foreach (PigCharacterController pig in m_pigList)
        {
            if (pig == null)
            {
                continue;
            }

            CapsuleCollider cc = pig.GetCapsuleCollider();
            float collienderRadius = 0.5f;
            if (cc != null)
            {
                collienderRadius = cc.radius;
            }

            if (pig.CurrentHealth > 0.0f)
            {
                if ((point - pig.transform.position).magnitude < distance + collienderRadius &&
                    (!requireInteractableLayer || cc.gameObject.layer == LayerMask.NameToLayer("Interactables")))
                {
                    result.Add(pig);
                }
            }
        }

        return result;
    }

    public PigCharacterController GetRandomPig()
    {
        if (m_pigList == null || m_pigList.Count == 0)
            return null;

        // Picks any listed entry, including defeated pigs; integer Random.Range excludes the list
        // count.
        return m_pigList[UnityEngine.Random.Range(0, m_pigList.Count)];
    }

    /// <summary>
    /// Flockers can be shot in every wave type except FinalBoss.
    /// </summary>
    public bool CheckIfCanShootFlocker()
    {
        WaveType waveType = m_persistentCombatContainer.CombatStartSharedDataObject.Wave.WaveType;

        return waveType != WaveType.FinalBoss;
    }

    public virtual FlockerTeam GetTeamForFlocker(FlockerCharacterController flocker)
    {
        return m_PlayerFlockerTeam;
    }

    /// <summary>
    /// Tries the exact key, then the key with "item_" in front, else 0. Example:
    /// "clan_perk_powerups_health" finds the level stored as "item_clan_perk_powerups_health".
    /// </summary>
    public int GetPerkLevel(string perk)
    {
        if (m_perkLevels.ContainsKey(perk))
        {
            return m_perkLevels[perk];
        }
        else if (m_perkLevels.ContainsKey("item_" + perk))
        {
            return m_perkLevels["item_" + perk];
        }

        return 0;
    }

    /// <summary>
    /// On a win it may raise the rating prompt, writes duration, remaining health, turns used and
    /// auto-battle use into the start data, hands over the server reply and waits until the won
    /// screen returns to base state. On a loss it shows the lost screen and waits likewise. None
    /// returns at once and other values throw.
    /// </summary>
    protected IEnumerator ShowBattleRewards()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        switch (m_waveEndState)
        {
            case WaveEndState.None:
                break;
            case WaveEndState.PlayerFlockersWon:
                LoadingChain loadingChain = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_LoadingChain;

                TriggerVictoryAppRatingPrompt();

                CombatWonMainUI rewardsUi = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatWonMainUI>();
                CombatStartSharedDataObject combatStart = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetStartCombatSharedDataObject();
                combatStart.BattleDuration = GetBattleduration();
                combatStart.HealthLeftAfterBattle = m_PlayerFlockerTeam.Health;
                combatStart.TurnCount = m_turnsUsed;
                combatStart.AutoBattleUsed = m_quickBattleUsed;
                // Passes whatever EndCombatServerRequest stored, which is null until that reply
                // has arrived.
                rewardsUi.SetCombatEndData(m_endDataObject, false);
                uiRoot.SwitchUiState("CombatWon");

                while (!uiRoot.IsInBaseState())
                {
                    yield return null;
                }

                break;
            case WaveEndState.PlayerFlockersLost:

                DebugLog.Error("ShowBattleRewards pigs " + Time.time);

                // Go to the lost state with the ability for the player to revive
                if (!IsRevivePossible)
                {
                    uiRoot.SwitchUiState("CombatLost");
                }
                else
                {
                    uiRoot.AddUiState("CombatLost");
                }

                CombatLostMainUI lostUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatLostMainUI>();
                if (lostUI != null)
                {
                    lostUI.SetData(IsRevivePossible);
                }

                yield return null;

                while (!uiRoot.IsInBaseState())
                {
                    yield return null;
                }

                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Needs the mission to be a scout hotspot in balancing and a rating handler. A boss hotspot
    /// raises the boss prompt, and at most one rare-pig prompt follows, for the first defeated pig
    /// tagged "AppRating".
    /// </summary>
    private void TriggerVictoryAppRatingPrompt()
    {
        ScoutTargetHotspotBalancingData hotspot = DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.GetBalancingData(
            m_persistentCombatContainer.CombatStartSharedDataObject.MissionBalancingId);
        if (hotspot == null)
        {
            return;
        }

        AppRatingHandler ratingHandler = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AppRatingHandler>();
        if (ratingHandler == null)
        {
            return;
        }

        if (hotspot.IsBoss)
        {
            ratingHandler.TriggerPromptWhenPossible(AppRatingHandler.AppRatingTrigger.DefeatedBoss);
        }

        foreach (CombatParticipantSharedDataObject participant in m_persistentCombatContainer.CombatStartSharedDataObject.DefeatedParticipants)
        {
            if (participant.PartType != ParticipantType.Pig)
            {
                continue;
            }

            PigBalancingData dataSet = DIContainerBalancing.PigBalancingDataProvider.GetBalancingData(participant.NameId);
            if (dataSet == null || !dataSet.Tags.Contains("AppRating"))
            {
                continue;
            }

            ratingHandler.TriggerPromptWhenPossible(AppRatingHandler.AppRatingTrigger.DefeatedRarePig);
            break;
        }
    }

    /// <summary>
    /// Clears the reply, sends the start data to the server and polls each frame, with no time
    /// limit, until the callback stores the answer. After an error it stops; otherwise it registers
    /// the hotspot's finish dialog and sets the "cloudReveal" preference when that item was gained.
    /// </summary>
    private IEnumerator EndCombatServerRequest()
    {
        m_endDataObject = null;
        CombatStartSharedDataObject combatSharedDataObject = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetStartCombatSharedDataObject();
        DIContainerWeb.LogicLayer.EndCombat(combatSharedDataObject, delegate(CombatEndSharedDataObject combatEndSharedDataObject)
        {
            m_endDataObject = combatEndSharedDataObject;

        });

        while (m_endDataObject == null)
        {
            yield return null;
        }

        if (m_endDataObject.ServerError != SharedDataBaseObject.NetworkError.Success)
        {
            yield break;
        }

        ScoutTargetHotspotBalancingData hotspotBalancing = null;
        if (DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.TryGetBalancingData(
            combatSharedDataObject.MissionBalancingId, out hotspotBalancing))
        {
            string finishHotspotDialog = string.Empty;
            if (hotspotBalancing.DialogTriggers.TryGetValue(DialogTrigger.FinishHotspot, out finishHotspotDialog))
            {
                DIContainer.Player.RegisterDialog(DialogTrigger.FinishHotspot, finishHotspotDialog);
            }
        }

        // set cloudReveal if collected
        for (int i = 0; i < m_endDataObject.InventoryChanges.BasicItems.Count; i++)
        {
            if (m_endDataObject.InventoryChanges.BasicItems[i].NameId == "item_cloud_reveal")
            {
                PlayerPrefs.SetInt("cloudReveal", 1);
                PlayerPrefs.Save();
            }
        }
    }

    /// <summary>
    /// Like ShowBattleRewards but without rewards or start-data updates; the lost case always
    /// switches state and sets up CombatLostUI.
    /// </summary>
    protected IEnumerator ShowBattleResult()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        switch (m_waveEndState)
        {
            case WaveEndState.None:
                break;
            case WaveEndState.PlayerFlockersWon:

                DebugLog.Error("ShowBattleResult CombatWon");
                uiRoot.SwitchUiState("CombatWon");

                while (!uiRoot.IsInBaseState())
                {
                    yield return null;
                }

                break;
            case WaveEndState.PlayerFlockersLost:

                uiRoot.SwitchUiState("CombatLost");

                CombatLostUI ui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatLostUI>();
                if (ui != null)
                {
                    ui.SetData(IsRevivePossible);
                }

                yield return null;

                while (!uiRoot.IsInBaseState())
                {
                    yield return null;
                }

                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Forces a loss and restarts GameEnd; the string form lets StopCoroutine find a GameEnd
    /// started by this method.
    /// </summary>
    public void GameEndCheat()
    {
        m_waveEndState = WaveEndState.PlayerFlockersLost;
        StopCoroutine("GameEnd");
        StartCoroutine("GameEnd");
    }

    /// <summary>
    /// Applies to the team currently acting, not necessarily the player's.
    /// </summary>
    public void ApplyBoostDamage(float percent)
    {
        m_CurrentFlockerTeam.SetDamageBoost(percent);
    }

    /// <summary>
    /// Without an attacker one hit is added; otherwise the attacker chooses the increase for the
    /// hit type, using the fallback type that it receives.
    /// </summary>
    public void AddComboHit(BaseCharacterController attacker, ComboMeter.ComboHitType hitType, ComboMeter.ComboHitType fallback = 0)
    {
        AddComboHit(attacker != null ? attacker.GetComboHitIncrease(hitType, fallback) : 1);
    }

    /// <summary>
    /// The second argument tells the combo meter whether the acting team is the player's.
    /// </summary>
    public void AddComboHit(int hits)
    {
        CurrentComboMeter.IncreaseComboHits(hits, m_CurrentFlockerTeam == m_PlayerFlockerTeam);
    }

    internal void SetCameraController(CombatCameraController combatCameraController)
    {
        m_cameraController = combatCameraController;
    }

    public CombatCameraController GetCombatCameraController()
    {
        return m_cameraController;
    }

    /// <summary>
    /// A critical hit counts as a hit too: three hits with one crit give a hit count of 3 and a
    /// crit count of 1.
    /// </summary>
    public void EnemyWasHit(bool critical)
    {
        m_hitCount++;
        if (critical)
        {
            m_critCount++;
        }
    }

    public void ArenaPropWasDestroyed()
    {
        m_arenaPropsDestroyed++;
    }

    /// <summary>
    /// Every pig except the victim gets its own copy of the attacker/victim dictionary, so one
    /// pig's skill cannot change what the next receives.
    /// </summary>
    public void TriggerPigKOPassiveSkills(BaseCharacterController attacker, PigCharacterController victim)
    {
        Dictionary<string, object> pigKoParameter = new Dictionary<string, object>();
        pigKoParameter.Add("attacker", attacker);
        pigKoParameter.Add("victim", victim);

        foreach (PigCharacterController pig in m_pigList)
        {
            if (pig == victim)
            {
                continue;
            }

            pig.TriggerPassiveSkills(BehaviourTriggers.ApplicationTimerTick, m_CurrentFlockerTeam, new Dictionary<string, object>(pigKoParameter));
        }
    }

    /// <summary>
    /// Does nothing for a null or empty list and skips null items. Power-ups become arena props
    /// unless ignored, item and coin stack containers are split into stacks, and every other item
    /// gets one visual per unit.
    /// </summary>
    public void CreateVisualLoot(Vector3 position,
                                 float centerRadius,
                                 List<IInventoryItemSharedGameData> items,
                                 bool ignorePowerUps = false)
    {
        if (items == null ||
            items.Count <= 0)
        {
            return;
        }

        foreach (var item in items)
        {
            if (item == null)
            {
                continue;
            }

            if (item.ItemBalancing.ItemType == InventoryItemType.PowerUp)
            {
                if (!ignorePowerUps)
                {
                    CreatePowerUp(position, centerRadius, item.ItemBalancing.AssetBaseId);
                }
            }
            else if (item is ContainerItemSharedGameData &&
                ((((ContainerItemSharedGameData)item).BalancingData).ContainerType == ContainerType.ItemStack ||
                ((ContainerItemSharedGameData)item).BalancingData.ContainerType == ContainerType.CoinStack))
            {
                CreateItemStackLoot(position, (ContainerItemSharedGameData)item);
            }
            else
            {
                var itemNew = DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(item.ItemData.Level, item.ItemBalancing.NameId, 1, EquipmentSource.Loot);
                CreateVisualLootForItem(position, item);
            }
        }
    }

    /// <summary>
    /// Totals the content per item id, then splits each total into at most StackAmount stacks,
    /// spreading the remainder one by one. Example: 7 with StackAmount 3 gives [3, 2, 2]; 2 with
    /// StackAmount 3 gives [1, 1], since a total below the stack amount is handed out one unit per
    /// stack.
    /// </summary>
    private void CreateItemStackLoot(Vector3 position, ContainerItemSharedGameData container)
    {
        Dictionary<string, int> contentAmount = new Dictionary<string, int>();
        foreach (IInventoryItemSharedGameData item in container.Content)
        {
            if (contentAmount.ContainsKey(item.ItemBalancing.NameId))
            {
                contentAmount[item.ItemBalancing.NameId] += item.ItemValue;
            }
            else
            {
                contentAmount.Add(item.ItemBalancing.NameId, item.ItemValue);
            }
        }

        foreach (var pair in contentAmount)
        {
            List<int> newStack = new List<int>();

            int amountPerStack = Mathf.FloorToInt((float)pair.Value / container.BalancingData.StackAmount);
            int leftOver = amountPerStack <= 0 ? pair.Value : (pair.Value % container.BalancingData.StackAmount);

            for (int i=0; i< container.BalancingData.StackAmount; i++)
            {
                if (amountPerStack <= 0 && leftOver <= 0)
                {
                    break;
                }

                newStack.Add(amountPerStack + (leftOver > 0 ? 1 : 0));
                if (leftOver > 0)
                {
                    leftOver--;
                }
            }

            foreach (var amount in newStack)
            {
                var itemNew = DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(1, pair.Key, amount, EquipmentSource.Loot);
                BaseItemAsset asset = DIContainer.ItemAssetFactory.LoadItemAsset(itemNew, ItemVisualizationType.Combat);

                if (asset == null)
                {
                    continue;
                }

                asset.transform.transform.parent = m_lootRoot.transform;
                asset.transform.position = position;
            }
        }
    }

    /// <summary>
    /// Sets the passed item's value to 1 and spawns one visual per original unit at the same
    /// position, all under the loot root.
    /// </summary>
    private void CreateVisualLootForItem(Vector3 position, IInventoryItemSharedGameData item)
    {
        int amount = item.ItemValue;
        item.ItemValue = 1;

        for (int i = 0; i < amount; i++)
        {
            BaseItemAsset asset = DIContainer.ItemAssetFactory.LoadItemAsset(item, ItemVisualizationType.Combat);
            if (asset == null)
            {
                continue;
            }

            asset.transform.transform.parent = m_lootRoot.transform;
            asset.transform.position = position;
        }
    }

    /// <summary>
    /// Creates the power-up at the given spot and searches for a free place within its
    /// "SpawnRadius" parameter plus centerRadius. A tween then moves the prop there while that
    /// place is reserved under a new GUID key, freed when the tween stops. Example: SpawnRadius
    /// "1.5" and centerRadius 1 give a search radius of 2.5.
    /// </summary>
    public ArenaProp CreatePowerUp(Vector3 position, float centerRadius, string balancingData)
    {
        ArenaProp powerUp = CreateArenaPropAtPosition(position, balancingData);
        if (powerUp == null)
        {
            return null;
        }

        CHMotionTween tween = powerUp.GetComponent<CHMotionTween>();
        if (tween == null)
        {
            return null;
        }

        string spawnRadiusValue = string.Empty;
        float spawnRadius = 0;
        if (!powerUp.BalancingData.Parameters.TryGetValue("SpawnRadius", out spawnRadiusValue) ||
            !float.TryParse(spawnRadiusValue, out spawnRadius))
        {
            spawnRadius = 0f;
        }

        spawnRadius += centerRadius;
        Vector3 validPosition = position;
        // Calls the overload with radiusMin 0 and uses the prop's collider radius as the required
        // size; the prop stays in place when no spot is found.
        if (!GetUnoccupiedPosition(position, spawnRadius, powerUp.GetColliderRadius(), out validPosition))
        {
            validPosition = position;
        }

        tween.m_StartTransform = powerUp.transform;
        tween.m_StartOffset = Vector3.zero;
        tween.m_EndTransform = null;
        tween.m_EndOffset = validPosition - position;
        tween.Play();

        string occupancy = Guid.NewGuid().ToString();
        SpaceManager.Reserve(occupancy, validPosition, powerUp.GetColliderRadius());

        StartCoroutine(
            ExecuteAfterMotionTween(
            tween, 
            delegate
            {
                SpaceManager.Free(occupancy);
            }));

        return powerUp;
    }

    /// <summary>
    /// Picks a landing spot within 8 units of the arena origin with size 1, or drops nothing.
    /// Without a parachute prefab the power-up appears at once. Otherwise the parachute plays while
    /// the spot is reserved, and the power-up appears after its animation ends.
    /// </summary>
    private void DropClanPowerUp(string assetId)
    {
        UnityEngine.GameObject parachutePrefab = DIContainer.GetAssetProvider("AssetProviderArenaProps").GetObject(m_clanParachuteAssetName) as GameObject;

        Vector3 landingSpot = Vector3.zero;
        if (!GetUnoccupiedPosition(Vector3.zero, 8f, 1.0f, out landingSpot))
        {
            return;
        }

        if (parachutePrefab == null)
        {
            //spawn the clanperk immediately
            CreateClanPowerUp(assetId, landingSpot);
        }
        else
        {
            GameObject parachute = Instantiate(parachutePrefab, landingSpot, Quaternion.identity) as GameObject;

            string parachuteOccupancy = Guid.NewGuid().ToString();
            SpaceManager.Reserve(parachuteOccupancy, landingSpot, 1f);

            Animator animator = parachute.GetComponent<Animator>();
            StartCoroutine(WaitForParachuteDrop(animator,
                () =>
                    {
                        CreateClanPowerUp(assetId, landingSpot, parachuteOccupancy);
                    }));
        }
    }

    /// <summary>
    /// A normalized time of 1 means one full play of the current state. The parachute object is
    /// destroyed before the callback runs; with no animator the callback runs at once.
    /// </summary>
    private IEnumerator WaitForParachuteDrop(Animator anim, Action callback)
    {
        if (anim != null)
        {
            int layer = anim.GetLayerIndex("Base Layer");
            while (anim.GetCurrentAnimatorStateInfo(layer).normalizedTime < 1.0f)
            {
                yield return null;
            }

            Destroy(anim.gameObject);
        }

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Frees the landing reservation, when a key is given, before placing the power-up.
    /// </summary>
    private void CreateClanPowerUp(string assetId, Vector3 position, string spaceKey = "")
    {
        if (!string.IsNullOrEmpty(spaceKey))
        {
            SpaceManager.Free(spaceKey);
        }
        ArenaProp prop = CreateArenaPropAtPosition(position, assetId);
    }

    /// <summary>
    /// The prop is registered, and its new-participant actions run, before it is parented and
    /// placed at the world position with identity rotation and unit scale.
    /// </summary>
    public ArenaProp CreateArenaPropAtPosition(Vector3 position, string assetId)
    {
        ArenaProp prop = CombatArenaPropFactory.CreateArenaProp(assetId);
        if (prop == null)
        {
            return null;
        }
        AddArenaProp(prop);

        prop.transform.SetParent(m_arenaPropRoot);
        prop.transform.position = position;
        prop.transform.rotation = Quaternion.identity;
        prop.transform.localScale = Vector3.one;
        return prop;
    }

    private IEnumerator ExecuteAfterMotionTween(CHMotionTween tween, Action action)
    {
        yield return new WaitWhile(() => { return tween.IsPlaying; });

        action();
    }

    #region ExecuteOnNewParticipant

    /// <summary>
    /// Actions are keyed first by the participant's exact runtime type, then by a caller-chosen
    /// key; actions stored under MonoBehaviour itself run for every new participant.
    /// </summary>
    private Dictionary<System.Type, Dictionary<string, Action<MonoBehaviour>>> m_newInstanceActions = new Dictionary<System.Type, Dictionary<string, Action<MonoBehaviour>>>();

    /// <summary>
    /// Actions apply only to participants added later, never to existing ones. A second action with
    /// the same key for the same type makes Dictionary.Add throw.
    /// </summary>
    public void AddNewParticipantAction<T>(string key, Action<MonoBehaviour> action) where T : MonoBehaviour
    {
        if (!m_newInstanceActions.ContainsKey(typeof(T)))
        {
            m_newInstanceActions.Add(
                typeof(T),
                new Dictionary<string, Action<MonoBehaviour>>());
        }

        m_newInstanceActions[typeof(T)].Add(key, action);
    }

    /// <summary>
    /// Unknown types or keys are ignored, and a type with no actions left is dropped entirely.
    /// </summary>
    public void RemoveNewParticipantAction<T>(string key) where T : MonoBehaviour
    {
        if (!m_newInstanceActions.ContainsKey(typeof(T)) ||
            !m_newInstanceActions[typeof(T)].ContainsKey(key))
        {
            return;
        }

        m_newInstanceActions[typeof(T)].Remove(key);

        if (m_newInstanceActions[typeof(T)].Count <= 0)
        {
            m_newInstanceActions.Remove(typeof(T));
        }
    }

    /// <summary>
    /// Runs the MonoBehaviour-wide actions first, then those for the exact type. Actions registered
    /// for a base class do not fire for instances of a derived class, and an action that adds or
    /// removes actions for the same type while running would break the enumeration.
    /// </summary>
    private void ExecuteNewParticipantActions(MonoBehaviour participant)
    {
        if (participant == null)
        {
            return;
        }

        if (m_newInstanceActions.ContainsKey(typeof(MonoBehaviour)))
        {
            foreach (KeyValuePair<string, Action<MonoBehaviour>> achtungPair in m_newInstanceActions[typeof(MonoBehaviour)])
            {
                achtungPair.Value(participant);
            }
        }

        if (m_newInstanceActions.ContainsKey(participant.GetType()))
        {
            foreach (KeyValuePair<string, Action<MonoBehaviour>> enginePair in m_newInstanceActions[participant.GetType()])
            {
                enginePair.Value(participant);
            }
        }
    }

    #endregion

    #region AutoBattle

    public bool IsAutoBattleUnlocked()
    {
        return DIContainerLogic.InventoryService.CheckForItem(DIContainer.Player.Inventory, "item_unlock_autobattle");
    }

    /// <summary>
    /// Ignored once the battle is finished and logged when auto battle is locked. Any toggle marks
    /// auto battle as used, and switching off restores normal speed. WaitForPlayerInput sees the
    /// change within a frame.
    /// </summary>
    public void ToggleAutoBattle()
    {
        if (m_gameFinished)
        {
            return;
        }
        if (!IsAutoBattleUnlocked())
        {
            DIContainer.Logger.Error(GetType(), "Trying to use AutoBattle although it has not been unlocked yet!");
            return;
        }

        m_quickBattleUsed = true;
        AutoBattleActive = !AutoBattleActive;

      
        if (!AutoBattleActive)
        {
            ResetAutoBattleSpeed();
        }

    }

    /// <summary>
    /// Doubles the global time scale when enabled. Without a TimeScaleMgr it returns false and
    /// leaves the flag unchanged.
    /// </summary>
    public bool SetAutoBattleSpeedIncrease(bool enabled)
    {
        TimeScaleMgr time = MonoBehaviourRegistry.Instance.GetMonoBehaviour<TimeScaleMgr>();

        if (time == null)
        {
            return false;
        }

        AutoBattleSpeedIncreased = enabled;
      
        time.m_GlobalTimeScale = AutoBattleSpeedIncreased ? 2f : 1f;

        return true;
    }

    /// <summary>
    /// Restores the global time scale to 1 and clears the speed flag; it does nothing when no
    /// TimeScaleMgr is registered.
    /// </summary>
    public void ResetAutoBattleSpeed()
    {
        TimeScaleMgr time = MonoBehaviourRegistry.Instance.GetMonoBehaviour<TimeScaleMgr>();
        if (time == null)
        {
            return;
        }

        AutoBattleSpeedIncreased = false;
        time.m_GlobalTimeScale = 1.0f;
    }
    #endregion
}
