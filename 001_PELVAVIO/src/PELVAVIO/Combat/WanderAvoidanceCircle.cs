/*
 * Circular avoidance zone: Intersects is true when the distance to the center is below radius plus
 * size. With radius 2 and size 1, a distance of 3 does not intersect.
 */
using UnityEngine;

namespace PELVAVIO.Combat
{
    public class WanderAvoidanceCircle : WanderAvoidanceShape
    {
        [SerializeField]
        private float m_radius;

        public override bool Intersects(Vector3 position, float size)
        {
            return (position - transform.position).magnitude < m_radius + size;
        }
    }
}
