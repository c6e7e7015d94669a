/*
 * Runs the town scene. In Awake it registers with the shared MonoBehaviourRegistry and deactivates
 * itself, and Init then parents the registered gacha interior under it. Enter refreshes the
 * attention markers and the merchant marker, then plays pending tutorial and dialogs. Building
 * entry points check IsInputPossible, set a TownInputManager state and raise
 * UIRoot.IsInMenuTransitionRunning. Their coroutines load a UI scene and tween the camera to a
 * hotspot, and the matching leave paths tween back and replay tutorial and dialogs. All camera
 * moves share one motion tween and one rotation tween, whose settings are saved and restored
 * around temporary overrides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Chimera.UI;
using Chimera.Library.Components.Interfaces;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class CoreTownState : MonoBehaviour
{
	/// <summary>
	/// Its Cam supplies the clip planes and depth that gacha and map transitions override and
	/// restore, and it is enabled and disabled together with m_inputManager.
	/// </summary>
	[SerializeField] private LookAroundCamera                  m_lookCamera;
	[SerializeField] private TownInputManager                  m_inputManager;
	[SerializeField] public  Transform                         m_fusionBuildingRoot;
	[SerializeField] public  GameObject                        m_islandLight;
	/// <summary>
	/// Enter sets this material's "_StepDesaturation" float from the player's count of dungeon key
	/// part items.
	/// </summary>
	[SerializeField] private Material                          m_dungeonKeyMaterial;
	[SerializeField] private GameObject                        m_arenaObject;
	[Header("Camera Movement")]
	[SerializeField] private CHMotionTween                     m_cameraMotionTween;

	[SerializeField] private CHRotationTween m_cameraRotationTween;
	[SerializeField] private AnimationCurve  m_zoomFromMapCurve;
	/// <summary>
	/// Used for the scout hotspot on 4:3 screens; every other aspect ratio uses the widescreen
	/// transform below.
	/// </summary>
	[SerializeField] private Transform       m_slingshotCameraPosition;
	[SerializeField] private Transform       m_slingshotCameraPositionWidescreen;
	[SerializeField] private Transform       m_gachaCameraPosition;
	[SerializeField] private Transform       m_defaultCameraPosition;
	[Header("Gacha")]
	[SerializeField] public  Transform                  m_gachaInteriorRoot;
	[SerializeField] private Animator                   m_gachaHatchAnimator;
	[SerializeField] private UnityEngine.UI.Image       m_gachaImage;
	[Header("Markers")]
	[SerializeField] private TextMeshProUGUI            m_gachaVoucherAmount;
	[SerializeField] private TextMeshProUGUI            m_clanVoucherAmount;
	[SerializeField] private TextMeshProUGUI            m_collectionVoucherAmount;
	[SerializeField] private GameObject                 m_gachaAttentionMarker;
	[SerializeField] private GameObject                 m_collectionAttentionMarker;
	[SerializeField] private GameObject                 m_clanAttentionMarker;
	[Header("Merchant")]
	[SerializeField] private MerchantHotspotMarker      m_merchantMarkerPrefab;
	[SerializeField] private Transform                  m_merchantMarkerParent;

	/// <summary>
	/// Created lazily by Enter when special offers exist and destroyed there when none remain;
	/// Unity's null check on a destroyed object makes the next Enter create a new one.
	/// </summary>
	private MerchantHotspotMarker m_merchantMarker;

	[SerializeField, Header("Scout Placement")]
	private List<GameObject> m_scoutAssets;
	/// <summary>
	/// Matched to m_scoutAssets by index; UpdateScoutsInTown hides all of them first, then shows
	/// only those whose scout counts as exhausted.
	/// </summary>
	[SerializeField] private List<Animator>         m_scoutExhaustionVFX;
	/// <summary>
	/// Slot i shows the i-th resolvable flocker of the player's selected team; slots beyond the
	/// team size are emptied.
	/// </summary>
	[SerializeField, Header("Team Placement")] public  List<PositionSetupSlot> m_FlockerTeamSlots;
	/// <summary>
	/// Searched by size, or by name prefix for Custom entries, to position and scale flockers in
	/// team slots; the last matching entry wins.
	/// </summary>
	[SerializeField]                           private List<PositionSetupPerBirdSize> m_positionSetups;

	[Header("Npc Placement")]
	[SerializeField]                           private Transform m_npcPositionRoot;
	[SerializeField, Header("Event Collectable")]
	private Transform m_collectableRoot;

	[SerializeField]
	private float         m_transitionDuration          = .5f;
	[SerializeField]
	private float         m_normalizedActivationTime    = .75f;
	[SerializeField]
	private float         m_gachaNearClippingPlane      = .1f;
	[SerializeField]
	private float         m_gachaFarClippingPlane       = 300.0f;

	/// <summary>
	/// Passed to the hotspot tweens into and out of the gacha; Init appends an entry for the gacha
	/// interior camera to this list.
	/// </summary>
	[SerializeField] private List<MapLODObject> m_gachaLODObjects = new List<MapLODObject>();

	private Animator        m_rootAnimator;
	private Animator        m_gachaInteriorAnimator;
	private Animator        m_gachaFlockerAnimator;
	private Transform       m_gachaFlockerRoot;
	private Transform       m_leavingGachaFlockerRoot;
	private GameObject      m_gachaFlocker;
	private GameObject      m_leavingGachaFlocker;
	private GachaInterior   m_gachaInterior;
	[SerializeField]
	private GameObject      m_clanBanner;
	/// <summary>
	/// Handle of the pending WaitForEndOfHatch, kept so DestroyGachaFlocker can stop it.
	/// </summary>
	private Coroutine       m_destroyAfterHatchCoroutine;
    /// <summary>
    /// Filled by LoadScoutAssetInfos from global balancing: the first list entry.
    /// </summary>
    private string m_scoutAssetId;
    /// <summary>
    /// Second entry of the same balancing list; it stays unset when the list has only one entry.
    /// </summary>
    private string m_scoutAssetProvider;
	/// <summary>
	/// Cached in Start from the look camera so the gacha overrides can be undone.
	/// </summary>
	private float           m_defaultNearClippingPlane;
	private float           m_defaultFarClippingPlane;

	/// <summary>
	/// Only one LOD update should run at a time; TweenCameraLocal stops the previous one before
	/// starting another.
	/// </summary>
	private Coroutine                 m_lodObjectUpdateCoroutine;
	private List<TownNpcSlot>         m_townNpcSlots = new List<TownNpcSlot>();
	/// <summary>
	/// Its "Active" bool is flipped on every MoveBetweenMapAndTown, so repeated transitions
	/// alternate between the two values.
	/// </summary>
	private Animator                  m_animator;

	private static Action<bool> bip;

	public Transform DefaultCameraPosition
	{
		get { return m_defaultCameraPosition; }
	}

	public AnimationCurve TownZoomCurve
	{
		get { return m_zoomFromMapCurve; }
	}

	/// <summary>
	/// World-space Euler angles of the look camera's transform, not its local rotation.
	/// </summary>
	public Vector3 CurrentCameraRotation
	{
		get { return m_lookCamera.transform.eulerAngles; }
	}

	public CHRotationTween CameraRotationTween
	{
		get { return m_cameraRotationTween; }
	}

	//Registers itself, in black magic it's using the following Registry
	private void Awake()
	{
		// Makes sure a registry exists before registering, creating a persistent one when needed,
		// so later GetMonoBehaviour lookups can find this component.
		CheckForMonoBehaviourRegistry();

		if (MonoBehaviourRegistry.Instance != null)
		{
			MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
		}

		// Deactivating here defers Start until the scene is first shown, so the camera clip planes
		// and NPC slots are read at that point.
		gameObject.SetActive(false);
	}

	private void Start()
	{
		// The true argument includes inactive children, because town children are hidden by
		// SetChildrenActive when this runs.
		m_townNpcSlots = GetComponentsInChildren<TownNpcSlot>(true).ToList();
		// These defaults are what LeaveGachaDelayed restores after EnterGacha switches to the
		// gacha clip planes.
		m_defaultNearClippingPlane = m_lookCamera.Cam.nearClipPlane;
		m_defaultFarClippingPlane = m_lookCamera.Cam.farClipPlane;

		m_animator                 = GetComponent<Animator>();
	}

	/// <summary>
	/// Unregisters by type, so whichever CoreTownState the registry holds is removed.
	/// </summary>
	public void OnDestroy()
	{
		if(MonoBehaviourRegistry.Instance != null)
		{
			MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<CoreTownState>();
		}
	}

	/// <summary>
	/// Polls each frame until a GachaInterior is registered, adopts it under m_gachaInteriorRoot
	/// and caches its animators and roots. It then loads scout asset settings and hides every town
	/// child except the camera system.
	/// </summary>
	public IEnumerator Init(PlayerSharedGameData player)
	{
		name = "TownScene";
		m_gachaInterior = null;

		//Stay on this for a few frames, as we have stuff to do before to have the gachaInterior existing.
		yield return new WaitUntil(() => { 
			m_gachaInterior = MonoBehaviourRegistry.Instance.GetMonoBehaviour<GachaInterior>(); 
			return m_gachaInterior != null;
		});

		// Reparenting with identity local position, rotation and scale puts the interior exactly
		// at the root's pose.
		m_gachaInterior.transform.parent = m_gachaInteriorRoot;
		m_gachaInterior.transform.localPosition = Vector3.zero;
		m_gachaInterior.transform.localEulerAngles = Vector3.zero;
		m_gachaInterior.transform.localScale = Vector3.one;
		m_gachaInteriorAnimator = m_gachaInterior.m_gachaInteriorAnimator;
		// The interior stays hidden until EnterGacha activates it; WaitUntilCameraLeftGacha hides
		// it again.
		m_gachaInterior.gameObject.SetActive(false);

		// Inverted entry with deactivation time 1, so the interior camera is switched by the same
		// LOD container logic as the other gacha objects during hotspot tweens.
		MapLODObject lod = new MapLODObject();
		lod.m_Inverted = true;
		lod.m_NormalizedDeactivationTime = 1.0f;
		lod.m_Object = m_gachaInterior.m_Camera;
		m_gachaLODObjects.Add(lod);


		m_gachaFlockerRoot = m_gachaInterior.m_GachaFlockerRoot;
		m_leavingGachaFlockerRoot = m_gachaInterior.m_leavingGachaFlockerRoot;
		m_gachaFlockerAnimator = m_gachaInterior.m_gachaFlockerAnimator;

		LoadScoutAssetInfos();

		// Town content stays hidden until a map transition passes its activation time.
		SetChildrenActive(false);
		yield return null;

	}

	public IEnumerator Enter()
	{
		// Removing before adding keeps exactly one subscription however often Enter runs.
		DIContainer.Player.SocialEnvironment.MessageAdded -= OnMailboxMessageAdded;
		DIContainer.Player.SocialEnvironment.MessageAdded += OnMailboxMessageAdded;

		if(MonoBehaviourRegistry.Instance.GetMonoBehaviour<DeveloperConsoleUIElement>() != null)
		{
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<DeveloperConsoleUIElement>().SetSubstateInstant("Town");
		}
		
		// Puts the map UI into its town substate and hides the gacha shortcut while the player is
		// in town.
		UIChild mapState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().GetUiChildForState("Map");
		mapState.SetSubstate("Town");
		MapUI mapUi = mapState.GetComponent<MapUI>();
		mapUi.SetGachaShortCut(false);
		
		SetGachaAttentionMarker();
		SetClanAttationMarker();
		SetCollectionAttentionMarker();

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>()
							 .RegisterClientTrigger(new QuestTriggerSetup(TargetType.VisitScreen, "town"));
		// The tutorial guide must finish before queued dialogs are shown.
		yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("EnterTown", string.Empty));
		
		// Dialogs are shown one after another, each awaited, until SpawnNextDialog returns null or
		// an empty string.
		string spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.EnterTown);

		while(!String.IsNullOrEmpty(spawnableDialog))
		{
			yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().ShowDialogAndWaitTillFinished(spawnableDialog, false, false));

			spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.EnterTown);
		}

		int keyPartAmount = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_key_dungeon_part", string.Empty);
		// Each key part adds 0.1 to the desaturation step; for example 3 parts give 0.3.
		float percent = keyPartAmount * (0.1f);
		
		if (m_dungeonKeyMaterial != null)
			m_dungeonKeyMaterial.SetFloat("_StepDesaturation", percent);

		// With at least one special offer the merchant marker is created once, reused, and
		// initialised with the first offer; with none it is destroyed.
		var specialOffers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_specialoffers", true);
		if (specialOffers.Count > 0)
		{
			if (m_merchantMarker == null)
			{
				m_merchantMarker = Instantiate(m_merchantMarkerPrefab);
				m_merchantMarker.transform.SetParent(m_merchantMarkerParent, false);
			}

			m_merchantMarker.Init(specialOffers.FirstOrDefault());
			m_merchantMarker.PlayShow();
		}
		else if (m_merchantMarker != null)
			Destroy(m_merchantMarker.gameObject);

		m_lookCamera.OnTownEntered();
	}

	/// <summary>
	/// Every new mailbox message triggers a recount of the clan marker.
	/// </summary>
	void OnMailboxMessageAdded(IMailboxMessageSharedGameData message)
	{
		SetClanAttationMarker();
	}

	/// <summary>
	/// Counts clan response messages that are not used and not yet read, shows the count on the
	/// clan marker, and records them as unread. Read and unread ids are persisted as one string of
	/// ids each followed by a semicolon. Without an amount label the marker is hidden and nothing
	/// is counted.
	/// </summary>
	public void SetClanAttationMarker()
	{
		if (m_clanVoucherAmount == null)
		{
			if (m_clanAttentionMarker != null)
				m_clanAttentionMarker.SetActive(false);
			return;
		}

		int count = 0;
		// Both lists come from persistent storage; membership is tested with a substring search
		// over the whole string.
		var unreadMessages = DIContainer.PersistantKeyValueStorage.GetString("UnreadMessages", string.Empty);
		var readMessages = DIContainer.PersistantKeyValueStorage.GetString("ReadMessages", string.Empty);

		foreach (var mailboxMessage in DIContainer.Player.SocialEnvironment.MailboxMessages)
		{
			if (mailboxMessage.IsUsed(DIContainer.TimingService))
				continue;

			if (readMessages.Contains(mailboxMessage.Data.UniqueId))
				continue;

			if (mailboxMessage.BalancingData.MessageType == MessageType.ClanJoinResponseMessage
				|| mailboxMessage.BalancingData.MessageType == MessageType.ClanJoinResponseMessage
				|| mailboxMessage.BalancingData.MessageType == MessageType.ClanPlayerKickedResponseMessage)
			{
				if (mailboxMessage.IsUsed(DIContainer.TimingService))
					continue;

				// An id is appended only when absent, so repeated recounts do not grow the stored
				// list.
				if (!unreadMessages.Contains(mailboxMessage.Data.UniqueId))
					unreadMessages += mailboxMessage.Data.UniqueId + ";";

				count++;
			}
		}
		// Storage is written only when something counted; a zero count leaves the stored list as
		// it was, and the save result is ignored.
		if (count > 0)
		{
			DIContainer.PersistantKeyValueStorage.SetString("UnreadMessages", unreadMessages);
			DIContainer.PersistantKeyValueStorage.Save((b) => { });
		}

		m_clanVoucherAmount.text = count.ToString();

		if (m_clanAttentionMarker != null)
			m_clanAttentionMarker.SetActive(count > 0);
	}

	/// <summary>
	/// The count is unclaimed pig rewards plus unclaimed flocker rewards plus finished achievement
	/// quests; for example 2 + 1 + 3 shows 6.
	/// </summary>
	public void SetCollectionAttentionMarker()
	{
		int count = 0;
		count += DIContainer.Player.Inventory.Data.UnclaimedPigCollectionRewards.Count;
		count += DIContainer.Player.Inventory.Data.UnclaimedFlockerCollectionRewards.Count;
		foreach (QuestSharedGameData quest in DIContainer.Player.QuestLog.Quests)
		{
			if (quest.BalancingData.QuestType != QuestType.Achievement)
				continue;

			if (!quest.IsQuestFinished())
				continue;

			count++;
		}
		DebugLog.Log("SetCollectionAttentionMarker " + count);
		m_collectionVoucherAmount.text = count.ToString();
		m_collectionAttentionMarker.SetActive(count > 0);
	}

	/// <summary>
	/// Shows the gacha marker when any voucher with a positive amount exists. The icon is reloaded
	/// only when the current sprite's name differs, ignoring case, from "icon_" plus the voucher's
	/// AssetBaseId.
	/// </summary>
	private void SetGachaAttentionMarker()
	{
		IInventoryItemSharedGameData gachaTicket = GetGachaShortcutItem();
		bool activate = gachaTicket != null;
		m_gachaAttentionMarker.SetActive(activate);
		if (activate)
		{
			if (m_gachaImage != null)
				if (m_gachaImage.sprite == null || m_gachaImage.sprite.name.ToLower() != ("icon_" + gachaTicket.ItemBalancing.AssetBaseId.ToLower()))
					m_gachaImage.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("Icon_" + gachaTicket.ItemBalancing.AssetBaseId) as Sprite;

			if (m_gachaVoucherAmount != null)
				m_gachaVoucherAmount.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(gachaTicket.ItemData.Value);
		}
	}

	/// <summary>
	/// Vouchers are tried in fixed priority: multiple, then normal, then basic. The first with
	/// ItemValue above 0 wins; with multiple at 0 and normal at 2, the normal voucher is returned.
	/// Returns null when none qualify.
	/// </summary>
	private IInventoryItemSharedGameData GetGachaShortcutItem()
	{
		IInventoryItemSharedGameData gachaTicket = null;

		var multiHatchGacha = DIContainerLogic.InventoryService.TryGetItemGameData(DIContainer.Player.Inventory, "item_currency_gacha_voucher_multiple", out gachaTicket);
		if (multiHatchGacha && gachaTicket.ItemValue > 0)
			return gachaTicket;

		var normalGacha = DIContainerLogic.InventoryService.TryGetItemGameData(DIContainer.Player.Inventory, "item_currency_gacha_voucher", out gachaTicket);
		if (normalGacha && gachaTicket.ItemValue > 0)
			return gachaTicket;

		var basicGacha = DIContainerLogic.InventoryService.TryGetItemGameData(DIContainer.Player.Inventory, "item_currency_gacha_voucher_basic", out gachaTicket);
		if (basicGacha && gachaTicket.ItemValue > 0)
			return gachaTicket;

		return null;
	}

	/// <summary>
	/// Spawns NPCs into town slots. Slots are split into free and occupied maps keyed by GameObject
	/// name, so slot names must be unique or Dictionary.Add throws. Each NPC item's count, minus
	/// slots already showing it, is placed at random in free slots allowed by that NPC. Afterwards
	/// one friend NPC is placed per town friend.
	/// </summary>
	public void UpdateNpcSlotsInTown()
	{
		Dictionary<string, TownNpcSlot> freeTownNpcSlots = new Dictionary<string, TownNpcSlot>();
		Dictionary<string, IInventoryItemSharedGameData> occupiedTownNpcSlots = new Dictionary<string, IInventoryItemSharedGameData>();

		// Re-gathers the slots when Start has not filled the list yet or it is empty.
		if (m_townNpcSlots == null || m_townNpcSlots.Count == 0)
		{
			m_townNpcSlots = GetComponentsInChildren<TownNpcSlot>(true).ToList();
			if (m_townNpcSlots == null)
				return;
		}

		foreach (var townSlot in m_townNpcSlots)
		{
			if (townSlot == null)
			{
				Debug.LogError("TownSlot is null - skipping");
				continue;
			}

			// Refreshing first makes IsFree and GetModel reflect the slot's current content.
			townSlot.RefreshNpcSlot();

			if (townSlot.IsFree)
			{
				freeTownNpcSlots.Add(townSlot.name, townSlot);
			}
			else
			{
				occupiedTownNpcSlots.Add(townSlot.name, townSlot.GetModel());
			}
		}

		if (DIContainer.Player.Inventory.Items[InventoryItemType.UnlockNpc] == null)
		{
			Debug.LogError("UnlockNPC list is null");
			return;
		}

		var itemsToDisplay = new Dictionary<string, int>();

		foreach (var inventoryItem in DIContainer.Player.Inventory.Items[InventoryItemType.UnlockNpc])
		{
			// The special-offer merchant counts only while the shop has at least one special
			// offer.
			if (inventoryItem.ItemBalancing.NameId == "item_npc_merchant_specialoffers")
			{
				var offers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_specialoffers", true);
				if (offers == null || offers.Count() < 1)
				{
					continue;
				}

				itemsToDisplay.Add(inventoryItem.ItemBalancing.NameId, inventoryItem.ItemValue);
				continue;
			}
			// The friend NPC is left out here because it is placed once per friend further down.
			if (inventoryItem.ItemBalancing.NameId == "item_npc_friend")
			{
				continue;
			}

			// Keyed by NameId, so two inventory items with the same NameId make Add throw.
			itemsToDisplay.Add(inventoryItem.ItemBalancing.NameId, inventoryItem.ItemValue);
		}

		// Subtracts NPCs already shown; for example a value of 3 with one occupied slot showing
		// that NPC leaves 2 to spawn, and an entry that reaches 0 is removed.
		foreach (var occupiedTownNpcSlot in occupiedTownNpcSlots)
		{
			if (occupiedTownNpcSlot.Value == null)
				continue;

			if (!itemsToDisplay.ContainsKey(occupiedTownNpcSlot.Value.ItemBalancing.NameId))
				continue;

			itemsToDisplay[occupiedTownNpcSlot.Value.ItemBalancing.NameId]--;

			if (itemsToDisplay[occupiedTownNpcSlot.Value.ItemBalancing.NameId] == 0)
				itemsToDisplay.Remove(occupiedTownNpcSlot.Value.ItemBalancing.NameId);
		}

		//Spawn the real NPCs first
		foreach (var npcItemId in itemsToDisplay)
		{
			IInventoryItemSharedGameData item;
			if (!DIContainerLogic.InventoryService.TryGetItemGameData(DIContainer.Player.Inventory, npcItemId.Key, out item))
				continue;

			NpcItemSharedGameData npc = item as NpcItemSharedGameData;

			// Candidates are computed from the free map as it stands now, so slots taken by
			// earlier NPC types are excluded.
			List<TownNpcSlot> possibleSpawnSlots = PossibleSpawnSlots(npc, freeTownNpcSlots);

			// Places up to the item's count, stopping early when no candidate slot is left.
			for (int i = 0; i < npcItemId.Value; i++)
			{
				if (possibleSpawnSlots.Count <= 0)
				{
					break;
				}

				var rnd = Random.Range(0, possibleSpawnSlots.Count);
				var spawnPosition = possibleSpawnSlots[rnd];
				spawnPosition.SetModel(npc, null);
				// Removing the slot from both the candidate list and the free map keeps it from
				// being reused by this or any later NPC type.
				possibleSpawnSlots.RemoveAt(rnd);
				freeTownNpcSlots.Remove(spawnPosition.name);
			}
		}

		//Spawn the dynamically created NPCs
		IInventoryItemSharedGameData friendItem;

		// Friends take random slots from the friend NPC's allowed free slots; friends beyond the
		// number of such slots are not shown.
		if (DIContainerLogic.InventoryService.TryGetItemGameData(DIContainer.Player.Inventory, "item_npc_friend", out friendItem))
		{
			NpcItemSharedGameData npcItem = friendItem as NpcItemSharedGameData;

			List<TownNpcSlot> possibleSpawnSlots = PossibleSpawnSlots(npcItem, freeTownNpcSlots);
			var friends = DIContainer.Player.SocialEnvironment.TownNpcFriends;

			foreach (var friend in friends)
			{
				if (possibleSpawnSlots.Count <= 0)
				{
					break;
				}

				var rnd = Random.Range(0, possibleSpawnSlots.Count);
				var spawnPosition = possibleSpawnSlots[rnd];
				spawnPosition.SetModel(npcItem, friend);

				possibleSpawnSlots.RemoveAt(rnd);
				freeTownNpcSlots.Remove(spawnPosition.name);
			}
		}
	}

	/// <summary>
	/// Filters the NPC's configured slot names down to those still free, in configured order;
	/// unknown or occupied names are skipped.
	/// </summary>
	private List<TownNpcSlot> PossibleSpawnSlots(NpcItemSharedGameData npcItem, Dictionary<string, TownNpcSlot> freeTownNpcSlots)
	{
		List<TownNpcSlot> possibleSpawnSlots = new List<TownNpcSlot>();

		foreach (string possibleSpawnSlot in npcItem.BalancingData.PossibleSpawnSlots)
		{
			TownNpcSlot foundSlot = null;
			if (freeTownNpcSlots.TryGetValue(possibleSpawnSlot, out foundSlot))
			{
				possibleSpawnSlots.Add(foundSlot);
			}
		}

		return possibleSpawnSlots;
	}

	/// <summary>
	/// Clears spawned NPC children from every slot, resets input and look camera, zeroes the tween
	/// transforms and hides the town; it completes in one step.
	/// </summary>
	public IEnumerator Leave()
	{
		foreach (TownNpcSlot townNpcSlot in m_townNpcSlots)
		{
			townNpcSlot.DestroyChildrenOfTransform(townNpcSlot.transform);
		}

		m_inputManager.Reset();
		m_lookCamera.Reset();
		m_cameraMotionTween.transform.localPosition = Vector3.zero;
		m_cameraRotationTween.transform.localEulerAngles = Vector3.zero;
		gameObject.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Tweens the camera between map and town. Both tweens get m_transitionDuration, the motion
	/// tween optionally gets motionCurve, and the rotation tween is forced to non-local rotation;
	/// all of these are restored at the end. A null startPosition marks leaving town and inverts
	/// the LOD thresholds. Input is off for the duration.
	/// </summary>
	public IEnumerator MoveBetweenMapAndTown(Transform startPosition, Transform endPosition, Vector3 startRotation,
		Vector3 endRotation, bool resetInput, AnimationCurve motionCurve, List<MapLODObject> lodObjects)
	{
		SetInputActive(false, false);
		if(m_animator != null)
		{
			m_animator.SetBool("Active", !m_animator.GetBool("Active"));
		}

		AnimationCurve curve = null;
		if (motionCurve != null)
		{
			// The current curve's keys are copied so the original curve can be put back after the
			// transition.
			curve = new AnimationCurve(m_cameraMotionTween.m_AnimationCurve.keys);
			m_cameraMotionTween.m_AnimationCurve = motionCurve;
		}

		float motionDuration = m_cameraMotionTween.m_DurationInSeconds;
		float rotationDuration = m_cameraRotationTween.m_DurationInSeconds;
		bool useLocal = m_cameraRotationTween.m_NotUseLocalRotation;
		m_cameraRotationTween.m_NotUseLocalRotation = true;

		StartTweens(startPosition, endPosition, startRotation, endRotation, m_transitionDuration);
		// One frame passes so the tweens are playing before their progress is read.
		yield return null;
		float depth = m_lookCamera.Cam.depth;
		// Camera depth is lowered to 0 for the transition and restored once both tweens finish.
		m_lookCamera.Cam.depth = 0f;

		float lodNormalizedTime = 0f;
		bool invertLOD = (startPosition == null);

		ITween tween = m_cameraMotionTween;
		// Progress is measured on the longer tween so thresholds refer to the whole transition.
		if (m_cameraRotationTween.Duration > m_cameraMotionTween.Duration)
			tween = m_cameraRotationTween;

		while (m_cameraMotionTween.IsPlaying || m_cameraRotationTween.IsPlaying)
		{
			// For example .75 switches town children on at 75% progress when entering, or off at
			// 25% when leaving.
			lodNormalizedTime = Mathf.Clamp01(invertLOD ? (1.0f - m_normalizedActivationTime) : m_normalizedActivationTime);
			
			if (tween.ProgressInTime >= lodNormalizedTime)
			{
				// Once the threshold is passed, this block runs again on each frame until both
				// tweens end.
				SetChildrenActive(!invertLOD);

				ShadowBMDirectionalLight islandLightSetup = m_islandLight.GetComponent<ShadowBMDirectionalLight>();
				if (islandLightSetup != null)
				{
					islandLightSetup.RefreshSettings();
					islandLightSetup.RefreshDirectionalLight(true);
				}

				// Map hotspots are shown when leaving town and hidden when entering it.
				StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().SetHotspotVisibility(invertLOD));
			}

			if (lodObjects == null || lodObjects.Count <= 0)
			{
				yield return null;
				continue;
			}

			foreach (var obj in lodObjects)
			{
				// Objects already in the target state are skipped; the others switch when progress
				// passes their own threshold. A deactivation time of .6 deactivates at 60% when
				// entering and activates at 40% when leaving.
				if (obj.m_Object.activeInHierarchy == invertLOD)
					continue;

				lodNormalizedTime = Mathf.Clamp01(invertLOD ? (1.0f - obj.m_NormalizedDeactivationTime) : obj.m_NormalizedDeactivationTime);

				if (tween.ProgressInTime >= lodNormalizedTime)
					obj.m_Object.SetActive(invertLOD);
			}

			yield return null;
		}

		// Restoring the saved values undoes the overrides, so later hotspot tweens use their
		// configured durations, rotation mode and curve.
		m_cameraMotionTween.m_DurationInSeconds = motionDuration;
		m_cameraRotationTween.m_DurationInSeconds = rotationDuration;
		m_cameraRotationTween.m_NotUseLocalRotation = useLocal;

		if (motionCurve != null)
		{
			m_cameraMotionTween.m_AnimationCurve = curve;
		}

		SetInputActive(true, resetInput);
		m_lookCamera.Cam.depth = depth;
	}

	/// <summary>
	/// Tweens the camera locally between two poses and hands tween progress to the LOD container.
	/// It ends early once both tweens reach abortTime, then snaps to the end rotation and resets
	/// the look camera.
	/// </summary>
	public IEnumerator TweenCameraLocal(Transform startPosition, Transform endPosition, Vector3 startRotation, Vector3 endRotation, bool resetInput, float abortTime = 1.0f, TownLODContainer lod = null)
	{
		SetInputActive(false, false);

		Vector3 start = startRotation;
		// Adds the player's current look offset so the tween starts from what is on screen; with
		// default (10,0,0), current (10,30,0) and start (20,0,0), the tween starts at (20,30,0).
		start += m_lookCamera.transform.localEulerAngles - m_lookCamera.DefaultLocalRotation;

		m_lookCamera.ResetPosition();
		StartTweens(startPosition, endPosition, start, endRotation);
		yield return null;

		// Stopping the previous LOD updater keeps two coroutines from driving the same objects.
		if(m_lodObjectUpdateCoroutine != null)
		{
			StopCoroutine(m_lodObjectUpdateCoroutine);
		}
		m_lodObjectUpdateCoroutine = StartCoroutine(UpdateLODObjects(m_cameraMotionTween, lod));

		while (m_cameraMotionTween.IsPlaying || m_cameraRotationTween.IsPlaying)
		{
			// Stop the animation before it finishes playing, as the remaining 2-3% are so slow they take several seconds.
			// This will cause small jumps when the input is reset, but any kind of motion (drag, pinch or tap) will hide that
			// when interacting with the landscape.
			if (m_cameraMotionTween.ProgressInTime >= abortTime && m_cameraRotationTween.ProgressInTime >= abortTime)
				break;

			yield return null;
		}

		// Needed because the loop may end before the rotation tween reaches its end value.
		m_cameraRotationTween.transform.localEulerAngles = endRotation;
		m_lookCamera.ResetPosition();
		SetInputActive(true, resetInput);
	}

	/// <summary>
	/// Without a container nothing happens, and without a tween the objects are enabled at once.
	/// Otherwise the container gets the motion tween's progress on each frame while either tween
	/// plays, and the objects are enabled at the end.
	/// </summary>
	private IEnumerator UpdateLODObjects(ITween tween, TownLODContainer lod)
	{
		if (lod == null)
			yield break;

		if (tween == null)
		{
			lod.EnableObjects();
			yield break;
		}

		while (m_cameraMotionTween.IsPlaying || m_cameraRotationTween.IsPlaying)
		{
			lod.UpdateObjects(m_cameraMotionTween.ProgressInTime);

			yield return null;
		}
		lod.EnableObjects();
	}

	/// <summary>
	/// Keeps the tweens' configured durations; TweenCameraLocal relies on that.
	/// </summary>
	private void StartTweens(Transform startPosition, Transform endPosition, Vector3 startRotation, Vector3 endRotation)
	{
		m_cameraMotionTween.m_StartTransform = startPosition;
		m_cameraMotionTween.m_EndTransform = endPosition;

		m_cameraRotationTween.m_StartRotation = startRotation;
		m_cameraRotationTween.m_EndRotation = endRotation;

		m_cameraMotionTween.Play();
		m_cameraRotationTween.Play();
	}

	/// <summary>
	/// Overwrites both durations; MoveBetweenMapAndTown saves and restores them around this call.
	/// </summary>
	private void StartTweens(Transform startPosition, Transform endPosition, Vector3 startRotation, Vector3 endRotation, float duration)
	{
		m_cameraMotionTween.m_StartTransform = startPosition;
		m_cameraMotionTween.m_EndTransform = endPosition;
		m_cameraMotionTween.m_DurationInSeconds = duration;

		m_cameraRotationTween.m_StartRotation = startRotation;
		m_cameraRotationTween.m_EndRotation = endRotation;
		m_cameraRotationTween.m_DurationInSeconds = duration;

		m_cameraMotionTween.Play();
		m_cameraRotationTween.Play();
	}

	/// <summary>
	/// Snap coroutines are stopped only when disabling, so they cannot move the camera during a
	/// scripted tween.
	/// </summary>
	private void SetInputActive(bool active, bool reset)
	{
		if (!active)
			m_lookCamera.StopSnapCoroutines();

		m_inputManager.enabled = active;
		m_lookCamera.enabled = active;

		if (reset)
		{
			m_inputManager.Reset();
			m_lookCamera.Reset();
		}
	}

	public LookAroundCamera GetLookAroundCamera()
	{
		return m_lookCamera;
	}

	/// <summary>
	/// DontDestroyOnLoad keeps the created registry alive across scene loads.
	/// </summary>
	private void CheckForMonoBehaviourRegistry()
	{
		if(MonoBehaviourRegistry.Instance == null)
		{
			GameObject obj = new GameObject();
			obj.name = "MonoBehaviourRegistry";
			obj.AddComponent<MonoBehaviourRegistry>();
			DontDestroyOnLoad(obj);
		}
	}

	/// <summary>
	/// Creates the hatched flocker, parks it 1000 units below its root, passes its rarity stars to
	/// the flocker animator, and fires the premium or regular hatching trigger on the interior
	/// animator.
	/// </summary>
	public void SimpleEggHatchVisualization(FlockerSharedGameData flocker, bool premium)
	{
		CreateGachaFlocker(flocker);

		m_gachaFlocker.transform.localPosition = new Vector3(0.0f, -1000.0f, 0.0f);
		m_gachaFlocker.transform.localScale = Vector3.one;
		m_gachaFlockerAnimator.SetInteger("Rarity", flocker.BalancingData.RarityStars);

		if (premium)
		{
			m_gachaInteriorAnimator.SetTrigger("Hatching_Premium");
		}
		else
		{
			m_gachaInteriorAnimator.SetTrigger("Hatching_Regular");
		}
	}

	/// <summary>
	/// Starts the ten-hatch sequence; callers can poll the two checks below for its "Setup" and
	/// "ShowCharacter" states on the "States" layer.
	/// </summary>
	public void SetupFastEggHatchVisualization()
	{
		m_gachaInteriorAnimator.SetTrigger("Hatching_Premiumx10");
	}

	public bool IsSettingUpFastEggHatchVisualization()
	{
		return m_gachaInteriorAnimator.GetCurrentAnimatorStateInfo(m_gachaInteriorAnimator.GetLayerIndex("States")).IsName("Setup");
	}

	public bool IsFastEggHatchVisualizationSetUp()
	{
		return m_gachaInteriorAnimator.GetCurrentAnimatorStateInfo(m_gachaInteriorAnimator.GetLayerIndex("States")).IsName("ShowCharacter");
	}

	/// <summary>
	/// Unlike the simple hatch, the flocker is placed at its root's origin.
	/// </summary>
	public void FastEggHatchVisualization(FlockerSharedGameData flocker)
	{
		CreateGachaFlocker(flocker);

		m_gachaFlocker.transform.localPosition = Vector3.zero;
		m_gachaFlocker.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Keeps at most one leaving flocker: any previous one is destroyed and the current one is
	/// handed over. Clearing m_gachaFlocker keeps DestroyGachaFlocker from removing the handed-over
	/// flocker.
	/// </summary>
	public void MoveGachaFlockerToLeaving()
	{
		if (m_leavingGachaFlocker != null)
			GameObject.Destroy(m_leavingGachaFlocker);

		m_leavingGachaFlocker = m_gachaFlocker;
		m_gachaFlocker = null;

		if (m_leavingGachaFlocker != null)
		{
			m_leavingGachaFlocker.transform.SetParent(m_leavingGachaFlockerRoot);
			m_leavingGachaFlocker.transform.localPosition = Vector3.zero;
			m_leavingGachaFlocker.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Replaces the current gacha flocker with a new instance of the flocker's asset, faces it 180
	/// degrees around Y, and removes its Rigidbody and Collider.
	/// </summary>
	public void CreateGachaFlocker(FlockerSharedGameData flocker)
	{
		DestroyGachaFlocker();

		GameObject g = GameObject.Instantiate(DIContainer.GetAssetProvider("AssetProviderFlockers").GetObject(flocker.BalancingData.AssetBaseId) as GameObject);
		AssetController bird = g.GetComponent<AssetController>();

		if (bird != null)
		{
			bird.SetModel(flocker);
		}

		g.transform.SetParent(m_gachaFlockerRoot);
		g.transform.localScale = Vector3.one;
		g.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
		g.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

		Destroy(g.GetComponent<Rigidbody>());
		Destroy(g.GetComponent<Collider>());

		m_gachaFlocker = g;
	}

	/// <summary>
	/// Also cancels a pending WaitForEndOfHatch so it cannot destroy a newer flocker later.
	/// </summary>
	public void DestroyGachaFlocker()
	{
		if (m_gachaFlocker)
		{
			Destroy(m_gachaFlocker);
		}

		if (m_destroyAfterHatchCoroutine != null)
		{
			StopCoroutine(m_destroyAfterHatchCoroutine);
			m_destroyAfterHatchCoroutine = null;
		}
	}

	/// <summary>
	/// Fires the end trigger, then destroys the flocker once the spawner animator returns to Idle;
	/// the new coroutine handle replaces the stored one.
	/// </summary>
	public void FinishHatch(bool isMulti = false)
	{
		m_gachaInteriorAnimator.SetTrigger("EndHatching");
		m_destroyAfterHatchCoroutine = StartCoroutine(WaitForEndOfHatch(DestroyGachaFlocker));
	}

	public void ContinueHatch(bool isMulti = false)
	{
		m_gachaInteriorAnimator.SetTrigger("ContinueHatching");
		m_destroyAfterHatchCoroutine = StartCoroutine(WaitForEndOfHatch(DestroyGachaFlocker));
	}

	/// <summary>
	/// The spawner animator sits two levels above the flocker root; its "Base Layer" is polled each
	/// frame until the "Idle" state is reached.
	/// </summary>
	IEnumerator WaitForEndOfHatch(System.Action callback)
	{
		Animator spawner = m_gachaFlockerRoot.parent.parent.GetComponent<Animator>();

		while (!spawner.GetCurrentAnimatorStateInfo(spawner.GetLayerIndex("Base Layer")).IsName("Idle"))
			yield return null;

		if (callback != null)
			callback();
	}

	/// <summary>
	/// Moves the flocker root's parent in world space and keeps the flocker itself at its local
	/// origin.
	/// </summary>
	public void SetFlockerPosition(Vector3 pos)
	{
		m_gachaFlocker.transform.localPosition = Vector3.zero;
		m_gachaFlockerRoot.transform.parent.position = pos;
	}

	/// <summary>
	/// Pushes the TeamManager UI state, fetches the registered TeamManagerMainUI, and reports a
	/// team manager visit for quests.
	/// </summary>
	private TeamManagerMainUI OpenTeamManager()
	{
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("TeamManager", string.Empty, MenuAnimationTransition.None);
		TeamManagerMainUI teamManagerMainUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<TeamManagerMainUI>();

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().RegisterClientTrigger(
			new QuestTriggerSetup(TargetType.VisitScreen, "teammanager"));

		return teamManagerMainUI;
	}

	/// <summary>
	/// Does nothing unless IsInputPossible; the transition flag is cleared by EnterSlingshot when
	/// both parallel steps finish.
	/// </summary>
	public void OpenSlingShot()
	{
		if (!IsInputPossible())
		{
			return;
		}

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;
		StartCoroutine(EnterSlingshot());
		m_inputManager.SetState(TownStates.Scouting);

		if (MonoBehaviourRegistry.Instance != null && MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>() != null)
		{
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>()
				.RegisterClientTrigger(new QuestTriggerSetup(TargetType.VisitScreen, "scouts"));
		}
	}

	/// <summary>
	/// The camera move and the Scouts UI scene load run in parallel on the content loader's loading
	/// chain; the Scouts state is added only after both complete.
	/// </summary>
	private IEnumerator EnterSlingshot()
	{
		SetMapUIVisibility(false);
		ContentLoader contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();

		yield return StartCoroutine(contentLoader.m_LoadingChain
												 .AddParallel(MoveCameraToHotspot(!DIContainer.DeviceCompatibilityService.HasAspectRatio(AspectRatioType.Ratio4to3) ? m_slingshotCameraPositionWidescreen : m_slingshotCameraPosition))
												 .AddParallel(OpenSlingshotCoroutine())
												 .Execute());

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
		var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		if (uiRoot != null)
			uiRoot.AddUiState("Scouts", string.Empty, MenuAnimationTransition.None);
	}

	/// <summary>
	/// Returns at once when no UIRoot is registered.
	/// </summary>
	public IEnumerator OpenSlingshotCoroutine()
	{
		UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		if (!uiRoot)
		{
			yield break;
		}

		yield return StartCoroutine(uiRoot.LoadUISceneOnDemandIfNecessary("Scouts"));
	}

	/// <summary>
	/// Hides the currency display first, then tweens back and restores the map UI in a coroutine.
	/// </summary>
	public void LeaveSlingshot()
	{
		if (MonoBehaviourRegistry.Instance != null)
		{
			UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
			if (uiRoot != null)
			{
				uiRoot.HideUIElement("CurrenciesDisplay");
			}
		}

		StartCoroutine(WaitUntilCameraLeftSlingshot());
	}

	/// <summary>
	/// Tweens back with an input reset, waits until the map UI child is active before showing it,
	/// then replays the tutorial and dialogs for "Scout".
	/// </summary>
	private IEnumerator WaitUntilCameraLeftSlingshot()
	{
		yield return StartCoroutine(MoveCameraFromHotspot(!DIContainer.DeviceCompatibilityService.HasAspectRatio(AspectRatioType.Ratio4to3) ? m_slingshotCameraPositionWidescreen : m_slingshotCameraPosition));

		if (MonoBehaviourRegistry.Instance != null)
		{
			UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
			if (root != null)
			{
				UIChild child = root.GetUiChildForState("Map");
				while (!child.gameObject.activeInHierarchy)
				{
					yield return null;
				}
			}
		}

		SetMapUIVisibility(true);
		yield return StartCoroutine(ReturnFromHotspot("Scout"));
	}

	/// <summary>
	/// forced skips both the input check and the unlock check, as hint actions do.
	/// </summary>
	public void OpenFusion(bool forced = false)
	{
		if (!forced)
		{
			if (!IsInputPossible() || !IsFusionUnlocked())
			{
				return;
			}
		}

		m_inputManager.SetState(TownStates.TeamManager);
		OpenTeamManager().SetTab("Fusion");
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>()
							 .RegisterClientTrigger(new QuestTriggerSetup(TargetType.VisitScreen, "fusion"));
	}

	/// <summary>
	/// Input is blocked while the look camera is dragging, town input is off, the UI is in
	/// transition or not in its base state, or the loading chain is executing. A missing UIRoot or
	/// ContentLoader does not block.
	/// </summary>
	public bool IsInputPossible()
	{
		if (m_lookCamera.IsDragging || !m_inputManager.IsTownInputEnabled())
		{
			return false;
		}

		UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		if (uiRoot != null)
		{
			if (uiRoot.IsInTransition() || !uiRoot.IsInBaseState())
			{
				return false;
			}
		}

		ContentLoader contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
		if (contentLoader != null)
		{
			if (contentLoader.m_LoadingChain != null)
			{
				if (contentLoader.m_LoadingChain.IsExecuting)
				{
					return false;
				}
			}
		}

		return true;
	}

	public void EnterMerchant()
	{
		m_inputManager.SetState(TownStates.Merchant);
	}

	/// <summary>
	/// forced skips the input and unlock checks; the Evolution toggle is deactivated before the
	/// Evolution tab is opened.
	/// </summary>
	public void OpenEvolution(bool forced = false)
	{
		if (!forced)
		{
			if (!IsInputPossible() || !IsEvolutionUnlocked())
			{
				return;
			}
		}

		m_inputManager.SetState(TownStates.TeamManager);

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<TeamManagerMainUI>()
							 .DeactivateToggleForState(TeamManagerState.Evolution);
		OpenTeamManager().SetTab("Evolution");

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>()
							 .RegisterClientTrigger(new QuestTriggerSetup(TargetType.VisitScreen, "evolution"));
	}

	public void OpenTeam(bool forced = false)
	{
		if (!forced && !IsInputPossible())
		{
			return;
		}

		m_inputManager.SetState(TownStates.TeamManager);
		OpenTeamManager().SetTab("Team");

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>()
							 .RegisterClientTrigger(new QuestTriggerSetup(TargetType.VisitScreen, "teammanager"));
	}

	private bool IsEvolutionUnlocked()
	{
		// The lock item's presence means locked; the feature is open once its value is 0 or less,
		// so a value of 1 keeps evolution closed.
		return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_lock_evolution", string.Empty) <= 0;
	}

	private bool IsFusionUnlocked()
	{
		return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_lock_fusion", string.Empty) <= 0;
	}

	public void OpenGacha(bool forced = false)
	{
		OpenGacha(GachaRoolOptionState.Premium, forced);
	}

	/// <summary>
	/// Starts the gacha entry: the hatch and interior animators enter their active states where
	/// present, the transition flag is raised, and EnterGacha runs while input switches to the
	/// Gacha state.
	/// </summary>
	public void OpenGacha(GachaRoolOptionState state, bool forced = false)
	{		
		if (!forced && !IsInputPossible())
		{
			return;
		}

		if (m_rootAnimator != null)
		{
			m_rootAnimator.SetBool("Gacha", true);
		}
		if (m_gachaHatchAnimator != null)
		{
			m_gachaHatchAnimator.SetTrigger("Enter");
		}
		if (m_gachaInteriorAnimator != null)
		{
			m_gachaInteriorAnimator.SetBool("Active", true);
		}

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;

		StartCoroutine(EnterGacha(state));

		m_inputManager.SetState(TownStates.Gacha);

		if (MonoBehaviourRegistry.Instance != null && MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>() != null)
		{
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>()
				.RegisterClientTrigger(new QuestTriggerSetup(TargetType.VisitScreen, "gacha"));
		}
	}

	/// <summary>
	/// Hides the map UI, shows the gacha interior, and moves the camera to the gacha hotspot in
	/// parallel with loading the Gacha UI scene. It then applies the gacha clip planes and opens
	/// the Gacha UI in the mode given by state. Without a UIRoot only the map UI is hidden.
	/// </summary>
	private IEnumerator EnterGacha(GachaRoolOptionState state)
	{
		SetMapUIVisibility(false);

		UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		if (uiRoot != null)
		{
			// The interior must be active before the tween so its camera can be switched through
			// the LOD list.
			m_gachaInterior.gameObject.SetActive(true);

			ContentLoader contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();

			yield return StartCoroutine(contentLoader.m_LoadingChain.AddParallel(MoveCameraToHotspot(m_gachaCameraPosition, m_gachaLODObjects))
														 .AddParallel(OpenGachaCoroutine())
														 .Execute());

			m_lookCamera.Cam.nearClipPlane = m_gachaNearClippingPlane;
			m_lookCamera.Cam.farClipPlane = m_gachaFarClippingPlane;

			m_gachaInteriorAnimator.SetBool("Active", true);

			UIChild gachaUiChild = uiRoot.GetUiChildForState("Gacha");

			GachaHutUI gachaUI = gachaUiChild.GetComponent<GachaHutUI>();

			// switch to new state after the gacha interior animation has played
			uiRoot.AddUiState("Gacha", string.Empty, MenuAnimationTransition.None);

			switch (state)
			{
				case GachaRoolOptionState.Basic:
					gachaUI.SetRegularState();
					break;
				case GachaRoolOptionState.Premium:
					gachaUI.SetPremiumState();
					break;
				case GachaRoolOptionState.Premium10:
					gachaUI.SetPremium10State();
					break;
				default:
					// Reached only for values outside the three roll options, after the Gacha
					// state has been added.
					throw new ArgumentOutOfRangeException("Gacha Roll options");

			}
		}
	}

	/// <summary>
	/// Deactivates the input manager's whole GameObject; LeaveGachaDelayed reactivates it.
	/// </summary>
	public void DisableGachaExteriorAndTownCamera()
	{
		m_inputManager.gameObject.SetActive(false);
	}

	public IEnumerator OpenGachaCoroutine()
	{
		UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		if (!uiRoot)
		{
			yield break;
		}

		yield return StartCoroutine(uiRoot.LoadUISceneOnDemandIfNecessary("Gacha"));
	}

	/// <summary>
	/// Disables input at once and calls LeaveGachaDelayed half a second later; Invoke looks the
	/// method up by name, so renaming it breaks this call.
	/// </summary>
	public void LeaveGacha()
	{
		m_inputManager.enabled = false;
		Invoke("LeaveGachaDelayed", .5f);
	}

	/// <summary>
	/// Reactivates the input object, hides the interior camera, restores the default clip planes,
	/// and starts the camera move back.
	/// </summary>
	public void LeaveGachaDelayed()
	{
		m_inputManager.gameObject.SetActive(true);
		m_gachaInterior.m_Camera.SetActive(false);

		if (MonoBehaviourRegistry.Instance != null)
		{
			UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
			if (uiRoot != null)
			{
				uiRoot.HideUIElement("CurrenciesDisplay");
			}
		}

		m_lookCamera.Cam.nearClipPlane = m_defaultNearClippingPlane;
		m_lookCamera.Cam.farClipPlane = m_defaultFarClippingPlane;
		StartCoroutine(WaitUntilCameraLeftGacha());
	}

	/// <summary>
	/// Refreshes the markers, plays the hatch and interior leave animations, and tweens back from
	/// the hotspot with inverted LOD before re-enabling input. It then waits for the map UI child,
	/// shows the map UI, and hides the interior. Tutorial and dialogs follow, then a possible app
	/// rating prompt, a second gacha marker refresh and a return to the Town input state.
	/// </summary>
	private IEnumerator WaitUntilCameraLeftGacha()
	{
		SetGachaAttentionMarker();
		SetCollectionAttentionMarker();
		if (m_gachaHatchAnimator != null)
		{
			m_gachaHatchAnimator.SetTrigger("Leave");
		}
		if (m_gachaInteriorAnimator != null)
		{
			m_gachaInteriorAnimator.SetBool("Active", false);
		}

		yield return StartCoroutine(MoveCameraFromHotspot(m_gachaCameraPosition, m_gachaLODObjects));
		m_inputManager.enabled = true;

		if (MonoBehaviourRegistry.Instance != null)
		{
			UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
			if (root != null)
			{
				UIChild child = root.GetUiChildForState("Map");
				while (!child.gameObject.activeInHierarchy)
				{
					yield return null;
				}
			}
		}

		SetMapUIVisibility(true);
		m_gachaInterior.gameObject.SetActive(false);
		yield return StartCoroutine(ReturnFromHotspot("Gacha"));

		//rate after gacha roll
		AppRatingHandler rating = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AppRatingHandler>();
		if (rating != null)
		{
			rating.ShowAppRatingPromptIfPossible();
		}
		SetGachaAttentionMarker();
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<TownInputManager>().SetState(TownStates.Town);
	}

	/// <summary>
	/// Same dialog loop as Enter, but the tutorial check receives the hotspot name as its second
	/// argument.
	/// </summary>
	private IEnumerator ReturnFromHotspot(string state)
	{
		yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("EnterTown", state));

		string spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.EnterTown);

		while(!String.IsNullOrEmpty(spawnableDialog))
		{
			yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().ShowDialogAndWaitTillFinished(spawnableDialog, false, false));

			spawnableDialog = DIContainer.Player.SpawnNextDialog(DialogTrigger.EnterTown);
		}
	}


	private bool CheckForAnimationEnd(string animString)
	{
		if (m_rootAnimator == null)
		{
			return false;
		}

		return !(m_rootAnimator.GetCurrentAnimatorStateInfo(0).IsName(animString)
				 && m_rootAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.95);
	}

	/// <summary>
	/// Only reports the visit for quests; the input state is set separately through EnterMerchant
	/// and LeaveMerchant.
	/// </summary>
	public void OpenMerchant()
	{
		if (!IsInputPossible())
		{
			return;
		}

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>()
			.RegisterClientTrigger(new QuestTriggerSetup(TargetType.VisitScreen, "merchant"));
	}

	public void OpenClan(bool forced = false)
	{
		if (!forced && !IsInputPossible())
		{
			return;
		}

		m_inputManager.SetState(TownStates.Clan);

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;
		StartCoroutine(OpenClanCoroutine());
	}

	/// <summary>
	/// After the ClanManager scene loads, it waits at least one frame and until UIRoot leaves its
	/// transition before clearing the flag and adding the state.
	/// </summary>
	public IEnumerator OpenClanCoroutine()
	{
		UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		if (!uiRoot)
		{
			yield break;
		}

		yield return StartCoroutine(uiRoot.LoadUISceneOnDemandIfNecessary("ClanManager"));
		do
		{
			yield return null;
		}
		while (uiRoot.IsInTransition());

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;

		uiRoot.AddUiState("ClanManager", string.Empty, MenuAnimationTransition.None);
	}

	/// <summary>
	/// Sets the Collection input state and raises the transition flag before loading; the coroutine
	/// clears the flag once the scene is loaded.
	/// </summary>
	public void OpenCollection()
	{
		if (!IsInputPossible())
		{
			return;
		}

		m_inputManager.SetState(TownStates.Collection);
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>()
			.RegisterClientTrigger(new QuestTriggerSetup(TargetType.VisitScreen, "collection"));
		StartCoroutine(OpenCollectionStationCoroutine());
	}

	public IEnumerator OpenCollectionStationCoroutine()
	{
		UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		if (!uiRoot)
		{
			yield break;
		}

		yield return StartCoroutine(uiRoot.LoadUISceneOnDemandIfNecessary("Collection"));

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
		uiRoot.AddUiState("Collection", string.Empty, MenuAnimationTransition.None);
	}

	/// <summary>
	/// Only reports the options visit for quests.
	/// </summary>
	public void OpenOptions()
	{
		if (!IsInputPossible())
		{
			return;
		}

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>()
			.RegisterClientTrigger(new QuestTriggerSetup(TargetType.VisitScreen, "options"));
	}

	public void OpenRadioStation()
	{
		if (!IsInputPossible())
		{
			return;
		}

		DebugLog.Log("Enter Radio Station");

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;
		m_inputManager.SetState(TownStates.RadioStation);

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>()
							.RegisterClientTrigger(new QuestTriggerSetup(TargetType.VisitScreen, "newsradiostation"));
		StartCoroutine(OpenRadioStationCoroutine());
	}

	public IEnumerator OpenRadioStationCoroutine()
	{
		UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		if (!uiRoot)
		{
			yield break;
		}

		yield return StartCoroutine(uiRoot.LoadUISceneOnDemandIfNecessary("NewsRadioStation"));

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
		uiRoot.AddUiState("NewsRadioStation", string.Empty, MenuAnimationTransition.None);
	}

	/// <summary>
	/// Unlike the other entry points, this checks no input and leaves the transition flag alone.
	/// </summary>
	public void OpenKeyCollection()
	{
		StartCoroutine(OpenKeyCollectionCoroutine());
	}

	public IEnumerator OpenKeyCollectionCoroutine()
	{
		UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		if (!uiRoot)
		{
			yield break;
		}

		yield return StartCoroutine(uiRoot.LoadUISceneOnDemandIfNecessary("DungeonKeys"));

		uiRoot.AddUiState("DungeonKeys", string.Empty, MenuAnimationTransition.None);
	}

	/// <summary>
	/// Fills the team slots with the selected flockers. Ids that resolve to no flocker are dropped,
	/// so later flockers move forward: ids [a, missing, c] put a in slot 0, c in slot 1 and empty
	/// slot 2. A second pass applies slot dependencies.
	/// </summary>
	public void UpdateFlockerTeamInTown()
	{
		if (m_FlockerTeamSlots == null || m_FlockerTeamSlots.Count <= 0)
		{
			return;
		}

		List<FlockerSharedGameData> flockersToShow = new List<FlockerSharedGameData>();
		for (int i = 0; i < DIContainer.Player.SelectedFlockerList.Count; i++)
		{
			FlockerSharedGameData flocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, DIContainer.Player.SelectedFlockerList[i]);
			if (flocker != null)
			{
				flockersToShow.Add(flocker);
			}
		}

		for (int i = 0; i < m_FlockerTeamSlots.Count; i++)
		{
			if (m_FlockerTeamSlots[i] == null)
			{
				continue;
			}

			if (i >= flockersToShow.Count || flockersToShow[i] == null)
			{
				SetTeamSlotAsset(m_FlockerTeamSlots[i].transform, null);

				continue;
			}

			// The asset comes from the flocker asset provider by CharacterAssetName and is
			// instantiated, then parented and positioned by SetTeamSlotAsset.
			GameObject g = (GameObject)DIContainer.GetAssetProvider("AssetProviderFlockers").GetObject(flockersToShow[i].CharacterAssetName);
			g = Instantiate(g);
			SetTeamSlotAsset(m_FlockerTeamSlots[i].transform, g);

			ApplyTeamPositionSetup(flockersToShow[i].CharacterSize, g.transform, flockersToShow[i].CharacterAssetName);

			AssetController controller = g.GetComponent<AssetController>();

			if (controller != null)
				controller.SetModel(flockersToShow[i]);
		}

		// apply all other adjustements after all items have been applied
		for (int i = 0; i < m_FlockerTeamSlots.Count; i++)
		{
			if (m_FlockerTeamSlots[i] == null || i >= flockersToShow.Count || flockersToShow[i] == null)
			{
				continue;
			}

			ApplyTeamPositionSetupDependencies(flockersToShow[i].CharacterSize, m_FlockerTeamSlots[i].transform.GetChild(0), flockersToShow[i].CharacterAssetName);

		}
	}

	/// <summary>
	/// Destroys every existing child, iterating backwards, then parents the asset at the origin
	/// with unit scale and a 180 degree yaw and triggers "Relaxed" on its Animator.
	/// </summary>
	protected void SetTeamSlotAsset(Transform slot, GameObject asset)
	{
		if (slot == null)
			return;

		for (int i = slot.childCount - 1; i >= 0; i--)
		{
			Destroy(slot.GetChild(i).gameObject);
		}

		if (asset != null)
		{
			asset.transform.SetParent(slot);
			asset.transform.localPosition = Vector3.zero;
			asset.transform.localScale = Vector3.one;
			asset.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);

			Animator animator = asset.GetComponent<Animator>();
			if (animator != null)
			{
				animator.SetTrigger("Relaxed");
			}
		}
	}

	/// <summary>
	/// Each setup entry that matches is kept, so the last match in m_positionSetups wins. An entry
	/// matches when its size equals size, or when it is a Custom entry whose m_CharacterName starts
	/// customName, ignoring case; a Custom entry "red" matches "Red_Bird". The chosen offset passes
	/// through the parent's PositionSetupSlot. Without a match, target goes to the origin and keeps
	/// its scale.
	/// </summary>
	protected void ApplyTeamPositionSetup(CharacterSizeType size, Transform target, string customName = "")
	{
		PositionSetupPerBirdSize customResult = null;

		foreach (PositionSetupPerBirdSize result in m_positionSetups)
		{
			// if it's a flocker with custom position, check the name instead of the size
			if ((result.m_CharacterSize != size
				&& (result.m_CharacterSize != CharacterSizeType.Custom || !customName.ToLower().StartsWith(result.m_CharacterName.ToLower()))))
			{
				continue;
			}

			customResult = result;
		}

		if (customResult != null)
		{
			// apply dependency from Slot
			Vector3 adjusted = customResult.m_LocalPositionToApply;
			if (target.parent != null)
			{
				PositionSetupSlot setup = target.parent.GetComponent<PositionSetupSlot>();

				if (setup != null)
				{
					adjusted = setup.GetAdjustedLocalPosition(adjusted);
				}
			}

			target.localPosition = adjusted;
			target.localScale = Vector3.one * customResult.m_UniformScale;
		}
		else
		{
			target.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Uses the same matching and last-match rule as ApplyTeamPositionSetup and passes that offset,
	/// or zero without a match, to the parent slot's ApplyDependencies. It returns when the parent
	/// or its PositionSetupSlot is missing.
	/// </summary>
	protected void ApplyTeamPositionSetupDependencies(CharacterSizeType size, Transform target, string customName)
	{
		if (target.parent == null)
		{
			return;
		}

		PositionSetupSlot targetSetup = target.parent.GetComponent<PositionSetupSlot>();
		if (targetSetup == null)
		{
			return;
		}

		Vector3 customLocalPositionSetup = Vector3.zero;
		foreach (PositionSetupPerBirdSize result in m_positionSetups)
		{
			// if it's a flocker with custom position, check the name instead of the size
			if ((result.m_CharacterSize != size
				&& (result.m_CharacterSize != CharacterSizeType.Custom || !customName.ToLower().StartsWith(result.m_CharacterName.ToLower()))))
			{
				continue;
			}

			customLocalPositionSetup = result.m_LocalPositionToApply;
		}

		targetSetup.ApplyDependencies(customLocalPositionSetup);
	}

	private bool IsSortingNecessary(List<FlockerSharedGameData> flockers)
	{
		if (flockers.Count <= 1)
		{
			return false;
		}

		CharacterSizeType size = flockers[0].CharacterSize;
		for (int i = 1; i < flockers.Count; i++)
		{
			if (flockers[i].CharacterSize != size)
				return true;
		}

		return false;
	}

	private int SortFlockersBySize(string[] priority, string size1, string size2)
	{
		int size1Prio = 0;
		int size2Prio = 0;
		for (int i = 0; i < priority.Length; i++)
		{
			if (size1 == priority[i])
			{
				size1Prio = i;
			}

			if (size2 == priority[i])
			{
				size2Prio = i;
			}
		}

		return size1Prio.CompareTo(size2Prio);
	}

	/// <summary>
	/// Raises the transition flag and tweens from the default pose to the hotspot with the given
	/// LOD objects, without resetting input. The tween is cut at 0.5 progress and the end rotation
	/// snapped; the flag is cleared 0.2 seconds later through Invoke by method name.
	/// </summary>
	private IEnumerator MoveCameraToHotspot(Transform positionAtHotspot, List<MapLODObject> lodObjects = null)
	{
		if (MonoBehaviourRegistry.Instance != null && MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>() != null)
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;

		TownLODContainer lod = new TownLODContainer();
		lod.Inverted = false;
		lod.Objects = lodObjects;
		yield return StartCoroutine(TweenCameraLocal(m_defaultCameraPosition, 
			positionAtHotspot, 
			m_defaultCameraPosition.localEulerAngles, 
			positionAtHotspot.localEulerAngles, 
			false, 
			.5f, 
			lod));
		Invoke("DisableIsInMenuTransition", 0.2f);
	}

	void DisableIsInMenuTransition()
	{
		if (MonoBehaviourRegistry.Instance != null && MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>() != null)
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
	}

	/// <summary>
	/// Reverses MoveCameraToHotspot with an inverted LOD container, runs the tween to 0.975
	/// progress, resets input at the end, and clears the transition flag immediately afterwards.
	/// </summary>
	private IEnumerator MoveCameraFromHotspot(Transform positionAtHotspot, List<MapLODObject> lodObjects = null)
	{
		if (MonoBehaviourRegistry.Instance != null && MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>() != null)
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;

		TownLODContainer lod = new TownLODContainer();
		lod.Inverted = true;
		lod.Objects = lodObjects;
		yield return StartCoroutine(TweenCameraLocal(positionAtHotspot, m_defaultCameraPosition, positionAtHotspot.transform.localEulerAngles, m_defaultCameraPosition.localEulerAngles, true, 0.975f, lod));

		if (MonoBehaviourRegistry.Instance != null && MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>() != null)
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
	}

	/// <summary>
	/// Switches the map UI between its Town and CameraTransition substates and fires the matching
	/// Show or Hide trigger on its Animator.
	/// </summary>
	private void SetMapUIVisibility(bool visible)
	{
		UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		if (root == null)
			return;

		UIChild mapRoot = root.GetUiChildForState("Map");
		mapRoot.SetSubstate(visible ? "Town" : "CameraTransition");

		Animator anim = mapRoot.GetComponent<Animator>();
		anim.SetTrigger(visible ? "Show" : "Hide");
	}

	/// <summary>
	/// Reads the "town_scout_assetid" string list: the first entry is the asset id and an optional
	/// second entry is the provider. An empty second entry falls back to the flocker provider. A
	/// missing list, an empty list or an empty id logs an error and stops.
	/// </summary>
	private void LoadScoutAssetInfos()
	{
        List<string> info;
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetStringList("town_scout_assetid", out info))
        {
            DIContainer.Logger.Error(GetType(), "Unable to load the scout assetId from global balancing; not displaying scouts in town!");
            return;
        }
        
        if (info.Count <= 0)
        {
            DIContainer.Logger.Error(GetType(), "No scout asset infos specified; not displaying scouts in town!");
            return;
        }

        m_scoutAssetId = info[0];
        if (string.IsNullOrEmpty(m_scoutAssetId))
        {
            DIContainer.Logger.Error(GetType(), "No scout asset identifier specified; not displaying scouts in town!");
            return;
        }

        if (info.Count <= 1) 
            return;
        
        m_scoutAssetProvider = info[1];
        
        if (string.IsNullOrEmpty(m_scoutAssetProvider))
        {
            DIContainer.Logger.Warn(GetType(), "No scout asset provider specified; using AssetProviderFlockers.");    // The old asset provider for them
            m_scoutAssetProvider = "AssetProviderFlockers";
        }
	}

	/// <summary>
	/// Shows scouts and their exhaustion. The unlocked scout count comes from inventory, and an
	/// active clan scout perk shows the large scout at index 0 and adds one to the count. Regular
	/// scout i is shown when i is at most that count. Exhaustion compares the shown scouts from i
	/// onward with the scout currency.
	/// </summary>
	public void UpdateScoutsInTown()
	{
		if (m_scoutAssets == null || m_scoutAssets.Count <= 0)
		{
			return;
		}

		int scoutCount = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_scouts", string.Empty);

		int playerCurrentResourceAmount = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_scout", string.Empty);

		float timerValue = 0f;
		bool clanHasIncreasedScouts = DIContainer.Player.SocialEnvironment.CurrentClan != null
									  && DIContainer.Player.SocialEnvironment.CurrentClan.IsPerkActive("timer_clan_perk_scout_bonus", out timerValue, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainerLogic.InventoryService);

		// activate big scout based on clan perk
		m_scoutAssets[0].SetActive(clanHasIncreasedScouts);
		if (clanHasIncreasedScouts)
			++scoutCount;

		foreach (Animator exhaustionVfx in m_scoutExhaustionVFX)
		{
			if (exhaustionVfx != null)
				exhaustionVfx.SetBool("Visible", false);
		}

		bool exhaustionRequired = false;
		// With the perk, 2 unlocked scouts, 5 assets and currency 2, the count is 3. i = 0 and i =
		// 1 give 4 and 3, both above 2, so exhausted; i = 2 and i = 3 give 2 and 1, so not
		// exhausted.
		for (int i = clanHasIncreasedScouts ? 0 : 1; i < m_scoutAssets.Count; ++i)
		{
			if (m_scoutAssets[i] == null)
				continue;

			// With the perk, index 0 was already activated above.
			if(!clanHasIncreasedScouts || i > 0)
			{
				m_scoutAssets[i].SetActive(i <= scoutCount);
			}

			if (i <= scoutCount)
			{
				// A scout looks exhausted when the number of shown scouts from i onward exceeds the
				// scout currency, e.g. 2 shown, i = 1, currency 1: 2 > 1, exhausted.
				exhaustionRequired = (Mathf.Min(scoutCount, m_scoutAssets.Count - 1) + 1 - i) > playerCurrentResourceAmount;

				// set exhaustion on scout assets
				Animator exhaustionAnimator = m_scoutAssets[i].GetComponent<Animator>();
				if (exhaustionAnimator != null)
					StartCoroutine(SetBoolWhenActive(exhaustionAnimator, "IsExhausted", exhaustionRequired));

				// set exhaustion on vfx
				if (m_scoutExhaustionVFX != null && m_scoutExhaustionVFX.Count > i && m_scoutExhaustionVFX[i] != null)
					StartCoroutine(SetBoolWhenActive(m_scoutExhaustionVFX[i], "Visible", exhaustionRequired));
			}
		}
	}

	/// <summary>
	/// Waits until the animator's object is active in the hierarchy, for example after a transition
	/// shows town children, before setting the bool.
	/// </summary>
	private IEnumerator SetBoolWhenActive(Animator anim, string name, bool value)
	{
		if (anim == null)
			yield break;

		yield return new WaitUntil(() => anim.gameObject.activeInHierarchy);
		anim.SetBool(name, value);
	}

	/// <summary>
	/// Unlike SetInputActive, this also switches the PhysicsRaycaster on the input manager's
	/// object, when one exists.
	/// </summary>
	public void EnableInput(bool enabled)
	{
		m_inputManager.enabled = enabled;
		m_lookCamera.enabled = enabled;

		PhysicsRaycaster raycaster = m_inputManager.GetComponent<PhysicsRaycaster>();
		if (raycaster == null)
		{
			return;
		}

		raycaster.enabled = enabled;
	}

	public bool IsInputEnabled()
	{
		return m_inputManager.enabled;
	}

	/// <summary>
	/// Every direct child except one named "CameraSystem" is switched, so the town camera keeps
	/// running while content is hidden.
	/// </summary>
	public void SetChildrenActive(bool active)
	{
		foreach (Transform t in transform)
		{
			if (t.name == "CameraSystem")
				continue;

			t.gameObject.SetActive(active);
		}
	}

	/// <summary>
	/// Refreshes team slots, then scouts, then NPC slots.
	/// </summary>
	public void UpdateFlockerPlacement()
	{
		UpdateFlockerTeamInTown();
		UpdateScoutsInTown();
		UpdateNpcSlotsInTown();
	}

	/// <summary>
	/// Moves the motion tween's transform to the default pose, whereas Leave zeroes it.
	/// </summary>
	public void ResetLookCamera()
	{
		m_cameraMotionTween.transform.localPosition = m_defaultCameraPosition.localPosition;
		m_cameraMotionTween.transform.localEulerAngles = m_defaultCameraPosition.localEulerAngles;
		m_lookCamera.Reset();
	}

	/// <summary>
	/// A null banner hides the banner object; otherwise it is shown and its ClanBannerElement
	/// receives the data.
	/// </summary>
	public void SetClanBanner(ClanBanner banner)
	{
		if(banner == null)
		{
			m_clanBanner.gameObject.SetActive(false);
			return;
		}

		m_clanBanner.gameObject.SetActive(true);
		m_clanBanner.GetComponent<ClanBannerElement>().SetData(banner);
	}

	public void SetArenaVisibility(bool visible)
	{
		if (m_arenaObject == null)
			return;

		m_arenaObject.SetActive(visible);
	}

    /// <summary>
    /// Hint actions open their screens with forced set, skipping the input checks and, for fusion
    /// and evolution, the unlock checks; other hint types do nothing.
    /// </summary>
    public void ExecuteHintActionByType(HintActionType type)
    {
        switch(type)
        {
			case HintActionType.GoToTeam:
				OpenTeam(true);
				break;
			case HintActionType.GoToFusion:
				OpenFusion(true);
				break;
			case HintActionType.GoToEvolution:
				OpenEvolution(true);
				break;
			case HintActionType.GoToGacha:
				OpenGacha(true);
				break;
			case HintActionType.GoToClan:
				OpenClan(true);
				break;
        }
    }

    internal void LeaveMerchant()
    {
        m_inputManager.SetState(TownStates.Town);
    }
}
