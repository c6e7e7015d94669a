/*
 * Drives one hotspot marker on the map, from setup through collection to removal. Init binds the
 * hotspot model and its parent scout target and loads the content prefab. It also hooks up any
 * dungeon entrance and fetches friends for social hotspots. A click is routed by mission type.
 * Collect-style paths end in AwardMissionLoot, whose coroutine resolves the hotspot on the server,
 * applies the changes, spawns markers for new hotspots, drops visual loot in sorted groups, then
 * hides and destroys the marker. The global flags DIContainerWeb.IsRequestRunningOnServer and
 * CoreMapState.IsCollectingHotspot are shared with every other marker. A once-per-second timer
 * check removes the marker when its lifetime timer has expired.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using TMPro;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using Chimera.Library.Components.Interfaces;
using Bellanor.UI;

public class ScoutTargetHotspotMarker : MonoBehaviour
{
    /// <summary>
    /// Prefab loaded in place of the content asset id whenever the hotspot's mission type is
    /// EventCollectible.
    /// </summary>
    private const string EVENT_COLLECTIBLE_PREFAB_NAME = "EventCollectible";
    /// <summary>
    /// Matched exactly against item NameIds to pull soft currency out of the resolve result. It is
    /// also appended to "CurrenciesDisplay." to refresh that display.
    /// </summary>
    private const string SOFTCUR_NAME_ID = "item_currency_soft";
    /// <summary>
    /// Hard currency counterpart of SOFTCUR_NAME_ID, used in the same two places.
    /// </summary>
    private const string PREMCUR_NAME_ID = "item_currency_hard";

    /// <summary>
    /// waiting time between two loot items dropping out from the same hotspot
    /// </summary>
    [SerializeField]
    [Header("Collection")]
    private float m_waitTimeBetweenItemDrops = 0.05f;

    /// <summary>
    /// waiting time between dropping the next loot item type (e.g. soft currency, evolution currency, hard currency)
    /// </summary>
    [SerializeField]
    private float m_waitTimeBetweenItemDropTypes = 0.1f;

    /// <summary>
    /// order in which the loot item types of each hotspot will be displayed after another (e.g. soft currency, evolution currency, hard currency)
    /// any item types which are not sorted explicitly will drop ungrouped out of the hotspot at the same time
    /// </summary>
    [SerializeField]
    private List<string> m_itemDropSortingOrder = new List<string>() { "item_currency_soft", "item_currency_evolution_", "item_currency_hard" };

	/// <summary>
	/// Owning scout target. Init dereferences it without a null check, so Init needs a non-null
	/// parent, while PlayShow and UpdateDungeonState tolerate null.
	/// </summary>
	protected ScoutTargetMarker m_parent;

    private ScoutTargetHotspotSharedGameData m_model;
    /// <summary>
    /// Set only in Init. Most members read Model.BalancingData without checks, so they must not run
    /// before Init. UpdateTimer is the one that guards against null.
    /// </summary>
    public ScoutTargetHotspotSharedGameData Model { get; private set; }

    [SerializeField]
    [Header("Content")]
    private Transform m_assetRoot;

    /// <summary>
    /// Current instance of the content prefab. It stays null when SetAsset finds no asset id or no
    /// prefab. SetAssetAnimatorTrigger and RewardVideoLoot check for that case.
    /// </summary>
    private GameObject m_asset;

    /// <summary>
    /// The marker's own animator, taken in Awake. It holds the Visibility layer states and the
    /// HasQuest, HasHighlight, IsRare and ZoomFactor parameters.
    /// </summary>
    private Animator m_animator;

    private MapCameraController m_mapCamera;

    /// <summary>
    /// Non-null while SwitchAsset runs. Init then skips SetAsset, because the switch builds the
    /// unlocked asset itself when it finishes.
    /// </summary>
    private Coroutine m_assetSwitchCoroutine;

    /// <summary>
    /// helper component if the marker opens a loot view with immediate effect
    /// </summary>
    ScoutTargetHotspotLootHelper m_lootHelper;

    /// <summary>
    /// Taken from the current asset by CacheHelpers and initialised with this marker.
    /// UpdateAdventureState forwards to it.
    /// </summary>
    ScoutTargetHotspotAdventureHelper m_adventureHelper;

    private Camera m_uiCam;

    private Camera m_sceneCam;

	/// <summary>
	/// Set once a collection starts, and it blocks OnMarkerClick and IsInteractable. It is reset to
	/// false when the resolve fails or a request is already running.
	/// </summary>
	protected bool m_collected;

    /// <summary>
    /// True while a resolve sequence owns the marker. AwardMissionLoot returns early while it is
    /// set, so a second call during a running sequence starts nothing.
    /// </summary>
    private bool m_ignoreDestroy;

    /// <summary>
    /// Visual loot spawned for the current resolve. It is recreated by each AwardMissionLoot and
    /// handed to the parent before the marker is destroyed.
    /// </summary>
    private List<BaseItemAsset> m_generatedVisualLoot;

    /// <summary>
    /// Cached in Init so Update only writes ZoomFactor when the animator controller declares that
    /// parameter.
    /// </summary>
    private bool m_hasZoomFactorParameter;

    public void PlayShow()
    {
        // Shown when there is no parent, when the parent is still locked, or when a content asset
        // exists. An unlocked hotspot without a content asset is not shown.
        if (m_parent == null || !m_parent.IsScoutTargetUnlocked() || !string.IsNullOrEmpty(Model.BalancingData.ContentAssetId))
        {
            m_animator.SetTrigger("Show");
        }
    }

    public void PlayHide()
    {
        m_animator.SetTrigger("Hide");
    }

    public void SetVisible()
    {
        // Same condition as PlayShow, but it fires the SetVisible trigger.
        if (m_parent == null || !m_parent.IsScoutTargetUnlocked() || !string.IsNullOrEmpty(Model.BalancingData.ContentAssetId))
        {
            m_animator.SetTrigger("SetVisible");
        }
    }

    /// <summary>
    /// Order matters here: Model and m_parent must be set first, because UpdateDungeonState,
    /// SetAsset and SetRarity all read them.
    /// </summary>
    public virtual void Init(ScoutTargetHotspotSharedGameData model, ScoutTargetMarker parent)
    {
        Model = model;
        m_parent = parent;
        // Unity appends "(Clone)" to instantiated objects. Stripping it keeps the name equal to
        // the prefab name.
        name = name.Replace("(Clone)", string.Empty);
        TutorialComponentAnchor anchor = GetComponent<TutorialComponentAnchor>();
        if (anchor != null)
        {
            // The tutorial anchor is keyed by the mission type's enum name.
            anchor.AdjustDynamicAnchor(Model.BalancingData.MissionType.ToString());
        }

        UpdateDungeonState();

        // Only hotspots whose parent has a dungeon spawn controller listen for inventory changes.
        // Removing the handler before adding it keeps a repeated Init from subscribing twice.
        if (m_parent.GetSpawnPositionControllerDungeon() != null)
        {
            DIContainer.Player.Inventory.InventoryOfTypeChanged -= OnInventoryChanged;
            DIContainer.Player.Inventory.InventoryOfTypeChanged += OnInventoryChanged;
            LinkToDungeon();
        }
        ScoutTargetHotspotSharedGameData scoutTargetHotspotSharedGameData = model;
        // Friends are fetched once per model, only while it has target ids and no connected
        // friends yet. The callback fills the model captured here, not whatever Model is later.
        if (scoutTargetHotspotSharedGameData.IsSocialHotspot && scoutTargetHotspotSharedGameData.Data.TargetIds != null && scoutTargetHotspotSharedGameData.ConnectedFriends.Count <= 0) {
            DIContainerWeb.LogicLayer.GetSpecificFriends(scoutTargetHotspotSharedGameData.Data.TargetIds, delegate(FetchFriendsSharedDataObject o)
            {
                OnHotspotSpecificFriendsFetched(scoutTargetHotspotSharedGameData, o);
            });
        }
        if (m_assetSwitchCoroutine == null)
        {
            // A locked parent selects the locked asset variant. An unlocked one selects the normal
            // content asset.
            SetAsset(!m_parent.IsScoutTargetUnlocked());
        }

        if (m_animator != null)
        {
            m_animator.SetBool("HasQuest", !m_parent.IsScoutTargetUnlocked());

            // The parameter list is scanned once, case-insensitively, so Update can skip the
            // ZoomFactor write on controllers that lack it.
            var parmeters = m_animator.parameters;
            foreach (AnimatorControllerParameter param in parmeters)
            {
                if (param.name.EqualsIgnoreCase("ZoomFactor"))
                {
                    m_hasZoomFactorParameter = true;
                    break;
                }
            }
        }

        SetRarity(model.BalancingData);

        // Map camera whose zoom feeds ZoomFactor every frame in Update.
        m_mapCamera = MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapCameraController>();
    }

    private void SetAsset(bool locked)
    {
        // The locked id is used only when locked and non-empty; otherwise ContentAssetId is used.
        // Example: locked true with an empty LockedContentAssetId falls back to ContentAssetId.
        string assetName = locked && !string.IsNullOrEmpty(Model.BalancingData.LockedContentAssetId) ? Model.BalancingData.LockedContentAssetId : Model.BalancingData.ContentAssetId;
        // With no asset id the highlight is turned off and m_asset and the helpers keep their
        // previous values.
        if (string.IsNullOrEmpty(assetName))
        {
            m_animator.SetBool("HasHighlight", false);
            DIContainer.Logger.Error("No " + (locked ? "locked " : string.Empty) + "asset id specified for hotspot " + Model.BalancingData.NameId);
            return;
        }
        GameObject prefab = null;
        
        // Event collectibles all share one prefab, but assetName is still used below to pick their
        // icon.
        bool isEventCollectible = IsEventCollectibleHotspot(m_parent, Model);
        if (IsEventCollectibleHotspot(m_parent, Model))
        {
            prefab = DIContainer.GetAssetProvider("AssetProviderMap").GetObject(EVENT_COLLECTIBLE_PREFAB_NAME) as GameObject;
        }
        else
        {
            prefab = DIContainer.GetAssetProvider("AssetProviderMap").GetObject(assetName) as GameObject;
        }

        // A missing prefab is logged and likewise turns the highlight off.
        if (prefab == null)
        {
            m_animator.SetBool("HasHighlight", false);
            DIContainer.Logger.Error("Unable to locate asset " + assetName + " in AssetProviderMap!");
            return;
        }
        m_animator.SetBool("HasHighlight", true);
        m_asset = Instantiate(prefab);
        m_asset.name = m_asset.name.Replace("(Clone)", string.Empty);
        // Local rotation and scale are captured before reparenting, because SetParent keeps world
        // values by default and would change them. Reapplying them keeps the prefab's own values
        // while it sits at the root's origin.
        Vector3 localRotation = m_asset.transform.localEulerAngles;
        Vector3 localScale = m_asset.transform.localScale;
        // Without an explicit asset root the marker's own transform holds the asset.
        m_asset.transform.SetParent(m_assetRoot != null ? m_assetRoot : transform);
        m_asset.transform.localPosition = Vector3.zero;
        m_asset.transform.localEulerAngles = localRotation;
        m_asset.transform.localScale = localScale;
        // A RotationLock in the asset is aligned to the world rotation of the enclosing spawn
        // position controller, then locked. If there is no such controller, it is left untouched.
        RotationLock rotLock = m_asset.GetComponentInChildren<RotationLock>();
        if (rotLock != null)
        {
            ScoutTargetSpawnPositionController spawnPosController = GetComponentInParent<ScoutTargetSpawnPositionController>();
            if (spawnPosController != null)
            {
                rotLock.transform.eulerAngles = spawnPosController.transform.eulerAngles;
                rotLock.Lock(true);
            }
        }

        if (isEventCollectible)
        {
            // The icon handler derives the sprite name from assetName and loads it from the sprite
            // provider.
            IconPlacementHandler iconHandler = m_asset.GetComponentInChildren<IconPlacementHandler>();
            if (iconHandler != null)
            {
                iconHandler.SetIcon(DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(iconHandler.GetIconNameAdjustments(assetName)) as Sprite, null);
            }
        }

        // Helpers are re-read after every successful instantiation, so they always belong to the
        // current asset.
        CacheHelpers();
    }

    /// <summary>
    /// The loot helper may be null. SpawnVisualLoot and CreateVisualSingleLootItem check for that
    /// and use default timing and position.
    /// </summary>
    private void CacheHelpers()
    {
        m_lootHelper = m_asset.GetComponent<ScoutTargetHotspotLootHelper>();
        m_adventureHelper = m_asset.GetComponent<ScoutTargetHotspotAdventureHelper>();
        if (m_adventureHelper != null)
        {
            m_adventureHelper.Init(this);
        }
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame. The old asset therefore briefly
    /// coexists with the new one, and its field is overwritten right away.
    /// </summary>
    public void UpdateAsset(bool locked)
    {
        if (m_asset != null)
        {
            Destroy(m_asset);
        }
        SetAsset(locked);
    }
	
	public void UpdateLockState(bool locked)
	{
		if (m_animator == null)
		{
			return;
		}
		
		// Only an unlock while the animator still shows the quest state starts the switch.
		// Locking, or unlocking without HasQuest, does nothing.
		if (!locked && m_animator.GetBool("HasQuest"))
        {
            m_assetSwitchCoroutine = StartCoroutine(SwitchAsset());
        }
	}

    /// <summary>
    /// Steps run in order: wait for the UI base state, play ResolveQuest, wait until the Visibility
    /// layer reaches HideQuest, and clear HasQuest. A content asset then also plays ShowCombat and
    /// waits for it. Only after that is the unlocked asset built.
    /// </summary>
    private IEnumerator SwitchAsset()
    {
        UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        yield return new WaitUntil(root.IsInBaseState);

        m_animator.SetTrigger("ResolveQuest");

        int layer = m_animator.GetLayerIndex("Visibility");
        // The layer index is looked up once and reused by both waits.
        yield return new WaitWhile(() => !m_animator.GetCurrentAnimatorStateInfo(layer).IsName("HideQuest"));

        m_animator.SetBool("HasQuest", false);

        if (!string.IsNullOrEmpty(Model.BalancingData.ContentAssetId))
        {
            m_animator.SetTrigger("ShowCombat");
            yield return new WaitWhile(() => !m_animator.GetCurrentAnimatorStateInfo(layer).IsName("ShowCombat"));
        }

        // The field is cleared before UpdateAsset so a later Init can build assets itself again.
        m_assetSwitchCoroutine = null;
        UpdateAsset(false);
    }

    private void OnHotspotSpecificFriendsFetched(ScoutTargetHotspotSharedGameData newHotspotSharedGameData, FetchFriendsSharedDataObject friendsRequestResult)
    {
        // On a server error the model's ConnectedFriends is left as it was.
        if (!DIContainerWeb.GetAndHandleServerErrors(friendsRequestResult.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while fetching specific hotspot friends: " + friendsRequestResult.ServerError);
            return;
        }
        List<FriendSharedGameData> friendsList = new List<FriendSharedGameData>();
        foreach (PublicPlayerSharedDataObject playerData in friendsRequestResult.FriendPublicPlayerDatas)
        {
            // Each friend gets an inventory built from their public inventory data and bound to
            // the shared inventory service before it is attached to the friend object.
            var friendInventoryGameData = (new InventoryGameData(playerData.PublicInventory, DIContainerBalancing.InventoryBalancingDataProvider) as InventorySharedGameData).SetInventoryService(DIContainerLogic.InventoryService);
            friendInventoryGameData.FillDictionary(playerData.PublicInventory);

            var FriendsPlayerData = new FriendSharedGameData(playerData);
            FriendsPlayerData.SetInventory(friendInventoryGameData);

            var friendData = FriendsPlayerData as FriendSharedGameData;
            friendsList.Add(friendData);
        }
        // The list replaces any previous friends. That makes Count positive, which stops Init from
        // fetching again and lets EncounterSocial clicks proceed.
        newHotspotSharedGameData.ConnectedFriends = friendsList;
    }

    /// <summary>
    /// sets the right dungeon state according to the platform entrance group state
    /// </summary>
    public void OnInventoryChanged(InventoryItemType type, IInventoryItemSharedGameData data, int amount)
    {
        // The arguments are ignored; any inventory change re-evaluates the dungeon entrance state.
        UpdateDungeonState();
    }

    /// <summary>
    /// sets the right dungeon state according to the platform entrance group state
    /// </summary>
    private void UpdateDungeonState()
    {
        if (m_parent == null || m_parent.GetSpawnPositionControllerDungeon() == null)
        {
            return;
        }
        Animator animator = m_parent.GetSpawnPositionControllerDungeon().GetComponent<Animator>();
        if (animator == null)
        {
            return;
        }
        // The chapter item value is compared after adding one. Example: chapter 2 with
        // OverrideZone 4 gives 3 < 4, so the entrance is Disabled. With OverrideZone 3, the
        // requirement check decides.
        int zone = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_campaign_chapter", string.Empty);
        if (zone + 1 < Model.BalancingData.OverrideZone)
        {
            animator.SetTrigger("Disabled");
            return;
        }
        // Both the parent's and this hotspot's open requirements must be met to set Active;
        // otherwise the trigger is Inactive.
        bool requirementsMet = DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, m_parent.Model.BalancingData.OpenRequirements) && DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, Model.BalancingData.OpenRequirements);
        animator.SetTrigger(requirementsMet ? "Active" : "Inactive");
    }

    /// <summary>
    /// hook up dungeon button and disable all interaction on the hotspot
    /// </summary>
    private void LinkToDungeon()
    {
        DungeonPositionController dungeonController = m_parent.GetSpawnPositionControllerDungeon();
        if (dungeonController == null)
        {
            return;
        }
        // Clicks arrive through the dungeon controller instead. Removing the handler first
        // prevents double subscription.
        dungeonController.OnClick -= OnMarkerClick;
        dungeonController.OnClick += OnMarkerClick;
        AnimatedButton button = GetComponent<AnimatedButton>();
        if (button != null)
        {
            // The marker's own button and collider are disabled, so only the dungeon entrance
            // receives taps.
            button.enabled = false;
        }

        Collider collider = GetComponent<Collider>();
        if (collider != null)
        {
            collider.enabled = false;
        }
    }

    public void UpdateTimer()
    {
        if (Model == null || Model.Data == null)
        {
            return;
        }

        TimerSharedGameData lifetimeTimer;
        // The hotspot's unique id is the key of its lifetime timer. Without a timer nothing
        // happens.
        if (!DIContainerLogic.InventoryService.TryGetTimerGameData(DIContainer.Player.Inventory, "timer_hotspot_lifetime_common", Model.Data.UniqueId.ToString(string.Empty), out lifetimeTimer))
        {
            return;
        }
        System.DateTime finishDateTime = lifetimeTimer.GetFinishDateTime(DIContainer.Player.Inventory);
        // Once the finish time is no longer in the future, the marker hides and is destroyed after
        // a short delay.
        if (!DIContainer.TimingService.IsBefore(finishDateTime))
        {
            Remove();
        }
    }

    public void OnEnable()
    {
        // Cancelling first keeps repeated enables from stacking repeating calls. The first check
        // runs immediately, then every second.
        CancelInvoke("UpdateTimer");
        InvokeRepeating("UpdateTimer", 0f, 1.0f);
    }

    private void Awake()
    {
        // Fetched in Awake because Init and SetAsset call m_animator without a null check.
        m_animator = GetComponent<Animator>();
    }

    private void Update()
    {
        if (m_animator != null && m_mapCamera != null && m_hasZoomFactorParameter)
        {
            m_animator.SetFloat("ZoomFactor", m_mapCamera.GetZoom());
        }
    }

    public void AwardMissionLoot()
    {
        if (m_ignoreDestroy)
        {
            return;
        }
        // A fresh list per resolve, filled by CreateVisualSingleLootItem.
        m_generatedVisualLoot = new List<BaseItemAsset>();
        StartCoroutine(EvaluateResolveCollectibleOnServer());
    }

    private IEnumerator EvaluateResolveCollectibleOnServer()
    {
        // Only one server request may run at a time across the client. A tap that arrives during
        // another request plays RequestFailed on the asset and frees the flags its caller set (the
        // global collecting flag at once, m_collected, set after this returns, a frame later), so
        // the hotspot can be tapped again.
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            SetAssetAnimatorTrigger("RequestFailed");
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().IsCollectingHotspot = false;
            yield return null;
            m_collected = false;
            yield break;
        }
        // Both flags are raised before sending, which makes IsInteractable return false for every
        // marker until the request ends.
        m_ignoreDestroy = true;
        DIContainerWeb.IsRequestRunningOnServer = true;
        ResolveCollectibleSharedDataObject data = null;
        // The callback only stores the result, and the loop below polls it once per frame.
        DIContainerWeb.LogicLayer.ResolveCollectibleHotspot(GetScoutTarget().Model, Model, delegate(ResolveCollectibleSharedDataObject o)
        {
            data = o;
        });
        while (data == null)
        {
            yield return null;
        }
        bool success = DIContainerWeb.GetAndHandleServerErrors(data.ServerError);
        // On any server or resolve error the local and global flags are reset, so the hotspot can
        // be tapped again.
        if (!success || data.Error != ResolveCollectibleError.None)
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().IsCollectingHotspot = false;
            m_ignoreDestroy = false;
            m_collected = false;
            SetAssetAnimatorTrigger("RequestFailed");
            yield break;
        }
        SetAssetAnimatorTrigger("RequestFinished");

        var extractedCurrencyLoot = new List<IInventoryItemSharedGameData>();
		// The loop runs backwards so RemoveAt never shifts an item that has not been visited. Soft
		// and hard currency items are removed from the change set before it is passed to
		// ApplyChangesOnPlayer.
		for (int i = data.InventoryChanges.BasicItems.Count - 1; i >= 0 ; i--)
        {
			var basicItem = data.InventoryChanges.BasicItems[i];
			IInventoryItemSharedGameData basicItemGameData = DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(basicItem);
			if (!basicItemGameData.ItemBalancing.NameId.Equals(SOFTCUR_NAME_ID) &&
			    !basicItemGameData.ItemBalancing.NameId.Equals(PREMCUR_NAME_ID))
			{
				continue;
			}
			extractedCurrencyLoot.Add(basicItemGameData);
			data.InventoryChanges.BasicItems.RemoveAt(i);
		}

        // Returns the hotspots created by this resolve, which are turned into markers and visual
        // loot below.
        List<ScoutTargetHotspotSharedGameData> newHotspots = data.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider, DIContainerBalancing.ScoutTargetBalancingDataProvider, DIContainer.Logger);

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay." + PREMCUR_NAME_ID);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay." + SOFTCUR_NAME_ID);

        List<ScoutTargetHotspotMarker> newHotspotMarkers = GetScoutTarget().GenerateScoutTargetHotspots(newHotspots);

        // The global flags are cleared before the loot animation, so other hotspots can be tapped
        // while it plays. m_ignoreDestroy stays set until the end.
        DIContainerWeb.IsRequestRunningOnServer = false;
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().IsCollectingHotspot = false;
        
        yield return StartCoroutine(SpawnVisualLoot(GetScoutTarget(), Model, newHotspotMarkers, newHotspots));

        m_animator.SetTrigger("Hide");
        // Waiting one frame lets the Hide trigger take effect before the Visibility layer is
        // polled for Hidden.
        yield return null;
        while (!m_animator.GetCurrentAnimatorStateInfo(m_animator.GetLayerIndex("Visibility")).IsName("Hidden"))
        {
            yield return null;
        }
        // The visual loot is handed to the parent before the marker unregisters. m_ignoreDestroy
        // is reset after the Destroy call, which Unity applies at the end of the frame.
        m_parent.AddGeneratedLoot(m_generatedVisualLoot);
        m_parent.RemoveMission(this);
        Destroy(gameObject);
        m_ignoreDestroy = false;
    }

    /// <summary>
    /// Does nothing when there is no asset or the asset has no animator.
    /// </summary>
    private void SetAssetAnimatorTrigger(string trigger)
    {
        if (m_asset == null)
        {
            return;
        }
        Animator animator = m_asset.GetComponent<Animator>();
        if (animator == null)
        {
            return;
        }
        animator.SetTrigger(trigger);
    }

    private float GetTimeToWaitForHotspotRarity(int rarity)
    {
        // Rarity 1 gives 0.25 s, 2 gives 0.5 s, 3 gives 0.75 s, and any other value falls back to
        // 0.25 s.
        switch (rarity)
        {
            case 1:
                return 0.25f;
            case 2:
                return 0.5f;
            case 3:
                return 0.75f;
            default:
                return 0.25f;
        }
    }

    /// <summary>
    /// Spawn currency item visual movements out of all each hotspot in the editor ordered by item type as in the data list
    /// </summary>
    private IEnumerator SpawnVisualLoot(ScoutTargetMarker marker, ScoutTargetHotspotSharedGameData resolvedHotspotModel, List<ScoutTargetHotspotMarker> newHotspotMarkers, List<ScoutTargetHotspotSharedGameData> newHotspots)
    {
        // wait until loot helpers first state change to distribution state
        while (m_lootHelper != null && !m_lootHelper.IsDistributionEnabled)
        {
            yield return null;
        }

        // wait for animation to be played
        if (m_lootHelper != null && m_lootHelper.WaitForAnimation)
        {
            var anim = m_lootHelper.GetComponent<Animator>();

            // Waits while the helper's Interaction layer is still playing the awaited animation;
            // without an animator it does not wait.
            while (anim != null && anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Interaction")).IsName(m_lootHelper.AwaitedAnimation))
            {
                yield return null;
            }
        }

        // loot collection index inside the current batch of resolved quest targets
        int lootCollectionIndex = 0;
        // One dictionary collects loot from every new hotspot, so items of one type from several
        // hotspots drop as a single group.
        Dictionary<string, List<IInventoryItemSharedGameData>> keyedSortedItems = new Dictionary<string, List<IInventoryItemSharedGameData>>(); 
		
        foreach (ScoutTargetHotspotSharedGameData newHotspot in newHotspots)
        {
            // AutoCollect hotspots contribute their dropped loot, CollectVideo hotspots are
            // skipped, and every other type has its new marker shown.
            if (newHotspot.BalancingData.MissionType == MissionTemplateType.AutoCollect)
            {
                var lootItems = DIContainerLogic.LootService.GetItemsFromLoot(newHotspot.Data.DroppedLoot, false);
                GetSortedVisualLoot(lootItems, ref keyedSortedItems);
            }
			else if (newHotspot.BalancingData.MissionType == MissionTemplateType.CollectVideo)
            {
                continue;
            }
            else
            {
				// find matching new hotspot marker
                ScoutTargetHotspotMarker hotspotMarker = null;
				// Matches by UniqueId, so hotspots sharing a NameId each resolve to their own marker.
				foreach (ScoutTargetHotspotMarker markerInPool in newHotspotMarkers)
                {
                    if (markerInPool.Model.Data.UniqueId != newHotspot.Data.UniqueId)
                    {
                        continue;
                    }
					hotspotMarker = markerInPool;
					break;
                }

                if (hotspotMarker != null)
                {
                    // Newly generated markers get rarity and Show here, after the resolving
                    // hotspot's own interaction animation.
                    hotspotMarker.SetRarity(hotspotMarker.Model.BalancingData);
                    hotspotMarker.PlayShow();
                }
            }
        }

        // sort each loot item type batch into the main list which displays all loot items sorted by that
        List<List<IInventoryItemSharedGameData>> sortedItems = new List<List<IInventoryItemSharedGameData>>();
        // Groups follow the configured order, and absent keys are skipped. Example: with only
        // hard-currency and unsorted items present, the result is the hard group, then the
        // unsorted group.
        foreach (string key in m_itemDropSortingOrder)
        {
            if (!keyedSortedItems.ContainsKey(key))
            {
                continue;
            }
            sortedItems.Add(keyedSortedItems[key]);
        }

        // if there's any loot item types which are not sorted explicitly -> add them ungrouped at the end of the main list
        if (keyedSortedItems.ContainsKey(string.Empty))
        {
            sortedItems.Add(keyedSortedItems[string.Empty]);
        }

        // start creating all the sorted visual loot items
        if (marker != null)
        {
            // Rarity is always 1 and the index 0 here.
            yield return StartCoroutine(CreateVisualLoot(marker, resolvedHotspotModel, sortedItems, 1, lootCollectionIndex));
        }
    }

    /// <summary>
    /// Each item goes into the first key its lowercased NameId starts with. ItemStack or CoinStack
    /// containers also match when any content item does. Anything else lands in the string.Empty
    /// bucket.
    /// </summary>
    private void GetSortedVisualLoot(List<IInventoryItemSharedGameData> items,  ref Dictionary<string, List<IInventoryItemSharedGameData>> keyedSortedItems)
    {
        if (keyedSortedItems == null)
        {
            keyedSortedItems = new Dictionary<string, List<IInventoryItemSharedGameData>>();
        }

        foreach (IInventoryItemSharedGameData item in  items)
        {
            bool isIgnored = false;

            foreach (string key in m_itemDropSortingOrder)
            {
                // Only the item name is lowercased, so keys written with capitals never match by
                // prefix.
                if (!item.ItemBalancing.NameId.ToLower().StartsWith(key))
                {
                    if (item.ItemBalancing.ItemType != InventoryItemType.Container)
                    {
                        continue;
                    }
                    var container = item as ContainerItemSharedGameData;
                    if (container == null)
                    {
                        continue;
                    }
                    if (container.BalancingData.ContainerType != ContainerType.ItemStack && container.BalancingData.ContainerType != ContainerType.CoinStack)
                    {
                        continue;
                    }
                    bool isSortable = false;
                    foreach (IInventoryItemSharedGameData containedItem in container.Content)
                    {
                        if (!containedItem.ItemBalancing.NameId.ToLower().StartsWith(key))
                        {
                            continue;
                        }
                        isSortable = true;
                        break;
                    }
                    if (!isSortable)
                    {
                        continue;
                    }
                }
                if (!keyedSortedItems.ContainsKey(key))
                {
                    keyedSortedItems.Add(key, new List<IInventoryItemSharedGameData>());
                }
                keyedSortedItems[key].Add(item);
                // Despite its name, the flag means the item was placed in a sorted bucket and must
                // skip the unsorted one.
                isIgnored = true;
                break;
            }

            if (isIgnored)
            {
                continue;
            }
            if (!keyedSortedItems.ContainsKey(string.Empty))
            {
                keyedSortedItems.Add(string.Empty, new List<IInventoryItemSharedGameData>());
            }

            keyedSortedItems[string.Empty].Add(item);
        }
    }

    private bool IsEventCollectibleHotspot(ScoutTargetMarker marker, ScoutTargetHotspotSharedGameData resolvedHotspot)
    {
        // The marker argument is not read; only the hotspot's mission type decides.
        return resolvedHotspot.BalancingData.MissionType == MissionTemplateType.EventCollectible ;
    }
    
    
    /// <summary>
    /// Each drop is started without being awaited. Drops wait m_waitTimeBetweenItemDrops between
    /// them, and each group then waits m_waitTimeBetweenItemDropTypes.
    /// </summary>
    private IEnumerator CreateVisualLoot(ScoutTargetMarker marker, ScoutTargetHotspotSharedGameData resolvedHotspot, List<List<IInventoryItemSharedGameData>> loot, int rarity, int index)
    {
        foreach (List<IInventoryItemSharedGameData> items in loot)
        {
            foreach (IInventoryItemSharedGameData item in items)
            {
                // spawn visual containers
                if (item.ItemBalancing.ItemType == InventoryItemType.Container 
                    && !IsEventCollectibleHotspot(marker, resolvedHotspot))
                {
                    ContainerItemSharedGameData containerItem = item as ContainerItemSharedGameData;
                    if (containerItem == null)
                    {
                        continue;
                    }
                    if (containerItem.BalancingData.ContainerType != ContainerType.ItemStack && containerItem.BalancingData.ContainerType != ContainerType.CoinStack)
                    {
                        continue;
                    }
                    foreach (IInventoryItemSharedGameData containedItem in containerItem.Content)
                    {
                        // Below StackAmount, one unit drops per step; Min with 1 always yields 1
                        // inside this loop.
                        if (containedItem.ItemValue < containerItem.BalancingData.StackAmount)
                        {
                            for (int i = 0; i < containedItem.ItemValue; i++)
                            {
                                int addedValue = Mathf.Min(containedItem.ItemValue - i, 1);
                                StartCoroutine(CreateVisualSingleLootItem(containedItem, rarity, addedValue, IsEventCollectibleHotspot(marker, resolvedHotspot)));
                                yield return new WaitForSeconds(m_waitTimeBetweenItemDrops);
                            }
                            continue;
                        }
                        // Otherwise the value splits into StackAmount drops with the remainder
                        // added to the last one. Example: value 23 and StackAmount 5 give 4, 4, 4,
                        // 4 and 7.
                        int amountPerDrop = Mathf.FloorToInt(containedItem.ItemValue / containerItem.BalancingData.StackAmount);
                        int fraction = containedItem.ItemValue - amountPerDrop * containerItem.BalancingData.StackAmount;
                        for (int i = 0; i < containerItem.BalancingData.StackAmount; i++)
                        {
                            int dropAmount = amountPerDrop + (i == containerItem.BalancingData.StackAmount - 1 ? fraction : 0);
                            StartCoroutine(CreateVisualSingleLootItem(containedItem, rarity, dropAmount, IsEventCollectibleHotspot(marker, resolvedHotspot)));
                            yield return new WaitForSeconds(m_waitTimeBetweenItemDrops);
                        }
                    }
                    continue;
                }

                // Plain items drop in roughly four steps. Example: value 9 gives a step of 2 and
                // drops 2, 2, 2, 2, 1; value 3 gives three drops of 1. A value of 0 drops nothing.
                int stepCount = Mathf.Max(1, item.ItemValue / 4);

                if (IsEventCollectibleHotspot(marker, resolvedHotspot))
                {
                    // Event collectibles drop their whole value in one item.
                    stepCount = item.ItemValue;
                }
                
                for (int i = 0; i * stepCount < item.ItemValue; i++)
                {
                    int addedValue = Mathf.Min(item.ItemValue - i * stepCount, stepCount);
                    StartCoroutine(CreateVisualSingleLootItem(item, rarity, addedValue, IsEventCollectibleHotspot(marker, resolvedHotspot)));
                    yield return new WaitForSeconds(m_waitTimeBetweenItemDrops);
                }
            }
            yield return new WaitForSeconds(m_waitTimeBetweenItemDropTypes);
        }
    }

    private IEnumerator CreateVisualSingleLootItem(IInventoryItemSharedGameData item, int rarity, int amount, bool resolveInstant)
    {
        // A new item with the same level and NameId but only this drop's amount is loaded as a map
        // visual. A failed load skips the drop.
        BaseItemAsset itemAsset = DIContainer.ItemAssetFactory.LoadItemAsset(DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(item.ItemData.Level, item.ItemBalancing.NameId, amount, EquipmentSource.NoValue), ItemVisualizationType.Map);
        if (!itemAsset)
        {
            yield break;
        }
        // Parented to the marker's parent rather than the marker, so the item outlives the
        // marker's Destroy at the end of the resolve.
        itemAsset.transform.SetParent(transform.parent, false);

        if (m_lootHelper != null && m_lootHelper.LootRoot != null)
        {
            itemAsset.transform.position = m_lootHelper.LootRoot.position;
        }
        else
        {
            itemAsset.transform.localPosition = Vector3.zero;
        }

        itemAsset.transform.localEulerAngles = Vector3.zero;

        // The asset is expected to carry a Rigidbody and IslandLootGravity. Gravity is switched
        // off before the custom force is applied.
        Rigidbody body = itemAsset.GetComponent<Rigidbody>();
        body.useGravity = false;
        IslandLootGravity forceScript = itemAsset.GetComponent<IslandLootGravity>();
        forceScript.ApplyForce();

        m_generatedVisualLoot.Add(itemAsset);

        // Event collectible drops resolve their collection right away instead of waiting for a
        // pickup.
        if (resolveInstant)
        {
            yield return itemAsset.StartCoroutine(itemAsset.ResolveCollection());
        }
    }

    public void SpawnRarityTextPopup(GameObject root, int rarity)
    {
        // The variable holds the instantiated popup, not the prefab.
        GameObject prefab = Instantiate(DIContainer.GetAssetProvider("AssetProviderMap").GetObject("ScoutTargetHotspot_SpawnText")) as GameObject;
        if (prefab == null)
        {
            return;
        }

        Animator animator = prefab.GetComponent<Animator>();
        if (!animator)
        {
            return;
        }

        animator.SetTrigger("Show");
		animator.SetInteger("Rarity", rarity);
		prefab.transform.SetParent(root.transform, false);

        TextMeshProUGUI popupAnimatedText = prefab.GetComponentInChildren<TextMeshProUGUI>();
		// Rarity is formatted with two digits into the label key, so rarity 2 reads
		// "map_hotspot_rarity_02_label".
		popupAnimatedText.text = DIContainer.GetLocaService().Tr("map_hotspot_rarity_" + rarity.ToString("00") + "_label");
    }

    public ScoutTargetMarker GetScoutTarget()
    {
        return m_parent;
    }

    /// <summary>
    /// Walks up the parent chain until an object with a Canvas is found.
    /// </summary>
    private Canvas GetCanvasInParentRecursive(GameObject go)
    {
        Canvas canvas = go.GetComponent<Canvas>();
        if (canvas == null)
        {
            canvas = GetCanvasInParentRecursive((go.transform.parent.gameObject));
        }
        return canvas;
    }

    private IEnumerator StartTweenDelayed(RectTransform from, float delay)
    {
        yield return null;
        yield return new WaitForSeconds(delay);

        // RemoveNow schedules this marker's destruction in 2 s, and the tween below ends with
        // Destroy anyway.
        RemoveNow();

        Canvas canvas = GetCanvasInParentRecursive(MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>().GetMarkerRoot().gameObject);
        float scale = canvas.scaleFactor;

        BaseUIElement baseUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().GetUIElementForState("CurrenciesDisplay");
        if (baseUI == null)
        {
            Debug.LogError("baseUI is null");
            yield break;
        }

        from.gameObject.SetActive(true);

        UICurrenciesElement currency = (UICurrenciesElement)baseUI;
        Transform targetTrans = currency.GetValueObjectForSubstate("SoftCurrency").transform;
        // The target's world position goes through the UI camera to screen pixels, then is divided
        // by the canvas scale factor into canvas units for anchoredPosition.
        Vector2 pos = m_uiCam.WorldToViewportPoint(targetTrans.position);
        pos = (Vector2)m_uiCam.ViewportToScreenPoint(pos) / scale;

        Vector2 startPos = from.anchoredPosition;
        Vector2 delta = pos - startPos;
        float timer = 0f;
        while (timer < 1f)
        {
            from.anchoredPosition = startPos + delta * timer;
            yield return null;
            // The timer advances by twice the frame time and is clamped to 1, so the move lasts
            // about half a second.
            timer = timer + (Time.deltaTime*2);
            if (timer > 1f)
            {
                timer = 1f;
            }
        }
        from.anchoredPosition = pos;
        currency.RefreshUIElement("SoftCurrency");
        Destroy(from.gameObject);
        Destroy(gameObject);
    }

    public void Remove()
    {
        // Unregisters first, then plays Hide immediately and destroys the object after 0.5 s.
        m_parent.RemoveMission(this);
        if (m_animator != null)
        {
            m_animator.Play("Hide");
        }
        if (gameObject != null)
        {
            Destroy(gameObject, 0.5f);
        }
    }

    public void RemoveNow()
    {
        m_parent.RemoveMission(this);
        // Like Remove, but with a 2 s delay before destruction.
        Destroy(gameObject, 2f);
        if (m_animator != null)
        {
            m_animator.Play("Hide");
        }
    }

    public bool IsInteractable()
    {
        // Blocked after this marker's collection starts, outside the Map UI state, and while any
        // hotspot collection is running.
        if (m_collected || MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().CurrentState != "Map" || MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().IsCollectingHotspot)
        {
            return false;
        }

        // A null or empty requirement list counts as met. Any single failing requirement blocks
        // interaction.
        if (Model.BalancingData.OpenRequirements != null && Model.BalancingData.OpenRequirements.Count > 0)
        {
            foreach (Requirement requirement in Model.BalancingData.OpenRequirements)
            {
                if (!DIContainerLogic.RequirementService.CheckRequirement(DIContainer.Player, requirement))
                {
                    return false;
                }
            }
        }

        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            return false;
        }

        return true;
    }

    public virtual void OnMarkerClick()
    {
        UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        // Clicks are ignored outside the Map state and while base-state input is locked.
        if (root.CurrentState != "Map" || root.IsInputLockedInBaseState)
        {
            return;
        }

        // A pending story-lock dialog swallows the click.
        if (DIContainer.Player.DialogRegistry.ContainsKey(DialogTrigger.MapHotspotStoryLock) && DIContainer.Player.DialogRegistry[DialogTrigger.MapHotspotStoryLock].Count > 0)
        {
            return;
        }

        // While the parent's hotspots are locked, the click only opens story quest details, and
        // only if the quest log holds a story quest.
        if (m_parent != null && !DIContainer.ScoutTargetFactory.IsScoutTargetHostpotUnlocked(m_parent.Model))
        {
            bool inStoryMode = false;
            foreach (QuestSharedGameData quest in DIContainer.Player.QuestLog.Quests)
            {
                if (quest.BalancingData.QuestType == QuestType.Story)
                {
                    inStoryMode = true;
                    break;
                }
            }
            if (inStoryMode)
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<QuestLogUIElement>().OpenQuestDetails("Story");
            }
            return;
        }

        if (m_collected)
        {
            return;
        }

        // The global flag is checked and set here, before the resolve starts, so a second hotspot
        // cannot begin collecting in the same frame.
        if (Model.BalancingData.MissionType == MissionTemplateType.Collect || Model.BalancingData.MissionType == MissionTemplateType.EventCollectible)
        {
            if (!MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().IsCollectingHotspot)
            {
                if (Model.BalancingData.MissionType == MissionTemplateType.Collect)
                {
                    DIContainer.GetAudioManager().PlayFromAsset(string.Empty, 0f);
                }
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().IsCollectingHotspot = true;
                AwardMissionLoot();
                m_collected = true;
            }
        }
        else if (Model.BalancingData.MissionType == MissionTemplateType.Npc)
        {
            StartCoroutine(ShowNpcDialogThenResolveCollectible());
        }
        else if (Model.BalancingData.MissionType == MissionTemplateType.CollectVideo)
        {
            AdChestUI adChestUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AdChestUI>();
            // The ad chest UI calls back into this marker; VideoWatchedSuccessful then awards the
            // loot.
            adChestUI.SetCallbackScript(this);
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("AdChest");
        }
        else if (Model.BalancingData.MissionType == MissionTemplateType.EncounterSocial)
        {
            // Social encounters need at least one connected friend, so a click before the friend
            // fetch completes does nothing.
            if (Model.ConnectedFriends.Count <= 0)
            {
                return;
            }
            AwardMissionLoot();
            m_collected = true;

            root.AddUiState("InvitePlayer");
            InviteFriendUI inviteFriendList = root.GetUiChildForState("InvitePlayer").GetComponent<InviteFriendUI>();
            // The invite view is filled with the first connected friend only.
            inviteFriendList.SetData(Model.ConnectedFriends[0]);
        }
        else if (Model.BalancingData.MissionType == MissionTemplateType.Adventure)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("AdventureDetails");
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<AdventureDetailsUI>().SetAndRouteUIState(this);
        }
        else
        {
            root.AddUiState("StartCombat");
            BattlePreparationMainUI battlePrepUi = MonoBehaviourRegistry.Instance.GetMonoBehaviour<BattlePreparationMainUI>();
            // Every remaining mission type opens combat preparation for this hotspot.
            battlePrepUi.SetData(Model, this);
        }
    }

    private IEnumerator ShowNpcDialogThenResolveCollectible()
    {
        // The global flag is raised before the dialog, so other hotspots stay blocked while it
        // plays.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().IsCollectingHotspot = true;

        string dialogNameId = string.Empty;
        // When no FinishHotspot dialog is configured, the loot is awarded at once without
        // registering a quest trigger.
        if (Model.BalancingData.DialogTriggers.TryGetValue(DialogTrigger.FinishHotspot, out dialogNameId))
        {
            yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().ShowDialogAndWaitTillFinished(dialogNameId));
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().RegisterClientTrigger(new QuestTriggerSetup(TargetType.Mission, Model.BalancingData.NameId));
        }
        AwardMissionLoot();
        m_collected = true;
    }

    public void SetRarity(ScoutTargetHotspotBalancingData newHotspot)
    {
        // Any rarity above 1 counts as rare for the animator.
        m_animator.SetBool("IsRare", newHotspot.Rarity > 1);
    }

    public void InstantlyCollectVisualLoot()
    {
        if (m_generatedVisualLoot == null)
        {
            return;
        }

        // The loop runs backwards so entries already destroyed by Unity can be removed while
        // iterating; the rest resolve at once.
        for (int i = m_generatedVisualLoot.Count - 1; i >= 0; i--)
        {
            if (m_generatedVisualLoot[i] == null)
            {
                m_generatedVisualLoot.RemoveAt(i);
                continue;
            }
            m_generatedVisualLoot[i].InstantResolveCollection();
        }
    }

    internal void VideoWatchedSuccessful()
    {
        RewardVideoLoot();
    }

    /// <summary>
    /// Plays RequestFinished on the asset, then starts the same collection path as a Collect click.
    /// </summary>
    private void RewardVideoLoot()
    {
        if (m_asset != null)
        {
            Animator animator = m_asset.GetComponent<Animator>();
            if (animator != null)
            {
                animator.SetTrigger("RequestFinished");
            }
        }
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().IsCollectingHotspot = true;
        AwardMissionLoot();
        m_collected = true;
    }

    public void UpdateAdventureState()
    {
        if (m_adventureHelper != null)
        {
            m_adventureHelper.UpdateAdventureState();
        }
    }
}
