/*
 * Runs a timed map scouting cutscene: a scout object flies from a start point to an apex near a
 * target while the map camera follows it. Time then slows while new hotspots and loot are
 * revealed, the scout flies off, and the marker's loot, dialogs and tutorial are handled.
 * ExecuteScoutSequenceCoroutine runs the start, special-animation, reveal and impact phases
 * strictly in order, then starts the leveling phase without waiting for it. The scout container
 * has one motion tween and one rotation tween, which each phase reconfigures by copying a template
 * captured in Start. SetTargetPosition places the target and start transforms that every later
 * phase reads. Waits use unscaled time so they keep real speed during slow motion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

using PELVAVIO.Client.Loot;
using TMPro;
using Chimera.UI;

/// <summary>
/// This class controlls the different scouting phases
/// </summary>
public class ScoutingSequenceControllerLegacy : MonoBehaviour
{
	[SerializeField] private GameObject m_scoutContainer = null;
	[SerializeField] private Transform m_startTransform = null;
	[SerializeField] private Transform m_startWithSpecialAnimationTransform = null;
	[SerializeField] private Transform m_apexTransform = null;
	[SerializeField] private Transform m_targetTransform = null;
	/// <summary>
	/// Zoom factor passed to the camera controller for the flight from apex toward the target, over
	/// the whole follow-tween duration.
	/// </summary>
	[SerializeField] private float m_zoomAfterApexFactor = 1f;
	/// <summary>
	/// Zoom factor used while the camera moves to the start position at the beginning of the
	/// sequence.
	/// </summary>
	[SerializeField] private float m_zoomBeforeApexFactor = 0;
	[SerializeField] private Animator m_animator = null;
	[SerializeField] public MapCameraController m_cameraController = null;
	[SerializeField] private AnimationCurve m_zoomOutAnimationCurve = null;
	[SerializeField] private AnimationCurve m_zoomInAnimationCurve = null;
	[SerializeField] private float m_timeForCameraMovementTowardsStartPosition = 0.5f;
	/// <summary>
	/// Measured in unscaled seconds from the start of the flight; it is compared with the first
	/// flight's duration to decide whether slow motion begins during or after that flight.
	/// </summary>
	[SerializeField] private float m_timeTillSlowMotionStarts = 0.75f;
	[SerializeField] private float m_delayFromApexToFirstReveal = 0.25f;
	[SerializeField] private float m_impactExecutionTime = 0.33f;
	/// <summary>
	/// Scales the summed per-rarity reveal times when sizing the camera's flight toward the target.
	/// </summary>
	[SerializeField] private float m_hotspotRevealSlowMotionAdjustmentFactor = 0.1f;
	/// <summary>
	/// Indexed by rarity minus one. Rarities beyond the list's end fall back to one second.
	/// </summary>
	[SerializeField] private List<float> m_spawnTimesForRarity = new List<float>();

	/// <summary>
	/// Tweens on the scout container itself, overwritten field by field from the start and apex
	/// templates in each phase.
	/// </summary>
	private CHMotionTween m_scoutContainerMotionTween = null;
	private CHRotationTween m_scoutContainerRotationTween = null;

	// scout container tween
	private CHMotionTween m_startMotionTweenTemplate = null;
	private CHRotationTween m_startRotationTweenTemplate = null;
	private CHMotionTween m_startWithSpecialAnimationMotionTweenTemplate = null;

	// scout tween
	private CHMotionTween m_apexMotionTweenTemplate = null;
	private CHRotationTween m_apexRotationTweenTemplate = null;

	// camera follow tween
	[SerializeField] private CHMotionTween m_cameraFollowMotionTween = null;

	/// <summary>
	/// Cached with its initial pivot X so SetTargetPosition can mirror the pivot when the target
	/// lies to the left of the start.
	/// </summary>
	private RectTransform m_apexRectTransform = null;
	private float m_initialApexPivotX = 0;

	// Target position dummy
	public Transform m_TargetPositionDummy = null;

	/// <summary>
	/// Start copies this position onto the start transforms, so the flight always begins from this
	/// anchor.
	/// </summary>
	[SerializeField] private Transform m_anchoredStartTransform = null;

	// List of all assets that should be auto collected
	private List<BaseItemAsset> m_autoCollectAssets = new List<BaseItemAsset>();

	/// <summary>
	/// Taken from the registry if one exists, otherwise instantiated from the prefab; it switches
	/// slow motion on and off.
	/// </summary>
	private TimeScaleMgr m_timeScaleMgr = null;
	[SerializeField] private TimeScaleMgr m_timeScaleMgrPrefab = null;

	/// <summary>
	/// Read in LateUpdate; set when the start phase begins and cleared when the main sequence
	/// coroutine ends.
	/// </summary>
	private bool m_followCamera = false;
	/// <summary>
	/// True only while the first flight plays, until the container is reparented to the apex.
	/// </summary>
	private bool m_refreshApexPos = false;

	/// <summary>
	/// Caches tween templates from the start and apex objects and the container's own tweens. Later
	/// phases dereference these without null checks, so each object must carry the expected
	/// components.
	/// </summary>
	private void Start()
	{
		m_startMotionTweenTemplate = m_startTransform.GetComponent<CHMotionTween>();
		m_scoutContainerMotionTween = m_scoutContainer.GetComponent<CHMotionTween>();
		m_scoutContainerRotationTween = m_scoutContainer.GetComponent<CHRotationTween>();
		m_apexMotionTweenTemplate = m_apexTransform.GetComponent<CHMotionTween>();
		m_startRotationTweenTemplate = m_startTransform.GetComponent<CHRotationTween>();
		m_apexRotationTweenTemplate = m_apexTransform.GetComponent<CHRotationTween>();

		if (m_startWithSpecialAnimationTransform != null)
		{
			m_startWithSpecialAnimationMotionTweenTemplate = m_startWithSpecialAnimationTransform.GetComponent<CHMotionTween>();
			m_startWithSpecialAnimationTransform.position = m_anchoredStartTransform.position;
		}

		m_startTransform.position = m_anchoredStartTransform.position;

		m_animator = GetComponent<Animator>();

		m_timeScaleMgr = MonoBehaviourRegistry.Instance.GetMonoBehaviour<TimeScaleMgr>();

		if (m_timeScaleMgr == null)
		{
			m_timeScaleMgr = Instantiate(m_timeScaleMgrPrefab);
		}

		m_apexRectTransform = m_apexTransform.GetComponent<RectTransform>();
		m_initialApexPivotX = m_apexRectTransform.pivot.x;

		// Kept hidden until ExecuteStartScoutPhase positions and activates it.
		m_scoutContainer.gameObject.SetActive(false);
	}

	/// <summary>
	/// Must run before a sequence. The start transform keeps only the yaw of a look-rotation toward
	/// the target. For example, a target straight along +X from the start gives a yaw of 90 with
	/// pitch and roll of 0.
	/// </summary>
	public void SetTargetPosition(Vector3 targetPosition)
	{
		// Changing the position of the target transform
		m_targetTransform.position = targetPosition;

		// Changing the rotation of the start transform to something more realistic
		m_startTransform.localEulerAngles = Vector3.Scale(new Vector3(0.0f, 1.0f, 0.0f), Quaternion.LookRotation(m_targetTransform.position - m_startTransform.position).eulerAngles);

		// camera follow
		m_cameraFollowMotionTween.transform.position = m_startTransform.position;

		// UP is away from earth according to the given target. Z axis should have the same rotational value
		m_targetTransform.up = (new Vector3(0, targetPosition.y, targetPosition.z) - new Vector3(0, -400, 0)).normalized;

		// Keeps the X and Z angles produced by the up assignment and replaces Y with the start
		// yaw, so the target shares the start's heading.
		m_targetTransform.localEulerAngles = Vector3.Scale(new Vector3(1.0f, 0.0f, 1.0f), m_targetTransform.localEulerAngles) + Vector3.Scale(new Vector3(0.0f, 1.0f, 0.0f), m_startTransform.localEulerAngles);
		
		// Resetting the scout position
		m_scoutContainer.transform.position = m_startTransform.position;
		// Resetting here means a fresh sequence always starts hidden at the start point.
		m_scoutContainer.gameObject.SetActive(false);

		// Recalculating the apex position
		m_apexRectTransform.pivot = new Vector2(m_targetTransform.position.x < m_startTransform.position.x ? 1 - m_initialApexPivotX : m_initialApexPivotX, m_apexRectTransform.pivot.y);
	}

	public void Update()
	{
		// Active only between the start phase and the reparenting to the apex.
		if (m_refreshApexPos && m_scoutContainerMotionTween.IsPlaying)
		{
			m_scoutContainerMotionTween.GetMoveDistance();
		}
	}

	public void LateUpdate()
	{
		// Runs every frame while the flag is set, snapping the map camera to the follow tween's
		// current position.
		if (m_followCamera)
		{
			m_cameraController.SetCameraToPoint(m_cameraFollowMotionTween.transform.position);
		}
	}

	/// <summary>
	/// Fire-and-forget entry point. Callers that need to wait for the sequence should yield on
	/// ExecuteScoutSequenceCoroutine instead.
	/// </summary>
	public void ExecuteScoutSequence(bool withPreview, ScoutTargetMarker marker, List<ScoutTargetHotspotMarker> newHotspots, List<ScoutTargetHotspotSharedGameData> allHotspotDatas)
	{
		StartCoroutine(ExecuteScoutSequenceCoroutine(withPreview, marker, newHotspots, allHotspotDatas));
	}

	public IEnumerator ExecuteScoutSequenceCoroutine(bool withPreview, ScoutTargetMarker marker, List<ScoutTargetHotspotMarker> newHotspots, List<ScoutTargetHotspotSharedGameData> allHotspotDatas)
	{
		MapUI ui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>();

		// Lock input
		ContentLoader loader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();

		if (loader != null)
		{
			// Input stays disabled while the four awaited phases run.
			loader.m_LoadingChain.EnableInputInstantly(false);
		}

		yield return StartCoroutine(ExecuteStartScoutPhase(marker));

		yield return StartCoroutine(ExecuteSpecialAnimationPhase(withPreview, newHotspots, allHotspotDatas));

		yield return StartCoroutine(ExecuteRevealHotspotsPhase(marker, newHotspots, allHotspotDatas));

		yield return StartCoroutine(ExecuteImpactPhase());

		// Not awaited, so the camera update and input unlock below happen right after the impact
		// phase while leveling continues. The leveling phase locks input again around its tutorial
		// guide.
		StartCoroutine(ExecuteLevelingPhase(marker, newHotspots));

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapCameraController>().UpdateCameraToCurrentState();

		// unlock input
		ui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>();

		if (loader != null)
		{
			loader.m_LoadingChain.EnableInputInstantly(true);
		}

		// Stops LateUpdate from pinning the camera, so the camera is free again once this
		// coroutine ends.
		m_followCamera = false;
	}

	/// <summary>
	/// Does all of its setup at once and finishes without waiting. The next phase waits for the
	/// flight that this phase starts.
	/// </summary>
	public IEnumerator ExecuteStartScoutPhase(ScoutTargetMarker marker)
	{
		MapUI ui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>();

		// Do not connect these lines to one liners, since it may potentially be NULL
		m_scoutContainer.transform.position = m_startTransform.position;
		// Positioning before activation keeps the container from appearing for a frame at its
		// previous location.
		m_scoutContainer.SetActive(true);

		// Play animation (if animator attached)
		if (m_animator != null)
		{
			m_animator.SetTrigger("Shoot");
		}

		// Only active markers are found; every marker except the scouted one is hidden for the
		// cutscene.
		ScoutTargetMarker[] markers = FindObjectsOfType<ScoutTargetMarker>();

		foreach (ScoutTargetMarker otherMarker in markers)
		{
			if (otherMarker == marker)
			{
				// Skip self
				continue;
			}

			otherMarker.PlayHide();
		}

		// Copies the start template into the container's motion tween, because that same tween is
		// reused later with the apex template.
		m_scoutContainerMotionTween.m_DurationInSeconds = m_startMotionTweenTemplate.m_DurationInSeconds;
		m_scoutContainerMotionTween.m_AnimationCurve = m_startMotionTweenTemplate.m_AnimationCurve;
		m_scoutContainerMotionTween.m_AnimationCurvesPerAxis = m_startMotionTweenTemplate.m_AnimationCurvesPerAxis;
		m_scoutContainerMotionTween.m_EndTransform = m_startMotionTweenTemplate.m_EndTransform;
		m_scoutContainerMotionTween.m_StartTransform = m_startMotionTweenTemplate.m_StartTransform;

		// Local offset modifications
		m_scoutContainerMotionTween.m_StartOffset = m_startMotionTweenTemplate.m_StartOffset;
		m_scoutContainerMotionTween.m_EndOffset = m_startMotionTweenTemplate.m_EndOffset;

		// Local coordinate toggle
		m_scoutContainerMotionTween.m_UseLocalPosition = m_startMotionTweenTemplate.m_UseLocalPosition;

		// Rotation tween adjustments
		m_scoutContainerRotationTween.m_DurationInSeconds = m_startRotationTweenTemplate.m_DurationInSeconds;
		m_scoutContainerRotationTween.m_AnimationCurve = m_startRotationTweenTemplate.m_AnimationCurve;
		m_scoutContainerRotationTween.m_AnimationCurvesPerAxis = m_startRotationTweenTemplate.m_AnimationCurvesPerAxis;
		m_scoutContainerRotationTween.m_StartRotation = m_startRotationTweenTemplate.m_StartRotation;
		m_scoutContainerRotationTween.m_EndRotation = m_startRotationTweenTemplate.m_EndRotation;
		m_scoutContainerRotationTween.m_StartRotationTransform = m_startRotationTweenTemplate.m_StartRotationTransform;
		m_scoutContainerRotationTween.m_EndRotationTransform = m_startRotationTweenTemplate.m_EndRotationTransform;
		m_scoutContainerRotationTween.m_NotUseLocalRotation = m_startRotationTweenTemplate.m_NotUseLocalRotation;

		// Handle the camera tween
		m_cameraFollowMotionTween.m_StartTransform = null;
		// The follow object is placed at the current camera center and moves to the start at a
		// speed rather than over a fixed duration.
		m_cameraFollowMotionTween.m_Timing = CHMotionTween.TimingTypes.UnitsPerSecond;
		m_cameraFollowMotionTween.transform.position = m_cameraController.GetCameraCenterPositionOnMap();
		m_cameraFollowMotionTween.m_EndTransform = m_startTransform;
		m_cameraFollowMotionTween.Play();
		m_followCamera = true;

		// Runs in parallel with the flight; its duration matches the wait at the top of the
		// special-animation phase.
		StartCoroutine(m_cameraController.SetZoomOverTime(m_zoomBeforeApexFactor, m_timeForCameraMovementTowardsStartPosition, m_zoomOutAnimationCurve, true));
		SpawnStartScoutingTextPopup(m_targetTransform.gameObject);

		m_scoutContainerMotionTween.Play();
		m_scoutContainerRotationTween.Play();
		// Set after Play so Update sees a playing tween.
		m_refreshApexPos = true;
		yield break;
	}

	/// <summary>
	/// Waits out the camera's move to the start, then retargets the camera toward the target and
	/// starts slow motion at m_timeTillSlowMotionStarts. The container ends up parented to the apex
	/// either way.
	/// </summary>
	public IEnumerator ExecuteSpecialAnimationPhase(bool useSpecialAnimationPhase, List<ScoutTargetHotspotMarker> newHotspots, List<ScoutTargetHotspotSharedGameData> allHotspotDatas)
	{
		if (useSpecialAnimationPhase)
		{
		}

		// Wait for the "default camera movement"
		float timeToWait = m_timeForCameraMovementTowardsStartPosition;

		while (timeToWait > 0)
		{
			timeToWait -= Time.unscaledDeltaTime;
			yield return null;
		}

		// Sums the reveal waits for all hotspot data, using the same rarity lookup as the reveal
		// phase.
		float accumulatedWaitTime = 0.0f;

		// Determine the overall amount of time that will pass (until every loot popup has been shown)
		foreach (ScoutTargetHotspotSharedGameData newHotspot in allHotspotDatas)
		{
			accumulatedWaitTime += GetTimeToWaitForHotspotRarity(newHotspot.BalancingData.Rarity);
		}

		// Prepare tween to fly to the first reveal
		m_cameraFollowMotionTween.m_StartTransform = null;
		m_cameraFollowMotionTween.m_Timing = CHMotionTween.TimingTypes.Duration;
		m_cameraFollowMotionTween.m_EndTransform = m_targetTransform;
		// Example: reveal waits of 1 and 2 (sum 3) with factor 0.1, apex duration 1, delay 0.25,
		// first flight 1.5 and slow motion at 0.75 give 0.3 + 1 + 0.25 + 1.5 - 0.75 = 2.3 seconds.
		m_cameraFollowMotionTween.m_DurationInSeconds = (accumulatedWaitTime * m_hotspotRevealSlowMotionAdjustmentFactor) + m_apexMotionTweenTemplate.m_DurationInSeconds + m_delayFromApexToFirstReveal + m_scoutContainerMotionTween.m_DurationInSeconds - m_timeTillSlowMotionStarts;

		m_cameraFollowMotionTween.Play();
		StartCoroutine(m_cameraController.SetZoomOverTime(m_zoomAfterApexFactor, m_cameraFollowMotionTween.m_DurationInSeconds, m_zoomInAnimationCurve, true));

		// Slow motion begins before the flight ends. With 0.75 and a camera wait of 0.5 already
		// spent, only 0.25 more seconds pass before slow motion starts.
		if (m_timeTillSlowMotionStarts < m_scoutContainerMotionTween.m_DurationInSeconds)
		{
			timeToWait = m_timeTillSlowMotionStarts - m_timeForCameraMovementTowardsStartPosition;

			while (timeToWait > 0)
			{
				timeToWait -= Time.unscaledDeltaTime;
				yield return null;
			}

			// Start slow motion
			m_timeScaleMgr.ScoutSetSlowMotion(true);

			while (m_scoutContainerMotionTween.IsPlaying)
			{
				yield return null;
			}

			m_refreshApexPos = false;
			// Reparenting with a zero local position pins the container to the apex, which is why
			// the refresh flag is cleared first.
			m_scoutContainer.transform.parent = m_apexTransform;
			m_scoutContainer.transform.localPosition = Vector3.zero;
		}
		else
		{
			// Here the flight ends first. With slow motion at 2.0 and a flight of 1.5, slow motion
			// starts 0.5 unscaled seconds after the flight finishes.
			float timeToWaitAfterCharacterFly = m_timeTillSlowMotionStarts - m_scoutContainerMotionTween.m_DurationInSeconds;

			// No need to wait till the character reaches the target position, fly there and refresh the apex parent.
			while (m_scoutContainerMotionTween.IsPlaying)
			{
				yield return null;
			}

			m_refreshApexPos = false;
			m_scoutContainer.transform.parent = m_apexTransform;
			m_scoutContainer.transform.localPosition = Vector3.zero;

			// Wait for the remaining time
			while (timeToWaitAfterCharacterFly > 0)
			{
				timeToWaitAfterCharacterFly -= Time.unscaledDeltaTime;
				yield return null;
			}

			// Start slow motion
			m_timeScaleMgr.ScoutSetSlowMotion(true);
		}
	}

	/// <summary>
	/// Reveals hotspots in the order of allHotspotDatas, waiting each one's rarity time in unscaled
	/// seconds. It then ends slow motion and starts the second flight using the apex templates.
	/// </summary>
	public IEnumerator ExecuteRevealHotspotsPhase(ScoutTargetMarker marker, List<ScoutTargetHotspotMarker> newHotspots, List<ScoutTargetHotspotSharedGameData> allHotspotDatas)
	{
		// Wait for the "delay"
		float timeToWait = m_delayFromApexToFirstReveal;

		while (timeToWait > 0)
		{
			timeToWait -= Time.unscaledDeltaTime;
			yield return null;
		}

		// Show all the hotspots
		int lootCollectionIndex = 0;
		foreach (ScoutTargetHotspotSharedGameData newHotspot in allHotspotDatas)
		{
			timeToWait = GetTimeToWaitForHotspotRarity(newHotspot.BalancingData.Rarity);

			// Collect hotspots have no marker to show; their loot is spawned around the scouted
			// marker instead.
			if (newHotspot.BalancingData.MissionType == MissionTemplateType.Collect)
			{
				List<IInventoryItemSharedGameData> lootItems = DIContainerLogic.LootService.GetItemsFromLoot(newHotspot.Data.DroppedLoot, false);

				if (marker != null)
				{
					StartCoroutine(CreateVisualLoot(marker, lootItems, newHotspot.BalancingData.Rarity, lootCollectionIndex));
				}
				// Increments even without a marker, so each collect hotspot keeps its own
				// loot-position slot in order.
				lootCollectionIndex++;
			}
			else
			{
				ScoutTargetHotspotMarker hotspotMarker = null;

				// Get the marker representing the hotspot
				foreach (ScoutTargetHotspotMarker hotspot in newHotspots)
				{
					// Matches on UniqueId. Without a match nothing is shown, but the rarity wait
					// below still runs.
					if (hotspot.Model.Data.UniqueId != newHotspot.Data.UniqueId)
					{
						continue;
					}

					hotspotMarker = hotspot;
					break;
				}

				// If we have a hotspot marker, set it up and reveal it
				if (hotspotMarker != null)
				{
					// setting balancing data
					hotspotMarker.SetRarity(hotspotMarker.Model.BalancingData);
					SpawnRarityTextPopup(hotspotMarker.gameObject, hotspotMarker.Model.BalancingData.Rarity);
					hotspotMarker.PlayShow();
				}
			}

			while (timeToWait > 0)
			{
				timeToWait -= Time.unscaledDeltaTime;
				yield return null;
			}
		}

		// End slow motion
		m_timeScaleMgr.ScoutSetSlowMotion(false);
		// Returned to this controller before the apex tweens play, so the second flight starts
		// from the container's current position.
		m_scoutContainer.transform.parent = transform;
		m_refreshApexPos = false;

		m_scoutContainerRotationTween.m_DurationInSeconds = m_apexRotationTweenTemplate.m_DurationInSeconds;
		m_scoutContainerRotationTween.m_AnimationCurve = m_apexRotationTweenTemplate.m_AnimationCurve;
		m_scoutContainerRotationTween.m_AnimationCurvesPerAxis = m_apexRotationTweenTemplate.m_AnimationCurvesPerAxis;

		m_scoutContainerRotationTween.m_StartRotationTransform = m_apexRotationTweenTemplate.m_StartRotationTransform;
		m_scoutContainerRotationTween.m_EndRotationTransform = m_apexRotationTweenTemplate.m_EndRotationTransform;
		m_scoutContainerRotationTween.m_StartRotation = m_apexRotationTweenTemplate.m_StartRotation;
		m_scoutContainerRotationTween.m_EndRotation = m_apexRotationTweenTemplate.m_EndRotation;
		m_scoutContainerRotationTween.m_NotUseLocalRotation = m_apexRotationTweenTemplate.m_NotUseLocalRotation;

		m_scoutContainerRotationTween.Play();

		// Animate the "scout" container again with the second animation type
		m_scoutContainerMotionTween.m_DurationInSeconds = m_apexMotionTweenTemplate.m_DurationInSeconds;
		m_scoutContainerMotionTween.m_AnimationCurve = m_apexMotionTweenTemplate.m_AnimationCurve;
		m_scoutContainerMotionTween.m_AnimationCurvesPerAxis = m_apexMotionTweenTemplate.m_AnimationCurvesPerAxis;
		m_scoutContainerMotionTween.m_EndTransform = m_apexMotionTweenTemplate.m_EndTransform;
		m_scoutContainerMotionTween.m_StartTransform = null;

		// Local offset modifications
		m_scoutContainerMotionTween.m_StartOffset = m_apexMotionTweenTemplate.m_StartOffset;
		m_scoutContainerMotionTween.m_EndOffset = m_apexMotionTweenTemplate.m_EndOffset;

		// Local coordinate toggle
		m_scoutContainerMotionTween.m_UseLocalPosition = m_apexMotionTweenTemplate.m_UseLocalPosition;
		m_scoutContainerMotionTween.Play();
	}

	/// <summary>
	/// Runs through in one step and starts one coroutine per visual piece. Only chest-type
	/// containers expand their contents; other container types spawn nothing.
	/// </summary>
	private IEnumerator CreateVisualLoot(ScoutTargetMarker marker, List<IInventoryItemSharedGameData> items, int rarity, int index)
	{
		foreach (IInventoryItemSharedGameData item in items)
		{
			if (item.ItemBalancing.ItemType == PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Container)
			{
				ContainerItemSharedGameData containerItem = item as ContainerItemSharedGameData;

				if (containerItem != null)
				{
					if (containerItem.BalancingData.ContainerType == PELVAVIO.Shared.vLatest.Generic.ContainerType.Coachchest || containerItem.BalancingData.ContainerType == PELVAVIO.Shared.vLatest.Generic.ContainerType.Chest)
					{
						// traverse full stacks and avoid consolidation for bonus containers

						foreach (IInventoryItemSharedGameData containedItem in containerItem.Content)
						{
							// Below one stack, one visual per unit: a value of 3 with a stack
							// amount of 5 gives three drops of 1.
							if (containedItem.ItemValue < containerItem.BalancingData.StackAmount)
							{
								// drop every single item
								for (int i = 0; i < containedItem.ItemValue; ++i)
								{
									// Each of the ItemValue drops spawns 1.
									int addedValue = Mathf.Min(containedItem.ItemValue - i, 1);

									StartCoroutine(CreateVisualSingleLootItem(marker, containedItem, rarity, addedValue, index));
								}
							}
							else
							{
								// drop the full stacks it has then
								int amountPerDrop = Mathf.FloorToInt(containedItem.ItemValue / containerItem.BalancingData.StackAmount);
								// StackAmount is the divisor, so it must be positive here.
								// Example: a value of 17 with a stack amount of 5 gives 3 per drop
								// and a remainder of 2, so the drops are 3, 3, 3, 3 and 5.
								int fraction = containedItem.ItemValue - (amountPerDrop * containerItem.BalancingData.StackAmount);

								for (int i = 0; i < containerItem.BalancingData.StackAmount; ++i)
								{
									int dropAmount = amountPerDrop + ((i == containerItem.BalancingData.StackAmount - 1) ? fraction : 0);

									StartCoroutine(CreateVisualSingleLootItem(marker, containedItem, rarity, dropAmount, index));
								}
							}
						}
					}
				}
			}
			else
			{
				// drop A visual representation of the entire amount; as of now 4 seems to be
				// a good stepping count for dropping items
				int stepCount = Mathf.Max(1, item.ItemValue / 4);

				// Example: a value of 9 gives a step of 2 and drops of 2, 2, 2, 2 and 1. A value
				// of 3 gives three drops of 1, and a value of 0 gives none.
				for (int i = 0; (i * stepCount) < item.ItemValue; ++i)
				{
					int addedValue = Mathf.Min(item.ItemValue - (i * stepCount), stepCount);

					StartCoroutine(CreateVisualSingleLootItem(marker, item, rarity, addedValue, index));
				}
			}

			// One rarity popup per item at the slot for this index, so several items stack several
			// popups at the same slot.
			ScoutTargetSpawnPositionController spawnPositionController = marker.GetSpawnPositionController();

			// Spawn visual popup
			if (spawnPositionController && spawnPositionController.m_LootPostions.Count > index)
			{
				Transform lootPosition = spawnPositionController.m_LootPostions[index];
				SpawnRarityTextPopup(lootPosition.gameObject, rarity);
			}
		}
		yield break;
	}

	/// <summary>
	/// Builds one visual item for the given amount, places it at the marker's loot slot and pushes
	/// it away from the map center.
	/// </summary>
	private IEnumerator CreateVisualSingleLootItem(ScoutTargetMarker marker, IInventoryItemSharedGameData item, int rarity, int amount, int index)
	{
		BaseItemAsset itemAsset = null;

		if (item.ItemBalancing.ItemType == PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Flocker)
		{
			itemAsset = DIContainer.ItemAssetFactory.LoadItemAsset(DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(item.ItemData.Level, item.ItemBalancing.NameId, amount, PELVAVIO.Shared.vLatest.Generic.EquipmentSource.NoValue), ItemVisualizationType.Map);
		}
		else
		{
			itemAsset = DIContainer.ItemAssetFactory.LoadItemAsset(DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(item.ItemData.Level, item.ItemBalancing.NameId, amount, PELVAVIO.Shared.vLatest.Generic.EquipmentSource.NoValue), ItemVisualizationType.Map);
		}

		// Added before the null check. The leveling phase skips null entries when auto-collecting.
		m_autoCollectAssets.Add(itemAsset);
		ScoutTargetSpawnPositionController spawnPositionController = marker.GetSpawnPositionController();

		if (!itemAsset)
		{
			// Pointer expired, just break
			yield break;
		}

		if (spawnPositionController)
		{
			if (spawnPositionController.m_LootPostions.Count > index)
			{
				Transform lootPosition = spawnPositionController.m_LootPostions[index];
				itemAsset.transform.SetParent(lootPosition, false);
			}
			// Zeroed whenever a spawn controller exists, even if no slot exists for this index and
			// the parent is unchanged.
			itemAsset.transform.localPosition = Vector3.zero;
		}

		itemAsset.transform.localEulerAngles = Vector3.zero;

		// The asset is expected to carry both a Rigidbody and the force script; neither is
		// null-checked.
		Rigidbody body = itemAsset.GetComponent<Rigidbody>();
		body.useGravity = false;

		// Set the user script accordingly
		ApplyForceAndGravityToRigidbody forceScript = itemAsset.GetComponent<ApplyForceAndGravityToRigidbody>();
		forceScript.m_gravityTransform = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().GetCenterTransform();

		// Only have y and z direction, shield/flap away in X direction
		Vector3 direction = (forceScript.transform.position - forceScript.m_gravityTransform.position).normalized;
		// X is dropped without renormalizing. An item at (3, 4, 0) relative to the center gives
		// (0.6, 0.8, 0) and a direction of (0, 0.8, 0).
		forceScript.m_direction = new Vector3(0.0f, direction.y, direction.z);

		forceScript.ApplyForce();
	}

	public void SetCameraToPosition(Vector3 position, float rotationOffset)
	{
		m_cameraController.SetCameraToPoint(position);
	}

	private float GetTimeToWaitForHotspotRarity(int rarity)
	{
		// Rarity is one-based: rarity 1 reads index 0. With three entries, rarity 4 returns 1f.
		// Rarity must be at least 1, or the list is indexed at -1.
		return (m_spawnTimesForRarity.Count > (rarity - 1)) ? m_spawnTimesForRarity[rarity - 1] : 1f;
	}

	/// <summary>
	/// Waits for the apex flight to finish, then uses scaled time, since slow motion has already
	/// ended, and finally turns the container's yaw to 180.
	/// </summary>
	public IEnumerator ExecuteImpactPhase()
	{
		while (m_scoutContainerMotionTween.IsPlaying)
			yield return null;

		// Wait for some amount of time
		yield return new WaitForSeconds(m_impactExecutionTime);

		m_scoutContainer.transform.localEulerAngles = new Vector3(m_scoutContainer.transform.localEulerAngles.x, 180, m_scoutContainer.transform.localEulerAngles.z);
	}

	/// <summary>
	/// Restores the map and hands the spawned loot to the marker. It then plays leveling for 1.25
	/// scaled seconds, shows queued spawn-hotspot dialogs one at a time, and shows the hotspot
	/// tutorial with input locked.
	/// </summary>
	public IEnumerator ExecuteLevelingPhase(ScoutTargetMarker marker, List<ScoutTargetHotspotMarker> newHotspots)
	{
		m_scoutContainer.SetActive(false);
		marker.SetScouting(false);

		// Shows all other map items
		ScoutTargetMarker[] markers = FindObjectsOfType<ScoutTargetMarker>();

		foreach (ScoutTargetMarker otherMarker in markers)
		{
			if (otherMarker == marker)
			{
				// Skip self
				continue;
			}

			otherMarker.PlayShowIfNotScouted();
		}

		// Auto collect the assets
		foreach (BaseItemAsset autoCollectAsset in m_autoCollectAssets)
		{
			if (autoCollectAsset != null)
			{
				autoCollectAsset.StartCoroutine(autoCollectAsset.ResolveCollectionDelayedManagedByItem());
			}
		}

		marker.SetGeneratedLoot(m_autoCollectAssets);
		// Cleared so the next sequence starts collecting into an empty list.
		m_autoCollectAssets.Clear();
		
		// Start the leveling sequence
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>().StartScoutLevelingSequence(m_targetTransform);
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().SetScoutLeveling(true);
		yield return new WaitForSeconds(1.25f);
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().SetScoutLeveling(false);

		// Each new hotspot with a spawn-hotspot dialog registers it with the player before the
		// queue is drained below.
		foreach(ScoutTargetHotspotMarker newHotspot in newHotspots)
		{
			string spawnHotspotDialog = string.Empty;
			if(newHotspot.Model.BalancingData.DialogTriggers.TryGetValue(PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnHotspot, out spawnHotspotDialog))
			{
				DIContainer.Player.RegisterDialog(PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnHotspot, spawnHotspotDialog);
			}
		}

		string spawnableDialog = DIContainer.Player.SpawnNextDialog(PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnHotspot);
		// Keeps showing dialogs until SpawnNextDialog returns null or empty, waiting for each one
		// to finish.
		while (string.IsNullOrEmpty(spawnableDialog) == false)
		{
			yield return StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().ShowDialogAndWaitTillFinished(spawnableDialog));

			spawnableDialog = DIContainer.Player.SpawnNextDialog(PELVAVIO.Shared.vLatest.Generic.DialogTrigger.SpawnHotspot);
		}

		// Hint to open up the hotspots
		ContentLoader loader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();

		if (loader != null)
		{
			loader.m_LoadingChain.EnableInputInstantly(false);
		}
		yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("SpawnHotspots", string.Empty));

		// unlock input
		if (loader != null)
		{
			loader.m_LoadingChain.EnableInputInstantly(true);
		}
	}

	/// <summary>
	/// Instantiates the start-of-scouting popup, triggers its show animation and sets its localized
	/// label. It returns early if the prefab is not a GameObject or has no Animator.
	/// </summary>
	public void SpawnStartScoutingTextPopup(GameObject root)
	{
		GameObject popup = Instantiate(DIContainer.GetAssetProvider("AssetProviderMap").GetObject("ScoutTargetHotspot_SendScout")) as GameObject;

		if (popup == null)
		{
			return;
		}

		Animator anim = popup.GetComponent<Animator>();

		if (!anim)
		{
			return;
		}

		anim.SetTrigger("Show");
		// Parenting with worldPositionStays false keeps the popup's prefab-local layout relative
		// to the root.
		popup.transform.SetParent(root.transform, false);

		TextMeshProUGUI label = popup.GetComponentInChildren<TextMeshProUGUI>();
		label.text = DIContainer.GetLocaService().Tr("map_scouting_sequencestart_label");
	}

	/// <summary>
	/// Works like the start popup, but also passes the rarity to the Animator.
	/// </summary>
	public void SpawnRarityTextPopup(GameObject root, int rarity)
	{
		GameObject popup = Instantiate(DIContainer.GetAssetProvider("AssetProviderMap").GetObject("ScoutTargetHotspot_SpawnText")) as GameObject;

		if (popup == null)
		{
			return;
		}

		Animator anim = popup.GetComponent<Animator>();

		if (!anim)
		{
			return;
		}

		anim.SetTrigger("Show");
		anim.SetInteger("Rarity", rarity);
		popup.transform.SetParent(root.transform, false);

		TextMeshProUGUI label = popup.GetComponentInChildren<TextMeshProUGUI>();
		// The rarity is formatted with two digits: rarity 3 gives map_hotspot_rarity_03_label.
		label.text = DIContainer.GetLocaService().Tr("map_hotspot_rarity_" + rarity.ToString("00") + "_label");
	}
}
