using Chimera.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Converts a world space position to its position in UI space
/// </summary>
public class WorldSpaceToUISpacePosition : MonoBehaviour
{
    /// <summary>
    /// UI Camera
    /// </summary>
    private Camera m_uiCam;
    /// <summary>
    /// The camera that is used for map rendering
    /// </summary>
    private Camera m_mapCam;
    
    /// <summary>
    /// The rect transform of this game object
    /// </summary>
    private RectTransform m_rect;

    /// <summary>
    /// Sets a world space position to obtain its UI space position
    /// </summary>
    /// <param name="trans"></param>
    public void SetPosition(Transform trans)
    {
        var cams = GameObject.FindGameObjectsWithTag("UICamera");
        if (cams == null || cams.Length == 0)
            Debug.LogError("could not get UI cam");
        else
            m_uiCam = cams[0].GetComponent<Camera>();
        m_rect = GetComponent<RectTransform>();
        m_rect.SetParent(MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>().GetMarkerRoot());
        // Re-parenting can leave a depth offset, so z is zeroed to keep the marker on the canvas
        // plane.
        m_rect.localPosition = new Vector3(m_rect.localPosition.x, m_rect.localPosition.y, 0f);

        Vector3 myGoPos = trans.position;
        // This only logs; a null MapCamera still throws on the next use.
        if (MapCamera == null)
            Debug.LogError("MapCamera is null");

        var mapUiTransform = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().GetUiChildForState("Map");
        // Viewport coordinates are divided by the map canvas scale before converting, so the
        // marker lands correctly on a scaled canvas.
        Vector2 viewportPos = MapCamera.WorldToViewportPoint(myGoPos) / mapUiTransform.CanvasScale;
        // If no UI camera was found, m_uiCam keeps its earlier value and may still be null here.
        var screenPos = m_uiCam.ViewportToScreenPoint(viewportPos);
        m_rect.anchoredPosition = screenPos;
        m_rect.localScale = Vector3.one;
    }

    /// <summary>
    /// Provides the current map camera
    /// </summary>
    private Camera MapCamera
    {
        get
        {
            // Camera.main is looked up lazily and cached; it is fetched again only if the cached
            // camera was destroyed.
            if (m_mapCam == null)
                m_mapCam = Camera.main;
            return m_mapCam;
        }
    }
}
