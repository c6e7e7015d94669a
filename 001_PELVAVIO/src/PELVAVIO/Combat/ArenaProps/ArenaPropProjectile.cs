/*
 * Narrows the base collision check for projectile props. Hits on the "LogicTrigger" layer or on
 * other projectile props count as no collision, so FixedUpdate moves the projectile on through
 * them.
 */
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    public class ArenaPropProjectile : ArenaPropMoveable
    {
        public override bool CheckCollision(Vector3 speed, out RaycastHit hitInfo, float dist, int layermask = -1, float distanceStep = 0.01F)
        {
            bool check = base.CheckCollision(speed, out hitInfo, dist, layermask, distanceStep);

            if (!check)
            {
                return false;
            }

            if (hitInfo.collider.gameObject.layer == LayerMask.NameToLayer("LogicTrigger"))
            {
                // hitInfo is still filled in by the base check even when false is returned.
                return false;
            }

            ArenaProp prop = hitInfo.collider.transform.GetComponent<ArenaProp>();
            if (prop != null && prop.GetComponent<ArenaPropProjectile>() != null)
            {
                return false;
            }

            return true;
        }
    }
}
