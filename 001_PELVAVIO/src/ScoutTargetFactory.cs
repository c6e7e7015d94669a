/*
 * Builds or reuses map markers for scout targets and sets whether each is locked, shown or
 * important. CreateMarker finds the Map UI and returns an existing marker with the same unique id.
 * Otherwise it instantiates the prefab and registers it with MapUI. Generate and
 * GenerateExistingMarker then set up the marker. The unlock checks test the player against
 * requirements, and Collect missions also need their first hotspot's requirements.
 */
using System.Collections;
using System.Linq;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;

public class ScoutTargetFactory
{
    public delegate void SetResult();

    private MapUI m_mapUI;
    private MarkerPositionMapping m_markerMapping;
    
    /// <summary>
    /// Coroutine: a caller that yields on it waits 0.75 s after each marker, which spaces out
    /// successive markers; a failed marker ends it at once without waiting.
    /// </summary>
    public IEnumerator Generate(ScoutTargetSharedGameData scoutTarget, bool createScoutTargets, bool showScoutTargets = false)
    {
        var scoutMarker = CreateMarker(scoutTarget, createScoutTargets, showScoutTargets);
        if (scoutMarker == null)
        {
            yield break;
        }

        scoutMarker.SetLocked(!IsScoutTargetUnlocked(scoutTarget));

        // Shown when not yet scouted, or, for non-Collect missions, while the marker still reports
        // itself locked; scouted Collect targets are not shown here.
        if (scoutTarget.Data.IsScouted == false || ((scoutTarget.BalancingData.MissionType != MissionTemplateType.Collect && scoutMarker.IsScoutTargetUnlocked() == false)))
        {
            scoutMarker.PlayShow();
        }

        if (scoutTarget.BalancingData.MissionType == MissionTemplateType.Collect)
        {
            scoutMarker.SetImportant(true);
        }

        yield return new WaitForSeconds(0.75f);
    }

    public ScoutTargetMarker GenerateExistingMarker(ScoutTargetSharedGameData scoutTarget, bool createScoutTargets)
    {
        var scoutMarker = CreateMarker(scoutTarget, createScoutTargets);
        if (scoutMarker != null)
        {
            if (scoutTarget.Data.IsScouted == false)
            {
                scoutMarker.SetVisible();
            }
        }

        return scoutMarker;
    }

    private ScoutTargetMarker CreateMarker(ScoutTargetSharedGameData scoutTarget, bool createScoutTargets, bool showScoutTargets = false)
    {
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>();
        var cr = uiRoot.GetUiChildForState("Map");
        m_mapUI = cr.GetComponent<MapUI>();

        // Check if marker already exists.
        foreach (ScoutTargetMarker s in m_mapUI.GetScoutMarkerList())
        {
            // Because the existing marker is returned, repeated calls set up the same marker again
            // rather than creating a duplicate.
            if (s.Model.Data.UniqueId == scoutTarget.Data.UniqueId)
            {
                return s;
            }
        }

        // The prefab name is the balancing MarkerPrefab plus "_Marker"; a missing asset logs an
        // error and returns null, which both callers treat as no marker.
        var prefab = DIContainer.GetAssetProvider("AssetProviderMap").GetObject(scoutTarget.BalancingData.MarkerPrefab + "_Marker") as GameObject;
        if (prefab == null)
        {
            DIContainer.Logger.Error("Unable to load asset " + scoutTarget.BalancingData.MarkerPrefab + "_Marker from AssetProviderMap!");
            return null;
        }

        prefab = Object.Instantiate(prefab) as GameObject;

        var marker = prefab.GetComponent<ScoutTargetMarker>();
        marker.SetModel(scoutTarget, createScoutTargets, showScoutTargets);
        marker.transform.SetParent(m_mapUI.GetMarkerRoot());
        // Reset after reparenting so the marker keeps its prefab size under the marker root.
        marker.transform.localScale = Vector3.one;

        m_mapUI.AddAndSortScoutTarget(marker);

        return marker;
    }

    public bool IsScoutTargetUnlocked(ScoutTargetSharedGameData scoutTarget)
    {
        if (scoutTarget == null) return false;
        if (scoutTarget.ScoutTargetHotspots == null) return false;

        var firstHotspot = scoutTarget.ScoutTargetHotspots.FirstOrDefault();

        // Collect targets need both the first hotspot's open requirements and their own, e.g.
        // their own met but the hotspot's not gives false; other mission types check only their
        // own.
        if (firstHotspot != null && scoutTarget.BalancingData.MissionType == MissionTemplateType.Collect
            && DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, firstHotspot.BalancingData.OpenRequirements) == false)
        {
            return false;
        }

        return DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, scoutTarget.BalancingData.OpenRequirements);
    }

    public bool IsScoutTargetHostpotUnlocked(ScoutTargetSharedGameData scoutTarget)
    {
        if (scoutTarget.BalancingData.MissionType == MissionTemplateType.Collect)
        {
            return DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, scoutTarget.BalancingData.OpenRequirements);
        }

        return true;
    }
}
