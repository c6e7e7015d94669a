/*
 * Tests a circle on the ground plane against a rectangle that is offset by m_rectangle's x and y,
 * rotated with the transform, and placed at its position. The test uses the world-aligned box
 * around the four rotated corners. For a rotated rectangle that box is larger, so points near its
 * corners can count as intersecting.
 */
using UnityEngine;

namespace PELVAVIO.Combat
{
    public class WanderAvoidanceRectangle : WanderAvoidanceShape
    {
        [SerializeField] private Rect m_rectangle;

        public override bool Intersects(Vector3 position, float size)
        {
            // m_rectangle.x and y give the centre in local X and Z, not a corner, and width and
            // height extend half each way.
            Vector3[] corners = new Vector3[]
            {
                 transform.position + transform.rotation  * new Vector3(m_rectangle.x - m_rectangle.width / 2, 0f, m_rectangle.y - m_rectangle.height / 2), // left, bottom
                 transform.position + transform.rotation  * new Vector3(m_rectangle.x + m_rectangle.width / 2, 0f, m_rectangle.y - m_rectangle.height / 2), // right, bottom
                 transform.position + transform.rotation  * new Vector3(m_rectangle.x + m_rectangle.width / 2, 0f, m_rectangle.y + m_rectangle.height / 2), // right, top
                 transform.position + transform.rotation  * new Vector3(m_rectangle.x - m_rectangle.width / 2, 0f, m_rectangle.y + m_rectangle.height / 2)  // left, top
            };

            //get bounds of rect
            Rect aabbRect = new Rect();
            // The bounds start at the first corner and grow over the others.
            aabbRect.xMin = corners[0].x;
            aabbRect.xMax = corners[0].x;
            aabbRect.yMin = corners[0].z;
            aabbRect.yMax = corners[0].z;

            foreach(Vector3 corner in corners)
            {
                // The else-if is enough, since the bounds start equal to corner 0 and no value can
                // be below the minimum and above the maximum at once.
                if (corner.x < aabbRect.xMin)
                {
                    aabbRect.xMin = corner.x;
                }
                else if (corner.x > aabbRect.xMax)
                {
                    aabbRect.xMax = corner.x;
                }

                if (corner.z < aabbRect.yMin)
                {
                    aabbRect.yMin = corner.z;
                }
                else if (corner.z > aabbRect.yMax)
                {
                    aabbRect.yMax = corner.z;
                }
            }

            // Clamping gives the box point nearest the circle centre; a centre inside the box has
            // distance 0.
            float closestX = Mathf.Clamp(position.x, aabbRect.xMin, aabbRect.xMax);
            float closestY = Mathf.Clamp(position.z, aabbRect.yMin, aabbRect.yMax);

            float distanceX = position.x - closestX;
            float distanceY = position.z - closestY;

            float distanceSquared = (distanceX * distanceX) + (distanceY * distanceY);
            // The comparison is strict. For example, with a box from -1 to 1 on X and a centre at
            // X = 2 on the box's Z range, the distance is 1: size 1.5 gives 1 < 2.25 and
            // intersects, while size 1 gives 1 < 1 and does not.
            return distanceSquared < size * size;
        }
    }
}
