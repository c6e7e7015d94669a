/*
 * Fires the "Trigger" parameter on this object's Animator, cached in Awake, whenever Toggle is
 * called.
 */
using UnityEngine;

public class ArenaPropControlledByTrigger : MonoBehaviour
{
    
    Animator m_animator;

	public void Awake()
    {
        m_animator = gameObject.GetComponent<Animator>();
    }

    public void Toggle()
    {
        m_animator.SetTrigger("Trigger");
    }

}
