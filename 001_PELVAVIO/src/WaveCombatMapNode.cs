/*
 * Presents one node of a wave combat map. It maps its balancing entry onto a frame, a type icon,
 * animator states and direction-keyed arrows, and turns a click into the choice of the next wave.
 * Awake must run before SetData, because SetData and every path method index the arrow
 * dictionaries that Awake fills. WaveCombatMapUI finds nodes by m_uID and drives SetFinished and
 * SetClickable; both carry on through inactive follow-ups, so a chain of inactive nodes behaves as
 * one passage between active ones. Neighbours are found by grid position through
 * m_waveGenerationEditor, and path changes are mirrored onto the neighbour's arrow that faces
 * back.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Button))]
public class WaveCombatMapNode : MonoBehaviour {

    [HideInInspector]
    public int m_uID = -1;

    [HideInInspector]
    public List<PELVAVIO.Shared.vLatest.BalancingData.WaveCombatMapNodeBalancing> m_followUpNodes;
    [HideInInspector]
    public WaveCombatMapNode m_fromNode;
    [HideInInspector]
    public WaveType m_waveType;
    public List<string> m_combatFilters = new List<string>();

    [HideInInspector]
    public UITableElement m_tableElement;
    [HideInInspector]
    public Dictionary<Vector2, WaveCombatMapNodeArrow> m_Arrows = new Dictionary<Vector2, WaveCombatMapNodeArrow>();
    [HideInInspector]
    public Dictionary<Vector2, WaveCombatMapNodeArrow> m_ArrowTips = new Dictionary<Vector2, WaveCombatMapNodeArrow>();
    [HideInInspector]
    public Dictionary<Vector2, WaveCombatMapNodeArrow> m_SecretPathMarkers = new Dictionary<Vector2, WaveCombatMapNodeArrow>();
    public GameObject m_activeNodeObjectList;

    [HideInInspector]
    public List<WaveCombatMapNodeArrow> m_arrowList;
    [HideInInspector]
    public List<WaveCombatMapNodeArrow> m_arrowTipList;
    [HideInInspector]
    public List<WaveCombatMapNodeArrow> m_secretePathList;

    [HideInInspector]
    public IconPlacementHandler m_iconPlacement;
    [HideInInspector]
    public WaveCombatMapNodeBalancing m_balancing;
    [HideInInspector]
    public GameObject m_checkMark;
    [HideInInspector]
    public bool m_IsEntrance;
    public UnityEngine.UI.Image m_Frame;

    [HideInInspector]
    public Sprite m_combatImage;
    [HideInInspector]
    public Sprite m_healingImage;
    [HideInInspector]
    public Sprite m_specialImage;
    [HideInInspector]
    public Sprite m_bossImage;
    [HideInInspector]
    public Sprite m_socialImage;
    [HideInInspector]
    public Sprite m_treasureSmallImage;
    [HideInInspector]
    public Sprite m_treasureBigImage;
    [HideInInspector]
    public WaveGenerationEditor m_waveGenerationEditor;

    private Button m_button;
    /// <summary>
    /// Set by the first CustommizeNode call that gets past its checks, so the random frame and
    /// tapes are applied once per node instance; Reset does not clear it.
    /// </summary>
    private bool m_initalized;

    [HideInInspector]
    public bool m_isFinished = false;
    [HideInInspector]
    public bool m_isDisabled = false;
    private Animator m_animator;

    private GameObject m_exitObject;

    public void Awake() {
        m_animator = gameObject.GetComponent<Animator>();
        m_checkMark.SetActive(false);
        m_tableElement = GetComponent<UITableElement>();
        m_button = GetComponent<Button>();
        m_button.onClick.AddListener(ButtonClicked);
        // Nodes start unclickable; only SetClickable(true) opens the button.
        m_button.interactable = false;
        m_Arrows = new Dictionary<Vector2, WaveCombatMapNodeArrow>();
        foreach (WaveCombatMapNodeArrow item in m_arrowList) {
            m_Arrows.Add(item.m_direction, item);
        }
        foreach (WaveCombatMapNodeArrow item in m_arrowTipList) {
            m_ArrowTips.Add(item.m_direction, item);
        }
        // Secret path markers start hidden and flagged inactive; SetData never turns them on.
        foreach (WaveCombatMapNodeArrow item in m_secretePathList) {
            m_SecretPathMarkers.Add(item.m_direction, item);
            item.isActive = false;
            item.gameObject.SetActive(false);
        }
    }

    private void CustommizeNode() {
        // Returns before setting m_initalized, so a later call can still customize the node once a
        // registry exists.
        if (MonoBehaviourRegistry.Instance == null) {
            return;
        }
        if (!m_balancing.IsActive || m_initalized) {
            return;
        }
        m_initalized = true;
        // Random.Range with int bounds excludes the upper bound, so it yields 0, 1 or 2; after +1
        // and "00" formatting, a roll of 1 loads "Node_Background_02".
        m_Frame.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("Node_Background_" + (UnityEngine.Random.Range(0, 3) + 1).ToString("00")) as UnityEngine.Sprite;

        List<string> corner = new List<string>() { "BR", "BL", "TR", "TL" };
        foreach (string c in corner) {
            // Each corner gets a tape independently with a 20% chance: Range(0, 100) returns
            // 0..99, and 20 of those values are below 20.
            if (UnityEngine.Random.Range(0, 100) < 20) {
                var tape = GameObject.Instantiate(DIContainer.GetAssetProvider("AssetProvidercombat").GetObject("Tape_" + c) as UnityEngine.GameObject);
                // Parented under the active-object list so the tapes hide with it when
                // SetNodeActive(false) runs; false keeps the prefab's local placement.
                tape.transform.SetParent(m_activeNodeObjectList.transform, false);
            }
        }
    }
    public void SetData(WaveCombatMapNodeBalancing balancingNode, int id) {
        m_uID = id;
        // SwitchType runs first so that m_waveType is stored. SetNodeActive then replays it, and
        // the type trigger fires only if the content is shown.
        SwitchType(balancingNode.Type);
        SetNodeActive(balancingNode.IsActive);
        m_followUpNodes = balancingNode.FollowUpNodes;
        m_combatFilters = balancingNode.CombatFilters;
        m_IsEntrance = balancingNode.IsEntranceNode;
        // Must be assigned before CustommizeNode, which reads IsActive.
        m_balancing = balancingNode;
        CustommizeNode();
        foreach (WaveCombatMapNodeArrowBalancing arrow in balancingNode.FromArrows) {
            Vector2 v = new Vector2(arrow.Direction.X, arrow.Direction.Y);
            // Indexing throws KeyNotFoundException when no arrow in m_arrowList has this
            // direction. FromArrows is iterated without a null check; ToArrows is iterated only
            // when present.
            m_Arrows[v].isActive = arrow.IsActive;
        }
        if (balancingNode.ToArrows != null) {
            foreach (WaveCombatMapNodeArrowBalancing arrow in balancingNode.ToArrows) {
                Vector2 v = new Vector2(arrow.Direction.X, arrow.Direction.Y);
                m_ArrowTips[v].isActive = arrow.IsActive;
                m_ArrowTips[v].gameObject.SetActive(arrow.IsActive);
            }
        }
        // Makes each arrow and tip GameObject match its isActive flag, so the From arrows set
        // above become visible here.
        UpdateArrows();
        if (m_IsEntrance) {
            m_waveGenerationEditor.SetEntranceObject(this);
        }
    }

    public void Reset() {
        foreach (WaveCombatMapNodeArrow item in m_Arrows.Values) {
            // Resets the arrow flags and animator state. Their GameObjects keep their current
            // active state, because Reset does not call UpdateArrows.
            item.SetTraversable(false);
            item.SetEnabled();
            item.isActive = false;
        }
        // Runs while m_balancing still holds the previous entry, and returns at once if no data
        // was ever set.
        SetFinished(false);
        m_followUpNodes = new List<WaveCombatMapNodeBalancing>();
        m_combatFilters = new List<string>();
        // The content is shown again before SwitchType so that the Combat trigger and icon
        // actually apply.
        m_activeNodeObjectList.SetActive(true);
        SwitchType(WaveType.Combat);
        foreach (WaveCombatMapNodeArrow item in m_ArrowTips.Values) {
            item.gameObject.SetActive(false);
            item.isActive = false;
        }
        foreach (WaveCombatMapNodeArrow item in m_SecretPathMarkers.Values) {
            item.gameObject.SetActive(false);
            item.isActive = false;
        }
    }
    private void OnDestroy() {
        m_button.onClick.RemoveListener(ButtonClicked);
    }

    private void ButtonClicked() {
        AudioManager audioManager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AudioManager>();
        if (audioManager != null) {
            audioManager.ReparentToRoot();
        }
        // A null node makes DisablePath start from the last finished node and disable every
        // follow-up branch except this one; the gameplay side is then told to run this node's
        // wave.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<WaveCombatMapUI>().DisablePath(null, m_uID);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvE>().SetNextWaveCombat(m_uID);
    }

    public void SetClickable(bool flag) {
        if (!m_isFinished) {
            // Finished nodes keep their Active animator state.
            m_animator.SetBool("Active", flag);
        }
        m_button.interactable = flag;
        // Enabling always clears the disabled look; disabling re-applies the stored m_isDisabled
        // value rather than forcing true.
        if (flag) {
            SetDisabled(false);
        } else {
            SetDisabled(m_isDisabled);
        }
        SwitchType(m_waveType);
        // An inactive node acts as a pass-through: clickability is forwarded to each follow-up,
        // recursing until active nodes are reached. This needs m_balancing to be set.
        if (!m_balancing.IsActive && m_followUpNodes != null) {
            foreach (WaveCombatMapNodeBalancing node in m_followUpNodes) {
                WaveCombatMapNode waveCombatMapNode = MonoBehaviourRegistry.Instance.GetMonoBehaviour<WaveCombatMapUI>().GetNodeWithID(node.UID);
                waveCombatMapNode.SetClickable(flag);
            }
        }
    }

    public void SetFinished(bool flag) {
        // Nodes that never received data are skipped.
        if (m_balancing == null) {
            return;
        }
        // Only active nodes play the Finished animation; inactive ones only pass the state on.
        if (m_balancing.IsActive) {
            m_animator.SetBool("Finished", flag);
        }
        if (flag) {
            // Inactive follow-ups are finished together with this node; active follow-ups are
            // skipped here.
            foreach (WaveCombatMapNodeBalancing node in m_followUpNodes) {
                if (node.IsActive) {
                    continue;
                }
                WaveCombatMapNode waveCombatMapNode = MonoBehaviourRegistry.Instance.GetMonoBehaviour<WaveCombatMapUI>().GetNodeWithID(node.UID);
                waveCombatMapNode.SetFinished(flag);
            }
            foreach (var item in m_ArrowTips) {
                // Active nodes only consider tips that are visible in the hierarchy; inactive
                // nodes check every direction.
                if (!item.Value.gameObject.activeInHierarchy && m_balancing.IsActive) {
                    continue;
                }
                var neighbor = GetNeighborNode(item.Key);
                // An arrow plays Finished only when the node at the other end is already finished,
                // or when no node exists there.
                if (neighbor != null && !neighbor.m_isFinished) {
                    continue;
                }
                item.Value.gameObject.GetComponent<Animator>().SetTrigger("Finished");
                m_Arrows[item.Key].gameObject.GetComponent<Animator>().SetTrigger("Finished");
                if (neighbor != null) {
                    // The neighbour's arrow that faces back uses the negated key: direction (1, 0)
                    // here finishes the neighbour's (-1, 0) arrow. m_Arrows must hold every key
                    // that m_ArrowTips holds.
                    neighbor.m_Arrows[-item.Key].gameObject.GetComponent<Animator>().SetTrigger("Finished");
                }
            }
        }
        // Stored after the cascade. SetDisabled then clears the disabled state of a finished node,
        // because it forces false while m_isFinished is true.
        m_isFinished = flag;
        SetDisabled(m_isDisabled);
    }

    public void SetFromArrowsFinished(Vector2 direction) {
        // Directions without an arrow are ignored.
        if (m_Arrows.ContainsKey(direction)) {
            m_Arrows[direction].SetFinished();
        }
    }

    public void SetFromArrowsDirectlyReachable(Vector2 direction) {
        if (m_Arrows.ContainsKey(direction)) {
            m_Arrows[direction].SetTraversable(true);
        }
    }

    public void SetVisible(bool flag) {
        m_animator.SetTrigger(flag ? "Show" : "Hide");
    }

    public WaveCombatMapNode GetNeighborNode(Vector2 direction) {
        // Offsets this node's table position by the direction; for example, a node at (2, 3) with
        // direction (0, 1) looks up (2, 4). Callers treat a null result as no neighbour.
        return m_waveGenerationEditor.GetNodeAtPosition(m_tableElement.GetPosition() + new Vector2(direction.x, direction.y));
    }

    public void SwitchType(WaveType newType) {
        // Animator triggers and icons apply only while the content is shown. m_waveType is stored
        // either way, so SetNodeActive and SetClickable can replay it later.
        if (m_activeNodeObjectList.activeSelf) {
            switch (newType) {
            case WaveType.Combat:
                m_animator.SetTrigger("Type_Enemy");
                m_iconPlacement.SetIcon(m_combatImage);
                break;
            case WaveType.Boss:
                m_animator.SetTrigger("Type_Boss");
                m_iconPlacement.SetIcon(m_bossImage);
                break;
            case WaveType.Healing:
                m_animator.SetTrigger("Type_Health");
                m_iconPlacement.SetIcon(m_healingImage);
                break;
            case WaveType.Social:
                // Social sets only the icon and fires no animator trigger.
                m_iconPlacement.SetIcon(m_socialImage);
                break;
            case WaveType.TreasureSmall:
                m_animator.SetTrigger("Type_Chest");
                m_iconPlacement.SetIcon(m_treasureSmallImage);
                break;
            case WaveType.TreasureBig:
                m_animator.SetTrigger("Type_Chest");
                m_iconPlacement.SetIcon(m_treasureBigImage);
                break;
            // Unhandled types log a warning and keep the previous icon.
            default:
                DebugLog.Warn("No Image found for state " + newType);
                break;
            }
        }
        m_waveType = newType;
    }
    public void SetPathActive(Vector2 direction, bool from, bool flag, bool alsoSetNeighbor = true) {
        // The From arrow always follows flag. The tip is shown only on the side where from is
        // false, and is hidden on the other side.
        m_Arrows[direction].isActive = flag;
        if (!from) {
            m_ArrowTips[direction].isActive = flag;
            m_ArrowTips[direction].gameObject.SetActive(flag);
        } else {
            m_ArrowTips[direction].isActive = false;
            m_ArrowTips[direction].gameObject.SetActive(false);
        }
        // Mirrors the call on the neighbour with the negated direction and the inverted from,
        // passing false so it goes one step only. Example: A.SetPathActive((0, 1), true, true)
        // activates A's arrow and hides A's tip, then B.SetPathActive((0, -1), false, true, false)
        // activates B's arrow and tip.
        if (alsoSetNeighbor) {
            WaveCombatMapNode neighborNode = GetNeighborNode(direction);
            if (neighborNode == null) {
                return;
            }
            neighborNode.SetPathActive(-direction, !from, flag, false);
        }
        UpdateArrows();
    }

    public void SetPathDisabledWithNeighbor(Vector2 direction) {
        WaveCombatMapNode neighborNode = GetNeighborNode(direction);
        if (neighborNode == null) {
            return;
        }
        // Disables the neighbour's arrow that points back at this node, not this node's own arrow.
        neighborNode.m_Arrows[-direction].SetDisabled();
    }

    public void SetNodeActive(bool flag) {
        // Shows or hides the node content, then replays the type so the animator and icon match.
        m_activeNodeObjectList.SetActive(flag);
        SwitchType(m_waveType);
    }

    public void SetTraversableWithNeighbor(bool b) {
        // For every arrow direction, disables the arrow on the neighbour that faces this node.
        foreach (WaveCombatMapNodeArrow item in m_Arrows.Values) {
            SetPathDisabledWithNeighbor(item.m_direction);
        }
    }

    public void ResetTraversable() {
        foreach (WaveCombatMapNodeArrow item in m_Arrows.Values) {
            DebugLog.Log("RESET " + m_uID);
            // Fires SetEnabled on each arrow's parent animator rather than the arrow's own, and
            // logs once per arrow.
            item.transform.parent.GetComponent<Animator>().SetTrigger("SetEnabled");
        }
    }

    public void UpdateArrows() {
        foreach (WaveCombatMapNodeArrow item in m_Arrows.Values) {
            item.gameObject.SetActive(item.isActive);
        }
        foreach (var item in m_ArrowTips.Values) {
            item.gameObject.SetActive(item.isActive);
        }
    }

    public bool CheckIfExitNode() {
        // Returns true at the first From arrow flagged active; the GameObject state is not
        // consulted.
        foreach (WaveCombatMapNodeArrow item in m_Arrows.Values) {
            if (item.isActive) {
                return true;
            }
        }
        return false;
    }

    internal void SetDisabled(bool flag) {
        // A finished node is never shown as disabled, and m_isDisabled is stored as false as well.
        if (m_isFinished) {
            flag = false;
        }
        m_isDisabled = flag;
        m_animator.SetBool("Disabled", flag);
    }
    internal void SetExitNode(Transform exitObject) {
        // A null template hides the existing clone without destroying it.
        if (exitObject == null) {
            if (m_exitObject != null) {
                m_exitObject.SetActive(false);
            }
            return;
        }
        // The marker is cloned once under this node's parent and reused afterwards; later calls
        // only show it again and move it to this node's world position.
        if (m_exitObject == null) {
            GameObject clone = GameObject.Instantiate(exitObject.gameObject);
            clone.transform.SetParent(transform.parent, false);
            clone.transform.position = transform.position;
            m_exitObject = clone;
        }
        m_exitObject.SetActive(true);
        m_exitObject.transform.position = transform.position;
    }
}
