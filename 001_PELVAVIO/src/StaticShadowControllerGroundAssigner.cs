/*
 * Points every StaticShadowController under this object at one ground transform and reparents each
 * one to it.
 */
using UnityEngine;

public class StaticShadowControllerGroundAssigner : MonoBehaviour {

    [SerializeField]
    private Transform m_shadowGround = null;

    public void AssignGround()
    {
        if(m_shadowGround == null)
        {
            return;
        }

        StaticShadowController[] controllers = GetComponentsInChildren<StaticShadowController>();

        if(controllers == null || controllers.Length <= 0)
            return;

        foreach( var controller in controllers )
        {
            controller.m_shadowGround = m_shadowGround;
            // The new parent is the rotation that controllers use outside combat.
            controller.transform.parent = m_shadowGround;
        }
    }
}
