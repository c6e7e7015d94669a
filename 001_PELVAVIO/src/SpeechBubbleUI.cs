/*
 * Speech bubble that follows a world object on the UI canvas. Awake finds the UI camera, the main
 * camera and a UIChild from UIRoot, preferring "Map" when it is active and otherwise "Combat". The
 * Show overloads store a target and its AssetController, set the text, and play the "Show"
 * trigger, optionally after animating the old text out. A coroutine then hides the bubble after
 * the duration and can destroy it. While a target is set, Update repositions the bubble every
 * frame, choosing an anchor and a tail trigger so the bubble stays on screen.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;

/// <summary>
///     The SpeechBubbleUIElement is supposed to be placed inside the <see cref="UIChild" /> it should cover.
/// </summary>
public class SpeechBubbleUI : MonoBehaviour
{
    [SerializeField]
    private RectTransform m_contentRect;

    [SerializeField]
    private TextMeshProUGUI m_contentLabel;

    /// <summary>
    /// Multiplier on half the content height when clamping the vertical position of side-tailed
    /// bubbles, leaving extra margin.
    /// </summary>
    [SerializeField]
    private float m_heightCorrection = 1.75f;

    [SerializeField][Header("Dynamic Duration")]
    private float m_minimumDuration = 1;

    [SerializeField]
    private float m_durationPerCharacter = 0.5f;

    private Animator m_animator;
    private RectTransform m_transform;

    private Camera m_uiCamera;
    private Camera m_mainCamera;
    private UIChild m_uiChild;

    private Transform m_target;
    private AssetController m_assetController;

    /// <summary>
    /// Layout values in canvas units, recomputed on every SetPosition call and read by the tail and
    /// anchor helpers, so those helpers depend on SetPosition having filled them first.
    /// </summary>
    private float m_halvedScreenWidth;
    private float m_halvedScreenHeight;
    private float m_halvedContentWidth;
    private float m_contentHeight;
    /// <summary>
    /// Pending hide, stopped when Show runs again so an older hide cannot close the new bubble
    /// early.
    /// </summary>
    private Coroutine m_hideDelayedCoroutine;
    private float m_duration;
    private bool m_selfDestruct;

    private void Awake()
    {
        m_transform = GetComponent<RectTransform>();

        m_animator = GetComponent<Animator>();
        if (m_animator == null)
        {
            m_animator = GetComponentInChildren<Animator>();
        }

        GameObject uiCameraGo = GameObject.FindGameObjectWithTag("UICamera");
        if (uiCameraGo != null)
        {
            m_uiCamera = uiCameraGo.GetComponent<Camera>();
        }

        m_mainCamera = Camera.main;

        // Without a registry or UIRoot no UIChild is set, and Show with a target then logs an
        // error and returns.
        if (MonoBehaviourRegistry.Instance == null)
        {
            return;
        }

        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (uiRoot == null)
        {
            return;
        }

        // The "Map" child is used only while active in the hierarchy; otherwise whatever UIRoot
        // returns for "Combat" is used.
        var usedUIChild = uiRoot.GetUiChildForState("Map");
        if (usedUIChild == null || !usedUIChild.gameObject.activeInHierarchy)
        {
            usedUIChild = uiRoot.GetUiChildForState("Combat");
        }

        Initialize(usedUIChild);
    }

    private void Update()
    {
        if (m_target == null)
        {
            return;
        }

        SetPosition();
    }

    /// <param name="child">The UIChild this UI element is used in.</param>
    public void Initialize(UIChild child)
    {
        m_uiChild = child;
    }

    /// <summary>
    ///     Shows the speech bubble with the current text for the given duration. It will not hide if duration <= 0.
    /// </summary>
    public void Show(float duration, bool selfDestruct)
    {
        if (m_animator != null)
        {
            m_animator.SetTrigger("Show");
        }

        m_duration = duration;
        m_selfDestruct = selfDestruct;

        if (m_hideDelayedCoroutine != null)
        {
            StopCoroutine(m_hideDelayedCoroutine);
        }

        // selfDestruct is only passed to the scheduled hide, so it has no effect when duration <=
        // 0.
        if (m_duration > 0f)
        {
            m_hideDelayedCoroutine = StartCoroutine(HideDelayed(m_duration, m_selfDestruct));
        }
    }

    public void Show(string content, bool animate, float duration, bool selfDestruct = true)
    {
        if (string.IsNullOrEmpty(content))
        {
            return;
        }

        if (animate)
        {
            // Animated switching first hides the current bubble, waits for the "Hidden" state,
            // then shows the new text without animation.
            StartCoroutine(SwitchContent(content, duration, selfDestruct));
        }
        else
        {
            if (m_contentLabel != null)
            {
                m_contentLabel.text = content;
            }

            Show(duration, selfDestruct);
        }
    }

    public void Show(Transform target, string content, bool animate, float duration, bool selfDestruct = true)
    {
        // A UIChild is required because positioning divides by its canvas scale.
        if (m_uiChild == null)
        {
            DIContainer.Logger.Error(GetType(), "No UIChild set! Set one using SetUsedUIChild(..) before setting a target.");
            return;
        }

        if (target == null)
        {
            return;
        }

        m_target = target;

        // The AssetController is looked up on the target or its children; when none exists,
        // positioning uses the target's own transform.
        m_assetController = m_target.GetComponent<AssetController>();
        if (m_assetController == null)
        {
            m_assetController = m_target.GetComponentInChildren<AssetController>();
        }

        if (m_contentLabel != null)
        {
            m_contentLabel.text = content;
        }

        SetPosition();
        Show(content, animate, duration, selfDestruct);
    }

    public void ShowDynamic(Transform target, string content, bool animate, bool selfDestruct = true)
    {
        // Duration grows with the text, 0.5 s per character by default with a 1 s floor: 11
        // characters give 5.5 s, 1 character gives 1 s.
        float duration = Mathf.Max(content.Length * m_durationPerCharacter, m_minimumDuration);
        Show(target, content, animate, duration, selfDestruct);
    }

    /// <summary>
    ///     Hides the speech bubble.
    /// </summary>
    public void Hide(bool destroy)
    {
        // Destroying goes through HideDelayed with no delay, which waits for the hide animation to
        // reach "Hidden"; without an animator the object is destroyed right away.
        if (destroy)
        {
            StartCoroutine(HideDelayed(0f, destroy));
            return;
        }

        if (m_animator == null)
        {
            return;
        }

        m_animator.SetTrigger("Hide");
    }

    private IEnumerator HideDelayed(float delay, bool destroy)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }

        if (m_animator != null)
        {
            m_animator.SetTrigger("Hide");
            // Polls each frame until the "Visibility" layer reaches the "Hidden" state, so
            // destruction happens only after the hide animation ends.
            int layer = m_animator.GetLayerIndex("Visibility");
            while (!m_animator.GetCurrentAnimatorStateInfo(layer).IsName("Hidden"))
            {
                yield return null;
            }
        }

        if (destroy)
        {
            Destroy(gameObject);
        }
    }

    private IEnumerator SwitchContent(string content, float duration, bool selfDestruct)
    {
        int layer = m_animator.GetLayerIndex("Visibility");
        // Only a bubble in "Visible" or "Show" is hidden first; one already hiding or hidden just
        // waits for "Hidden".
        if (m_animator.GetCurrentAnimatorStateInfo(layer).IsName("Visible") || m_animator.GetCurrentAnimatorStateInfo(layer).IsName("Show"))
        {
            Hide(false);
        }

        while (!m_animator.GetCurrentAnimatorStateInfo(layer).IsName("Hidden"))
        {
            yield return null;
        }

        Show(content, false, duration, selfDestruct);
    }

    /// <summary>
    ///     Sets the position of the speech bubble depending on its size.
    /// </summary>
    private void SetPosition()
    {
        if (m_target == null)
        {
            return;
        }

        Vector3 position = Vector3.zero;

        // Half the screen size in canvas units: a 1920x1080 screen at canvas scale 2 gives 480 by
        // 270.
        m_halvedScreenWidth = Screen.width / 2f / m_uiChild.CanvasScale;
        m_halvedScreenHeight = Screen.height / 2f / m_uiChild.CanvasScale;
        m_halvedContentWidth = (m_contentRect.sizeDelta.x + Mathf.Abs(m_contentRect.anchoredPosition.x)) / 2;
        m_contentHeight = m_contentRect.sizeDelta.y + Mathf.Abs(m_contentRect.anchoredPosition.y);

        string tailTrigger = string.Empty;
        Transform target = m_target;

        // With an AssetController, the anchor helper picks both transform and tail; otherwise the
        // tail comes from where the target lands on screen.
        if (m_assetController != null)
        {
            target = GetAssetControllerAnchor(out tailTrigger);
        }

        position = GetScreenPosition(target.transform.position);

        if (m_assetController == null)
        {
            tailTrigger = GetTailTrigger(position);
        }

        // Only side tails clamp the vertical position; half height 270 and content height 100 give
        // bounds of ±(270 − 50 × 1.75) = ±182.5.
        if (!tailTrigger.Contains("Top") && !tailTrigger.Contains("Bottom"))
        {
            position.y = Mathf.Clamp(position.y, -m_halvedScreenHeight + m_contentHeight / 2 * m_heightCorrection, m_halvedScreenHeight - m_contentHeight / 2 * m_heightCorrection);
        }

        m_transform.anchoredPosition = position;
        if (m_animator != null)
        {
            m_animator.SetTrigger(tailTrigger);
        }
    }

    private string GetTailTrigger(Vector3 target)
    {
        // Checked in order: right edge, left edge, top, then bottom as default; with half width
        // 480 and half content width 150, x = 400 reaches 550 ≥ 480 and gives "Tail_RightCenter".
        if (target.x + m_halvedContentWidth >= m_halvedScreenWidth)
        {
            return "Tail_RightCenter";
        }
        if (target.x - m_halvedContentWidth <= -m_halvedScreenWidth)
        {
            return "Tail_LeftCenter";
        }
        if (target.y + m_contentHeight >= m_halvedScreenHeight)
        {
            return "Tail_MiddleTop";
        }

        return "Tail_MiddleBottom";
    }

    private Transform GetAssetControllerAnchor(out string trigger)
    {
        // check, if the content would be outside the screen bounds
        Vector3 position = GetScreenPosition(m_assetController.m_AnchorCenter != null ? m_assetController.m_AnchorCenter.position : m_assetController.transform.position);
        if (IsCloseToHorizontalScreenEdge(position))
        {
            trigger = position.x > 0 ? "Tail_RightCenter" : "Tail_LeftCenter";
            if (m_assetController.m_AnchorFace != null)
            {
                position = GetScreenPosition(m_assetController.m_AnchorFace.position);
                if (IsWithinScreen(position))
                {
                    return m_assetController.m_AnchorFace;
                }
            }
            return m_assetController.m_AnchorCenter != null ? m_assetController.m_AnchorCenter : m_assetController.transform;
        }

        // check if the head is within the screen bounds
        if (m_assetController.m_AnchorTop != null)
        {
            position = GetScreenPosition(m_assetController.m_AnchorTop.position);
            if (IsWithinScreen(position) && position.y + m_contentHeight < m_halvedScreenHeight)
            {
                trigger = "Tail_MiddleBottom";
                return m_assetController.m_AnchorTop;
            }
        }

        // check if the main transform is within the screen bounds
        if (m_assetController.transform != null)
        {
            position = GetScreenPosition(m_assetController.transform.position);
            if (IsWithinScreen(position) && position.y - m_contentHeight > -m_halvedScreenHeight)
            {
                trigger = "Tail_MiddleTop";
                return m_assetController.transform;
            }
        }

        // check, if the center anchor is within the screen bounds
        position = GetScreenPosition(m_assetController.m_AnchorCenter != null ? m_assetController.m_AnchorCenter.position : m_assetController.transform.position);
        trigger = GetTailTrigger(position);
        return m_assetController.m_AnchorCenter != null ? m_assetController.m_AnchorCenter : m_assetController.transform;
    }

    private Vector3 GetScreenPosition(Vector3 worldPosition)
    {
        // Converts to canvas units with the origin at the screen center, clamped to the half
        // extents: at scale 1 on 1920x1080, pixel (1900, 100) becomes (940, -440).
        Vector3 position = m_mainCamera.WorldToScreenPoint(worldPosition) / m_uiChild.CanvasScale;
        position.x = Mathf.Clamp(position.x - m_halvedScreenWidth, -m_halvedScreenWidth, m_halvedScreenWidth);
        position.y = Mathf.Clamp(position.y - m_halvedScreenHeight, -m_halvedScreenHeight, m_halvedScreenHeight);
        position.z = 0;
        return position;
    }

    private bool IsWithinScreen(Vector3 target)
    {
        return !(target.x < -m_halvedScreenWidth || target.x > m_halvedScreenWidth || target.y < -m_halvedScreenHeight || target.y > m_halvedScreenHeight);
    }

    /// <summary>
    /// True when half the content width, added on either side of x, reaches a horizontal screen
    /// edge.
    /// </summary>
    private bool IsCloseToHorizontalScreenEdge(Vector3 position)
    {
        return position.x + m_halvedContentWidth >= m_halvedScreenWidth || position.x - m_halvedContentWidth <= -m_halvedScreenWidth;
    }
}
