/*
 * Shows the flocker being dragged in the team manager and places it by view coordinates.
 * SetFlocker records the flocker and its source slot, and clears the dragged and selected marks on
 * the previous slot. With a flocker, it renders that flocker's UI model into the raw image and
 * plays a pick sound. With null, it stops that render and plays a drop sound. SetPosition moves
 * the element, and GetFlocker and GetSlot return what was last set.
 */
using UnityEngine;
using System.Collections.Generic;
using Chimera.UI;
using UnityEngine.UI;
using PELVAVIO.Shared.vLatest;

public class TeamManagerDragElement : MonoBehaviour
{
    [SerializeField] private UnityEngine.UI.RawImage m_rawImage;
    [SerializeField] private RectTransform m_rectTrans;
    private PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData m_flocker;
    private InventoryFlockerSlot m_slot;


    private Canvas m_canvas;

    private Chimera.UI.UIChild m_uiChild;

    private void Awake()
    {
        m_canvas = GetComponent<Canvas>();
        m_uiChild = GetComponentInParent<UIChild>();
        m_rectTrans = GetComponent<RectTransform>();
    }

    public void Enable(bool flag)
    {
        gameObject.SetActive(flag);
    }

    public void SetFlocker(PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData element, InventoryFlockerSlot slot)
    {
        // Release the previous source slot first, so it no longer shows as dragged or selected.
        if (m_slot != null)
        {
            m_slot.SetDragged(false);
            m_slot.SetSelected(false);            
        }

        m_slot = slot;
        m_flocker = element;

        // Passing null ends the drag, but the stop branch runs only if Awake found a parent
        // UIChild.
        if (element != null)
        {
            List<ContentNameAndModelPair> content = new List<ContentNameAndModelPair>();
            content.Add(new ContentNameAndModelPair(element.BalancingData.AssetBaseId + "_UI", element));            
            // The render is keyed "Dragged", the same key StopRenderContent uses below to end it.
            m_uiChild.m_RenderTextureManager.RenderContent("Dragged", content, m_rawImage);

            DIContainer.GetAudioManager().PlayFromAsset("UI_TeamManager_Flocker_Pick");


        }

        else if(m_uiChild != null)
        {
            DIContainer.GetAudioManager().PlayFromAsset("UI_TeamManager_Flocker_Drop");

            m_uiChild.m_RenderTextureManager.StopRenderContent("Dragged");
        }
    }
    




    public void SetPosition(Vector2 viewCoords)
    {        
        // Both anchors collapse to one point in parent-normalized space, so (0.5, 0.5) anchors the
        // element at the parent's centre.
        m_rectTrans.anchorMin = m_rectTrans.anchorMax = viewCoords;

    }

    internal PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData GetFlocker()
    {
        return m_flocker;
    }

    public InventoryFlockerSlot GetSlot()
    {
        return m_slot;
    }
}
