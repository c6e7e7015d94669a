using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// Tutorial marker the tutorial manager spawns at a TutorialComponentAnchor: it follows the
/// anchor, shows a text, can block the rest of the screen, and can move a hand from one transform
/// to another (drag hints). Hiding plays the "Active" false animation; a hidden marker can destroy
/// itself once its "Visibility" layer reached "Hidden".
/// </summary>
public class TutorialComponent : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI m_text;
    [SerializeField] private GameObject m_textRoot;
    [SerializeField] private GameObject m_markerRoot;
    [SerializeField] private GameObject m_blocker;
    [SerializeField] private Transform m_hand;
    [SerializeField] private float m_handMoveDurationInSeconds = 1.5f;

    private Animator m_animator;
    private Transform m_handFrom;
    private Transform m_handTo;
    private float m_handMoveTime;
    private bool m_autoEdges;
    private bool m_isHidden;

    public TutorialComponentAnchor TutorialAnchor { get; private set; }

    public bool IsHidden
    {
        get { return m_isHidden; }
    }

    private void Awake()
    {
        m_animator = GetComponent<Animator>();
        if (m_animator == null)
        {
            m_animator = GetComponentInChildren<Animator>();
        }
    }

    /// <summary>
    /// Shows the marker at the anchor. An empty text hides the text box; empty shows no marker
    /// graphic (only the text and the blocker); orientation names the animator trigger that turns
    /// the marker (e.g. "Left", "Up").
    /// </summary>
    public void Show(TutorialComponentAnchor anchor, string text, string orientation, bool autoEdges, bool blocking, bool empty)
    {
        TutorialAnchor = anchor;
        m_autoEdges = autoEdges;
        m_isHidden = false;

        if (m_text != null)
        {
            m_text.text = text;
        }

        if (m_textRoot != null)
        {
            m_textRoot.SetActive(!string.IsNullOrEmpty(text));
        }

        if (m_markerRoot != null)
        {
            m_markerRoot.SetActive(!empty);
        }

        if (m_blocker != null)
        {
            m_blocker.SetActive(blocking);
        }

        if (m_animator != null)
        {
            if (!string.IsNullOrEmpty(orientation))
            {
                m_animator.SetTrigger(orientation);
            }

            m_animator.SetBool("Active", true);
        }

        UpdatePosition();
    }

    /// <summary>
    /// The hand moves from 'from' to 'to' again and again; null for either stops it.
    /// </summary>
    public void SetFromToMovement(Transform from, Transform to)
    {
        m_handFrom = from;
        m_handTo = to;
        m_handMoveTime = 0f;

        if (m_hand != null)
        {
            m_hand.gameObject.SetActive(from != null && to != null);
        }
    }

    public void Hide(bool destroy)
    {
        m_isHidden = true;

        if (m_blocker != null)
        {
            m_blocker.SetActive(false);
        }

        if (destroy)
        {
            StartCoroutine(DestoryWhenHidden());
        }
        else if (m_animator != null)
        {
            m_animator.SetBool("Active", false);
        }
    }

    /// <summary>
    /// Waits until the hide animation has reached "Hidden", then destroys the marker.
    /// </summary>
    public IEnumerator DestoryWhenHidden()
    {
        if (m_animator != null)
        {
            m_animator.SetBool("Active", false);

            int layer = m_animator.GetLayerIndex("Visibility");
            if (layer >= 0)
            {
                while (m_animator != null && !m_animator.GetCurrentAnimatorStateInfo(layer).IsName("Hidden"))
                {
                    yield return null;
                }
            }
        }

        if (this != null)
        {
            Destroy(gameObject);
        }
    }

    private void Update()
    {
        UpdatePosition();
        UpdateHandMovement();
    }

    private void UpdatePosition()
    {
        if (TutorialAnchor == null)
        {
            return;
        }

        if (TutorialAnchor.IsUi || Camera.main == null)
        {
            transform.position = TutorialAnchor.transform.position + TutorialAnchor.Offset;
            return;
        }

        // World anchors are put at their screen point.
        Vector3 screenPosition = Camera.main.WorldToScreenPoint(TutorialAnchor.transform.position);
        if (m_autoEdges)
        {
            screenPosition.x = Mathf.Clamp(screenPosition.x, 0f, Screen.width);
            screenPosition.y = Mathf.Clamp(screenPosition.y, 0f, Screen.height);
        }

        screenPosition.z = 0f;
        transform.position = screenPosition + TutorialAnchor.Offset;
    }

    private void UpdateHandMovement()
    {
        if (m_hand == null || m_handFrom == null || m_handTo == null)
        {
            return;
        }

        float duration = Mathf.Max(0.01f, m_handMoveDurationInSeconds);
        m_handMoveTime = (m_handMoveTime + Time.unscaledDeltaTime) % duration;
        m_hand.position = Vector3.Lerp(m_handFrom.position, m_handTo.position, m_handMoveTime / duration);
    }
}
