/*
 * Shows, hides or animates a prop from a single state string: two fixed words toggle the object,
 * and any other string fires an animator trigger.
 */
using UnityEngine;

public class PropStateSetter
    : MonoBehaviour
{
    private Animator m_animator;

    private void Start()
    {
        m_animator = GetComponent<Animator>();
    }

    public void SetState(string state)
    {
        if (state == "Enabled")
            gameObject.SetActive(true);
        else if (state == "Disabled")
            gameObject.SetActive(false);
        else
            m_animator.SetTrigger(state);
    }
}
