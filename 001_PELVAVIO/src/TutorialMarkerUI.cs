/*
 * Positions an animated marker over a target, either a UI transform or a world object projected to
 * screen space, and hides it again on request or after a delay. Awake caches the animator and
 * cameras and picks the UIRoot's "Map" child if it is active, else its "Combat" child; that
 * child's canvas scale turns pixels into canvas units. Show with a target stores the target,
 * offset and mode and places the marker, and Update keeps it following while the target exists.
 * Visibility runs through the animator's "Active" bool, and HideDelayed waits for the "Visibility"
 * layer to reach "Hidden" before an optional destroy.
 */
using System.Collections;
using Chimera.UI;
using UnityEngine;

public class TutorialMarkerUI : MonoBehaviour
{
    private Animator m_animator;
    private RectTransform m_transform;
    private Camera m_uiCamera;
    private Camera m_mainCamera;

    private UIChild m_uiChild;

    private float m_halvedScreenWidth;
    private float m_halvedScreenHeight;

    private Transform m_target;

    private Coroutine m_hideDelayedCoroutine;

    private float m_duration;
    private bool m_selfDestruct;

    private bool m_isUi;

    private Vector3 m_offset;

    private void Awake() {
        m_transform = GetComponent<RectTransform>();
        m_animator = GetComponent<Animator>();
        if (m_animator == null)
        {
            m_animator = GetComponentInChildren<Animator>();
        }

        var uiCameraObject = GameObject.FindGameObjectWithTag("UICamera");
        if (uiCameraObject != null)
        {
            m_uiCamera = uiCameraObject.GetComponent<Camera>();
        }
        m_mainCamera = Camera.main;

        // Without a registry or UIRoot, m_uiChild stays null until Initialize is called, and Show
        // with a target logs an error and returns.
        if (MonoBehaviourRegistry.Instance == null)
        {
            return;
        }

        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (uiRoot == null)
        {
            return;
        }

        var uiChild = uiRoot.GetUiChildForState("Map");
        if (uiChild == null || !uiChild.gameObject.activeInHierarchy)
        {
            uiChild = uiRoot.GetUiChildForState("Combat");
        }

        Initialize(uiChild);
    }

    private void Update() {
        if (m_target == null)
        {
            return;
        }

        SetPosition();
    }

    public void Initialize(UIChild child) {
        m_uiChild = child;
    }

    // duration of 0 will keep it visible, otherwise this will hide it again after duration
    public void Show(float duration, bool selfDestruct) {
        if (m_animator != null) {
            m_animator.SetBool("Active", true);
        }

        m_duration = duration;
        m_selfDestruct = selfDestruct;
        // Each Show cancels the delayed hide of the previous one, so the latest duration applies;
        // a duration of zero or less schedules no hide.
        if (m_hideDelayedCoroutine != null) {
            StopCoroutine(m_hideDelayedCoroutine);
        }

        if (m_duration > 0) {
            m_hideDelayedCoroutine = StartCoroutine(HideDelayed(m_duration, m_selfDestruct));
        }
    }

    public void Show(bool animate, float duration, bool selfDestruct = true) {
        Show(duration, selfDestruct);
    }

    public void Show(Transform target, Vector3 offset, bool isUi, float duration, bool selfDestruct = true) {
        if (m_uiChild == null)
        {
            DIContainer.Logger.Error(GetType(), "No UIChild set! Set one using SetUsedUIChild(..) before setting a target.");
            return;
        }

        if (target == null) {
            return;
        }

        m_target = target;
        m_isUi = isUi;
        m_offset = offset;
        SetPosition();
        Show(isUi, duration, selfDestruct);
    }

    public void Hide(bool destroy) {
        if (destroy)
        {
            // Even with no delay, destruction waits for the hide animation to reach "Hidden".
            StartCoroutine(HideDelayed(0, destroy));
        }
        else
        {
            if (m_animator == null)
            {
                return;
            }
            m_animator.SetBool("Active", false);
        }
    }

    private IEnumerator HideDelayed(float delay, bool destroy) {
        if (delay > 0) {
            yield return new WaitForSeconds(delay);
        }

        if (m_animator != null) {
            m_animator.SetBool("Active", false);

            var layer = m_animator.GetLayerIndex("Visibility");
            while(!m_animator.GetCurrentAnimatorStateInfo(layer).IsName("Hidden")) {
                yield return null;
            }
        }
        
        if (destroy) {
            Destroy(gameObject);
        }
    }

    private void SetPosition() {
        if (m_target == null) {
            return;
        }

        var newPosition = Vector3.zero;
        var targetTransform = m_target;
        // Recomputed on every call so resolution changes apply; for example, 1920 pixels wide at
        // canvas scale 2 gives 480.
        m_halvedScreenWidth = (Screen.width / 2f) / m_uiChild.CanvasScale;
        m_halvedScreenHeight = (Screen.height / 2f) / m_uiChild.CanvasScale;

        // if the target is in ui, we want to set the position directly
        if (m_isUi) {
            m_transform.position = targetTransform.position;
            // The offset is added in local space after the world position is copied.
            m_transform.localPosition += m_offset;
        } else {
            // for world objects, we need to translate the position to be in screen space
            newPosition = GetScreenPosition(targetTransform.transform.position);
            m_transform.anchoredPosition = newPosition;
            m_transform.localPosition += m_offset;
        }
    }


    private Vector3 GetScreenPosition(Vector3 worldPosition) {
        // Screen pixels measured from the bottom-left corner, converted to canvas units, are
        // shifted to be centre-relative and clamped to keep the marker on screen: at 1920x1080 and
        // scale 1, a point at pixel (2000, 540) becomes (960, 0).
        var screenPosition = m_mainCamera.WorldToScreenPoint(worldPosition) / m_uiChild.CanvasScale;
        screenPosition.x = Mathf.Clamp(screenPosition.x - m_halvedScreenWidth, -m_halvedScreenWidth, m_halvedScreenWidth);
        screenPosition.y = Mathf.Clamp(screenPosition.y - m_halvedScreenHeight, -m_halvedScreenHeight, m_halvedScreenHeight);
        screenPosition.z = 0;
        return screenPosition;
    }
}
