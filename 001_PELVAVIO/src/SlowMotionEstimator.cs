/*
 * Starts slow motion when its trigger meets an object carrying SlowMotionSender, or a character
 * that passes a collision check. Characters are tested with a radius taken from this object's own
 * collider; senders skip the check. Slow motion is requested only if it is not already active this
 * turn.
 */
using UnityEngine;

public class SlowMotionEstimator : MonoBehaviour
{
    private bool m_enabledFirstTime = true;

    private void OnTriggerEnter(Collider other)
    {
        SlowMotionSender sender = other.GetComponent<SlowMotionSender>();
        BaseCharacterController bcc = other.GetComponentInParent<BaseCharacterController>();

        if (!bcc)
        {
            bcc = other.GetComponent<BaseCharacterController>();
        }

        Collider collider = gameObject.GetComponent<Collider>();

        if (bcc == null && sender == null)
        {
            return;
        }

        if (bcc != null)
        {
            // The radius is the sphere or capsule radius, or for any other collider the half
            // diagonal of its bounds.
            float radius = 0;
            if (collider is SphereCollider)
            {
                radius = ((SphereCollider)collider).radius;
            }
            else if (collider is CapsuleCollider)
            {
                radius = ((CapsuleCollider)collider).radius;
            }
            else
            {
                // cube - send radius
                radius = collider.bounds.extents.magnitude;
            }            

            RaycastHit hit;
            // If CheckCollision reports no hit for this radius, the trigger contact is ignored.
            if(!bcc.CheckCollision(bcc.MoveSpeed, out hit, radius, -1, 0.01f)) {
                return;
            }
        }

        // Don't trigger if this trigger already triggered once to avoid double call
        TimeScaleMgr timeScaleMgr = MonoBehaviourRegistry.Instance.GetMonoBehaviour<TimeScaleMgr>();
        if (!timeScaleMgr.SlowMotionActiveThisTurn)
        {
            timeScaleMgr.SetSlowMotionForDuration(1);
        }
    }
}
