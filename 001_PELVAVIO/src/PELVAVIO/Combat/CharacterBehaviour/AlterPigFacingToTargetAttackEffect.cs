/*
 * Facing variant that turns enemies around the position of the GameObject passed as "target" in
 * the trigger parameters instead of the acting character, reusing the radius, direction and speeds
 * read by the base Init.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class AlterPigFacingToTargetAttackEffect : AlterPigFacingAttackEffect
    {
        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if(!CanTrigger(trigger))
            {
                return false;
            }

            // A missing entry or a value that is not a GameObject returns false without rotating
            // anything.
            object obj = null;
            if (!parameters.TryGetValue("target", out obj))
            {
                return false;
            }

            GameObject target = obj as GameObject;
            if (target == null)
            {
                return false;
            }

            RotatePigsInRange(target.transform.position);
            return true;
        }
    }
}
