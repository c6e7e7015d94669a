/*
 * Turns a press and release on a hotspot into a marker click. OnPointerDown records the press only
 * when the hotspot is interactable, and it sets CoreMapState's collecting flag. OnPointerUp clears
 * both and calls OnMarkerClick, so the click fires on release and only after an accepted press. An
 * optional content animator has its bool parameter set to true while the hotspot is held.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(ScoutTargetHotspotMarker))]
public class ScoutTargetHotspotInput : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler
{
    [SerializeField] private Animator m_contentAnimator;
    [SerializeField] private string m_interactionParameter;

    private bool m_isDown;
    private ScoutTargetHotspotMarker m_hotspot;

    void Awake()
    {
        m_hotspot = GetComponent<ScoutTargetHotspotMarker>();
        if (m_hotspot == null)
        {
            // Deactivating the object keeps the pointer handlers, which use m_hotspot without a
            // check, from running with no marker.
            gameObject.SetActive(false);
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        if (m_hotspot.IsInteractable() == false)
        {
            return;
        }

        // Save some state so scrolling while holding an icon won't open the marker
        m_isDown = true;
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().IsCollectingHotspot = true;

        if (m_contentAnimator != null)
        {
            m_contentAnimator.SetBool(m_interactionParameter, true);
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
        if (m_isDown == false)
        {
            return;
        }

        // Save some state so scrolling while holding an icon won't open the marker
        m_isDown = false;
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>().IsCollectingHotspot = false;

        if (m_contentAnimator != null)
        {
            m_contentAnimator.SetBool(m_interactionParameter, false);
        }

        // Open marker
        if (m_hotspot != null)
        {
            m_hotspot.OnMarkerClick();
        }
    }

    public Animator GetContentAnimator()
    {
        return m_contentAnimator;
    }

    public void OnPointerClick(PointerEventData data) {}
}
