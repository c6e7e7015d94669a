/*
 * Hosts the wave combat map scene. It gathers the WaveCombatMapNode components under the UITable
 * once in Awake and registers itself, so nodes can call back through MonoBehaviourRegistry.
 * Callers push node state through SetNodeFinished, SetNodeClickable and SetupAllNodes.
 * SetNodeFinished also records m_lastNode, and DisablePath starts from it when a node is clicked,
 * disabling every branch that was not chosen. Nodes are found by m_uID with a linear search, and
 * links between them come from each node's balancing follow-up list.
 */
using Chimera.AssetManagement;
using Chimera.UI;
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

public class WaveCombatMapUI : BaseUIScene {

    [SerializeField]
    private TextMeshProUGUI m_dungeonTitle;

    [SerializeField]
    private Transform m_entranceObject;
    [SerializeField]
    private Transform m_exitObject;

    private List<WaveCombatMapNode> m_nodes;
    private Transform m_tableRoot;

    private WaveCombatMapNode m_lastNode;

    private List<List<WaveCombatMapNodeBalancing>> allPaths;
    private void Awake() {
        // Registration happens before the table lookup, so the scene is reachable through the
        // registry even when no table is found.
        base.Awake();
        if (MonoBehaviourRegistry.Instance != null) {
            MonoBehaviourRegistry.Instance.AddMonoBehaviour<WaveCombatMapUI>(this);
        }
        UITable table = GetComponentInChildren<UITable>();
        if (table == null) {
            DebugLog.Error(GetType() + ":Awake:No table root found");
            return;
        }
        m_nodes = new List<WaveCombatMapNode>();
        // Without includeInactive, only nodes on active GameObjects at Awake time are collected;
        // nodes added later are never found by GetNodeWithID.
        WaveCombatMapNode[] nodes = table.transform.GetComponentsInChildren<WaveCombatMapNode>();
        foreach (WaveCombatMapNode item in nodes) {
            m_nodes.Add(item);
        }
        // The template itself stays hidden; SetupAllNodes shows clones of it on nodes without
        // follow-ups.
        m_exitObject.gameObject.SetActive(false);
    }
    protected virtual void OnDestroy() {
        if (MonoBehaviourRegistry.Instance != null) {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<WaveCombatMapUI>();
        }
    }
    public void SetData(string title) {
        m_dungeonTitle.text = title;
    }


    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition) {
        base.StartAddUiStateTransition(_eMenuTransition);
        // The combat UI is hidden while the map is brought in.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().Hide();

    }

    public void SetAllNodesVisible() {
        foreach (WaveCombatMapNode item in m_nodes) {
            item.SetVisible(true);
        }
    }
    public void SetupAllNodes() {
        foreach (WaveCombatMapNode item in m_nodes) {
            if (item == null) {
                Debug.LogError("node is null");
                continue;
            }
            if (item.m_balancing == null) {
                Debug.LogError("node balancing is null for " + item.m_tableElement.GetPosition());
                continue;
            }
            // Inactive nodes are hidden, and the stored finished flag is replayed so animators and
            // arrows match after setup.
            item.SetVisible(item.m_balancing.IsActive);
            item.SetFinished(item.m_isFinished);
            if (item.m_balancing.IsActive) {
                // An active node without follow-ups ends the map and gets an exit marker clone.
                if (item.m_followUpNodes == null || item.m_followUpNodes.Count == 0) {
                    item.SetExitNode(m_exitObject);
                }
            }
        }
    }

    public void Reset() {
        foreach (WaveCombatMapNode item in m_nodes) {
            item.Reset();
        }
    }

    public void ShowTutorial() {
        anim.SetTrigger("ShowTutorial");
    }

    public void ResetActiveNodes() {
        foreach (WaveCombatMapNode item in m_nodes) {
            item.SetClickable(false);
        }
    }

    /// <summary>
    /// m_lastNode is the node finished last, where DisablePath with a null node starts. All
    /// follow-ups become clickable, including inactive ones, which forward to their own follow-ups.
    /// </summary>
    public void SetNodeFinished(int uid, bool flag) {
        WaveCombatMapNode node = GetNodeWithID(uid);
        if (node != null) {
            m_lastNode = node;
            node.SetFinished(flag);
            foreach (WaveCombatMapNodeBalancing item in node.m_followUpNodes) {
                WaveCombatMapNode waveCombatMapNode = GetNodeWithID(item.UID);
                waveCombatMapNode.SetClickable(true);
            }
        }
    }

    private void GetBruteForcePaths(WaveCombatMapNodeBalancing node, WaveCombatMapNodeBalancing targetNode, List<WaveCombatMapNodeBalancing> currentPath) {
        currentPath.Add(node);
        if (node.UID == targetNode.UID) {
            allPaths.Add(currentPath);
            return; // Reached the target node
        }
        // Stops at any active node other than the start, so only routes through inactive nodes are
        // recorded. Example: with A active, A -> B (inactive) -> C (target) records [A, B, C],
        // while A -> D (active, not the target) records nothing.
        if (currentPath.Count > 1 && node.IsActive) {
            return;
        }
        // Explore follow-up nodes if any
        if (node.FollowUpNodes != null) {
            // Each branch gets its own copy of the path, so sibling branches never append to the
            // same list.
            foreach (var nextNode in node.FollowUpNodes) {
                // Recursive call to explore the next node
                GetBruteForcePaths(nextNode, targetNode, new List<WaveCombatMapNodeBalancing>(currentPath));
            }
        }
    }


    private List<WaveCombatMapNode> GetDirectlyReachableNodes(bool directlyReachable, List<WaveCombatMapNode> reachableNodes, WaveCombatMapNode node, WaveCombatMapNode lastNode) {
        // With directlyReachable false, every node reachable through follow-ups is collected. With
        // true, only the start node (added while the list is empty) and nodes whose content is
        // hidden are added and expanded, so shown nodes past the start are left out. Contains
        // checks prevent revisits.
        if (directlyReachable == false || reachableNodes.Count < 1 || !node.m_activeNodeObjectList.activeSelf) {
            reachableNodes.Add(node);
            if (node.m_followUpNodes != null && node.m_followUpNodes.Count > 0) {
                foreach (WaveCombatMapNodeBalancing item in node.m_followUpNodes) {
                    WaveCombatMapNode waveCombatMapNode = GetNodeWithID(item.UID);
                    if (reachableNodes.Contains(waveCombatMapNode) == false) {
                        foreach (WaveCombatMapNode recNode in GetDirectlyReachableNodes(directlyReachable, reachableNodes, waveCombatMapNode, node)) {
                            if (reachableNodes.Contains(recNode) == false) {
                                reachableNodes.Add(recNode);
                            }
                        }
                    }
                }
            }
        }
        return reachableNodes;
    }

    public void SetNodeClickable(int uid, bool flag) {
        WaveCombatMapNode node = GetNodeWithID(uid);
        if (node != null) {
            node.SetClickable(flag);
        }
    }

    public WaveCombatMapNode GetNodeWithID(int uid) {
        foreach (WaveCombatMapNode node in m_nodes) {
            // Returns the first match; nodes that never received data still carry -1.
            if (uid == node.m_uID) {
                return node;
            }
        }
        return null;
    }

    public void DisablePath(WaveCombatMapNode node, int selectedNode) {
        if (node == null) {
            // Falls back to the node recorded by SetNodeFinished.
            node = m_lastNode;
        }
        if (node == null || node.m_followUpNodes == null) {
            return;
        }
        foreach (var item in node.m_followUpNodes) {
            // The chosen follow-up is kept, and every other one is disabled together with all its
            // descendants. Example: follow-ups 4, 5 and 6 with selectedNode 5 disable 4, 6 and
            // everything below them; SetDisabled leaves finished nodes enabled.
            if (item.UID == selectedNode) {
                continue;
            }
            WaveCombatMapNode node2 = GetNodeWithID(item.UID);
            node2.SetDisabled(true);
            // Passing -1 skips only a follow-up whose UID is -1, so below the first level every
            // branch is disabled.
            DisablePath(node2, -1);
        }
    }

    internal void SetAllNodesDisabled() {
        foreach (WaveCombatMapNode node in m_nodes) {
            node.SetDisabled(true);
        }
    }

    internal void SetEntranceObject(WaveCombatMapNode node) {
        // A null node hides the entrance marker.
        if (node == null) {
            m_entranceObject.gameObject.SetActive(false);
            return;
        }
        m_entranceObject.gameObject.SetActive(true);
        m_entranceObject.transform.position = node.transform.position;
    }

    public void SetInteractivity(bool interactable) {
        CanvasGroup group = GetComponent<CanvasGroup>();
        // Without a CanvasGroup on this object, the call does nothing.
        if (group == null) {
            return;
        }
        group.interactable = interactable;
    }
}
