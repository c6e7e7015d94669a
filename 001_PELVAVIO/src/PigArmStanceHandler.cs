/*
 * Holds per-pig settings for an arm stance animator bool and sets that bool on demand. The
 * animator comes from SetAnimator, or from this object's own Animator in Start when m_applyOnStart
 * is set; in that case Start also turns the bool on.
 */
using UnityEngine;

public class PigArmStanceHandler : MonoBehaviour
{
    [SerializeField]
    private bool m_applyOnStart;

    [SerializeField]
    private bool m_deactivateDuringAttack;

    [SerializeField]
    private bool m_deactivateDuringHit;

    [SerializeField]
    private bool m_deactivateDuringKOTumble;

    [SerializeField]
    private bool m_ignoreThreatAnimation;

    /// <summary>
    /// Name of the Animator bool that SetBool writes.
    /// </summary>
    [SerializeField]
    private string m_animationBool = string.Empty;

    private Animator m_animator;

    void Start()
    {
        if (!m_applyOnStart)
        {
            return;
        }
        SetAnimator(GetComponent<Animator>());
        SetBool(true);
    }

    public void SetAnimator(Animator animator)
    {
        m_animator = animator;
    }

    public bool DeactivateDuringAttack
    {
        get { return m_deactivateDuringAttack; }
    }

    public bool DeactivateDuringHit
    {
        get { return m_deactivateDuringHit; }
    }

    public bool DeactivateDuringKOTumble
    {
        get { return m_deactivateDuringKOTumble; }
    }

    public bool IgnoreThreatAnimation
    {
        get { return m_ignoreThreatAnimation; }
    }

    public void SetBool(bool value)
    {
        // Without an animator from Start or SetAnimator, the call only logs an error and leaves
        // the stance unchanged.
        if (m_animator == null)
        {
            Debug.LogError("Setting ArmStance in " + gameObject.name + " to " + m_animationBool + " failed because of missing animator.");
            return;
        }
        m_animator.SetBool(m_animationBool, value);
    }
}
