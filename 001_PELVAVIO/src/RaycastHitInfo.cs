/*
 * Copies the point, normal, distance, collider and transform of a RaycastHit into a class
 * instance, so the hit can travel as a single object argument, such as the one
 * ColliderPiece.OnCollision receives.
 */
using UnityEngine;

public class RaycastHitInfo
{
    /// <summary>
    /// The empty constructor gives a zeroed hit with no collider or transform.
    /// </summary>
    public RaycastHitInfo()
    {
        point = Vector3.zero;
        normal = Vector3.zero;
        distance = 0;
        collider = null;
        transform = null;
    }

    public RaycastHitInfo(RaycastHit hit)
    {
        point = hit.point;
        normal = hit.normal;
        distance = hit.distance;
        collider = hit.collider;
        transform = hit.transform;
    }

    public Vector3 point
    {
        get;
        set;
    }

    public Vector3 normal
    {
        get;
        set;
    }

    public float distance
    {
        get;
        set;
    }

    public Collider collider
    {
        get;
        set;
    }

    public Transform transform
    {
        get;
        set;
    }
}
