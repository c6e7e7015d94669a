/*
 * Instantiates a hotspot marker under a scout target marker and initialises it.
 * GenerateExistingMission rejects missing anchors and duplicates, then loads the prefab named by
 * the hotspot's AssetId. It attaches the marker to a slot transform from the scout target's
 * spawn-position controller, or else to its dungeon controller. Finally it calls Init and the
 * optional callback with the new marker.
 */
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using System.Linq;

public class ScoutTargetHotspotFactory
{
    public delegate void SetResult(ScoutTargetHotspotMarker mm);

    private MarkerPositionMapping m_markerMapping;

    public ScoutTargetHotspotFactory(MarkerPositionMapping markerMapping)
    {
        m_markerMapping = markerMapping;
    }

    public ScoutTargetHotspotMarker GenerateExistingMission(ScoutTargetHotspotSharedGameData hotspot, ScoutTargetMarker scoutTarget, SetResult callback = null)
    {
        // A hotspot that already appears among the scout target's missions with the same unique id
        // returns null, so repeated calls create no duplicates.
        if (scoutTarget == null || scoutTarget.GetWorldAnchor() == null ||
            scoutTarget.GetMissions().Any(h => h.Model.Data.UniqueId == hotspot.Data.UniqueId))
        {
            return null;
        }

        if (string.IsNullOrEmpty(hotspot.BalancingData.AssetId))
        {
            Debug.LogError("prefab string is null or empty for " + hotspot.BalancingData.NameId);
            return null;
        }

        var prefab = DIContainer.GetAssetProvider("AssetProviderMap").GetObject(hotspot.BalancingData.AssetId) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("could not load resource Prefabs/Map/Island/Scouting/ScoutTargetHotspots/" + hotspot.BalancingData.AssetId);
            return null;
        }

        var spawnPosController = scoutTarget.GetSpawnPositionController();
        var spawnPosControllerDungeon = scoutTarget.GetSpawnPositionControllerDungeon();

        prefab = Object.Instantiate(prefab);
        var hotspotMarker = prefab.GetComponent<ScoutTargetHotspotMarker>();
        if (spawnPosController)
        {
            // HotspotSlotIndex counts from one across the hotspot positions followed by the loot
            // positions: with 3 hotspot positions, slot 2 uses HotspotPositions[1], slot 0 or
            // below uses HotspotPositions[0], and slot 5 uses LootPostions[5 - 3 - 1] =
            // LootPostions[1].
            if (spawnPosController.m_HotspotPositions.Count > hotspot.Data.HotspotSlotIndex - 1)
            {
                if (hotspot.Data.HotspotSlotIndex - 1 < 0)
                {
                    hotspotMarker.transform.SetParent(spawnPosController.m_HotspotPositions[0], true);
                }
                else
                {
                    hotspotMarker.transform.SetParent(spawnPosController.m_HotspotPositions[hotspot.Data.HotspotSlotIndex - 1], true);
                }
            }
            else
            {
                if (hotspot.Data.HotspotSlotIndex - 1 < 0)
                {
                    hotspotMarker.transform.SetParent(spawnPosController.m_LootPostions[0], true);
                }
                else
                {
                    hotspotMarker.transform.SetParent(spawnPosController.m_LootPostions[hotspot.Data.HotspotSlotIndex - spawnPosController.m_HotspotPositions.Count - 1], true);
                }
            }

            // SetParent kept the world position, so local position and rotation are zeroed
            // afterwards to place the marker exactly on the slot.
            hotspotMarker.transform.localPosition = Vector3.zero;
            hotspotMarker.transform.localRotation = Quaternion.identity;
        }
        else if (spawnPosControllerDungeon)
        {
            hotspotMarker.transform.SetParent(spawnPosControllerDungeon.transform, false);
            hotspotMarker.transform.localPosition = Vector3.zero;
            hotspotMarker.transform.localRotation = Quaternion.identity;
        }
        // If neither controller exists the marker stays unparented but is still scaled and
        // initialised.
        hotspotMarker.transform.localScale = new Vector3(1f, 1f, 1f);
        hotspotMarker.Init(hotspot, scoutTarget);

        if (callback != null)
        {
            callback(hotspotMarker);
        }

        return hotspotMarker;
    }
}
