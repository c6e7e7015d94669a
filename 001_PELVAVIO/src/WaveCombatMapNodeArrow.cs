/*
 * Drives one connector arrow's animator through enabled, disabled, finished and traversable
 * states, and skips every call when no animator is assigned; the owning node reads and writes
 * isActive and m_direction.
 */
using UnityEngine;
public class WaveCombatMapNodeArrow : MonoBehaviour {
    public bool isActive = false;
    public Vector2 m_direction;

    public Animator m_animator;
    public void SetEnabled() {
        if(m_animator) {
            m_animator.SetTrigger("SetEnabled");
        }
    }
    public void SetDisabled() {
        if (m_animator) {
            m_animator.SetTrigger("Disable");
        }
    }

    public void SetFinished() {
        SetEnabled();
        if (m_animator) {
            m_animator.SetTrigger("Finish");
        }
    }

    public void SetTraversable(bool flag) {
        if (m_animator) {
            m_animator.SetBool("Traversable", flag);
        }
    }
}
