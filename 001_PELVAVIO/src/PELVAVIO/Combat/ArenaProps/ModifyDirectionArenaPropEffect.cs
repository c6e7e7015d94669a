/*
 * Turns anything touching the prop to face along the prop's forward vector while keeping its speed
 * magnitude. Characters are checked first, then moveable props, and the linked sound plays on a
 * change.
 */
namespace PELVAVIO.Combat.ArenaProps {
  using UnityEngine;
	using PELVAVIO.Shared;

	public class ModifyDirectionArenaPropEffect : EmptyArenaPropEffect {

		public override void Hit(GameObject obj) {
			var controller = obj.GetComponent<BaseCharacterController>();
			if (controller != null) {
				// A speed of 5 in any direction becomes 5 along forward.
				controller.MoveSpeed = m_prop.GetForwardVector() * controller.MoveSpeed.magnitude;
        TryPlayLinkedSound();
      }
			else {
				var moveableProp = obj.GetComponent<ArenaPropMoveable>();
				if (moveableProp != null) {
					moveableProp.SetSpeed( m_prop.GetForwardVector() * moveableProp.GetSpeed().magnitude );
          TryPlayLinkedSound();
				}
			}
		}
	}


}
