/*
 * Pig movement that keeps the base speed handling and moves the transform by ActiveSpeed times
 * deltaTime on each Move call.
 */
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class PigMovementBehaviour : BaseMovementBehaviour, IMovementBehaviour, IMovementInformer
    {
        public override void Init(BaseCharacterController character, MovementBehaviourBalancingData behaviourBalancing)
        {
            base.Init(character, behaviourBalancing);
            CharacterController = character;
        }

		/// <summary>
		/// Push displacement is applied separately through the inherited Push.
		/// </summary>
		public override void Move(float deltaTime)
        {
            CharacterController.transform.position += ActiveSpeed * deltaTime;
        }
    }
}
