/*
 * Displays a turn countdown over a world object and keeps it pinned there each frame.
 * SetTurnCounter writes the number into both labels and into Animator parameters, while the Show,
 * Update and Hide triggers move the display between visible states. SetFollowTransform supplies
 * the target and cameras that Update reads. Following starts only after it has been called.
 */
using TMPro;
using UnityEngine;

public class PigAttackTimerDisplay : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_turnCounterText;
    [SerializeField]
    private TextMeshProUGUI m_turnCounterWarningText;

    private Animator m_animator;
    private RectTransform m_rectTransform;
    private Transform m_toFollow;
    private Camera m_sceneryCamera;
    private Camera m_interfaceCamera;
    private Chimera.UI.UIChild m_uiChild;

    public bool m_FollowAllowed = true;

    private void Awake()
    {
        // Both components are fetched from this same GameObject, so an Animator and a
        // RectTransform must sit beside this script.
        m_animator = GetComponent<Animator>();
        m_rectTransform = GetComponent<RectTransform>();
    }

    public void SetTurnCounter(int turn, bool locked)
    {
        if (m_turnCounterText != null)
            m_turnCounterText.text = turn.ToString();
        if (m_turnCounterWarningText != null)
            m_turnCounterWarningText.text = turn.ToString();

        if (m_animator != null)
        {
            m_animator.SetInteger("TurnsLeft", turn);
            m_animator.SetBool("Locked", locked);
        }
    }

    public bool IsTurnCounterShowing()
    {
        if (m_animator == null)
            return false;

        // Reads the current state of the layer named "Updates". Any state other than "Hidden"
        // counts as showing.
        return !m_animator.GetCurrentAnimatorStateInfo(m_animator.GetLayerIndex("Updates")).IsName("Hidden");
    }

    public void UpdateTurnCounter()
    {
        if (m_animator != null)
            m_animator.SetTrigger("Update");
    }

    public void ShowTurnCounter(bool hideAutomatically = true)
    {
        if (m_animator != null)
            m_animator.SetTrigger("Show");
    }

    public void SetFollowTransform(Transform toFollow, Chimera.UI.UIChild uichild, Camera sceneryCam, Camera interfaceCamera)
    {
        m_toFollow = toFollow;
        m_uiChild = uichild;
        m_sceneryCamera = sceneryCam;
        m_interfaceCamera = interfaceCamera;
    }
    public void Hide(bool fast = false)
    {
        // Show and Update are reset after Hide is set, so a trigger queued earlier cannot reopen
        // the counter once the hide runs.
        m_animator.SetTrigger("Hide");
        m_animator.ResetTrigger("Show");
        m_animator.ResetTrigger("Update");
    }

    void Update()
    {
        // Until a target is assigned, m_toFollow is null and nothing moves.
        if (!m_FollowAllowed || !m_toFollow)
            return;

        // The world position is projected to screen pixels with the scenery camera, then divided
        // by the canvas scale to get canvas units. For example, screen x 800 at scale 2 anchors at
        // x 400.
        Vector2 position = m_sceneryCamera.WorldToScreenPoint(m_toFollow.position) / m_uiChild.CanvasScale;
        m_rectTransform.anchoredPosition = position;
    }
}
