/*
 * A movement behaviour that never changes the transform's position and reports its movement as
 * finished at once, while keeping the base class's speed tracking and reflection.
 */
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class NoMovementBehaviour : BaseMovementBehaviour, IMovementBehaviour, IMovementInformer
    {
        public override void Move(float deltaTime)
        {
        }

        public override void Push(float deltaTime)
        {
        }

        public override bool IsMovementFinished()
        {
            return true;
        }
    }
}
