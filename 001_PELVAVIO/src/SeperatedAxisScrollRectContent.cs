using UnityEngine;

public class SeperatedAxisScrollRectContent : MonoBehaviour {
    protected Animator m_animator = null;

    public SeperatedAxisScrollRectContent() {
    }

    protected virtual void Awake() {
        // Stays null when no Animator is on this GameObject, so both setters then do nothing.
        m_animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Returns null before Awake has run.
    /// </summary>
    public Animator GetAnimator() {
        return m_animator;
    }

    public virtual void SetDragged(bool dragged) {
        if (m_animator != null) {
            m_animator.SetBool("Active", dragged);
        }
    }

    /// <summary>
    /// One flag drives both the Highlight and Press parameters together.
    /// </summary>
    public virtual void SetPressed(bool pressed) {
        if (m_animator != null) {
            m_animator.SetBool("Highlight", pressed);
            m_animator.SetBool("Press", pressed);
        }
    }
}
