/*
 * Turns a dungeon key pickup on the map into an unlocked dungeon. SetItem finds the dungeon for
 * the key through CoreMapState. ResolveCollection, started by a click or after m_autoCollectTime
 * (8 by default), pans the camera to the key, follows the key's running tween, then retargets the
 * tween into the dungeon while zooming out and back in. After that it removes the key visual and
 * plays the dungeon's unlock sequence. FinalizeCollection stops the resolution, releases the
 * camera and marks the dungeon unlocked.
 */
using Chimera.Library.Components;
using Chimera.Library.Components.Interfaces;
using Chimera.UI;
using System.Collections;
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;

public class DungeonKeyMapItemDisplay : BaseItemAsset
{
	// PRIVATE
	private IInventoryItemSharedGameData m_item;
	private Animator m_animator;
	private CHMotionTween m_motionTween;
    [SerializeField]
    private float m_autoCollectTime = 8;
    [SerializeField]
    private GameObject m_assetRoot;
    [SerializeField]
	private float m_moveDistancePerSec = 10f;

	private MapCameraController m_mapCameraController;
	private DungeonPositionController m_dungeon;

	public override BaseItemAsset SetItem(IInventoryItemSharedGameData item)
	{
		m_motionTween = GetComponent<CHMotionTween>();
		m_mapCameraController = MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapCameraController>();

		m_item = item;
		// The dungeon may be missing; ResolveCollection then skips the flight and unlock sequence
		// and only destroys the pickup.
		m_dungeon = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().GetDungeonForKey(m_item);
		m_animator = GetComponent<Animator>();
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        uiRoot.StateChanged += OnUIStateChanged;
		return this;
	}

    /// <summary>
    /// A UI state change finalizes at once, so the dungeon is still marked unlocked.
    /// </summary>
    private void OnUIStateChanged( string oldState, string newState )
    {
        FinalizeCollection();

        Destroy(gameObject);
    }

    public void OnDestroy()
    {
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        uiRoot.StateChanged -= OnUIStateChanged;
        if ( m_resolved )
            return;

        FinalizeCollection();

        base.OnDestroy();
    }

    public override IEnumerator ResolveCollection()
    {
        if (m_resolved)
            yield break;
        m_resolved = true;

        if (m_dungeon)
        {
            yield return StartCoroutine(FlyToTargetDungeon(m_dungeon));
            //hide asset before playing the unlock sequence
            GameObject.Destroy(m_assetRoot);
            yield return StartCoroutine(m_dungeon.UnlockSequence());
        }

        Destroy(gameObject);
	}

    public override IEnumerator ResolveCollectionDelayedManagedByItem()
    {
        yield return new WaitForSeconds(m_autoCollectTime);

        // Started by name so that StopCoroutine("ResolveCollection") in FinalizeCollection can
        // halt it.
        yield return StartCoroutine("ResolveCollection");
    }

    public override void OnClicked()
    {
        base.OnClicked();
        StartCoroutine("ResolveCollection");

    }

    private IEnumerator FlyToTargetDungeon(DungeonPositionController dungeon) {

		// SetForcedMoving(true) holds until the flight ends or FinalizeCollection releases it.
		m_mapCameraController.SetForcedMoving(true);

		var currentPosition = m_mapCameraController.GetCameraCenterPositionOnMap();

		var targetPosition = transform.position;
		var distanceAtStart = Vector3.Distance(currentPosition, targetPosition);
		var distanceLeftToKeyPos = distanceAtStart;
		var directionToKeyPos = (targetPosition - currentPosition).normalized;

		// Each frame the remaining distance shrinks by unscaled time times speed, and the camera
		// is lerped by the covered fraction. With start 20 and speed 10, one second leaves 10,
		// which is halfway. A start distance of 0 skips the loop.
		while (distanceLeftToKeyPos > 0)
		{
			distanceLeftToKeyPos -= (Time.unscaledDeltaTime * m_moveDistancePerSec);
			m_mapCameraController.SetCameraToPoint(Vector3.Lerp(currentPosition, targetPosition, Mathf.Clamp01(1f - (distanceLeftToKeyPos / distanceAtStart))));

			yield return null;
		}

		// The camera then tracks the key while its current tween is still playing.
		m_mapCameraController.SetCameraToPoint(m_motionTween.transform.position);

		while (m_motionTween.IsPlaying)
		{
			m_mapCameraController.SetCameraToPoint(m_motionTween.transform.position);
			yield return null;
		}

        // The same tween is reused, now ending on the dungeon, with the Collect animation
        // alongside.
        m_motionTween.m_EndTransform = dungeon.transform;
        m_motionTween.Play();
        m_animator.SetTrigger("Collect");

        StartCoroutine(SetCameraZoom());

        while (m_motionTween.IsPlaying)
        {
            m_mapCameraController.SetCameraToPoint(m_motionTween.transform.position);
            yield return null;
        }

        m_mapCameraController.SetForcedMoving(false);
    }

    private IEnumerator SetCameraZoom()
    {
        // The camera zooms to 0.3 over the first half of the tween and back to 1 over the second
        // half. For a 2-second tween that is 1 second each. The flight does not wait for this.
        StartCoroutine(m_mapCameraController.SetZoomOverTime(0.3f, m_motionTween.m_DurationInSeconds / 2.0f, AnimationCurve.Linear(0, 0, 1, 1), true));
        yield return new WaitForSeconds(m_motionTween.m_DurationInSeconds / 2.0f);

		StartCoroutine(m_mapCameraController.SetZoomOverTime(1f, m_motionTween.m_DurationInSeconds / 2.0f, AnimationCurve.Linear(0, 0, 1, 1), true));
	}

    public override void FinalizeCollection()
    {
        StopCoroutine("ResolveCollection");
        // Releasing forced camera movement here keeps the camera free when a flight is
        // interrupted.
        m_mapCameraController.SetForcedMoving(false);
        base.FinalizeCollection();
        if (m_dungeon != null)
        {
            m_dungeon.SetUnlocked();
        }
    }

    // PUBLIC
    public override IInventoryItemSharedGameData GetItem()
	{
		return m_item;
	}
}
