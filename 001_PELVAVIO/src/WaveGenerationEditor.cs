/*
 * Edits wave combat map balancing by mapping it onto a fixed grid of WaveCombatMapNode objects
 * under m_tableRoot. Awake collects the nodes, and UpdateBalancings fills m_allMaps and m_mapNames
 * from the balancing provider; this must happen before maps are loaded, created or deleted.
 * Loading pushes stored node data onto the nodes at matching positions. Saving rebuilds node data
 * from the scene, links follow-up nodes by walking arrows from the entrance, writes every map to a
 * serialized bytes file and reloads.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using UnityEngine;
using System.Collections.Generic;
using Chimera.Library.Components.Services;
using System.Linq;
using Chimera.Library.Components.Models;
using System.IO;

[ExecuteInEditMode]
public class WaveGenerationEditor : MonoBehaviour
{
    /// <summary>
    /// Every WaveCombatMapNode below this transform becomes part of the grid; it must be set before
    /// Awake runs.
    /// </summary>
    [HideInInspector]
    public Transform m_tableRoot;

    //Map Properties
    public List<string> m_filters;
    /// <summary>
    /// m_nameID and the filters above mirror the loaded map and are written back into it on save.
    /// </summary>
    public string m_nameID;

    /// <summary>
    /// Every map in the balancing; saving serializes this whole list. Null until UpdateBalancings
    /// or CreateNewMap fills it.
    /// </summary>
    private List<WaveCombatMapBalancing> m_allMaps;
    private WaveCombatMapBalancing m_currentMap;

    /// <summary>
    /// Works as a one-shot inspector switch: OnValidate turns it back off and runs EnableEditing.
    /// </summary>
    [HideInInspector]
    public bool m_enableEditing;
    [HideInInspector]
    public int m_selectedWaveCombatMapIndex;
    [HideInInspector]
    public List<string> m_mapNames;

    private List<WaveCombatMapNode> m_nodes;

    private WaveCombatMapBalancing m_currentWaveCombatMapBalancing;

    private WaveCombatMapUI m_waveUI;

    /// <summary>
    /// Nodes already walked by SetFollowUpWavesRecursive, so loops in the arrow graph end the
    /// recursion.
    /// </summary>
    private HashSet<WaveCombatMapNode> m_visitedNodes = new HashSet<WaveCombatMapNode>();

    [HideInInspector]
    public bool m_EditValid;

    public void OnValidate()
    {
        if (m_enableEditing)
        {   
            m_enableEditing = false;
            EnableEditing();
        }
    }

    public void Awake()
    {
        m_waveUI = gameObject.GetComponent<WaveCombatMapUI>();

        m_nodes = new List<WaveCombatMapNode>();
        foreach (var node in m_tableRoot.GetComponentsInChildren<WaveCombatMapNode>())
        {
            node.m_waveGenerationEditor = this;
            m_nodes.Add(node);
        }

        if (Application.isPlaying)
            UpdateBalancings();

        if (MonoBehaviourRegistry.Instance != null)
            MonoBehaviourRegistry.Instance.AddMonoBehaviour<WaveGenerationEditor>(this);
    }

    private void EnableEditing()
    {
        // The balancing container is cleared before the list is rebuilt, the same sequence
        // SaveAllTemplates and DeleteMap use after writing data.
        DIContainerBalancing.Balancing = null;
        UpdateBalancings();

        if(Application.isEditor && !Application.isPlaying)
            LoadFirstMap();
    }

    public void FocusEditorCameraOnNodes()
    {
    }

    protected virtual void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<WaveGenerationEditor>();
    }

    public void LoadFirstMap()
    {
        // Requires m_allMaps to be filled first; an empty list loads nothing.
        if (m_allMaps.Count > 0)
            LoadMapWithName(m_allMaps[0].NameId);
    }

    public void UpdateBalancings()
    {
        if (DIContainerBalancing.Balancing.GetBalancingDataProvider<WaveCombatMapBalancing>() == null)
        {
            DebugLog.Error("No Service found");
            return;
        }

        // m_mapNames is built in the same order, so an index into it also indexes m_allMaps.
        m_allMaps = DIContainerBalancing.WaveCombatMapBalancingDataProvider.GetBalancingDataList().ToList();
        m_mapNames = new List<string>();
        foreach(var map in m_allMaps) {
            m_mapNames.Add(map.NameId);
        }
        m_EditValid = true;
    }

    public void ResetAllNodes()
    {
        foreach (WaveCombatMapNode n in m_nodes)
        {
                n.Reset();
        }
    }

    public void SaveCurrentMap(bool isNewMap = false)
    {
        Debug.Log("SAVE MAP \"" + m_currentMap.NameId + "\"");


        // Renames the map to m_nameID; the log above still shows the old name.
        m_currentMap.NameId = m_nameID;

        if(isNewMap) {
            // A new map starts with no filters instead of inheriting those of the previously
            // loaded map.
            m_currentMap.Filters = new List<string>();
        } else {
            m_currentMap.Filters = m_filters;
        }

        List<WaveCombatMapNodeBalancing> nodeBalancings = new List<WaveCombatMapNodeBalancing>();
        foreach (WaveCombatMapNode n in m_nodes)
        {
            // Only grid x and y are stored. FromArrows records every arrow, while ToArrows and
            // FollowUpNodes stay empty until GenerateWave fills them.
            var nB = new WaveCombatMapNodeBalancing()
            {
                Position = new PELVAVIO.Shared.vLatest.Generic.SerializedVector3(n.m_tableElement.GetPosition().x, n.m_tableElement.GetPosition().y, 0f),
                Type = n.m_waveType,
                IsActive = n.m_activeNodeObjectList.activeInHierarchy,
                FromArrows = new List<WaveCombatMapNodeArrowBalancing>(),
                ToArrows = new List<WaveCombatMapNodeArrowBalancing>(),
                FollowUpNodes = new List<WaveCombatMapNodeBalancing>(),
                CombatFilters = n.m_combatFilters,
                IsEntranceNode = n.m_IsEntrance,
                IsExitNode = false,
                UID = n.m_uID
            };

            // GenerateWave links nodes through this field, so every node must have its new
            // balancing before the call below.
            n.m_balancing = nB;

            foreach (var a in n.m_Arrows.Values)
            {
                nB.FromArrows.Add(new WaveCombatMapNodeArrowBalancing() { Direction = new PELVAVIO.Shared.vLatest.Generic.SerializedVector3(a.m_direction.x, a.m_direction.y, 0), IsActive = a.isActive });
            }

            nodeBalancings.Add(nB);
        }

        GenerateWave();

        m_currentMap.Nodes = nodeBalancings;

        SaveAllTemplates();

        // Reloading pushes the saved data back onto the nodes and refreshes
        // m_selectedWaveCombatMapIndex.
        LoadMapWithName(m_currentMap.NameId);
    }

    private void SaveAllTemplates() {
        Debug.Log("SAVE ALL TEMPLATES");

        SerializedBalancingDataContainer balancingData = new SerializedBalancingDataContainer
        {
            Version = "0001",
            AllBalancingData = new System.Collections.Generic.Dictionary<string, byte[]>()
        };

        // All maps go under one key, the full type name of WaveCombatMapBalancing. That key sits
        // inside a container, which is serialized again and overwrites the file in the project's
        // data folder.
        var templates = DIContainer.GetLocaSerializer().SerializeToBytes(m_allMaps);

        balancingData.AllBalancingData.Add(typeof(WaveCombatMapBalancing).FullName, templates);

        var serializedBalancingContainer = DIContainer.GetLocaSerializer().SerializeToBytes(balancingData);

        File.WriteAllBytes(Application.dataPath + "/Content/SerializedBalancingData/SerializedWaveCombatMapBalancingData.bytes", serializedBalancingContainer);

        DIContainerBalancing.Balancing = null;
        UpdateBalancings();
    }

    private void OnBalancingDataInitialized()
    {
    }

    public void LoadMapWithName(string waveCombatMapName)
    {
        DebugLog.Log("LOAD MAP " + waveCombatMapName);
        // Nodes are reset first so those absent from the map keep a cleared state; this also
        // happens for an empty name.
        ResetAllNodes();

        if (string.IsNullOrEmpty(waveCombatMapName))
            return;

        if (DIContainerBalancing.Balancing.GetBalancingDataProvider<WaveCombatMapBalancing>() != null)
        {
            var waveCombatMapBalancing = DIContainerBalancing.WaveCombatMapBalancingDataProvider.GetBalancingData(waveCombatMapName);
            m_currentWaveCombatMapBalancing = waveCombatMapBalancing;

            if (waveCombatMapBalancing == null)
            {
                Debug.LogError("LOADED MAP IS NULL");
                return;
            }

            int counter = 0;
            foreach (var nodeData in waveCombatMapBalancing.Nodes)
            {
                // Stored nodes are matched to scene nodes by position. Unmatched entries are
                // skipped and do not advance counter, so if the first stored node has no match,
                // the third receives index 1.
                WaveCombatMapNode node = GetNodeAtPosition(new Vector2(nodeData.Position.X, nodeData.Position.Y));
                if (node != null)
                    node.SetData(nodeData, counter++);
            }

            m_currentMap = waveCombatMapBalancing;
            m_filters = m_currentMap.Filters;
            m_nameID = m_currentMap.NameId;
            // -1 when the name is not in m_mapNames.
            m_selectedWaveCombatMapIndex = m_mapNames.FindIndex((o) => {
                return o == m_nameID;
            });
        }
        else
        {
            DebugLog.Warn("Data Provider NULL");
        }
    }

    public void DeleteMap()
    {
        if (m_currentMap == null)
        {
            DebugLog.Warn("No Map Loaded");
            return;
        }

        if (DIContainerBalancing.Balancing.GetBalancingDataProvider<WaveCombatMapBalancing>() != null)
        {
            m_allMaps = DIContainerBalancing.WaveCombatMapBalancingDataProvider.GetBalancingDataList().ToList();

            // Scans from the end and removes only the last entry with the current name. Without a
            // provider, the existing list is still written back unchanged.
            for (int i = m_allMaps.Count - 1; i >= 0; i--)
            {
                var map = m_allMaps[i];
                if (map.NameId == m_currentMap.NameId)
                {
                    DebugLog.Error("Deleted Map " + m_currentMap.NameId);
                    m_allMaps.RemoveAt(i);
                    break;
                }
            }
        }

        SaveAllTemplates();

        DIContainerBalancing.Balancing = null;
        UpdateBalancings();

        LoadFirstMap();
    }

    public void GenerateWave()
    {
        DebugLog.Log("Generate Wave");

        WaveCombatMapNode entrance = null;
        foreach (WaveCombatMapNode node in m_nodes)
        {
            // Inactive nodes lose their filters, entrance flag and type so they save as empty
            // cells; nodes without a balancing skip this step.
            if (node.m_balancing != null && !node.m_balancing.IsActive)
            {
                node.m_balancing.CombatFilters = new List<string>();
                node.m_balancing.IsEntranceNode = false;
                node.m_balancing.Type = WaveType.Undefined;
            }
            node.m_followUpNodes = new List<WaveCombatMapNodeBalancing>();
            // When several nodes are flagged, a warning is logged and the last one in m_nodes
            // becomes the entrance.
            if (node.m_IsEntrance)
            {
                if (entrance != null)
                    DebugLog.Warn("Multiple Entry Nodes found!!!");
                entrance = node;
            }
        }

        if (entrance == null)
            DebugLog.Warn("Can not find Entrance Node!");
        else
            DebugLog.Log("Found Entrance node at " + entrance.m_tableElement.GetPosition());

        m_visitedNodes.Clear();
        // A missing entrance makes the walk return at once, leaving no follow-up links.
        SetFollowUpWavesRecursive(entrance);
    }

    public void SetFollowUpWavesRecursive(WaveCombatMapNode node)
    {
        // HashSet.Add returns false for a node already visited, which stops revisits.
        if (node == null || !m_visitedNodes.Add(node))
            return;

        foreach (var direction in node.m_Arrows)
        {
            var from = direction.Value;
            // An arrow leads outward when it is active and this node's arrow tip in the same
            // direction is not.
            if (from.isActive && !node.m_ArrowTips[direction.Key].isActive)
            {
                // Neighbor position: for example, (2, 3) plus direction (1, 0) gives (3, 3).
                var to = (node.m_tableElement.GetPosition() + from.m_direction);
                var followUpNode = GetNodeAtPosition(to);

                if (followUpNode != null && !followUpNode.m_balancing.FollowUpNodes.Contains(node.m_balancing))
                {
                    followUpNode.m_balancing.ToArrows.Add(new WaveCombatMapNodeArrowBalancing() { Direction = new PELVAVIO.Shared.vLatest.Generic.SerializedVector3(-from.m_direction.x, -from.m_direction.y, 0), IsActive = from.isActive, NameId = string.Empty });
                    // The link and the recursion follow only when the neighbor's tip pointing
                    // back, here (-1, 0), is active.
                    if (!node.m_balancing.FollowUpNodes.Contains(followUpNode.m_balancing) && followUpNode.m_ArrowTips[-from.m_direction].isActive)
                    {
                        node.m_balancing.FollowUpNodes.Add(followUpNode.m_balancing);
                        SetFollowUpWavesRecursive(followUpNode);
                    }
                }
            }
        }
    }

    public WaveCombatMapNode GetNodeAtPosition(Vector2 pos)
    {
        foreach (WaveCombatMapNode n in m_nodes)
        {
            // Unity's Vector2 equality allows only a tiny tolerance, so node positions must match
            // almost exactly; the first match in m_nodes wins.
            if (n.m_tableElement.GetPosition() == pos)
            {
                return n;
            }
        }
        return null;
    }

    public void CreateNewMap()
    {
        DebugLog.Log("CREATE MAP " + m_nameID);

        if (m_allMaps == null)
            m_allMaps = new List<WaveCombatMapBalancing>();

        // Names must be unique; a duplicate aborts before anything is added.
        foreach (var m in m_allMaps)
        {
            if (m.NameId == m_nameID)
            {
                DebugLog.Error("Could not create Map. Map with name \"" + m_nameID + "\" already exists!");
                return;
            }
        }

        m_currentMap = new WaveCombatMapBalancing();
        m_allMaps.Add(m_currentMap);

        ResetAllNodes();
        // Saving with isNewMap names the map from m_nameID, gives it empty filters and writes it
        // from the freshly reset nodes.
        SaveCurrentMap(true);
    }

    public void SetEntranceObject(WaveCombatMapNode node)
    {
        // Clears the entrance flag on every other node; the passed node's own flag is left as it
        // is before the UI is updated.
        foreach (WaveCombatMapNode n in m_nodes)
        {
            if (node == n)
            {
            }
            else
            {
                if(n.m_IsEntrance)
                {
                    n.m_IsEntrance = false;
                }
            }
        }
        m_waveUI.SetEntranceObject(node);
    }
}
