/*
 * Builds and drives the victory screen shown after a won battle. On entry it either asks the
 * server to end the combat, through a loading chain that shows an error popup when this fails, or
 * reuses end data handed in beforehand. It then applies the returned changes to the player once
 * and sorts the raw drops into currency totals and item loot. It fills fixed base slots with
 * currency tiles and special slots with egg, chest and key-part displays, and drives the
 * level-progress animator. A confirm-state sequence then walks the player through rewards, egg
 * opening, level-up, friend invite and leaving. When leaving, it may show a level-end interstitial
 * ad before loading the map. The class also takes and shares a battle snapshot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;
using Chimera.PiggyMonetizationPlus;

/// <summary>
/// UI scene for a won battle. Reward evaluation runs as a coroutine and sets
/// m_combatendRequestDone; the public click handlers ignore input until that flag is true.
/// </summary>
public class CombatWonMainUI : BaseUIScene
{

    /// <summary>
    /// Steps of the post-battle flow. OnConfirmClicked compares these values numerically, so the
    /// declared order is the order the screen can advance in.
    /// </summary>
    public enum ConfirmState
    {
        /// <summary>
        /// Initial state after the scene is added; every real step has a higher value.
        /// </summary>
        None = 0,
        /// <summary>
        /// Set by ProceedToRewards once the reward panel is triggered.
        /// </summary>
        Photo = 1,
        Rewards = 2,
        /// <summary>
        /// Used by ConfirmAfter to re-enter OnConfirmClicked automatically after eggs have been
        /// opened.
        /// </summary>
        RewardsAuto = 3,
        LevelUp = 4,
        Friend = 5,
        /// <summary>
        /// Final state, set when the screen starts leaving; no lower or equal state is accepted
        /// afterwards.
        /// </summary>
        Leave = 6,
    }

    /// <summary>
    /// Target texture of the last snapshot camera rendered in MakeSnapshotAtPosition. It is read
    /// into m_snapshotToShare and then released from RenderTexture.active.
    /// </summary>
    private RenderTexture m_snapshotRenderTexture;
    [SerializeField]
    private GameObject m_snapshotCameraPrefab;
    [SerializeField]
    private GameObject m_snapshotPvPCameraPrefab;
    [SerializeField]
    private Animator m_serverFinishedAnimator;
    /// <summary>
    /// Non-currency drops resolved into inventory items by the loot service; replaced on each
    /// evaluation.
    /// </summary>
    private List<IInventoryItemSharedGameData> m_rewardItems = new List<IInventoryItemSharedGameData>();
    /// <summary>
    /// Image posted by OnShareButtonClicked; sharing is refused while this is null.
    /// </summary>
    private Texture2D m_snapshotToShare;
    private GameObject m_opponentTeamRoot;
    private GameObject m_pigRoot;
    private GameObject m_flockerRoot;
    /// <summary>
    /// Transform of the PvP flocker root saved before the snapshot pose, so it can be put back
    /// afterwards.
    /// </summary>
    private Vector3 m_originalTeamPosition;
    private Quaternion m_originalTeamRotation;


    [SerializeField]
    private string m_coinRewardDisplayContent = "Currency_Coin";
    [SerializeField]
    private string m_socialCurrencyRewardDisplayContent = "Currency_Social";
    [SerializeField]
    private string m_hardCurrencyRewardDisplayContent = "Currency_Jewel";
    [SerializeField]
    private string m_dungeonKeyRewardDisplayContent = "item_key_dungeon_part";
    [SerializeField]
    private string m_pvpPointsRewardDisplayContentBaseString = "Currency_League_{value}";
    [SerializeField]
    private string m_eventPointsRewardDisplayContent = "Currency_Event";
    private CombatEndSharedDataObject m_endDataObject;
    private bool m_alreadyAppliedChanges = false;
    /// <summary>
    /// Per-battle reward totals collected from raw drops and currency containers. They are cleared
    /// at the start of each evaluation and cast to int when their tiles are created.
    /// </summary>
    private float m_rewardedGold = 0,
                    m_rewardedSocialCurrency = 0,
                    m_rewardedHardCurrency = 0,
                    m_rewardedPvPScore = 0,
                    m_rewardedEventScore = 0;
    /// <summary>
    /// Currency balances read before the combat changes are applied (when they are not yet
    /// applied), plus the XP amount taken from the drops.
    /// </summary>
    private int m_cachedGoldForUI = 0,
                m_cachedSocialCurrencyForUI = 0,
                m_cachedHardCurrencyForUI = 0,
                m_xpAmount = 0;
    /// <summary>
    /// Gate for ProceedToRewards and OnConfirmClicked. It is cleared when the scene is added and
    /// set only after all reward displays exist.
    /// </summary>
    private bool m_combatendRequestDone = false;
    /// <summary>
    /// Consumed once by OnConfirmClicked to show the level-up panel.
    /// </summary>
    private bool m_showLevelUp = false;
    /// <summary>
    /// Consumed once by OnConfirmClicked to show the co-op partner invite.
    /// </summary>
    private bool m_showFriendInvite = false;
    [SerializeField]
    private FriendInviteUI m_friendInvite;
    [SerializeField]
    private AnimatedButton m_shareButton;


    [SerializeField]
    private GameObject m_currencyDisplayPrefab;
    [SerializeField]
    private GameObject m_chestRewardDisplayPrefab;
    [SerializeField]
    private GameObject m_eggRewardDisplayPrefab;
    [SerializeField]
    private GameObject m_eggRewardTextureRenderPrefab;
    [SerializeField]
    private GameObject m_chestRewardTextureRenderPrefab;
    [SerializeField]
    private Transform m_rewardRoot;
    /// <summary>
    /// Video ad reward tile created by CreateFreeVideoAdItem.
    /// </summary>
    private RewardItemVideoAd m_freeVideoAdReward;
    /// <summary>
    /// The single chest display of this screen; later chests add their content to it instead of
    /// taking a new slot.
    /// </summary>
    private RenderTextureLootItem m_chestItem;
    /// <summary>
    /// Key-part display that FuseDungeonKey animates when m_fuseDungeonKey is set.
    /// </summary>
    private RenderTextureLootItem m_keyItem;
    private bool m_fuseDungeonKey = false;
    /// <summary>
    /// Player level read right before the end-combat request. It is written only in
    /// EndCombatServerRequest.
    /// </summary>
    public float m_oldLevel;

    [SerializeField]
    private List<Transform> m_baseLootSlot;
    [SerializeField]
    private List<Transform> m_specialLootSlot;
    /// <summary>
    /// Number of base slots filled so far, and so also the index of the next free one; reset to 0
    /// when the scene is added.
    /// </summary>
    private int m_baseLootSlotIndex = 0;
    /// <summary>
    /// Next free special slot. Eggs, the chest and key parts each advance it by one when they take
    /// a slot.
    /// </summary>
    private int m_specialLootSlotIndex = 0;
    [SerializeField]
    private Animator m_basicLootAnimator;
    [SerializeField]
    private Animator m_playerLevelProgressAnimator;
    [SerializeField]
    private AvatarDisplay m_playerAvatarDisplay;
    [SerializeField]
    private PlayerLevelUp m_levelUpDisplay;
    [SerializeField]
    private Animator m_facebookPopupAnimator;
    [SerializeField]
    private FacebookShareDialogue m_facebookPopup;

    /// <summary>
    /// Current step of the confirm flow, also exposed as an int through GetConfirmState.
    /// </summary>
    private ConfirmState m_confirmState = ConfirmState.None;


    /// <summary>
    /// Registers the instance so other code can reach it with
    /// GetMonoBehaviour&lt;CombatWonMainUI&gt;().
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    /// <summary>
    /// Unregisters on destroy. The registry null check covers teardown order, where the registry
    /// may already be gone.
    /// </summary>
    public void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<CombatWonMainUI>();
        }
    }


    /// <summary>
    /// Resets the gate and confirm step before the base transition, so a reused scene starts locked
    /// and at None.
    /// </summary>
    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        m_combatendRequestDone = false;
        m_confirmState = ConfirmState.None;
        base.StartAddUiStateTransition(_eMenuTransition);
        GlobalBalancingData data = DIContainerBalancing.GlobalBalancingDataProvider.GetBalancingData("facebook_share_enabled");
        // The share button stays visible when the balancing entry is missing; it is hidden only
        // when the entry's value is exactly "0".
        m_shareButton.gameObject.SetActive(data == null || data.Value != "0");
    }

    /// <summary>
    /// Sends the end-combat request and waits for its callback. On success it registers the hotspot
    /// finish dialog, records a cloud-reveal flag and starts reward evaluation. On a server error
    /// it stops early, which makes the loading chain's success check report Failed.
    /// </summary>
    private IEnumerator EndCombatServerRequest()
    {
        // The level is stored before the request so the level-up check in EvaluateServerBattleEnd
        // can compare it with the level after the changes are applied.
        float tmpPreu = DIContainer.Player.GetLevel(DIContainerLogic.InventoryService);
        m_oldLevel = tmpPreu;
        // Clearing the field lets the wait loop below detect the new callback; otherwise a value
        // left from SetCombatEndData would end the wait at once.
        m_endDataObject = null;
        // The start data of the current fight identifies the mission; the same object is sent to
        // the server and used for the hotspot lookup.
        CombatStartSharedDataObject combatSharedDataObject = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetStartCombatSharedDataObject();
        DIContainerWeb.LogicLayer.EndCombat(combatSharedDataObject,
            delegate(CombatEndSharedDataObject combatEndSharedDataObject)
            {
                m_endDataObject = combatEndSharedDataObject;
            });
        // The callback sets m_endDataObject, and this loop yields one frame at a time until it
        // does.
        while (m_endDataObject == null)
        {
            Debug.LogError("Wait for m_endDataObject");
            yield return null;
        }

        // Stopping here leaves m_endDataObject with an error, so the predicate given to the
        // loading chain returns Failed.
        if (m_endDataObject.ServerError != SharedDataBaseObject.NetworkError.Success)
        {
            yield break;
        }

        // When the mission is a scout hotspot that has a FinishHotspot dialog, that dialog is
        // queued on the player.
        ScoutTargetHotspotBalancingData hotspotBalancing = null;
        if(DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.TryGetBalancingData(combatSharedDataObject.MissionBalancingId, out hotspotBalancing))
        {
            string finishHotspotDialog = String.Empty;
            if(hotspotBalancing.DialogTriggers.TryGetValue(DialogTrigger.FinishHotspot, out finishHotspotDialog))
            {
                DIContainer.Player.RegisterDialog(DialogTrigger.FinishHotspot, finishHotspotDialog);
            }
        }
        // Any basic item with the cloud-reveal id sets a persisted PlayerPrefs flag to 1. A second
        // match only writes the same value again.
        for (int i = 0; i < m_endDataObject.InventoryChanges.BasicItems.Count; i++)
        {
            if (m_endDataObject.InventoryChanges.BasicItems[i].NameId != "item_cloud_reveal")
            {
                continue;
            }

            PlayerPrefs.SetInt("cloudReveal", 1);
            PlayerPrefs.Save();
        }
        Debug.LogError("Start EvaluateServerBattleEnd");
        // Evaluation is started as a separate coroutine, so this request coroutine ends without
        // waiting for the reward display.
        StartCoroutine(EvaluateServerBattleEnd());
        Debug.LogError("End EvaluateServerBattleEnd");
    }

    /// <summary>
    /// Entry point when the scene is shown. It resets the slot counters, then either runs the
    /// server request through the loading chain or, when the changes were already applied,
    /// evaluates the stored end data directly.
    /// </summary>
    protected override IEnumerator AddUiStateCoroutine(MenuAnimationTransition menuTransition)
    {
        // The counters index m_baseLootSlot and m_specialLootSlot, so they must be zero before any
        // display is created.
        m_baseLootSlotIndex = 0;
        m_specialLootSlotIndex = 0;
        if (m_alreadyAppliedChanges == false)
        {
            LoadingChain loadingChain = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_LoadingChain;
            // The predicate reports success only for non-null end data with NetworkError.Success.
            // The third argument builds the localized warning popup that the chain uses on
            // failure.
            StartCoroutine(loadingChain.DoCoroutineUntilSuccesfullElseShowError(
                () => (m_endDataObject != null && m_endDataObject.ServerError == SharedDataBaseObject.NetworkError.Success)
                    ? CriticalCoroutineRunningState.Succesfull
                    : CriticalCoroutineRunningState.Failed,
                EndCombatServerRequest,
                () => loadingChain.ShowWarningPopupTillClicked(
                    DIContainer.GetLocaService().Tr("combatresult_end_failed_header"),
                    DIContainer.GetLocaService().Tr("combatresult_end_failed_desc"),
                    DIContainer.GetLocaService().Tr("combatresult_end_failed_button"))));
        }
        else
        {
            // This path needs SetCombatEndData to have been called with non-null data, since
            // evaluation reads m_endDataObject without waiting.
            StartCoroutine(EvaluateServerBattleEnd());
        }
        SetSubstate("Default");
        // The base transition is awaited while evaluation keeps running in its own coroutine.
        yield return StartCoroutine(base.AddUiStateCoroutine(menuTransition));
    }

    /// <summary>
    /// Supplies end data from outside. When alreadyAppliedChanges is true, the scene skips both the
    /// server request and ApplyChangesOnPlayer and hides the photo display.
    /// </summary>
    public void SetCombatEndData(CombatEndSharedDataObject endData, bool alreadyAppliedChanges)
    {
        m_endDataObject = endData;
        m_alreadyAppliedChanges = alreadyAppliedChanges;
    }

    /// <summary>
    /// Turns the end data into the reward screen. It tracks analytics, sends dungeon messages,
    /// applies changes once, totals currencies, decides on level-up and friend invite, sets the
    /// progress bar, builds all reward displays, may buy the key fuse offer, then opens the input
    /// gate and runs the tutorial.
    /// </summary>
    private IEnumerator EvaluateServerBattleEnd()
    {
        CoreGamePlayBase coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        // Analytics failures are caught and logged so they cannot stop the reward display below.
        try
        {
            CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            if (core != null)
            {
                DIContainer.GetAnalyticsHelper().TrackBattleEndAnalytics(DIContainer.Player, core.GetStartCombatSharedDataObject(), "won", m_alreadyAppliedChanges, null);
            }
        }
        catch
        {
            Debug.LogError("Exception while trying to log analytics");
        }

        // All totals are reset because the method can run again on the same instance, and the
        // loops below only add to these fields.
        m_cachedGoldForUI = 0;
        m_rewardedGold = 0;
        m_cachedSocialCurrencyForUI = 0;
        m_rewardedSocialCurrency = 0;
        m_cachedHardCurrencyForUI = 0;
        m_rewardedHardCurrency = 0;
        m_rewardedPvPScore = 0;
        m_rewardedEventScore = 0;
        m_xpAmount = 0;

        // Read before ApplyChangesOnPlayer runs below, so when changes are applied here these hold
        // the balances from before the battle.
        m_cachedGoldForUI = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_soft");
        m_cachedSocialCurrencyForUI = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_social");
        m_cachedHardCurrencyForUI = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_hard");
        // An animator flag hides the photo part when the end data came in already applied.
        anim.SetBool("NoPhotoDisplay", m_alreadyAppliedChanges);
        ScoutTargetHotspotBalancingData hotspotBalancing = null;
        // Without a core game object hotspotBalancing stays null, and all mission-type checks
        // below are skipped.
        if (coreGame != null)
        {
            PersistentCombatContainer combatcontainer = coreGame.m_persistentCombatContainer;
            hotspotBalancing = DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.GetBalancingData(combatcontainer.CombatStartSharedDataObject.MissionBalancingId);
            // Only dungeon missions notify friends, and only when the player has at least one
            // accepted friend id.
            if (hotspotBalancing != null && hotspotBalancing.MissionType == MissionTemplateType.Dungeon)
            {
                if (DIContainer.Player.SocialEnvironment.Data.AcceptedFriendIds != null &&
                    DIContainer.Player.SocialEnvironment.Data.AcceptedFriendIds.Count > 0)
                {
                    DIContainer.Player.SetCurrentZoneAndRegion(hotspotBalancing.OverrideZone, DIContainerBalancing.RegionBalancingDataProvider);
                    // The 1-based region index is made 0-based for the dungeon name key, as the
                    // server's dungeon messages do, after the zone and region are set from the
                    // hotspot override.
                    DIContainerWeb.LogicLayer.SendMessages("message_general_dungeon_completed_by_friend", "common_dungeon" + (DIContainer.Player.RegionIndex - 1) + "_name", 0, DIContainer.Player.SocialEnvironment.Data.AcceptedFriendIds, OnBorrowFlockerMessageSent);
                }
            }
        }

        // Completed levels are reported to attribution by hotspot NameId. An arena fight against
        // the tutorial fallback opponent also reports a fixed extra level id.
        if (hotspotBalancing != null)
        {
            DIContainer.AppAttributionTracker.TrackCompletedLevel(hotspotBalancing.NameId);
            if (hotspotBalancing.MissionType == MissionTemplateType.Arena)
            {
                CoreGamePlayPvP pvpCoreGame = coreGame as CoreGamePlayPvP;
                if (pvpCoreGame != null)
                {
                    if (pvpCoreGame.GetPvpOpponent().Data.SocialId == "fallback_player_tutorial")
                    {
                        DIContainer.AppAttributionTracker.TrackCompletedLevel("hotspot_arena_first");
                    }
                }
                else
                {
                    Debug.LogError("could not get CoreGamePlayPvP but we played a arena battle");
                }
            }
        }
        // Displays from an earlier evaluation are destroyed first, so re-entering the screen does
        // not stack old reward items.
        foreach (Transform specialItem in m_rewardRoot)
        {
            GameObject.Destroy(specialItem.gameObject);
        }
        // The list is cleared together with the displays it points at; otherwise confirm would try
        // to open destroyed items.
        m_eggLootList.Clear();
        if (m_chestItem != null)
        {
            GameObject.Destroy(m_chestItem.gameObject);
            m_chestItem = null;
        }

        // Changes are applied at most once per end data: skipped when SetCombatEndData said they
        // were already applied.
        if (m_alreadyAppliedChanges == false)
        {
            m_endDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);
        }
        // Collects every raw drop whose id is not one of the handled currencies or XP; only these
        // go through the loot service.
        List<LootDropResult> nonCurrencyLoot = new List<LootDropResult>();
        for (var i = 0; i < m_endDataObject.RawDrops.Count; i++)
        {
            // Known currency ids are added to their totals and skip the list with continue.
            // Example: drops of soft 50 and soft 25 give m_rewardedGold 75.
            switch (m_endDataObject.RawDrops[i].NameId)
            {
                case "item_currency_soft":
                    m_rewardedGold += m_endDataObject.RawDrops[i].Value;
                    continue;
                case "item_currency_social":
                    m_rewardedSocialCurrency += m_endDataObject.RawDrops[i].Value;
                    continue;
                case "item_currency_hard":
                    m_rewardedHardCurrency += m_endDataObject.RawDrops[i].Value;
                    continue;
                case "item_points_pvpscore":
                    m_rewardedPvPScore += m_endDataObject.RawDrops[i].Value;
                    continue;
                case "item_currency_eventscore":
                    m_rewardedEventScore += m_endDataObject.RawDrops[i].Value;
                    continue;
                // Both event-score ids add to the same event total.
                case "item_points_eventscore":
                    m_rewardedEventScore += m_endDataObject.RawDrops[i].Value;
                    continue;
                // XP is assigned, not added, so with several XP drops the last one's value is
                // used.
                case "item_levelable_player_rank":
                    m_xpAmount = m_endDataObject.RawDrops[i].Value;
                    continue;
            }
            nonCurrencyLoot.Add(m_endDataObject.RawDrops[i]);
        }

        // The invite is considered only for co-op missions. It is then dropped when there is no
        // partner, the partner is already a friend, or an unfinished pending-invitation timer
        // exists for the partner's social id.
        m_showFriendInvite = hotspotBalancing != null && hotspotBalancing.MissionType == MissionTemplateType.CoOp;
        if(m_showFriendInvite)
        {
            FriendSharedGameData partner = coreGame.CoopPartner;
            if(partner == null || DIContainer.Player.SocialEnvironment.IsFriend(partner))
            {
                m_showFriendInvite = false;
            }
            else
            {
                TimerSharedGameData tmpTimer;
                bool pending = DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory, "timer_pending_friend_invitation", partner.Data.SocialId, out tmpTimer);
                if(pending)
                {
                    // A timer that exists but has finished no longer blocks the invite.
                    pending &= !tmpTimer.IsFinished(DIContainer.Player.Inventory);
                }
                m_showFriendInvite = !pending;
            }
        }

        // xp is the player's XP item value after the changes; startLevel is the level after the
        // changes.
        int xp = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_levelable_player_rank");
        int startLevel = DIContainer.Player.GetLevel(DIContainerLogic.InventoryService);
        // A gained XP amount larger than the current XP value is treated as a level-up, unless the
        // level read before the request was 30. A level-up also asks the rating handler to prompt
        // when it can.
        if (m_xpAmount > xp && m_oldLevel != 30)
        {
            m_showLevelUp = true;
            // After a level-up startLevel points one below the current level, so the key built
            // below names the current level. Example: level 6 gives startLevel 5 and key
            // "level_player_rank_006".
            startLevel--;
            AppRatingHandler rating = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AppRatingHandler>();
            if (rating != null)
            {
                rating.TriggerPromptWhenPossible(AppRatingHandler.AppRatingTrigger.PlayerLevelUp);
            }
        }
        // The key pads the level to three digits, so level 6 becomes "level_player_rank_006".
        GenericLevelProgressionBalancingData progressData = DIContainerBalancing.GenericLevelProgressionBalancingDataProvider.GetBalancingData("level_player_rank_" + ((startLevel + 1).ToString("000")));
        // Bar start equals XP before the battle divided by the level's requirement. Example: xp
        // 60, gained 20, 100 points needed gives 0.4. Without balancing data the bar is full.
        float endPercent =  progressData != null ? ((float)(xp - m_xpAmount) / (float)progressData.PointsForLevel) : 1.0f;
        // Bar end equals the current fill, or full after a level-up. Example: xp 60 of 100 gives
        // 0.6.
        float updatedPercent = progressData != null ? ((m_xpAmount > xp) ? 1.0f : (float)xp / (float)progressData.PointsForLevel) : 1.0f;
        // For a level-up the start fill comes from the previous level. Example: that level needs
        // 100, xp is now 20 and 50 was gained, so diff is -30 and the start is 70/100 = 0.7.
        if (m_xpAmount > xp && m_oldLevel != 30)
        {
            GenericLevelProgressionBalancingData progressOldData = DIContainerBalancing.GenericLevelProgressionBalancingDataProvider.GetBalancingData("level_player_rank_" + ((startLevel).ToString("000")));
            float diff = xp - m_xpAmount;
            endPercent = (progressOldData.PointsForLevel + diff) / (float)progressOldData.PointsForLevel;
        }
        m_playerLevelProgressAnimator.SetFloat("LevelProgress_Current", endPercent);
        m_playerLevelProgressAnimator.SetFloat("LevelProgress_Updated", updatedPercent);

        // Non-currency raw drops become inventory items; the list is kept in m_rewardItems and
        // scanned again below for key parts.
        List<IInventoryItemSharedGameData> drops = DIContainerLogic.LootService.GetItemsFromLoot(nonCurrencyLoot, false, EquipmentSource.Loot);
        m_rewardItems = drops;

        List<FlockerSharedGameData> gainedFlockers = new List<FlockerSharedGameData>();
        // Currency inside non-chest containers is added to the totals here. This must run before
        // the CreateCurrencyDisplay calls below, or those amounts would be missing from the tiles.
        for (int i = 0; i < m_rewardItems.Count; i++)
        {
            IInventoryItemSharedGameData itemData = m_rewardItems[i];
            HandleCurrencyContainer(itemData);
        }
        // Gained flockers come from the inventory changes, looked up by unique id, and from new
        // mailbox messages that carry a flocker; egg displays later match against this list.
        foreach (FlockerSharedDataObject flocker in m_endDataObject.InventoryChanges.Flockers)
        {
            gainedFlockers.Add(FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, flocker.UniqueId));
        }

        foreach (MailboxMessageSharedDataObject message in m_endDataObject.SocialChanges.NewMessages)
        {
            if(message.Flocker == null)
            {
                continue;
            }
            gainedFlockers.Add(new FlockerSharedGameData(message.Flocker, DIContainerBalancing.FlockerBalancingDataProvider));
        }

        // One tile per non-zero total, in this order, so XP takes the first base slot when
        // present. Zero amounts create nothing.
        CreateCurrencyDisplay("item_levelable_player_rank", m_currencyDisplayPrefab, m_coinRewardDisplayContent, (int)m_xpAmount);
        CreateCurrencyDisplay("item_currency_soft", m_currencyDisplayPrefab, m_coinRewardDisplayContent, (int)m_rewardedGold);
        CreateCurrencyDisplay("item_currency_hard", m_currencyDisplayPrefab, m_hardCurrencyRewardDisplayContent, (int)m_rewardedHardCurrency);
        CreateCurrencyDisplay("item_currency_social", m_currencyDisplayPrefab, m_socialCurrencyRewardDisplayContent, (int)m_rewardedSocialCurrency);
        CreateCurrencyDisplay("item_points_eventscore", m_currencyDisplayPrefab, m_eventPointsRewardDisplayContent, (int)m_rewardedEventScore);
        CreateCurrencyDisplay("item_points_pvpscore", m_currencyDisplayPrefab, m_pvpPointsRewardDisplayContentBaseString, (int)m_rewardedPvPScore);
        

        // Anything left in the special slots, such as texture renderers of earlier eggs or chests,
        // is removed before the slots are refilled.
        foreach (Transform slot in m_specialLootSlot)
        {
            foreach (Transform childToDestroy in slot)
            {
                GameObject.Destroy(childToDestroy.gameObject);
            }
        }

        // Egg and chest counts passed through the handlers, which return the updated counts.
        int eggAmount = 0, chestAmount = 0;
        CombatRewardDisplay reward = null;
        // The first pass handles quest items, evolution materials and eggs, so eggs take special
        // slots before any chest in the second pass.
        for (int i = 0; i < m_rewardItems.Count; i++)
        {
            IInventoryItemSharedGameData itemData = m_rewardItems[i];
            HandleQuestLoot(itemData);
            HandleEvolutionMaterialLoot(itemData);
            eggAmount = HandleEggLoot(itemData, eggAmount, chestAmount, gainedFlockers);
        }
        // Chests are handled in a separate pass; the first one takes a special slot and later ones
        // merge into it.
        for (int i = 0; i < m_rewardItems.Count; i++)
        {
            IInventoryItemSharedGameData itemData = m_rewardItems[i];
            chestAmount = HandleChestLoot(itemData, chestAmount, out reward);
        }
        // The animator receives how many base slots were filled, which is the number of currency,
        // quest and evolution tiles created.
        m_basicLootAnimator.SetInteger("RewardCount", m_baseLootSlotIndex);

        // The avatar shows the player's own public profile.
        m_playerAvatarDisplay.SetModel(new FriendSharedGameData(DIContainer.Player.PublicPlayer));
        // A bonus clan egg's items get their own list, so the XP and key part scan below covers
        // drops.
        if (m_endDataObject.BonusClanEgg != null)
        {
            // Clan egg drops are resolved on their own. Their flockers are added to gainedFlockers
            // first so HandleClanEggLoot can match them.
            var clanEggDrops = DIContainerLogic.LootService.GetItemsFromLoot(m_endDataObject.BonusClanEgg, false, EquipmentSource.Loot);
            for (int i = 0; i < clanEggDrops.Count; i++)
            {
                IInventoryItemSharedGameData itemData = clanEggDrops[i];
                // Recurses through nested containers and collects every flocker found.
                AddFlockertoList(itemData, ref gainedFlockers);
                eggAmount = HandleClanEggLoot(itemData, eggAmount, gainedFlockers, chestAmount);
            }
        }

        // Each dungeon key part drop gets its own special display via CreateKeyPart.
        int xpAmount = 0;
        for (int i = 0; i < drops.Count; i++)
        {
            if (drops[i].ItemData.NameId == "item_levelable_player_rank")
            {
                xpAmount = drops[i].ItemData.Value;
            }
            else if(drops[i].ItemData.NameId == "item_key_dungeon_part")
            {
                CreateKeyPart(drops[i]);
            }
        }

        // Counts key parts after the changes were applied. With 10 or more, the fuse offer is
        // bought from the shop and FuseDungeonKey may play its animation.
        if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_key_dungeon_part") >= 10)
        {
            m_fuseDungeonKey = true;
            OfferBalancingData offer = DIContainerBalancing.OfferBalancingDataProvider.GetBalancingData("offer_dungeon_key_fuse");
            StartCoroutine(DoBuyOfferFromShop(offer));
        }
        else
        {
            m_fuseDungeonKey = false;
        }

        // Opens the click gate and tells the animator that the server part is done; this happens
        // before the tutorial guide is awaited.
        m_combatendRequestDone = true;
        m_serverFinishedAnimator.SetTrigger("ServerRequestFinished");

        // Waits for the "WonBattle" tutorial guide when the tutorial manager decides one is
        // needed.
        yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("WonBattle", string.Empty));

        if (hotspotBalancing != null && hotspotBalancing.MissionType == MissionTemplateType.Arena)
        {
            // After arena battles the league competitors are fetched.
            DIContainer.CronJobInvoker.InvokeManagedFrequentUpdateJob(new List<FrequentUpdateJob>()
            {
                FrequentUpdateJob.FetchLeagueCompetitors
            });
        }
    }

    /// <summary>
    /// Quest items get a base tile with amount 1, keyed by the item's balancing NameId.
    /// </summary>
    private void HandleQuestLoot(IInventoryItemSharedGameData itemData)
    {
        if (itemData.ItemBalancing.ItemType != InventoryItemType.Quest)
        {
            return;
        }
        CreateCurrencyDisplay(itemData.ItemBalancing.NameId, m_currencyDisplayPrefab, m_coinRewardDisplayContent, 1);
    }

    /// <summary>
    /// Any item whose name contains the evolution currency id gets a tile with its item value;
    /// tiles sharing an asset are merged by CreateCurrencyDisplay.
    /// </summary>
    private void HandleEvolutionMaterialLoot(IInventoryItemSharedGameData itemData)
    {
        if (itemData.Name.Contains("item_currency_evolution") == false)
        {
            return;
        }

        CreateCurrencyDisplay(itemData.Name, m_currencyDisplayPrefab, m_coinRewardDisplayContent, itemData.ItemValue);
    }

    /// <summary>
    /// Plays the completion animation on the key-part display only if a key part was created and
    /// the fuse offer was started.
    /// </summary>
    public void FuseDungeonKey()
    {
        if (m_keyItem != null && m_fuseDungeonKey)
        {
            m_keyItem.PlayAnimation("KeyCompleted");
        }
    }

    /// <summary>
    /// Adds itemData to the list if it is a flocker. If it is a container, it walks its content
    /// recursively, so flockers at any nesting depth are found.
    /// </summary>
    private void AddFlockertoList(IInventoryItemSharedGameData itemData, ref List<FlockerSharedGameData> gainedFlockers)
    {
        ContainerItemSharedGameData containerData = itemData as ContainerItemSharedGameData;
        FlockerSharedGameData flockerData = null;
        // A non-container that is also not a flocker adds nothing.
        if (containerData == null)//Not a container so it could be a flocker.
        {
            flockerData = itemData as FlockerSharedGameData;
            if (flockerData != null)
            {
                gainedFlockers.Add(flockerData);
            }
            return;
        }
        foreach (IInventoryItemSharedGameData itemSharedGameData in containerData.Content)
        {
            AddFlockertoList(itemSharedGameData, ref gainedFlockers);
        }
    }

    /// <summary>
    /// First step after the fight: needs evaluation to be finished, stops music through the audio
    /// manager with argument 2, and shows the rewards.
    /// </summary>
    public void ProceedToRewards()
    {
        if (m_combatendRequestDone == false)
        {
            return;
        }
        AudioManager manager = DIContainer.GetAudioManager();
        if (manager!=null)
        {
            manager.StopMusic(2);
        }
        // The reward panel is triggered before the state moves to Photo, the first step past None.
        anim.SetTrigger("ShowRewards");
        m_confirmState = ConfirmState.Photo;
    }

    /// <summary>
    /// Returns the step as an int so callers outside the class can read it without the enum.
    /// </summary>
    public int GetConfirmState()
    {
        return (int)m_confirmState;
    }

    /// <summary>
    /// Advances the post-battle flow by one step per accepted call. Steps in order: open any
    /// unopened eggs, chest and key part (then auto-confirm); show level-up; show friend invite;
    /// then leave. Each branch returns, so one call does only one of these.
    /// </summary>
    public void OnConfirmClicked(int state)
    {
        if (m_combatendRequestDone == false)
        {
            return;
        }

        // Repeated or older requests are ignored. Example: in state Rewards (2), a call with 2
        // does nothing, but ConfirmAfter's 3 goes through.
        if (m_confirmState >= (ConfirmState)state)
        {
            return;
        }
        m_confirmState = (ConfirmState)state;

        // Every unopened, non-null item in m_eggLootList is opened and clicked in the same call.
        bool hasEgg = false;
        foreach (RenderTextureLootItem item in m_eggLootList)
        {
            if (item == null || item.IsCollected())
            {
                continue;
            }
            item.PlayAnimation("Open");
            item.OnClicked();
            hasEgg = true;
        }
        // After opening, the next step is sent automatically as state 3 after 1.5 seconds.
        if (hasEgg)
        {
            StartCoroutine(ConfirmAfter(1.5f, 3));
            return;
        }
        // Both flags are cleared before their panels are shown, so each panel appears at most once
        // per evaluation.
        if (m_showLevelUp)
        {
            m_showLevelUp = false;
            m_levelUpDisplay.SetData();
            anim.SetTrigger("ShowLevelUp");
            return;
        }
        CoreGamePlayBase coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        // coreGame.CoopPartner is used here without a null check on coreGame; m_showFriendInvite
        // is only set true when a co-op partner existed during evaluation.
        if (m_showFriendInvite)
        {
            m_showFriendInvite = false;
            m_friendInvite.SetData(coreGame.CoopPartner);
            anim.SetTrigger("ShowFriendInvite");
            return;
        }

        // Leaving the screen: with a core game object the return goes through Restart, which may
        // show an interstitial first. Without one, the UI state is removed directly.
        if (coreGame != null)
        {
            FriendSharedGameData partner = coreGame.CoopPartner;
            // When the co-op partner is a friend, a borrowed message is sent for the last flocker
            // in the player's team list. The code takes that entry as the borrowed flocker and
            // sends its NameId and level.
            if (partner != null && DIContainer.Player.SocialEnvironment.IsFriend(partner))
            {
                List<FlockerCharacterController> list = coreGame.m_PlayerFlockerTeam.GetFlockerList();
                FlockerCharacterController borrowedFlocker = list[list.Count - 1];
                DIContainerWeb.LogicLayer.SendMessages(
                    "message_general_friend_borrowed",
                    borrowedFlocker.BalancingData.NameId,
                    borrowedFlocker.FlockerCombatant.Level,
                    new List<string> { partner.Data.SocialId },
                    OnBorrowFlockerMessageSent);

                // Both branches restart; the message send does not wait for its callback.
                Restart();
            }
            else
            {
                Restart();
            }
            m_confirmState = ConfirmState.Leave;
        }
        else
        {
            // Without a core game object only the UI state is removed and no map is loaded here.
            UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            uiRoot.RemoveUiState(false, MenuAnimationTransition.None);
            m_confirmState = ConfirmState.Leave;
        }

        //update the data of the outgame currency display elements that are visible.
        m_UiRoot.RefreshUIElement("CurrenciesDisplay.item_currency_soft");
        m_UiRoot.RefreshUIElement("CurrenciesDisplay.item_currency_social");
        m_UiRoot.RefreshUIElement("CurrenciesDisplay.item_currency_hard");

    }

    /// <summary>
    /// Waits the delay, then also waits while another UI state is on top, so the automatic confirm
    /// only applies when this screen is current again.
    /// </summary>
    private IEnumerator ConfirmAfter(float delay, int state)
    {
        yield return new WaitForSeconds(delay);

        // The check before WaitWhile skips a frame of waiting when the screen is already current.
        if (m_UiRoot.CurrentState != "CombatWon")
        {
            yield return new WaitWhile(() => m_UiRoot.CurrentState != "CombatWon");
        }
        OnConfirmClicked(state);
    }

    /// <summary>
    /// Starts the return to the map as a coroutine so the ad wait can span several frames.
    /// </summary>
    public void Restart()
    {
        StartCoroutine(EvaluateCombatEndInterstitialAndReturnToMap());
    }

    /// <summary>
    /// Shows the level-end interstitial when its requirements pass and the ad is ready, waits until
    /// the ad is no longer shown, then removes this UI state and loads the map.
    /// </summary>
    private IEnumerator EvaluateCombatEndInterstitialAndReturnToMap()
    {
        // When the ad is not ready or is locked, the method goes straight to removing the UI
        // state.
        if (IsLevelEndInterstitialUnlocked() && DIContainerHatch.HatchAdsManager.IsAdReadyToShow("LevelStartInterstitial.LevelEnd"))
        {
            string adStatus = DIContainerHatch.HatchAdsManager.GetAdState("LevelStartInterstitial.LevelEnd").ToString();
            DIContainerHatch.HatchAdsManager.ShowAd("LevelStartInterstitial.LevelEnd");
            // The listener only updates adStatus for the level-end placement; other placements'
            // status changes are ignored.
            UnityEngine.Events.UnityAction<string, string> onChangedAction = delegate (string placement, string state)
            {
                if (placement == "LevelStartInterstitial.LevelEnd")
                {
                    adStatus = state;
                }
            };
            DIContainerHatch.HatchAdsManager.OnAdStatusChanged.AddListener(onChangedAction);
            // Two waits: first until the status leaves "Ready", then until it is not "Shown".
            // Example: Ready → Shown → Closed ends both waits on "Closed".
            yield return new WaitWhile(()=>adStatus == "Ready");
            // A status other than "Shown" right after "Ready" ends this wait at once.
            yield return new WaitUntil(()=>adStatus != "Shown");
            DIContainerHatch.HatchAdsManager.OnAdStatusChanged.RemoveListener(onChangedAction);
        }
        // The UI state is removed before the map load.
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        uiRoot.RemoveUiState(false, MenuAnimationTransition.None);
        CoreGamePlayBase coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        ScoutTargetHotspotBalancingData hotspot = coreGame!=null? DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.GetBalancingData(coreGame.m_persistentCombatContainer.CombatStartSharedDataObject.MissionBalancingId) : null;
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().LoadMap();
    }

    /// <summary>
    /// Reads the requirement list for the level-end ad from gameplay values; when no list is
    /// configured the ad counts as unlocked.
    /// </summary>
    private bool IsLevelEndInterstitialUnlocked()
    {
        List<Requirement> requirements = new List<Requirement>();
        if (DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetRequirements("ad_levelend_requirements", out requirements))
        {
            return DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, requirements);
        }
        // Default when no requirements exist.
        return true;
    }

    /// <summary>
    /// Callback for both friend messages (dungeon completed and borrowed flocker). On server error
    /// it logs and applies nothing; otherwise it applies the returned changes to the player.
    /// </summary>
    private void OnBorrowFlockerMessageSent(GenericSharedDataObject genericSharedDataObject)
    {
        if (DIContainerWeb.GetAndHandleServerErrors(genericSharedDataObject.ServerError) == false)
        {
            DIContainer.Logger.Error(GetType(), "ServerError while sending \"message_general_friend_borrowed\" message: " + genericSharedDataObject.ServerError);
            return;
        }
        genericSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
    }

    /// <summary>
    /// Resets the photo flag for the next use and reports removal as finished right away through
    /// m_uiChild.
    /// </summary>
    public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        anim.SetBool("NoPhotoDisplay", false);
        m_uiChild.OnRemoveFinished();
    }


    /// <summary>
    /// Buys a shop offer and waits for the reply. IsRequestRunningOnServer is set while the request
    /// runs and cleared on each return path below. Changes are applied only when there is neither a
    /// server nor a shop error.
    /// </summary>
    private IEnumerator DoBuyOfferFromShop(OfferBalancingData offer)
    {
        BuyShopOfferSharedDataObject result = null;
        DIContainerWeb.LogicLayer.BuyOfferFromShop(
            offer.NameId,
            delegate(BuyShopOfferSharedDataObject o)
            {
                result = o;
            });

        // The flag is set after the request is sent and stays set until one of the exits below.
        DIContainerWeb.IsRequestRunningOnServer = true;
        while (result == null)
        {
            yield return null;
        }

        // GetAndHandleServerErrors returns false for a failed network result, which is logged
        // here.
        if (DIContainerWeb.GetAndHandleServerErrors(result.ServerError) == false)
        {
            DIContainer.Logger.Error(GetType(), "ServerError while buying offer from shop: " + result.ServerError);
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        // Shop errors are logged by kind and stop the coroutine without applying anything; an
        // unknown error value throws.
        if (result.Error != BuyShopOfferError.None)
        {
            switch (result.Error)
            {
                case BuyShopOfferError.None:
                    break;
                case BuyShopOfferError.BalancingMissing:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, balancing missing");
                    break;
                case BuyShopOfferError.OfferNotShowable:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, not showable");
                    break;
                case BuyShopOfferError.OfferNotBuyable:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, not buyable");
                    break;
                case BuyShopOfferError.InvalidSlot:
                    DIContainer.Logger.Error(GetType(), "Purchase failed, invalid slot");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        // Applies the purchase to the player, such as the fused key, before the running-request
        // flag is cleared.
        result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        DIContainerWeb.IsRequestRunningOnServer = false;
    }

    /// <summary>
    /// Builds one key-part display: a texture renderer placed in the next special slot and a loot
    /// item placed under m_rewardRoot. The item is added to m_eggLootList so confirm opens it with
    /// the eggs.
    /// </summary>
    private void CreateKeyPart(IInventoryItemSharedGameData item)
    {
        GameObject textureRendererObject = GameObject.Instantiate(DIContainer.GetAssetProvider("AssetProviderCombat").GetObject("TextureRenderer_DungeonKeyPiece")) as GameObject;
        // The renderer takes the next special slot, and the index is advanced right after.
        textureRendererObject.transform.SetParent(m_specialLootSlot[m_specialLootSlotIndex], false);
        m_specialLootSlotIndex++;
        GameObject lootItem = GameObject.Instantiate(DIContainer.GetAssetProvider("AssetProviderCombat").GetObject("SpecialLootItem_DungeonKeyPiece")) as GameObject;
        RenderTextureLootItem slotManager = lootItem.GetComponent<RenderTextureLootItem>();
        TextureRenderingSetup setup = textureRendererObject.GetComponent<TextureRenderingSetup>();
        // The loot item's hash code, as a string, is the rendering type shared by the setup and
        // the item, so each display gets its own render texture setup.
        setup.SetRenderingType(lootItem.GetHashCode().ToString());
        m_uiChild.m_RenderTextureManager.AddRenderTextureSetup(setup);
        if (slotManager != null)
        {
            // Only the last key part created is remembered for the fuse animation.
            m_keyItem = slotManager;
            m_eggLootList.Add(slotManager);
            slotManager.SetData("", item.ItemData.Value, item, m_uiChild, textureRendererObject, null);
            slotManager.transform.SetParent(m_rewardRoot, false);
            slotManager.transform.SetAsLastSibling();
            slotManager.transform.localScale = Vector3.one;
            slotManager.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Adds a video-ad reward tile to m_rewardRoot when the win video ad is ready, the mission is
    /// neither Arena nor CoOpLeague, video ads are unlocked for the player, and the win video shop
    /// has a first offer with at least one content entry.
    /// </summary>
    private void CreateFreeVideoAdItem()
    {
        AdEntity adEntity;
        if (DIContainerHatch.HatchAdsManager.TryGetAdState("RewardVideo.Win", out adEntity) == false)
        {
            return;
        }
        // Both a missing ad state and any status other than "Ready" stop here.
        if (adEntity.status != "Ready")
        {
            return;
        }

        CoreGamePlayBase coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        if (coreGame != null)
        {
            ScoutTargetHotspotBalancingData balancing = DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.GetBalancingData(coreGame.m_persistentCombatContainer.CombatStartSharedDataObject.MissionBalancingId);
            if (balancing != null)
            {
                // Arena and co-op league missions never get the video reward tile.
                if(balancing.MissionType == MissionTemplateType.Arena || balancing.MissionType == MissionTemplateType.CoOpLeague)
                {
                    return;
                }
            }
        }

        // Offers are read from the win video shop; only the first offer and its first content
        // entry are used.
        List<OfferBalancingData> offers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_combat_videoreward_win", true);
        if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_video_ads") <= 0
            || offers == null || offers.Count <= 0 || offers[0] == null || offers[0].OfferContents == null || offers[0].OfferContents.Count <= 0)
        {
            return;
        }

        // The tile is appended last under m_rewardRoot at unit scale.
        GameObject rewardedItem = GameObject.Instantiate(DIContainer.GetAssetProvider("AssetProviderCombat").GetObject("RewardListItem_Ad")) as GameObject;
        if (rewardedItem != null)
        {
            rewardedItem.transform.SetParent(m_rewardRoot, false);
            rewardedItem.transform.SetAsLastSibling();
            rewardedItem.transform.localScale = Vector3.one;
        }
        m_freeVideoAdReward = rewardedItem.GetComponent<RewardItemVideoAd>();
        if (m_freeVideoAdReward != null)
        {
            m_freeVideoAdReward.SetRenderedContent(m_uiChild.m_RenderTextureManager);
            m_freeVideoAdReward.Offer = offers[0];
            // The coin amount shown is the first content entry's Amount.
            m_freeVideoAdReward.SetCoinAmount(m_freeVideoAdReward.Offer.OfferContents[0].Amount);
        }
    }

    /// <summary>
    /// All openable reward displays: eggs, the chest and key parts. OnConfirmClicked opens them and
    /// PlayEggEnterAnimation animates them.
    /// </summary>
    private List<RenderTextureLootItem> m_eggLootList = new List<RenderTextureLootItem>();

    /// <summary>
    /// Plays the enter animation on every item in m_eggLootList, in the order they were added.
    /// </summary>
    public void PlayEggEnterAnimation()
    {
        foreach (RenderTextureLootItem eggLootItem in m_eggLootList)
        {
            eggLootItem.PlayEnterAnimation();
        }
    }

    /// <summary>
    /// Creates one egg display when a special slot is free and itemData is an egg container, then
    /// returns eggAmount + 1. It matches the egg to a gained flocker and removes that flocker from
    /// the list. Without a free slot, a non-egg, or no match, it returns eggAmount unchanged.
    /// </summary>
    private int HandleEggLoot(IInventoryItemSharedGameData itemData, int eggAmount, int chestAmount, List<FlockerSharedGameData> gainedFlockers, string renderId = "")
    {
        // No free special slot: the egg is not shown.
        if (m_specialLootSlotIndex >= m_specialLootSlot.Count)
        {
            return eggAmount;
        }

        if (IsOfContainerType(ContainerType.Egg, itemData) == false)
        {
            return eggAmount;
        }
        RenderTextureLootItem itemRoot = null;
        // The renderer goes into the next special slot, and the index moves on before the display
        // item is built.
        GameObject textureRendererObject = GameObject.Instantiate(m_eggRewardTextureRenderPrefab) as GameObject;
        textureRendererObject.transform.SetParent(m_specialLootSlot[m_specialLootSlotIndex], false);
        m_specialLootSlotIndex++;
        GameObject lootItem = GameObject.Instantiate(m_eggRewardDisplayPrefab) as GameObject;
        itemRoot = lootItem.GetComponent<RenderTextureLootItem>();
        ContainerItemSharedGameData containerData = itemData as ContainerItemSharedGameData;
        FlockerSharedGameData flockerData = null;
        TextureRenderingSetup setup = textureRendererObject.GetComponent<TextureRenderingSetup>();
        // The loot item's hash code links this renderer setup to its item, as in CreateKeyPart.
        setup.SetRenderingType(lootItem.GetHashCode().ToString());
        FlockerEggRenderHelper flockerHelper = setup.GetComponent<FlockerEggRenderHelper>();
        if (flockerHelper != null)
        {
            // The banner is hidden for normal eggs; HandleClanEggLoot switches it on again.
            flockerHelper.SetBannerVisibility(false);
        }
        m_uiChild.m_RenderTextureManager.AddRenderTextureSetup(setup);
        setup.SetTargetImage(itemRoot.m_renderTextureImage);
        IInventoryItemSharedGameData itemSharedGameData = null;
        // The resolved container content is searched for the first item whose balancing NameId
        // matches a gained flocker. itemSharedGameData keeps the last item checked and is passed
        // to SetData.
        foreach (IInventoryItemSharedGameData resolvedItem in DIContainerLogic.InventoryService.ResolveContainers(containerData.Content))
        {
            itemSharedGameData = resolvedItem;
            flockerData = gainedFlockers.FirstOrDefault(f => f.BalancingData.NameId == itemSharedGameData.ItemBalancing.NameId);
            // Removing the matched flocker lets two eggs of the same flocker type each match a
            // separate entry. When no match is found, FirstOrDefault gives null and removing null
            // changes nothing.
            gainedFlockers.Remove(flockerData);
            if (flockerData != null)
            {
                break;
            }
        }
        // Without a matching flocker the new display is destroyed and the egg is not counted.
        if (flockerData == null)
        {
            DebugLog.Error("No matching flocker data found in gained flockers.");
            Destroy(itemRoot.gameObject);
            return eggAmount;
        }

        if (itemRoot != null)
        {
            m_eggLootList.Add(itemRoot);
            itemRoot.SetData(itemData.ItemData.NameId, 1, itemSharedGameData, m_uiChild, textureRendererObject, flockerData);
            itemRoot.transform.SetParent(m_rewardRoot, false);
            itemRoot.transform.SetAsLastSibling();
            itemRoot.transform.localScale = Vector3.one;
            itemRoot.transform.localPosition = Vector3.zero;
        }

        // Counted only when a display was built and matched.
        eggAmount++;
        return eggAmount;
    }

    /// <summary>
    /// Shows a clan egg through HandleEggLoot, then turns on the banner in the most recently used
    /// special slot and paints it from the player's current clan banner.
    /// </summary>
    private int HandleClanEggLoot(IInventoryItemSharedGameData itemData, int eggAmount, List<FlockerSharedGameData> gainedFlockers, int chestAmount)
    {
        int result = HandleEggLoot(itemData, eggAmount, chestAmount, gainedFlockers, "Egg_Clan");

        // Guards the slot index used below: there must be at least one used slot, and index - 1
        // must lie within the list.
        if (m_specialLootSlotIndex <= 0 || m_specialLootSlot.Count <= (m_specialLootSlotIndex - 1))
        {
            return result;
        }
        // Looks for the render helper inside the last used special slot, where HandleEggLoot
        // placed the renderer.
        FlockerEggRenderHelper renderHelper = m_specialLootSlot[m_specialLootSlotIndex - 1].GetComponentInChildren<FlockerEggRenderHelper>();
        if (renderHelper != null)
        {
            renderHelper.SetBannerVisibility(true);

            TextureFromSprite itemRoot = renderHelper.GetComponentInChildren<TextureFromSprite>(true);
            if (itemRoot != null)
            {
                itemRoot.Start();
                itemRoot.SetSprite("Top", 1);
                // Each banner ID is offset by one before it is used as a sprite or color index.
                // The border ID is used for both the base and the pattern color.
                itemRoot.SetSprite("Pattern", DIContainer.Player.SocialEnvironment.CurrentClan.Data.Banner.PatternID + 1);
                itemRoot.SetSprite("Icon", DIContainer.Player.SocialEnvironment.CurrentClan.Data.Banner.IconID + 1);
                itemRoot.SetColor("BaseColor", DIContainer.Player.SocialEnvironment.CurrentClan.Data.Banner.BorderID + 1);
                itemRoot.SetColor("Pattern", DIContainer.Player.SocialEnvironment.CurrentClan.Data.Banner.BorderID + 1);
            }
        }

        return result;
    }

    /// <summary>
    /// Shows chests as a single display: the first chest takes a special slot and becomes
    /// m_chestItem, and later chests add their contents to it. Each chest handled raises the
    /// returned count by one.
    /// </summary>
    private int HandleChestLoot(IInventoryItemSharedGameData itemData, int chestAmount, out CombatRewardDisplay chestReward, string renderId = "")
    {
        chestReward = null;
        RenderTextureLootItem itemRoot = null;
        chestReward = null;
        ContainerItemSharedGameData containerData = itemData as ContainerItemSharedGameData;
        if (IsOfContainerType(ContainerType.Chest, itemData))
        {
            // A first chest with no free special slot is skipped and not counted.
            if (m_chestItem == null && m_specialLootSlotIndex >= m_specialLootSlot.Count)
            {
                return chestAmount;
            }
            // Asset names are built from the container's AssetBaseId, with the "TextureRenderer_"
            // and "SpecialLootItem_" prefixes.
            if (m_chestItem == null)
            {
                GameObject textureRendererObject = GameObject.Instantiate(DIContainer.GetAssetProvider("AssetProviderCombat").GetObject("TextureRenderer_" + containerData.BalancingData.AssetBaseId)) as GameObject;
                textureRendererObject.transform.SetParent(m_specialLootSlot[m_specialLootSlotIndex], false);
                m_specialLootSlotIndex++;
                GameObject lootItem = GameObject.Instantiate(DIContainer.GetAssetProvider("AssetProviderCombat").GetObject("SpecialLootItem_" + containerData.BalancingData.AssetBaseId)) as GameObject;
                itemRoot = lootItem.GetComponent<RenderTextureLootItem>();
                TextureRenderingSetup setup = textureRendererObject.GetComponent<TextureRenderingSetup>();
                setup.SetRenderingType(lootItem.GetHashCode().ToString());
                m_uiChild.m_RenderTextureManager.AddRenderTextureSetup(setup);

                setup.SetTargetImage(itemRoot.m_renderTextureImage);
                if (itemRoot != null)
                {
                    m_chestItem = itemRoot;
                    m_eggLootList.Add(itemRoot);
                    itemRoot.SetData("", 1, itemData, m_uiChild, textureRendererObject, null);
                    itemRoot.transform.SetParent(m_rewardRoot, false);
                    itemRoot.transform.SetAsLastSibling();
                    itemRoot.transform.localScale = Vector3.one;
                    itemRoot.transform.localPosition = Vector3.zero;
                }
            }
            else
            {
                // Chests after the first add their content to the existing display and need no new
                // slot.
                m_chestItem.AddLootToItem(containerData.Content);
            }
            // Counted both when a new display is made and when content is merged.
            chestAmount++;
        }
        return chestAmount;
    }

    /// <summary>
    /// True only for a non-null item with a non-null AssetBaseId that is a container whose
    /// ContainerType equals the one requested.
    /// </summary>
    private bool IsOfContainerType(ContainerType containerType, IInventoryItemSharedGameData loot)
    {
        ContainerItemSharedGameData containerData = loot as ContainerItemSharedGameData;
        return loot != null &&
               loot.ItemBalancing.AssetBaseId != null &&
               containerData != null &&
               containerData.BalancingData.ContainerType == containerType;
    }

    /// <summary>
    /// Adds currency found in a non-chest container to the reward totals. Contents are first summed
    /// per NameId, then the soft, social and hard totals are increased; other ids are ignored.
    /// </summary>
    private void HandleCurrencyContainer(IInventoryItemSharedGameData itemData)
    {
        ContainerItemSharedGameData containerData = itemData as ContainerItemSharedGameData;
        // Chest contents are shown inside the chest display and are not added to the totals.
        if (containerData == null || containerData.BalancingData.ContainerType == ContainerType.Chest)
        {
            return;
        }

        // Summing per id keeps duplicate entries from being lost. Example: two soft entries of 10
        // and 15 add 25 to gold.
        Dictionary<string, int> amounts = new Dictionary<string, int>();
        foreach (IInventoryItemSharedGameData content in containerData.Content)
        {
            if (amounts.ContainsKey(content.ItemBalancing.NameId))
            {
                amounts[content.ItemBalancing.NameId] += content.ItemValue;
            }
            else
            {
                amounts.Add(content.ItemBalancing.NameId, content.ItemValue);
            }
        }

        // Only the three currency ids update totals; these totals are then displayed by
        // EvaluateServerBattleEnd.
        foreach (KeyValuePair<string, int> kvp in amounts)
        {
            if (kvp.Key.Equals("item_currency_soft"))
            {
                m_rewardedGold += kvp.Value;
            }
            else if (kvp.Key.Equals("item_currency_social"))
            {
                m_rewardedSocialCurrency += kvp.Value;
            }
            else if (kvp.Key.Equals("item_currency_hard"))
            {
                m_rewardedHardCurrency += kvp.Value;
            }
        }
    }

    private Dictionary<string, int> m_renderingDuplicates = new Dictionary<string, int>();

    /// <summary>
    /// Creates or extends a base-slot tile for an item type. Non-positive amounts are ignored. The
    /// sprite comes from the first balancing provider that knows the id. An existing tile with the
    /// same sprite receives the amount; otherwise a new tile takes the next base slot if one is
    /// left.
    /// </summary>
    private void CreateCurrencyDisplay(string type, GameObject prefab, string contentToRender, int amount)
    {
        // Zero or negative amounts never create a tile.
        if (amount <= 0)
        {
            return;
        }
        string actualSprite = string.Empty;
        // Lookup order is basic items, then non-stackable items, then quest items; an id found in
        // none of them is logged and skipped.
        IInventoryItemBalancingData tmpIBD = DIContainerBalancing.BasicItemBalancingDataProvider.GetBalancingData(type);
        if (tmpIBD == null)
        {
            tmpIBD = DIContainerBalancing.NonStackableItemBalancingDataProvider.GetBalancingData(type);
        }
        if (tmpIBD == null)
        {
            tmpIBD = DIContainerBalancing.QuestItemBalancingDataProvider.GetBalancingData(type);
        }
        if (tmpIBD == null)
        {
            Debug.LogError("Could not get item for id : " + type);
            return;
        }
        actualSprite = tmpIBD.AssetBaseId;
        // PvP score uses the fixed sprite name "PvPScore" instead of its balancing asset.
        if (type == "item_points_pvpscore")
        {
            actualSprite = "PvPScore";
        }

        // Only filled slots are checked. Example: a second evolution material with the same sprite
        // adds its amount to the first tile instead of taking a new slot.
        for (int i = 0; i < m_baseLootSlotIndex; i++)
        {
            BaseLootItem item = m_baseLootSlot[i].GetComponentInChildren<BaseLootItem>();
            if (item.IsUsingSameAsset(actualSprite))
            {
                item.AddLootAmount(amount);
                return;
            }
        }

        // With all base slots used, the tile is logged and dropped.
        if (m_baseLootSlotIndex >= m_baseLootSlot.Count)
        {
            Debug.LogError("skipping " + actualSprite);
            return;
        }
        // The slot index only advances when the prefab has a BaseLootItem, so the count passed to
        // the animator matches the tiles actually placed.
        GameObject lootItem = GameObject.Instantiate(prefab) as GameObject;
        BaseLootItem itemRoot = lootItem.GetComponent<BaseLootItem>();
        if (itemRoot != null)
        {

            itemRoot.transform.SetParent(m_baseLootSlot[m_baseLootSlotIndex], false);
            m_baseLootSlotIndex++;

            itemRoot.transform.SetAsLastSibling();
            itemRoot.transform.localScale = Vector3.one;

            itemRoot.SetData(actualSprite, amount);
        }
    }

    /// <summary>
    /// Moves rendered reward objects by an offset. Each object is moved through its nearest
    /// ancestor whose name contains "RewardRenderer", or moved itself if it has none. Each
    /// transform is moved only once. Example: three objects under one RewardRenderer parent move
    /// that parent once.
    /// </summary>
    private void AddRenderedContentOffset(List<GameObject> renderedContent, Vector3 offset)
    {
        if (renderedContent == null || renderedContent.Count <= 0)
        {
            return;
        }
        List<Transform> transList = new List<Transform>();
        foreach (GameObject go in renderedContent)
        {
            Transform parent = go.transform.parent;
            // Walks up the hierarchy until a RewardRenderer ancestor is found or the root is
            // passed.
            while (parent != null && parent.name.Contains("RewardRenderer") == false)
            {
                parent = parent.parent;
            }
            // No such ancestor: the object's own transform is moved, unless it was already moved.
            if (parent == null)
            {
                if (transList.Contains(go.transform))
                {
                    continue;
                }
                go.transform.position += offset;
                transList.Add(go.transform);
            }
            else
            {
                // A shared RewardRenderer ancestor is skipped after its first move.
                if (transList.Contains(parent))
                {
                    continue;
                }
                parent.position += offset;
                transList.Add(parent);
            }
        }
    }

    /// <summary>
    /// Removes this UI state with its transition flag set to true.
    /// </summary>
    public void OnNextButtonClicked()
    {
        m_UiRoot.RemoveUiState(true, MenuAnimationTransition.None);
    }

    /// <summary>
    /// Posts the snapshot to the Facebook Graph "me/photos" endpoint as a PNG. A caption is added
    /// when the share popup has a message. It needs a snapshot and a logged-in user, and disables
    /// the button while the upload runs.
    /// </summary>
    public void OnShareButtonClicked()
    {
        if (m_snapshotToShare == null)
        {
            DebugLog.Error("CombatWonUI: Unable to get created snapshot! Unable to share picture.");
            return;
        }
        if (FB.IsLoggedIn == false)
        {
            UIRoot.ShowNotificationPopup("Not Logged In", "You must log into Facebook before sharing the image.");
            return;
        }

        // The texture is encoded as PNG in memory and sent as the form field "image".
        byte[] imageData = m_snapshotToShare.EncodeToPNG();
        var wwwForm = new WWWForm();
        // Time.time in the file name makes the name differ between calls.
        string fileName = "TestImage" + Time.time + ".png";
        wwwForm.AddBinaryData("image", imageData, fileName);
        string message = m_facebookPopup.GetMessageString();
        if (string.IsNullOrEmpty(message) == false)
        {
            wwwForm.AddField("caption", message);
        }
        // The button is disabled before the request so the same picture is not posted twice while
        // waiting; FacebookShareCallback then hides it.
        m_shareButton.interactable = false;
        FB.API("me/photos", HttpMethod.POST, FacebookShareCallback, wwwForm);
    }

    /// <summary>
    /// Opens the share popup only for a logged-in user; otherwise it shows a notification and does
    /// nothing else.
    /// </summary>
    public void OpenFacebookShareDisalogue()
    {
        if (FB.IsLoggedIn == false)
        {
            UIRoot.ShowNotificationPopup("Not Logged In", "You must log into Facebook before sharing the image.");
            return;
        }
        m_facebookPopupAnimator.SetTrigger("Show");
    }

    /// <summary>
    /// Shows a localized success or failure toast for the upload. Failures are also logged. In both
    /// cases the share button stays disabled and is hidden.
    /// </summary>
    private void FacebookShareCallback(IGraphResult result)
    {
        if (string.IsNullOrEmpty(result.Error))
        {
            UIRoot.ShowToast("Generic",
                new Dictionary<string, string>
                {
                    {"Header", DIContainer.GetLocaService().Tr("common_toast_screenshot_shared_sucessfull_header", "Picture Shared")},
                    {"Content", DIContainer.GetLocaService().Tr("common_toast_screenshot_shared_sucessfull_desc", "You successfully shared the picture on facebook.")}
                });
            // A shared picture hides the button, so each win can be shared once.
            m_shareButton.interactable = false;
            m_shareButton.gameObject.SetActive(false);
        }
        else
        {
            UIRoot.ShowToast("Generic",
                new Dictionary<string, string>
                {
                    {"Header", DIContainer.GetLocaService().Tr("common_toast_screenshot_shared_failed_header", "Error")},
                    {"Content", DIContainer.GetLocaService().Tr("common_toast_screenshot_shared_failed_desc", "Something went wrong while sharing the picture!")}
                });
            DIContainer.Logger.Error("FacebookShare", "Failed to share your combat picture with error: " + result.Error);
            m_shareButton.interactable = false;
            m_shareButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Takes the battle snapshot into m_snapshotToShare. Loot is hidden while the cameras render.
    /// PvP uses its own camera and moves the player team into a pose. Otherwise the camera is
    /// placed on the defeated pig with a random zoom. Loot and PvP team state are restored
    /// afterwards.
    /// </summary>
    public void MakeSnapshotAtPosition(Transform defeatedPig, bool isPvP)
    {
        // Loot objects are hidden only while rendering and switched back on at the end of this
        // method.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_lootRoot.SetActive(false);

        GameObject snapshotTakingCamera = null;
        if (isPvP == false)
        {
            snapshotTakingCamera = Instantiate(m_snapshotCameraPrefab) as GameObject;
        }
        else
        {
            snapshotTakingCamera = Instantiate(m_snapshotPvPCameraPrefab) as GameObject;
        }
        if (snapshotTakingCamera == null)
        {
            return;
        }

        Camera[] cameras = snapshotTakingCamera.GetComponentsInChildren<Camera>(true);
        // The PvP path sets the pose and finds the pig and opponent team roots, which are
        // reactivated after rendering.
        if (isPvP)
        {
            PositionPvPShot(snapshotTakingCamera);
            GetPigAndOpponent();
        }
        else
        {
            PigCharacterController pigController = defeatedPig.GetComponent<PigCharacterController>();
            AssetController controller = pigController.GetAssetController();
            // The camera rig is centred on the pig's anchor.
            snapshotTakingCamera.transform.position = controller.m_AnchorCenter.position;

            foreach (Transform child in snapshotTakingCamera.transform)
            {
                Vector3 scale = child.localScale;
                // Each child gets one random uniform scale between SnapshotZoom.x and
                // SnapshotZoom.y, so the zoom differs between snapshots.
                float newScale = UnityEngine.Random.Range(controller.SnapshotZoom.x, controller.SnapshotZoom.y);
                scale.z = scale.y = scale.x = newScale;
                child.transform.localScale = scale;
                DebugLog.Error(child.transform.eulerAngles.x + " " + child.transform.eulerAngles.y + " " + child.transform.eulerAngles.z);
            }
        }

        // Each camera renders into its own target texture, and the pixels are copied into a new
        // Texture2D. With several cameras, the last one's image remains in m_snapshotToShare.
        foreach (Camera camera in cameras)
        {
            camera.Render();
            m_snapshotRenderTexture = camera.targetTexture;
            RenderTexture.active = m_snapshotRenderTexture;

            // ReadPixels copies from RenderTexture.active, which is why the target texture was
            // made active on the line before.
            m_snapshotToShare = new Texture2D(m_snapshotRenderTexture.width, m_snapshotRenderTexture.height);
            m_snapshotToShare.ReadPixels(new Rect(0, 0, m_snapshotRenderTexture.width, m_snapshotRenderTexture.height), 0, 0);
            m_snapshotToShare.Apply();

            // Detaching the target and clearing the active texture restores normal rendering after
            // the readback.
            camera.targetTexture = null;
            RenderTexture.active = null;
        }
        // The camera rig is destroyed right after rendering; only the copied texture is kept.
        Destroy(snapshotTakingCamera);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_lootRoot.SetActive(true);
        // The saved transform is restored only if PositionPvPShot found a flocker root; otherwise
        // m_flockerRoot is null and nothing is moved.
        if (isPvP)
        {
            m_pigRoot.SetActive(true);
            m_opponentTeamRoot.SetActive(true);
            if (m_flockerRoot != null)
            {
                m_flockerRoot.transform.position = m_originalTeamPosition;
                m_flockerRoot.transform.rotation = m_originalTeamRotation;
            }
        }
    }

    /// <summary>
    /// Poses the PvP shot: finds the player's flocker child whose name contains "Inactive", saves
    /// its transform, turns it 180 degrees around Y, moves it to the world origin and places the
    /// camera there. It returns early, with no change, when the PvP core, team or root is missing.
    /// </summary>
    private void PositionPvPShot(GameObject camera)
    {
        if (MonoBehaviourRegistry.Instance == null || MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>() == null)
        {
            return;
        }
        GameObject playerTeam = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>().GetPlayerFlockerTeam().gameObject;
        if (playerTeam == null)
        {
            return;
        }
        m_flockerRoot = null;
        // The loop does not stop at a match, so the last child whose name contains "Inactive" is
        // used.
        foreach (Transform childTr in playerTeam.transform)
        {
            if (childTr.name.Contains("Inactive"))
            {
                m_flockerRoot = childTr.gameObject;
            }
        }
        if (m_flockerRoot == null)
        {
            return;
        }

        // Each camera child gets a uniform scale of 1.55 on all three axes.
        foreach (Transform child in camera.transform)
        {
            Vector3 scale = camera.transform.localScale;
            float newScale = 1.55f;
            scale.z = scale.y = scale.x = newScale;
            child.transform.localScale = scale;
        }
        // Position and rotation are saved before changing them, for MakeSnapshotAtPosition to
        // restore.
        m_originalTeamPosition = m_flockerRoot.transform.position;
        m_originalTeamRotation = m_flockerRoot.transform.rotation;
        // The team is turned to face the other way and moved to the origin, where the camera is
        // then placed.
        m_flockerRoot.transform.Rotate(0, 180, 0);
        m_flockerRoot.transform.position = new Vector3(0, 0, 0);
        camera.transform.position = m_flockerRoot.transform.position;
    }

    /// <summary>
    /// Finds direct children of the PvP core object named exactly "OpponentTeam" and "PigTeam"; a
    /// missing child leaves its field unchanged.
    /// </summary>
    private void GetPigAndOpponent()
    {
        GameObject pvpCoreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>().gameObject;
        foreach (Transform childTr in pvpCoreGame.transform)
        {
            if (childTr.name == "OpponentTeam")
            {
                m_opponentTeamRoot = childTr.gameObject;
            }
            if (childTr.name == "PigTeam")
            {
                m_pigRoot = childTr.gameObject;
            }
        }
    }

    /// <summary>
    /// Plays the spawn sound of the tile in the given base slot; a slot without a BaseLootItem is
    /// ignored.
    /// </summary>
    public void PlayBaseLootItemSpawnSound(int slotIndex)
    {
        BaseLootItem item = m_baseLootSlot[slotIndex].GetComponentInChildren<BaseLootItem>();
        if (item == null)
        {
            return;
        }
        item.PlaySpawnSound();
    }
}
