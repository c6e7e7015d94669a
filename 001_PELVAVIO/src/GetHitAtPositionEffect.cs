/*
 * Plays a hit reaction on a bumper. When the ArenaProp on the same object reports a hit, the hit
 * point becomes a flat local direction pointing away from it, which is passed to the Animator
 * before its GetHit trigger fires.
 */
using UnityEngine;

/// <summary>
/// Custom script used for bumpers which react with an animation when getting hit.
/// </summary>
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Collider))]
public class GetHitAtPositionEffect : MonoBehaviour
{
    Animator m_animator;
    Transform m_transform;

	void Awake()
    {
        m_animator = GetComponent<Animator>();
        m_transform = GetComponent<Transform>();
        ArenaProp prop = GetComponent<ArenaProp>();
        prop.OnHit += GetHit;
    }

    private void GetHit(Vector3 hit)
    {
        if (m_animator == null || m_transform == null)
            return;
        Vector3 local = m_transform.InverseTransformPoint(hit);
        // Negating x and z turns the hit offset into the push direction. For example, a hit at
        // local (1, 0, 0) gives XPositive -1 and ZPositive 0.
        local = new Vector3(-local.x, 0, -local.z);
        local.Normalize();
        m_animator.SetFloat("XPositive", local.x);
        m_animator.SetFloat("ZPositive", local.z);
        m_animator.SetTrigger("GetHit");
    }    
}
