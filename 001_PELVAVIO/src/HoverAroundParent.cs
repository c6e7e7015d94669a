/*
 * Moves the object endlessly between random points on its parent's XZ plane, using CHMotionTween
 * as the mover. Start picks the first point. Each coroutine plays one tween, waits until it stops
 * playing, then picks the next point and starts a fresh coroutine. The chain runs as long as the
 * object keeps running coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CHMotionTween))]
public class HoverAroundParent : MonoBehaviour
{
    private CHMotionTween m_motion;

    [SerializeField]
    private float m_radius = 1;
    
    // Use this for initialization
    void Start()
    {
        m_motion = GetComponent < CHMotionTween>();
        MoveToNextPoint(m_radius, m_radius / 2);
    }

    private Vector3 SelectNextPoint(float radius, float minDistance)
    {
        Vector3 point = Vector3.zero;

        // Points are drawn from the square [-radius, radius] on X and Z until one lies at least
        // minDistance from the origin. Start and the coroutine pass radius/2, which some draws can
        // always reach for any nonzero m_radius.
        while (point.magnitude < minDistance)
        {
            point = new Vector3(Random.Range(-radius, radius), 0, Random.Range(-radius, radius));
        }

        return point;
    }

    private void MoveToPoint(Vector3 point)
    {
        StartCoroutine(ExecuteMoveToPoint(point));
    }

    private IEnumerator ExecuteMoveToPoint(Vector3 point)
    {
        if(m_motion.IsPlaying)
        {
            m_motion.Stop();
        }

        m_motion.m_StartTransform = null;
        m_motion.m_StartOffset = Vector3.zero;
        m_motion.m_EndTransform = null;
        // The end offset is the step from the current local position to the chosen point. Targets
        // are therefore measured from the local origin, not from where the object now stands.
        m_motion.m_EndOffset = point - transform.localPosition;
        m_motion.Play();

        // Control only comes back here once the tween stops playing, so the next point is picked
        // only after the current move ends.
        yield return new WaitWhile(() => m_motion.IsPlaying);

        MoveToNextPoint(m_radius, m_radius / 2);
    }

    private void MoveToNextPoint(float radius, float minDistance)
    {
        Vector3 theNextPoint = SelectNextPoint(radius, minDistance);
        MoveToPoint(theNextPoint);
    }
}
