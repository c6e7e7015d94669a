/*
 * Resolves a hit on a pig by dealing damage, applying knockback unless the target's passive
 * parameters ignore it, setting frame-trap flags and storing the target position as the attacker's
 * last hit. When the damage estimate for the pig is zero or less, its push speed is set to a
 * quarter-strength, flattened direction away from the hit point. Otherwise PushSpeed is left as it
 * was.
 */
namespace PELVAVIO.Combat.CharacterBehaviour
{
	using UnityEngine;

	/// <summary>
    /// The only difference to default DamageAttackEffect is that it will penalize the push distance to 0 for pigs.
    /// </summary>
	public class DamageWithoutPushAttackEffect : DamageDefaultAttackEffect
	{
		public DamageWithoutPushAttackEffect() : base()
		{
		}

		protected override void UpdateHitImpactPig(BaseCharacterController attacker, BaseCharacterController otherCharacter, Vector3 hitPoint)
		{
			float damageApplied = 0;
			bool wasCriticalDamage = DealDamageToPig(attacker, otherCharacter as PigCharacterController, hitPoint, out damageApplied);
			var incomingAttackDirection = otherCharacter.GetIncomingAttackDirection(hitPoint);

			if (!otherCharacter.HasPassiveSkillParameter(wasCriticalDamage ? "IgnoreKnockbackCritical" : "IgnoreKnockback", null))
			{
				Skill.KnockBack(otherCharacter, wasCriticalDamage);
			}

			// The attacker always gets frame trap, while the target gets it only when the
			// attacker's asset controller allows it.
			attacker.GetAssetController().ApplyFrameTrap = true;
			otherCharacter.GetAssetController().ApplyFrameTrap = !attacker.GetAssetController().IsFrameTrapNotAllowed;

			attacker.LastHitPosition = otherCharacter.transform.position;
			attacker.LastHitPositionIsValide = true;

			// Are you a Pig?
			if (otherCharacter is PigCharacterController)
			{
				var pushSpeed = otherCharacter.transform.position - hitPoint; // radially away from hit point
				// Zeroing y keeps the push on the ground plane before the vector is normalized.
				pushSpeed.y = 0f;

				var otherPig = otherCharacter as PigCharacterController;

				float pushReduction = 0.0f;

				if (otherPig.GetEstimatedReceivedDamage(damageApplied, attacker, wasCriticalDamage, incomingAttackDirection) <= 0)
				{
					pushReduction = 0.75f;
					otherCharacter.PushSpeed =
						pushSpeed.normalized * Skill.GetPushMagnitude(otherCharacter) * (1f - pushReduction) * otherCharacter.PushModifier;
				}
			}
		}
	}
}
