/*
 * Pig movement whose collision reflection yields zero speed, so a hit stops the pig instead of
 * bouncing it.
 */
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class NoReflectPigMovementBehaviour : PigMovementBehaviour, IMovementBehaviour, IMovementInformer
    {
		protected override Vector3 CalculateReflectedSpeed(RaycastHitInfo hitInfo)
		{
            return Vector3.zero;
        }
    }
}
