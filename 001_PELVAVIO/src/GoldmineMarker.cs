/*
 * Keeps a UI marker on top of the "GoldmineRoot" object on the map and shows the gold it holds.
 * Initialize finds the Goldmine, the UI camera and the map UI, parents the marker under the map's
 * marker root and places it. Until Initialize has run, LateUpdate and QueryDisplayAmount do
 * nothing. Each LateUpdate projects the world position through the map camera and divides it by
 * the canvas scale. It then refreshes the amount, firing the Animator's "Show" or "Hide" trigger
 * only when the visible state changes, as tracked by m_isHidden. A click collects unless the label
 * reads "0".
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


[RequireComponent(typeof(Animator))]
public class GoldmineMarker : MonoBehaviour {

    public Image m_lootType; // currently not used
    public TextMeshProUGUI m_lootAmount;
    public GameObject m_lootFull;
    private Vector3 worldPosition;

    private Camera m_uiCam;
    private Camera m_mapCam;

    public GameObject m_mapMarkerObject;

    private bool m_isInitalized;

    private RectTransform m_rect;
    private Animator m_anim;
    private Chimera.UI.UIChild m_worldUiChild;
    private Vector3 m_worldPos = Vector3.zero;
    /// <summary>
    /// Divisor for screen positions; it stays 1 until LateUpdate reads the canvas scale.
    /// </summary>
    private float m_uiBasicScaler = 1f;

    private Goldmine m_goldmineScript;

    /// <summary>
    /// Starts true to match a hidden marker; OnDisable sets it back so the next nonzero amount
    /// fires "Show" again.
    /// </summary>
    private bool m_isHidden = true;

    private Camera MapCamera {
        get {
            // Camera.main is looked up lazily and again on each access while it is null.
            if (m_mapCam == null) {
                m_mapCam = Camera.main;
            }
            return m_mapCam;
        }
    }

    private void OnDisable() {
        m_isHidden = true;
    }

    public void Initialize(string mineName) {
        GameObject goldmine = GameObject.Find("GoldmineRoot");
        if (goldmine == null) {
            DebugLog.Error("GoldmineMarker: Could not initialize. Goldmine is null");
            return;
        }

        worldPosition = goldmine.transform.position;
        m_goldmineScript = goldmine.GetComponent<Goldmine>();

        m_lootFull.SetActive(false);
        // Returns at once here, because m_isInitalized is still false at this point.
        QueryDisplayAmount();

        m_anim = GetComponent<Animator>();

        GameObject[] uiCams = GameObject.FindGameObjectsWithTag("UICamera");

        if (uiCams == null || uiCams.Length == 0) {
            Debug.LogError("GoldmineMarker: could not get UI cam");
        }
        else {
            m_uiCam = uiCams[0].GetComponent<Camera>();
        }

        m_worldUiChild = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().GetUiChildForState("Map");
        m_rect = GetComponent<RectTransform>();
        m_rect.SetParent(m_worldUiChild.GetComponent<MapUI>().GetMarkerRoot());
        // The z offset is zeroed so the marker sits in the canvas plane.
        m_rect.localPosition = new Vector3(m_rect.localPosition.x, m_rect.localPosition.y, 0);

        m_worldPos = worldPosition;

        if (MapCamera == null) {
            Debug.LogError("GoldmineMarker: MapCamera is null");
        }

        if (m_worldUiChild == null) {
            Debug.LogError("GoldmineMarker: world ui child is null");
        }

        // The first placement goes through the viewport of the map camera and then the UI camera;
        // later frames in LateUpdate use WorldToScreenPoint directly.
        Vector2 viewPortPos = (Vector2)(MapCamera.WorldToViewportPoint(m_worldPos) / m_worldUiChild.CanvasScale);
        Vector2 screenPos = (Vector2)(m_uiCam.ViewportToScreenPoint(viewPortPos));

        m_rect.anchoredPosition = screenPos;
        m_rect.localScale = Vector3.one;
        m_isInitalized = true;
    }

    public void QueryDisplayAmount() {
        if (m_goldmineScript == null || !m_isInitalized) return;
        // While a collect is in flight the marker is hidden, and the amount is neither
        // recalculated nor shown.
        if (m_goldmineScript.m_isResolving) {

            if (!m_isHidden) {
                m_anim.SetTrigger("Hide");
                m_isHidden = true;
            }

            return;
        }

        int amount = m_goldmineScript.CalculateGoldAmount();
        m_lootAmount.text = amount.ToString();

        if (m_goldmineScript.m_isFull) {
            // SetActive is only called when the full badge actually has to change.
            if (!m_lootFull.activeSelf)
                m_lootFull.SetActive(true);
        }
        else {
            if (m_lootFull.activeSelf)
                m_lootFull.SetActive(false);
        }

        // A zero amount hides a visible marker, and a nonzero amount shows a hidden one; repeated
        // frames with the same state fire no trigger.
        if (amount == 0 && !m_isHidden) {
            m_anim.SetTrigger("Hide");
            m_isHidden = true;
        }

        else if (amount != 0 && m_isHidden) {
            m_anim.SetTrigger("Show");
            m_isHidden = false;
        }
    }

    public void Show() {
        // Does nothing when there is no gold, so an empty mine stays hidden.
        if (m_goldmineScript.CalculateGoldAmount() == 0)
            return;

        m_anim.SetTrigger("Show");
        m_isHidden = false;
    }

    public void LateUpdate() {
        if (!m_isInitalized) {
            return;
        }
        if (m_worldUiChild != null) {
            m_uiBasicScaler = m_worldUiChild.CanvasScale;
        }

        // For example, a screen point of (800, 400) with a canvas scale of 2 gives an anchored
        // position of (400, 200).
        Vector2 screenPos = (Vector2)(MapCamera.WorldToScreenPoint(m_worldPos) / m_uiBasicScaler);
        m_rect.anchoredPosition = screenPos;

        // refresh display amount
        QueryDisplayAmount();
    }

    public void OnClickMarker() {
        // This checks the label from the last QueryDisplayAmount rather than recalculating the
        // amount.
        if (m_lootAmount.text == "0")
            return;

        m_goldmineScript.CollectMine();
    }
}
