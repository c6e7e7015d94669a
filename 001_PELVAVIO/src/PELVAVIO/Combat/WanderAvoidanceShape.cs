/*
 * Base for shapes that report overlap with a sized ground position.
 */
using UnityEngine;

namespace PELVAVIO.Combat
{
    public abstract class WanderAvoidanceShape : MonoBehaviour
    {
        public abstract bool Intersects(Vector3 position, float size);
    }
}
