/*
 * Scrolls a ScrollRect credits list from top to bottom on its own over about 30 seconds, and stops
 * scrolling while the user drags it. It registers itself with MonoBehaviourRegistry so other code
 * can find it. It also opens the EULA and privacy policy URLs taken from global balancing data.
 */
using Chimera.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class Credits : MonoBehaviour, IEndDragHandler, IEventSystemHandler, IBeginDragHandler
{
    [SerializeField] UIElementInfo m_elementInfo;

    private ScrollRect m_scrollRect;
    private bool m_lockAutoScroll;

    private float m_scrollSeconds = 30.0f;
    private float m_scrollSpeed = 0.01f;

    // Use this for initialization
    void Start()
    {
        m_scrollRect = GetComponent<ScrollRect>();
        // With 30 seconds, the speed is 1/30 ≈ 0.033 normalized units per second, which replaces
        // the field's starting value.
        m_scrollSpeed = 1.0f / m_scrollSeconds;
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    // Update is called once per frame
    void Update()
    {
        if (m_lockAutoScroll)
        {
            return;
        }

        // A normalized position of 1 is the top, so lowering it each frame moves the view down.
        m_scrollRect.verticalNormalizedPosition -= m_scrollSpeed * Time.deltaTime;
    }

    public void ResetCreditsPosition()
    {
        // The elements are hidden one second after the reset, while the scroll jumps back to the
        // top at once.
        Invoke("HideElementsDelayed", 1);

        m_scrollRect.verticalNormalizedPosition = 1f;
    }

    void HideElementsDelayed()
    {
        m_elementInfo.HideAllElements();
    }

    public void OnBeginDrag(PointerEventData data)
    {
        // Auto-scroll stays locked from the start of a drag until it ends.
        m_lockAutoScroll = true;
    }

    public void OnEndDrag(PointerEventData data)
    {
        m_lockAutoScroll = false;
    }

    public void OnEULAClicked()
    {
        GlobalBalancingData eulaLink = DIContainerBalancing.GlobalBalancingDataProvider.GetBalancingData("eula_url");
        // An empty or null URL value does nothing.
        if (!string.IsNullOrEmpty(eulaLink.Value))
        {
            Application.OpenURL(eulaLink.Value);
        }
    }

    public void OnPrivacyPolicyClicked()
    {
        GlobalBalancingData privPolLink = DIContainerBalancing.GlobalBalancingDataProvider.GetBalancingData("privacy_policy_url");
        if (!string.IsNullOrEmpty(privPolLink.Value))
        {
            Application.OpenURL(privPolLink.Value);
        }
    }
}
