/*
 * Shows a picture of the flocker being dragged and moves it around the screen. SetFlocker stores
 * the dragged pool element and asks the parent UIChild's render-texture manager to draw that
 * flocker's model into the raw image under the content name "DraggedFlocker". Passing null stops
 * that render instead.
 */
using Chimera.UI;
using UnityEngine;
using UnityEngine.UI;

public class FlockerDragElement : MonoBehaviour
{
    [SerializeField] private RawImage m_rawImage;

    [SerializeField] private RectTransform m_rectTrans;

    private FlockerPoolElement m_draggedElement;

    private Canvas m_canvas;

    private UIChild m_uiChild;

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

    public void SetFlocker(FlockerPoolElement element, UIChild parent)
    {
        m_draggedElement = element;

        if (element != null)
        {
            m_uiChild.m_RenderTextureManager.RenderContent("DraggedFlocker", new System.Collections.Generic.List<ContentNameAndModelPair>() { new ContentNameAndModelPair(element.GetModel().ItemAssetName + "_UI", element.GetModel()) }, m_rawImage);
        }
        else if (m_uiChild != null)
        {
            m_uiChild.m_RenderTextureManager.StopRenderContent("DraggedFlocker");
        }
    }

    public void SetPosition(Vector2 viewCoords)
    {
        // Equal anchorMin and anchorMax pin the rect to one normalized point of the parent, so
        // viewCoords runs from 0 to 1; for example, (0.5, 0.5) centres it.
        m_rectTrans.anchorMin = m_rectTrans.anchorMax = viewCoords;
    }

    public FlockerPoolElement GetPoolElement()
    {
        return m_draggedElement;
    }
}
