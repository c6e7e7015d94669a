/*
 * Keeps one scout target's marker on the map canvas lined up with a world anchor and runs the
 * click flow that starts scouting it. SetModel must run first: it stores the model, sets lock
 * state and icon, moves the marker under the map UI marker root and creates the anchor under a
 * spawn or dungeon controller. Only then does LateUpdate project the anchor position into canvas
 * units each frame. Hotspot markers are kept in m_missions through factory callbacks and are
 * removed or destroyed together with this marker. DeleteScoutMarker is blocked while
 * m_currentlyScouting, m_ignoreDestroy or m_markedToRemove is set.
 */
using Chimera.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using MissionType = PELVAVIO.Shared.vLatest.BalancingData.MissionTemplateType;
public class ScoutTargetMarker : MonoBehaviour
{
	/// <summary>
	/// Set in SetModel from the UIRoot interface camera and used only for the first placement,
	/// through ViewportToScreenPoint.
	/// </summary>
	private Camera m_uiCam;
	/// <summary>
	/// Filled lazily by the MapCamera property, so GetSceneryCam returns null until MapCamera has
	/// been read at least once.
	/// </summary>
	private Camera m_mapCam;

	[SerializeField]
	private Image m_iconImage;
	[SerializeField]
	private UnityEvent OnMarkerClickedEvent;

	/// <summary>
	/// Resolved only when the map camera lookup succeeds; while it is null, LateUpdate skips the
	/// ZoomFactor update.
	/// </summary>
	private MapCameraController m_mapCameraController;
	private GameObject m_mapMarkerObject;
	private bool m_isInitalized;
	private RectTransform m_rect;
	private Animator m_anim;
	private Animator m_mapMarkerAnimator;
	private UIChild m_worldUiChild;
	private ScoutTargetSpawnPositionController m_spawnPositionController;
	private DungeonPositionController m_spawnPositionControllerDungeon;
	/// <summary>
	/// Set once DeleteScoutMarker has gone ahead, so later delete calls return early and clicks are
	/// ignored during the two-second destroy delay.
	/// </summary>
	private bool m_markedToRemove;
	/// <summary>
	/// Taken from the anchor in SetModel; SetWorldPos can overwrite it, and LateUpdate projects
	/// this value rather than the anchor's current position.
	/// </summary>
	private Vector3 m_worldPos = Vector3.zero;
	/// <summary>
	/// Divisor that turns screen pixels into canvas units; it stays 1 until LateUpdate copies the
	/// map canvas scale.
	/// </summary>
	private float m_uiBasicScaler = 1f;
	private bool m_currentlyScouting;
	/// <summary>
	/// Set when a click starts scouting and cleared only by SetReadyToDestroy; while true,
	/// DeleteScoutMarker does nothing and LateUpdate keeps tracking the marker.
	/// </summary>
	private bool m_ignoreDestroy;
	/// <summary>
	/// Hotspot markers owned by this marker; OnDestroy destroys their GameObjects.
	/// </summary>
	private List<ScoutTargetHotspotMarker> m_missions = new List<ScoutTargetHotspotMarker>();
	private List<BaseItemAsset> m_generatedLoot = new List<BaseItemAsset>();

	/// <summary>
	/// True means locked; it is refreshed from the scout target factory in UpdateLockState and
	/// OnClickMarker.
	/// </summary>
	private bool m_locked;

	public ScoutTargetSharedGameData Model { get; private set; }

	private Camera MapCamera
	{
		get
		{
			// A Unity object that compares equal to null makes the lookup run again, so each
			// access retries until CoreMapState returns a camera.
			if (m_mapCam == null)
			{
				m_mapCam = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().GetMapCamera();

				if (m_mapCam != null)
				{
					m_mapCameraController = m_mapCam.GetComponentInParent<MapCameraController>();
				}
			}

			return m_mapCam;
		}
	}

	public void PlayShow()
	{
		if (m_anim)
		{
			m_anim.SetTrigger("Show");
		}
	}

	public void SetVisible()
	{
		if (m_anim)
		{
			m_anim.SetTrigger("SetVisible");
		}

		// m_mapMarkerAnimator comes from GetComponent on the anchor, so the anchor trigger fires
		// only when an Animator is present there.
		if (m_mapMarkerAnimator != null)
		{
			m_mapMarkerAnimator.SetTrigger("Hide");
		}
	}

	public void SetImportant(bool important)
	{
		if (m_anim)
		{
			m_anim.SetBool("Important", important);
		}
	}

	public Camera GetUICam()
	{
		return m_uiCam;
	}

	public RectTransform GetRectTransform()
	{
		return m_rect;
	}

	public Camera GetSceneryCam()
	{
		return m_mapCam;
	}

	private void FinishScoutMarkerUnlock()
	{
		// Invoke finds the method by its name string, so DeactiveTransform has to keep that exact
		// name.
		Invoke("DeactiveTransform", 1.5f);
	}

	public void OnEnable()
	{
		// When OnEnable runs before SetModel, Model is null and nothing is triggered.
		if (Model != null && Model.Data != null && !Model.Data.IsScouted)
		{
			SetVisible();
			UpdateLockState();
		}
	}

	public void OnDestroy()
	{
		if (m_missions != null)
		{
			foreach (ScoutTargetHotspotMarker marker in m_missions)
			{
				if (marker != null)
				{
					Destroy(marker.gameObject);
				}
			}
		}
	}

	private void DeactiveTransform()
	{
		// Only direct children are deactivated; this GameObject stays active.
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The three Add variants differ only in the animator call made after registration: SetVisible,
	/// PlayShow or none.
	/// </summary>
	private void AddMission(ScoutTargetHotspotMarker mm)
	{
		AddMissionAndHide(mm);
		mm.SetVisible();
	}

	private void AddMissionAndShow(ScoutTargetHotspotMarker mm)
	{
		AddMissionAndHide(mm);
		mm.PlayShow();
	}

	private void AddMissionAndHide(ScoutTargetHotspotMarker mm)
	{
		if (mm == null)
		{
			return;
		}

		// Duplicates are not checked, so a marker passed twice is stored twice.
		m_missions.Add(mm);
	}

	/// <summary>
	/// Easter hotspots and hotspots without balancing never get a marker. Markers are registered
	/// through the factory callback without any show or visible trigger.
	/// </summary>
	private List<ScoutTargetHotspotMarker> GenerateMissions(List<ScoutTargetHotspotSharedGameData> hotspots)
	{
		List<ScoutTargetHotspotMarker> result = new List<ScoutTargetHotspotMarker>();

		foreach (ScoutTargetHotspotSharedGameData mission in hotspots)
		{
			if (mission.BalancingData == null || mission.BalancingData.MissionType == MissionType.EventCollectHotspot)
			{
				continue;
			}

			// The factory callback fills m_missions, while the returned list is built from the
			// factory's return values.
			var marker = DIContainer.ScoutTargetHotspotFactory.GenerateExistingMission(mission, this, AddMissionAndHide);

			if (marker)
			{
				result.Add(marker);
			}
		}

		return result;
	}

	private List<ScoutTargetHotspotMarker> CreateExistingMissions(bool showScoutTargets = false)
	{
		List<ScoutTargetHotspotMarker> result = new List<ScoutTargetHotspotMarker>();

		foreach (ScoutTargetHotspotSharedDataObject hotspot in Model.Data.ScoutTargetHotspots)
		{
			// Each shared data object is wrapped with the balancing provider so its mission type
			// and asset id can be checked.
			ScoutTargetHotspotSharedGameData mission = new ScoutTargetHotspotSharedGameData(hotspot, DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider);

			// The null-conditional lets a hotspot without balancing fall through to the logged
			// skip below.
			if (mission.BalancingData?.MissionType == MissionType.EventCollectHotspot)
			{
				continue;
			}

			if (mission == null)
			{
				Debug.LogError("hotspot data is null for " + hotspot.NameId);
			}
			else if (mission.BalancingData == null)
			{
				Debug.LogError("Balancing not set for " + hotspot.NameId);
				continue;
			}
			else if (String.IsNullOrEmpty(mission.BalancingData.AssetId))
			{
				// A missing AssetId is only logged; the marker is still generated.
				Debug.LogError("AssetID not set for " + hotspot.NameId);
			}

			var marker = DIContainer.ScoutTargetHotspotFactory.GenerateExistingMission(mission, this, mm =>
			{
				// showScoutTargets is captured, so every marker from this call gets the same
				// PlayShow or SetVisible treatment.
				if (showScoutTargets)
				{
					AddMissionAndShow(mm);
				}
				else
				{
					AddMission(mm);
				}
			});

			if (marker)
			{
				result.Add(marker);
			}
		}

		return result;
	}

	public void SetModel(ScoutTargetSharedGameData model, bool createScoutTargets, bool showScoutTargets = false)
	{
		// Model is assigned before the balancing check, so after an early return Model is set
		// while m_isInitalized stays false and LateUpdate returns at its first check.
		Model = model;
		var coreMapState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();

		if (m_anim == null)
		{
			// Fetched here because UpdateLockState below does nothing without an animator.
			m_anim = GetComponent<Animator>();
		}

		if (Model.BalancingData == null)
		{
			Debug.LogError("m_balancingData==null: " + Model.Data.NameId);
			return;
		}

		m_uiCam = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().m_InterfaceCamera;
		m_rect = GetComponent<RectTransform>();

		UpdateLockState();
		SetMarkerIcon();

		m_worldUiChild = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().GetUiChildForState("Map");
		m_rect.SetParent(m_worldUiChild.GetComponent<MapUI>().GetMarkerRoot());
		// Resets z after reparenting so the marker lies on the marker root's plane.
		m_rect.localPosition = new Vector3(m_rect.localPosition.x, m_rect.localPosition.y, 0);

		// Dungeons anchor to a DungeonPositionController and every other type to a
		// ScoutTargetSpawnPositionController, both looked up by SpawnLocationId.
		if (Model.BalancingData.MissionType != MissionType.Dungeon)
		{
			m_spawnPositionController = coreMapState.GetSpawnPositionController(model.Data.SpawnLocationId);
			if (!m_spawnPositionController)
			{
				DebugLog.Error("No spawn position controller found for \"" + Model.BalancingData.NameId + "\" at \"" + model.Data.SpawnLocationId + "\"!");
				return;
			}

			// The anchor is created only once, so a repeated SetModel keeps it under its first
			// parent.
			if (m_mapMarkerObject == null)
			{
				m_mapMarkerObject = new GameObject("ScoutTarget_WorldAnchor(" + Model.BalancingData.NameId + ")");
				// Passing false keeps the new object's local zero position, so the anchor sits
				// exactly on the controller's origin.
				m_mapMarkerObject.transform.SetParent(m_spawnPositionController.transform, false);
				m_mapMarkerAnimator = m_mapMarkerObject.GetComponent<Animator>();
			}
		}
		else if (Model.BalancingData.MissionType == MissionType.Dungeon)
		{
			m_spawnPositionControllerDungeon = coreMapState.GetDungeon(model.Data.SpawnLocationId);
			if (!m_spawnPositionControllerDungeon)
			{
				DebugLog.Error("No dungeon spawn position controller found for \"" + Model.BalancingData.NameId + "\" at \"" + model.Data.SpawnLocationId + "\"!");

				return;
			}
			if (m_mapMarkerObject == null)
			{
				m_mapMarkerObject = new GameObject("Dungeon_WorldAnchor(" + Model.BalancingData.NameId + ")");
				m_mapMarkerObject.transform.SetParent(m_spawnPositionControllerDungeon.transform, false);
			}
		}

		m_worldPos = m_mapMarkerObject.transform.position;

		// init map pos, first frame will itself init offscreen scorlling
		if (MapCamera != null)
		{
			// Viewport coordinates run from 0 to 1; for example (0.5, 0.5) divided by canvas scale
			// 2 gives (0.25, 0.25), which a UI camera covering 1920x1080 maps to (480, 270).
			Vector2 viewportPoint = MapCamera.WorldToViewportPoint(m_worldPos) / m_worldUiChild.CanvasScale;
			Vector2 screenPos = m_uiCam.ViewportToScreenPoint(viewportPoint);
			m_rect.anchoredPosition = screenPos;
		}

		m_rect.localScale = Vector3.one;

		if (createScoutTargets)
		{
			// Hotspot markers are created only when requested, after the anchor and position are
			// in place.
			CreateExistingMissions(showScoutTargets);
		}

		m_isInitalized = true;
	}

	public void UpdateLockState(bool skipHotspots = false)
	{
		// With no animator, the whole method is skipped and m_locked keeps its previous value.
		if (m_anim)
		{
			var locked = !DIContainer.ScoutTargetFactory.IsScoutTargetUnlocked(Model);
			SetLocked(locked);

			// Hidden when unlocked and already scouted; SteamEvent targets are always hidden, and
			// all other cases get Show.
			if (Model != null && ((IsScoutTargetUnlocked() && Model.Data.IsScouted) || Model.BalancingData.MissionType == MissionType.SteamEvent))
			{
				m_anim.SetTrigger("Hide");
			}
			else
			{
				m_anim.SetTrigger("Show");
			}

			// skipHotspots limits the update to this marker; otherwise each hotspot receives the
			// same locked flag.
			if (!skipHotspots)
			{
				foreach (var item in m_missions)
				{
					item.UpdateLockState(locked);
				}
			}
		}
	}

	public void ShowScouting()
	{
	}

	public void SetWorldPos(Vector3 pos)
	{
		m_worldPos = pos;
	}

	public Vector3 GetWorldPos()
	{
		return m_worldPos;
	}

	public Vector3 GetWorldForward()
	{
		if (m_mapMarkerObject != null)
		{
			// Rotates the anchor's up vector 90 degrees about X and drops x; an unrotated anchor
			// gives up (0,1,0), then (0,0,1), and the result is (0,0,1), which is not
			// renormalized.
			Vector3 forward = Quaternion.AngleAxis(90, new Vector3(1, 0, 0)) * m_mapMarkerObject.transform.up;

			return new Vector3(0, forward.y, forward.z);
		}

		return Vector3.forward;
	}

	public GameObject GetWorldAnchor()
	{
		return m_mapMarkerObject;
	}

	public void RemoveMission(ScoutTargetHotspotMarker mission)
	{
		if (m_missions.Contains(mission))
		{
			m_missions.Remove(mission);

			if (mission.Model == null)
			{
				Debug.LogError("mission Model is null");
			}
			else
			{
				if (mission.Model.BalancingData == null)
				{
					Debug.LogError("mission.Model.BalancingData is Null");
				}
			}

			if(Model == null)
			{
				Debug.LogError("model is null");
			}
		}

		// Deletion depends on the hotspot count in the shared data, not on m_missions.
		if (Model.Data.ScoutTargetHotspots.Count == 0)
		{
			DeleteScoutMarker();
		}
	}

	public void LateUpdate()
	{
		// LateUpdate runs after every Update of the frame, so positioning reads the map camera
		// after that frame's updates.
		if (!m_isInitalized)
		{
			Debug.LogError("not initalized");
			return;
		}

		if (MapCamera == null)
		{
			Debug.LogError("MapCamera is null");
			return;
		}

		if (Model == null || Model.Data == null)
		{
			DeleteScoutMarker();
			return;
		}

		// Tracking runs only while the target is unscouted, locked, or in a scouting sequence
		// started by a click.
		if (m_ignoreDestroy || !Model.Data.IsScouted || !IsScoutTargetUnlocked())
		{
			if(m_worldUiChild != null)
			{
				m_uiBasicScaler = m_worldUiChild.CanvasScale;
			}

			// Screen pixels divided by canvas scale give canvas units; for example (960, 540) at
			// scale 1.5 becomes (640, 360).
			Vector2 viewportPoint = (Vector2)MapCamera.WorldToScreenPoint(m_worldPos) / m_uiBasicScaler;
			m_rect.anchoredPosition = viewportPoint;

			if (m_mapCameraController != null)
			{
				m_anim.SetFloat("ZoomFactor", m_mapCameraController.GetZoom());
			}

			DateTime despawnTime;
			// The despawn check runs only inside this branch, so a scouted, unlocked target is not
			// despawned here.
			if (Model.TryGetScoutTargetDespawnTime(DIContainer.Player.Inventory,
			                                       DIContainer.TimingService,
			                                       DIContainerLogic.InventoryService,
			                                       out despawnTime))
			{
				if (DIContainer.TimingService.IsAfter(despawnTime))
				{
					DeleteScoutMarker();
				}
			}
		}
	}

	public void DeleteScoutMarker()
	{
		if (m_currentlyScouting ||
		    m_ignoreDestroy ||
		    m_markedToRemove)
		{
			return;
		}

		if (m_anim)
		{
			// The Hide trigger gets the two seconds before Destroy to play.
			m_anim.SetTrigger("Hide");
		}

		Destroy(gameObject, 2f);
		m_markedToRemove = true;

		if (DIContainer.GetPlayerProfile() != null)
		{
			// Removes this target's data from the player's list, so it no longer counts as a
			// current scout target.
			List<ScoutTargetSharedDataObject> difficultyList = DIContainer.Player.Data.ScoutTargetDataObjectList;

			if (difficultyList != null)
			{
				difficultyList.Remove(Model.Data);
			}
		}

		// m_missions is copied first so the loop stays valid even if a marker's Remove changes
		// m_missions, as RemoveMission does.
		List<ScoutTargetHotspotMarker> missionsBuffer = new List<ScoutTargetHotspotMarker>();

		foreach (ScoutTargetHotspotMarker mission in m_missions)
		{
			missionsBuffer.Add(mission);
		}

		foreach (ScoutTargetHotspotMarker marker in missionsBuffer)
		{
			marker.Remove();
		}

		Destroy(m_mapMarkerObject);

		// Once this marker is gone, CoreMapState schedules the next scout target server call.
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().SheduleNextScoutTargetServerCall();
	}

	public ScoutTargetSpawnPositionController GetSpawnPositionController()
	{
		return m_spawnPositionController;
	}

	/// <summary>
	/// The checks run in order: pending removal, map state and input lock, first-touch dialog,
	/// navigation, lock, scouted state and scout currency; only when all pass does scouting start.
	/// </summary>
	public void OnClickMarker()
	{
		if (m_markedToRemove)
		{
			return;
		}

		UIRoot uIRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();

		if (uIRoot.CurrentState != "Map" || uIRoot.IsInputLockedInBaseState)
		{
			return;
		}

		// Clicks are ignored while any MapMarkerFirstTouched dialog is still registered.
		if ((DIContainer.Player.DialogRegistry.ContainsKey(DialogTrigger.MapMarkerFirstTouched)) && (DIContainer.Player.DialogRegistry[DialogTrigger.MapMarkerFirstTouched].Count > 0))
		{
			return;
		}

		UIChild mapUIChild = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().GetUiChildForState("Map");
		// The Island substate and Show trigger are applied before the remaining checks, so later
		// rejections still leave the map UI switched.
		mapUIChild.SetSubstate("Island");
		Animator animator = mapUIChild.GetComponent<Animator>();
		animator.SetTrigger("Show");
		animator.ResetTrigger("Island");
		MapUI mapUi = mapUIChild.GetComponent<MapUI>();

		if (mapUi.IsNavigationHidden() && mapUi.IsTownButtonAvailable())
		{
			return;
		}

		// Refreshes m_locked directly, without the animator triggers that UpdateLockState fires.
		SetLocked(!DIContainer.ScoutTargetFactory.IsScoutTargetUnlocked(Model));
		if (!IsScoutTargetUnlocked())
		{
			bool hasStoryQuest = false;

			// Only the presence of any story quest matters; it opens the Story quest details.
			foreach (QuestSharedGameData quest in DIContainer.Player.QuestLog.Quests)
			{
				if (quest.BalancingData.QuestType == PELVAVIO.Shared.vLatest.BalancingData.QuestType.Story)
				{
					hasStoryQuest = true;
					break;
				}
			}
			if (hasStoryQuest)
			{
				MonoBehaviourRegistry.Instance.GetMonoBehaviour<QuestLogUIElement>().OpenQuestDetails("Story");
			}
			return;
		}

		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().CurrentState != "Map")
		{
			DebugLog.Log("clicked marker while at wrong state " + MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().CurrentState);
			return;
		}

		if (Model.Data.IsScouted)
		{
			DebugLog.Error("already scouted");
			animator.SetTrigger("Hide");
			return;
		}

		// Zero or less scout currency opens the scout energy shop; if UIRoot, the Shop child or
		// its ShopInvoker is missing, the missing-currency info asking for one item is shown
		// instead.
		if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_scout", string.Empty) <= 0)
		{
			Requirement scoutRequirement = new Requirement
			{
				RequirementType = RequirementType.HaveItem,
				NameId = "item_currency_scout",
				Value = 1
			};

			var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();

			if (uiRoot == null)
			{
				UIRoot.ShowMissingCurrencyInfo(scoutRequirement, false);

				return;
			}

			var uiChild = uiRoot.GetUiChildForState("Shop");

			if (uiChild == null)
			{
				UIRoot.ShowMissingCurrencyInfo(scoutRequirement, false);

				return;
			}

			var shopInvoker = uiChild.GetComponent<ShopInvoker>();

			if (shopInvoker == null)
			{
				UIRoot.ShowMissingCurrencyInfo(scoutRequirement, false);

				return;
			}

			shopInvoker.OpenShopWithComment("shop_scoutenergy", "shop_basicmessage_scoutenergy_initial_forced_01");

			return;
		}

		CoreMapState cms = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();

		// Set before the event and the sequence so that deletion, including the LateUpdate despawn
		// path, is held off until SetReadyToDestroy.
		m_ignoreDestroy = true;

		if (OnMarkerClickedEvent != null)
		{
			OnMarkerClickedEvent.Invoke();
		}

		cms.m_scoutingSequenceController.ExecuteScoutSequence(false, this);
	}

	public List<ScoutTargetHotspotMarker> GenerateScoutTargetHotspots(List<ScoutTargetHotspotSharedGameData> hotspots)
	{
		return GenerateMissions(hotspots);
	}

	public List<ScoutTargetHotspotMarker> GetMissions()
	{
		return m_missions;
	}

	public DungeonPositionController GetSpawnPositionControllerDungeon()
	{
		return m_spawnPositionControllerDungeon;
	}

	public void SetScouting(bool scouting)
	{
		m_currentlyScouting = scouting;
	}

	public void PlayHide()
	{
		if (IsScouted())
		{
			return;
		}

		m_anim.SetTrigger("Hide");
	}

	public bool IsScouted()
	{
		// With no model, the target counts as unscouted.
		return Model != null ? Model.Data.IsScouted : false;
	}

	public void PlayShowIfNotScouted()
	{
		if (IsScouted())
		{
			return;
		}

		if (m_anim != null)
		{
			m_anim.SetTrigger("Show");
		}
	}

	public void SetMissionVisibility(bool visible)
	{
		foreach (ScoutTargetHotspotMarker item in m_missions)
		{
			if (visible)
			{
				item.SetVisible();
			}
			else
			{
				item.PlayHide();
			}
		}
	}

	public void SetMissionInteractivity(bool interactable)
	{
		AnimatedButton button = null;

		foreach (ScoutTargetHotspotMarker mission in m_missions)
		{
			button = mission.GetComponent<AnimatedButton>();

			// Missions without an AnimatedButton are skipped.
			if (button == null)
			{
				continue;
			}

			button.interactable = interactable;
		}
	}

	public void SetGeneratedLoot(List<BaseItemAsset> loot)
	{
		// The list is copied, so later changes to the caller's list do not affect this marker.
		m_generatedLoot = new List<BaseItemAsset>(loot);
	}

	public void InstantlyCollectGeneratedLoot()
	{
		foreach (ScoutTargetHotspotMarker mission in m_missions)
		{
			// Each mission collects its visual loot before the generated loot is resolved.
			mission.InstantlyCollectVisualLoot();
		}

		if (m_generatedLoot == null)
		{
			return;
		}

		// Iterating backwards keeps the remaining indices valid when RemoveAt drops entries.
		for (int i = m_generatedLoot.Count - 1; i >= 0; i--)
		{
			// Sometimes the LootQuestMarker's are destroyed together with the missions
			// Unexpectedly the code does not remove the references of the destroyed objects
			if (m_generatedLoot[i] == null)
			{
				m_generatedLoot.RemoveAt(i);

				continue;
			}

			m_generatedLoot[i].InstantResolveCollection();
		}
	}

	public void AddGeneratedLoot(List<BaseItemAsset> loot)
	{
		m_generatedLoot.AddRange(loot);
	}

	private void SetMarkerIcon()
	{
		// if island is event, find yet available ID
		if (Model.BalancingData.MissionType == MissionType.Event)
		{
			// Stopping by name first leaves at most one name-started icon coroutine waiting.
			StopCoroutine("SetEventMarkerIcon");
			StartCoroutine("SetEventMarkerIcon");

			return;
		}

		// Only an exactly empty asset id keeps the default sprite.
		if (Model.BalancingData.MarkerIconAssetID == string.Empty)
		{
			// no assetID = no sprite sheet = keep default sprite
			return;
		}

		if (m_iconImage == null)
		{
			return;
		}

		m_iconImage.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(Model.BalancingData.MarkerIconAssetID) as Sprite;
	}

	private IEnumerator SetEventMarkerIcon()
	{
		EventStateSetup currentEventStateSetup = DIContainer.Player.SocialEnvironment.EventEnvironment.EventStateSetup;

		// WaitWhile checks once per frame until the event's asset completion state reaches
		// Completed.
		yield return new WaitWhile(()=> currentEventStateSetup.m_AssetCompletionState != AssetCompletionState.Completed);

		// Provider and object names are built from AssetBaseId; with AssetBaseId X they are
		// AssetProviderX and Event_X_Icon_Circle.
		Sprite eventIcon = DIContainer
			.GetAssetProvider("AssetProvider" + currentEventStateSetup.m_EventBalanicng.AssetBaseId)
			.GetObject("Event_" + currentEventStateSetup.m_EventBalanicng.AssetBaseId + "_Icon_Circle") as Sprite;

		if (m_iconImage != null)
		{
			m_iconImage.sprite = eventIcon;
		}
	}

	internal void SetReadyToDestroy()
	{
		// This also drops the m_ignoreDestroy condition in LateUpdate's tracking check.
		m_ignoreDestroy = false;
	}

	internal bool IsScoutTargetUnlocked()
	{
		return !m_locked;
	}

	internal void SetLocked(bool locked)
	{
		// This only stores the flag; no animator trigger is fired.
		m_locked = locked;
	}
}
