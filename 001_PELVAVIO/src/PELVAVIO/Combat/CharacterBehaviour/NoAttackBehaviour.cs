using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	/// <summary>
	/// Attack that applies no impacts of its own: every UpdateHitImpact override below is empty, so
	/// collisions only steer, reflect and settle health changes.
	/// </summary>
	public class NoAttackBehaviour : BaseAttackBehaviour
	{
		#region behavior functions

		/// <summary>
		/// Nothing will be executed!
		/// </summary>
		/// <param name="speed">The speed of the character in normalized x and z direction</param>
		/// <param name="lastAttackInTurn">Whether this is the last attack in the turn</param>
		/// <param name="parameters">A set of custom parameters (specific to the attack).</param>
		public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
		{
			// Marks the skill as used even though nothing is executed.
			CharacterController.HasUsedSkill = true;
			yield break;
		}

		public override void UpdateCollision(RaycastHitInfo hitInfo)
		{
			CharacterController.SetAdjustLookDirectionNextFrame();

			// Character controllers are found on the collider's parent, the other types on the
			// collider itself.
			BaseCharacterController character = hitInfo.collider.transform.parent != null ? hitInfo.collider.transform.parent.GetComponent<BaseCharacterController>() : null;
			Spectator spec = hitInfo.collider.transform.GetComponent<Spectator>();
			FlockerTeam pvpTeam = hitInfo.collider.transform.GetComponent<FlockerTeam>();
			ArenaProp prop = hitInfo.collider.transform.GetComponent<ArenaProp>();

			// The order decides which type wins when one collider carries more than one of these
			// components.
			if( spec != null)
			{
				UpdateHitImpactSpectator(spec, hitInfo.point);
			}
			else if (pvpTeam != null)
			{
				UpdateHitImpactPvP(pvpTeam, CharacterController.CurrentDamage, hitInfo.point);
			}
			else if (character != null && 
				((CharacterController.AttackBehaviour is PigShooterAttackBehaviour && character is PigCharacterController) || 
				(character.GetType() != CharacterController.GetType() && CharacterController is FlockerCharacterController)))
			{
				UpdateHitImpactPig(character, hitInfo.point);
			}
			else if(character != null && character.GetType() == CharacterController.GetType() && CharacterController is PigCharacterController)
			{
				UpdateHitImpactFlocker(character, hitInfo.point);
			}
			else if(prop != null)
			{
				UpdateHitImpactProp(prop, hitInfo.point);
			}

			// Reflection and health updates run for every collision, whether or not anything
			// matched above.
			CharacterController.MovementBehaviour.ReflectIfNeeded(hitInfo);
			UpdateHealthChanges();
		}

		public override void UpdateHitImpactFlocker(BaseCharacterController otherCharacter, Vector3 hitPoint)
		{
			// Nothing will be executed!
		}

		public override void UpdateHitImpactSpectator(Spectator spectator, Vector3 hitPoint)
		{
			// Nothing will be executed!
		}

		public override void UpdateHitImpactPvP(FlockerTeam pvpTeam, float damage, Vector3 hitPoint)
		{
			// Nothing will be executed!
		}

		public override void UpdateHitImpactPig(BaseCharacterController otherCharacter, Vector3 hitPoint, bool forceImpact = false, Dictionary<string, object> parameters = null)
		{
			// Nothing will be executed!
		}

		public override void UpdateHitImpactProp(ArenaProp prop, Vector3 hitPoint)
		{
			// Nothing will be executed!
		}
		#endregion
	}
}
