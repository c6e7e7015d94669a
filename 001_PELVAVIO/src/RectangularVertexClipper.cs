using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Converts rect transforms into the canvas's local space so slots and the visible area can be
/// compared in one coordinate system. SetCanvas must be called before either rect method, since
/// both read the canvas transform.
/// </summary>
public class RectangularVertexClipper
{
    readonly Vector3[] m_WorldCorners = new Vector3[4];
    readonly Vector3[] m_CanvasCorners = new Vector3[4];

    private ScrollRect m_scrollRect;
    /// <summary>
    /// Reused each frame through Set so no new Rect is stored per update; stays zero-sized until
    /// UpdateCanvasRect first runs.
    /// </summary>
    private Rect m_canvasProjectedRect = new Rect();
    private Canvas m_canvas;
    private Transform m_canvasTransform;

    public RectangularVertexClipper SetClipContainer(ScrollRect scrollRect)
    {
        m_scrollRect = scrollRect;
        return this;
    }

    public RectangularVertexClipper SetCanvas(Canvas canvas)
    {
        m_canvas = canvas;
        m_canvasTransform = m_canvas.GetComponent<Transform>();
        return this;
    }

    /// <summary>
    /// Needs to be called in order to update clip container size.
    /// </summary>
    public void UpdateClipContainer()
    {
        if(m_scrollRect != null)
        {
            m_scrollRect.Rebuild(CanvasUpdate.Layout);
        }
    }

    /// <summary>
    /// Returns a canvas-space rectangle that can be used to clip 
    /// the provided rect transform.
    /// </summary>
    public Rect GetToClipRect(RectTransform toClip)
    {
        toClip.GetWorldCorners(m_WorldCorners);

        // transform world to local space
        for (int i = 0; i < 4; ++i)
        {
            m_CanvasCorners[i] = m_canvasTransform.InverseTransformPoint(m_WorldCorners[i]);
        }

        // GetWorldCorners yields bottom-left, top-left, top-right, bottom-right, so corners 0 and
        // 2 span the rect; a canvas rotated or mirrored in its own plane can give a negative width
        // or height.
        Rect rectCanvasSpace = new Rect(m_CanvasCorners[0].x, m_CanvasCorners[0].y,
            m_CanvasCorners[2].x - m_CanvasCorners[0].x, m_CanvasCorners[2].y - m_CanvasCorners[0].y);

        return rectCanvasSpace;
    }

    /// <summary>
    /// Returns the bounds of the canvas.
    /// </summary>
    public Rect GetCanvasRect()
    {
        return m_canvasProjectedRect;
    }

    /// <summary>
    /// Updates the canvas size for this frame.
    /// </summary>
    public void UpdateCanvasRect(RectTransform t)
    {
        t.GetWorldCorners(m_WorldCorners);
        // transform world to local space
        for (int i = 0; i < 4; ++i)
        {
            m_CanvasCorners[i] = m_canvasTransform.InverseTransformPoint(m_WorldCorners[i]);
        }

        // Same corner math as GetToClipRect, but written into the cached rect that GetCanvasRect
        // hands out.
        m_canvasProjectedRect.Set(m_CanvasCorners[0].x, m_CanvasCorners[0].y,
            m_CanvasCorners[2].x - m_CanvasCorners[0].x, m_CanvasCorners[2].y - m_CanvasCorners[0].y);
    }
}
