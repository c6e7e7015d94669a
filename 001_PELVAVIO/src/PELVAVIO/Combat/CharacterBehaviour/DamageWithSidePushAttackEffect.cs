namespace PELVAVIO.Combat.CharacterBehaviour
{
	using PELVAVIO.Shared.vLatest.BalancingData;
	using UnityEngine;

	/// <summary>
	/// Balancing parameters:
	/// SidePushAngle: angle at which the target will be pushed in a direction outside of the melee attacker's facing direction. Can be positive or negative.
	/// RandomizeDirection: Sidepush can be either of the side set by the angle. false by default.
	/// </summary>
	public class DamageWithSidePushAttackEffect : DamageDefaultAttackEffect
	{
		private float m_pushAngle;
		private bool m_randomize;

		public DamageWithSidePushAttackEffect() : base()
		{
		}

		public override void Init(
			int index,
			BaseCharacterController characterController,
			CombatSkillBalancingData skillBalancing,
			AttackEffectBalancingData balancingData,
			int skillLevel,
			ICombatBehaviour skill)
		{
			base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

			if (!TryGetFloatFromParameters("SidePushAngle", out m_pushAngle, balancingData.Parameters, skillBalancing.Parameters))
			{
				m_pushAngle = 0.0f;
			}

			m_randomize = GetFlagFromParameters("RandomizeDirection", balancingData.Parameters, skillBalancing.Parameters);
		}

		protected virtual void UpdateHitImpactFlocker(BaseCharacterController attacker, BaseCharacterController otherCharacter, RaycastHit hitInfo)
		{
			//HACK: Due to the many problem with base values being affected by unwanted sources
			// we jus take the move speed of the attacker for push direction here.
			var pushSpeed = attacker.MoveSpeed;
			// Only the horizontal part of the attacker's movement sets the direction; dropping y
			// keeps the push on the ground plane even if the attacker moves up or down.
			pushSpeed.y = 0f;
			pushSpeed = GetRotatedDirection(pushSpeed, otherCharacter.transform, hitInfo.point);
			// The direction is normalized, so the attacker's speed only picks the heading; the
			// strength comes from the skill's push magnitude scaled by the target's PushModifier.
			otherCharacter.PushSpeed = pushSpeed.normalized * Skill.GetPushMagnitude(otherCharacter) * otherCharacter.PushModifier;

			Skill.KnockBack(otherCharacter, false);
		}

		/// <summary>
		/// Pig hit handling: deal damage, knock back unless a passive skill blocks it, set frame
		/// traps, record the hit position, then set the push speed.
		/// </summary>
		protected override void UpdateHitImpactPig(BaseCharacterController attacker, BaseCharacterController otherCharacter, Vector3 hitPoint)
		{
			float damageApplied = 0;
			bool wasCriticalDamage = DealDamageToPig(attacker, otherCharacter as PigCharacterController, hitPoint, out damageApplied);
			var incomingAttackDirection = otherCharacter.GetIncomingAttackDirection(hitPoint);

			// Critical and normal hits are checked against separate passive parameters, so a pig
			// can resist one kind of knockback and not the other.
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
				var otherPig = otherCharacter as PigCharacterController;

				float pushReduction = 0.0f;
				// When the estimated damage is zero or less, the pig is pushed straight away from
				// the hit point at a quarter of the normal strength, with no side angle.
				if (otherPig.GetEstimatedReceivedDamage(damageApplied, attacker, wasCriticalDamage, incomingAttackDirection) <= 0)
				{
					var pushSpeed = otherCharacter.transform.position - hitPoint; // radially away from hit point
					pushSpeed.y = 0f;

					// A reduction of 0.75 leaves 1 - 0.75 = 0.25 of the push magnitude.
					pushReduction = 0.75f;
					otherCharacter.PushSpeed =
						pushSpeed.normalized * Skill.GetPushMagnitude(otherCharacter) * (1f - pushReduction) * otherCharacter.PushModifier;
				}
				else
				{
					//HACK: Due to the many problem with base values being affected by unwanted sources
					// we jus take the move speed of the attacker for push direction here.
					var pushSpeed = attacker.MoveSpeed;
					pushSpeed.y = 0f;

					pushSpeed = GetRotatedDirection(pushSpeed, otherCharacter.transform, hitPoint);
					// pushReduction is still 0 here, so a damaging hit gets the full rotated side
					// push.
					otherCharacter.PushSpeed = pushSpeed.normalized * Skill.GetPushMagnitude(otherCharacter) * (1f - pushReduction) * otherCharacter.PushModifier;
				}
			}
		}

		private Vector3 GetRotatedDirection(Vector3 direction, Transform target, Vector3 hitPoint)
		{
			if (m_randomize)
			{
				// The angle's sign is picked at random, 50/50, so the push may go to either side.
				return Quaternion.Euler(0f, Random.Range(0, 2) == 0 ? m_pushAngle : -m_pushAngle, 0f) * direction;
			}
			else
			{
				// The sign of the dot with the attacker's right vector tells which side of the
				// attacker the target is on, so the push bends away from that side. If the dot is
				// exactly 0, Mathf.Sign returns 1 and the positive angle is used.
				float dot = Vector3.Dot(Character.transform.right, (target.position - Character.transform.position).normalized);
				return Quaternion.Euler(0f, (m_pushAngle * Mathf.Sign(dot)), 0f) * direction;
			}
		}
	}
}
