/*
 * Drives one slot of the fusion screen. It holds an optional flocker, shows its level, rarity
 * stars and evolution colour binding, and renders its model into a RawImage through the parent
 * UIChild's render-texture manager under "Fusion" plus the one-based slot index. SetData is the
 * entry point: it sets animator flags, calls SetFlocker to start or stop rendering, and clears the
 * highlight. The lock flag makes press, highlight, placement animation and click do nothing;
 * SetData and warnings still apply, except the highlight reset inside SetData. Clicking a filled
 * slot opens the FlockerDetails state for its flocker.
 */
using Chimera.UI;
using System;
using System.Collections.Generic;
using PELVAVIO.Shared;
using PELVAVIO.Shared.Models;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stupid ass components of the fusion interface, its the "holder" or the slots for the current Flocker into which other Flockers are fused.
/// </summary>
public class FusionSlot : MonoBehaviour {

    /// <summary>
    /// Star objects in display order; the first RarityStars of them are shown.
    /// </summary>
    [SerializeField] private List<GameObject> m_rarityStars;
    [SerializeField] private Animator m_rootAnimator;
    [SerializeField] private FlockerLevelDisplay m_levelDisplay;
    [SerializeField] private RawImage m_rawImage;
    /// <summary>
    /// Zero-based index set in the inspector. Render keys add one, so index 0 maps to "Fusion1".
    /// </summary>
    [SerializeField] private int m_index;
    [SerializeField] private ColorBindingSwitcher m_colorBindingSwitcher;
    [SerializeField] private TextMeshProUGUI m_warningText;

    private FlockerSharedGameData m_flocker;
    private UIChild m_uiChild;
    private bool m_locked = false;

    /// <summary>
    /// The slot must sit under a UIChild, because element 0 of the result is read directly;
    /// inactive parents are included in the search.
    /// </summary>
    public void Awake()
    {
        var components = this.GetComponentsInParent<UIChild>(true);
        m_uiChild = components[0];
    }

    public bool IsLocked { get { return m_locked; } }

    public void SetLocked(bool locked)
    {
        m_locked = locked;
    }

    // set the data
    // can be null if empty. 
    public void SetData(FlockerSharedGameData flocker)
    {
        // Filled and Info are always set to opposite values.
        m_rootAnimator.SetBool("Filled", flocker != null);
        m_rootAnimator.SetBool("Info", flocker == null);

        m_flocker = flocker;

        m_levelDisplay.SetData(m_flocker);
        SetFlocker(m_flocker);

        // Example: RarityStars 3 with five star objects shows indices 0 to 2 and hides 3 and 4. An
        // empty slot hides all stars.
        for (int i = 0; i < m_rarityStars.Count; i++)
        {
            if(flocker == null)
                m_rarityStars[i].SetActive(false);
            else
                m_rarityStars[i].SetActive(i < m_flocker.BalancingData.RarityStars);
        }

        if (flocker != null)
        {
            // Switched only for a flocker, so an empty slot keeps its previous colour binding.
            m_colorBindingSwitcher.SwitchBinding(m_flocker.BalancingData.EvolutionState);
        }

        SetHighlight(false);
    }

    /// <summary>
    /// For a flocker, this slot's render key is given the flocker's "_UI" model, and every rendered
    /// object is then turned 180 degrees around Y.
    /// </summary>
    public void SetFlocker(FlockerSharedGameData element)
    {
        if (element != null)
        {
            if (m_uiChild == null)
                Debug.LogError("ui child is null");
            if (m_uiChild.m_RenderTextureManager == null)
                Debug.LogError("Render TExtureManager is null");

            m_uiChild.m_RenderTextureManager.RenderContent("Fusion" + (m_index + 1), new List<ContentNameAndModelPair>() { new ContentNameAndModelPair(element.ItemAssetName + "_UI", element) }, m_rawImage);
            var renderedContent = m_uiChild.m_RenderTextureManager.GetRenderedContent("Fusion" + (m_index + 1));
            foreach (var content in renderedContent)
            {
                content.transform.localEulerAngles = new Vector3(0, 180, 0);
            }
        }
        else
        {
            // For null, rendering under this slot's key is stopped; the step is skipped when no
            // UIChild was found.
            if (m_uiChild != null)
                m_uiChild.m_RenderTextureManager.StopRenderContent("Fusion" + (m_index + 1));
        }
    }

    public void StopDisplayFlocker()
    {
        if (m_uiChild != null)
        {
            m_uiChild.m_RenderTextureManager.StopRenderContent("Fusion" + (m_index + 1));
        }
    }

    /// <summary>
    /// Fires GetPlaced on every rendered object under this slot's key that has an Animator.
    /// </summary>
    public void PlayGetPlaced()
    {
        if(m_locked)
            return;

        var renderedContent = m_uiChild.m_RenderTextureManager.GetRenderedContent("Fusion" + (m_index + 1));
        foreach (var content in renderedContent)
        {
            Animator a = content.GetComponent<Animator>();
            if (a != null)
            {
                a.SetTrigger("GetPlaced");
            }
        }
    }

    public FlockerSharedGameData GetFlocker()
    {
        return m_flocker;
    }

    public void SetPressed(bool flag)
    {
        if (m_locked)
            return;

        m_rootAnimator.SetBool("Press", flag);
    }

    /// <summary>
    /// Ignored when locked or empty. Opens the FlockerDetails state and fills it with this flocker.
    /// For a team member, the leader-skill display is turned on only when the flocker is first in
    /// SelectedFlockerList.
    /// </summary>
    public void Clicked()
    {
        if (m_locked)
            return;

        if (m_flocker == null)
            return;

        SetPressed(false);
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        var child = uiRoot.GetUiChildForState("FlockerDetails");

        uiRoot.AddUiState("FlockerDetails", string.Empty);

        var flockerDetailsUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<FlockerDetailsUI>();
        flockerDetailsUI.SetData(m_flocker);

        if (DIContainer.Player.SelectedFlockerList.Contains(m_flocker.Data.UniqueId))
        {
            flockerDetailsUI.SetLeaderSkillStateActive((DIContainer.Player.SelectedFlockerList[0] == m_flocker.Data.UniqueId));
        }
    }

    internal void SetHighlight(bool p)
    {
        if(m_locked)
            return;

        m_rootAnimator.SetBool("Highlight", p);
    }

    internal int GetIndex()
    {
        return m_index;
    }

    internal void SetDisplayedLevel(int p, bool isPrestige = false)
    {
        m_levelDisplay.SetDisplayedLevel(p, isPrestige);
    }

    /// <summary>
    /// Basically so wne can tell the player that the flocker wont be gaining any exp since its level is too high for this specific fusion
    /// </summary>
    public void ShowWarning(string message)
    {
        // The text is set before the trigger fires, so the animation shows the new message. Unlike
        // the other display methods, this runs even when the slot is locked.
        m_warningText.text = message;
        m_rootAnimator.SetTrigger("Warning");
    }
}
