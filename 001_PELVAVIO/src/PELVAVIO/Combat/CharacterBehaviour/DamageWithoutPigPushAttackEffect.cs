/*
 * Handles a melee hit on a pig: deals the damage, knocks the target back unless a passive skill
 * parameter blocks it, sets frame-trap flags on both asset controllers and records where the
 * attacker last hit. Push speed is written only when the pig's estimated damage from the hit is
 * zero or below. In that case the pig slides radially away from the hit point at a quarter of the
 * skill's push magnitude.
 */
namespace PELVAVIO.Combat.CharacterBehaviour
{
	using UnityEngine;

    /// <summary>
    /// The only difference to default DamageAttackEffect is that it will penalize the push distance.
    /// </summary>
	public class DamageWithoutPigPushAttackEffect : DamageDefaultAttackEffect
	{
		public DamageWithoutPigPushAttackEffect() : base()
		{
		}

		protected override void UpdateHitImpactPig(BaseCharacterController attacker, BaseCharacterController otherCharacter, Vector3 hitPoint)
		{
			float damageApplied = 0;
			bool wasCriticalDamage = DealDamageToPig(attacker, otherCharacter as PigCharacterController, hitPoint, out damageApplied);
			var incomingAttackDirection = otherCharacter.GetIncomingAttackDirection(hitPoint);

			// Critical hits check IgnoreKnockbackCritical and normal hits check IgnoreKnockback.
			if (!otherCharacter.HasPassiveSkillParameter(wasCriticalDamage ? "IgnoreKnockbackCritical" : "IgnoreKnockback", null))
			{
				Skill.KnockBack(otherCharacter, wasCriticalDamage);
			}

			attacker.GetAssetController().ApplyFrameTrap = true;
			otherCharacter.GetAssetController().ApplyFrameTrap = !attacker.GetAssetController().IsFrameTrapNotAllowed;

			attacker.LastHitPosition = otherCharacter.transform.position;
			attacker.LastHitPositionIsValide = true;

			// Are you a Pig?
			if (otherCharacter is PigCharacterController)
			{
				var pushSpeed = otherCharacter.transform.position - hitPoint; // radially away from hit point
				pushSpeed.y = 0f;

				var otherPig = otherCharacter as PigCharacterController;

				float pushReduction = 0.0f;

				if (otherPig.GetEstimatedReceivedDamage(damageApplied, attacker, wasCriticalDamage, incomingAttackDirection) <= 0)
				{
					// With 0.75 the factor is 0.25, so a push magnitude of 8 and a PushModifier of
					// 1 give a push speed of 2.
					pushReduction = 0.75f;
					otherCharacter.PushSpeed =
						pushSpeed.normalized * Skill.GetPushMagnitude(otherCharacter) * (1f - pushReduction) * otherCharacter.PushModifier;
				}
			}
		}
	}
}
