/*
 * Stands in for one inventory entry in a scrolling list and borrows a pooled InventoryFlockerSlot
 * only while its interactive area is on screen. DefaultInit must supply the clipper and inventory
 * UI before Update does anything; each frame Update compares the area's rectangle with the canvas
 * and, when visibility changes, fills the slot through SetFullData or returns it through SetEmpty.
 * The flocker, tutorial tag and last color bonus are kept here so that every newly borrowed slot
 * can be filled again with the same state.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryFlockerSlotProxy : MonoBehaviour
{
    [SerializeField]
    private Image m_interactiveArea = null;

    [SerializeField]
    private Transform m_fullSlotRoot = null;

    private RectTransform m_interactiveAreaRectTransform;
    private FlockerInventoryUI m_inventoryUI = null;

    private RectangularVertexClipper m_rectangularVertexClipper = null;

    private PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData m_flocker = null;

    private InventoryFlockerSlot m_fullFlockerSlot = null;

    private bool m_ignoreTutorialBlock = false;

    /// <summary>
    /// Starts culled, so SetData before the first visible frame only stores the flocker, and the
    /// first frame that finds the area on screen fills the slot.
    /// </summary>
    private bool m_isCulled = true;

    private string m_currentColorBonus = string.Empty;

    public InventoryFlockerSlot FullSlot { get { return m_fullFlockerSlot;  } }

    private void Awake()
    {
        m_interactiveAreaRectTransform = m_interactiveArea.GetComponent<RectTransform>();
    }


    public void SetData(PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData flocker)
    {
        m_flocker = flocker;
        SetFullData();
    }

    public void DefaultInit(RectangularVertexClipper rectangularVertexClipper, FlockerInventoryUI teamui)
    {
        m_rectangularVertexClipper = rectangularVertexClipper;
        m_inventoryUI = teamui;
    }

    public void SetIgnoreTutorialBlock(bool ignoreBlock)
    {
        m_ignoreTutorialBlock = ignoreBlock;
        UnityHelper.SetTagRecusively(gameObject, m_ignoreTutorialBlock ? "IgnoreTutorialInputBlock" : "Untagged");

    }

    public void Update()
    {
        if (m_rectangularVertexClipper == null)
        {
            return;
        }

        // Overlaps is called with allowInverse true, so rectangles with negative width or height
        // are still compared correctly.
        bool culled = !m_rectangularVertexClipper.GetToClipRect(m_interactiveAreaRectTransform).Overlaps(m_rectangularVertexClipper.GetCanvasRect(), true);

        // Nothing happens unless visibility changed, so the pool is touched only on transitions.
        if (m_isCulled == culled)
        {
            return;
        }

        m_isCulled = culled;

        if (m_isCulled == true)
        {
            SetEmpty();
        }

        else
        {
            SetFullData();
        }
    }

    public void UpdateColorBonus(string color)
    {
        //Save for reuse
        m_currentColorBonus = color;

        if (m_fullFlockerSlot != null)
        {
            m_fullFlockerSlot.UpdateColorBonus(color);
        }
    }

    public void SetFullData()
    {
        if (m_isCulled == false && m_flocker != null)
        {
            if (m_fullFlockerSlot == null)
            {
                m_fullFlockerSlot = m_inventoryUI.GetFlockerSlotFromPool();
                m_fullFlockerSlot.transform.SetParent(m_fullSlotRoot, false);
            }

            // internalSet is true, so the team marker snaps to its state without playing show or
            // hide animations while scrolling.
            m_fullFlockerSlot.SetData(m_flocker, m_inventoryUI, true, true);
            m_fullFlockerSlot.SetLeaderSkillFlags(DIContainer.Player.SelectedFlockerList.Contains(m_flocker.Data.UniqueId), DIContainer.Player.SelectedFlockerList[0] == m_flocker.Data.UniqueId);

            m_fullFlockerSlot.UpdateColorBonus(m_currentColorBonus);

            // A slot coming from the pool may carry the tag from an earlier use, so the tag is
            // applied again here.
            UnityHelper.SetTagRecusively(m_fullFlockerSlot.gameObject, m_ignoreTutorialBlock ? "IgnoreTutorialInputBlock" : "Untagged");
        }
    }

    public void SetEmpty()
    {
        if(m_fullFlockerSlot == null)
        {
            return;
        }

        // After returning the slot the reference is dropped, so a second call does nothing and the
        // next visible frame borrows a fresh slot.
        m_inventoryUI.ReturnFlockerSlotToPool(m_fullFlockerSlot);

        m_fullFlockerSlot = null;
    }

    public PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData GetFlocker()
    {
        return m_flocker;
    }
}
