/*
 * Extends the area attack so that the damage preview for a pig can be scaled by how many objects
 * with the amplification tags lie within the attack radius of the target point. The count is kept
 * in ary. It is recalculated each time the HUD collision points are computed and again on landing,
 * before the base explosion starts, and it is also passed along in the additional attack
 * parameters. Init resets it to zero.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class AmplifiedAoeAttackBehaviour : AoeAttackBehaviour
    {
        protected float ary;

        public AmplifiedAoeAttackBehaviour() { }

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);
            // Reset so that a reused instance does not carry a count from an earlier attack into
            // the first preview.
            ary = 0.0f;
            return this;
        }

        protected override void AddAdditionalParameters(ref Dictionary<string, object> parameters)
        {
            // ary holds whichever count was computed most recently, from the aiming preview or
            // from the landing.
            AddAmplificationParameters(ref parameters, ary);
            base.AddAdditionalParameters(ref parameters);
        }

        protected override void UpdateCollisionWrapper()
        {
            // Recount at the actual landing position before the base class starts the explosion,
            // so the stored count is for the landing point and not the last aimed point.
            ary = CalculateAmplificationModifier(m_targetPosition, m_radius);
            base.UpdateCollisionWrapper();
        }

        public override void GetCollisionPoints(float range, ref List<ShootingHUDCollisionInformationElement> list, out RaycastHit hitInfo)
        {
            var targetPos = GetTargetPosition(range, out hitInfo);
            // Computed before the base call so that any estimate made during that call uses the
            // count for this target point.
            ary = CalculateAmplificationModifier(targetPos, m_radius);
            base.GetCollisionPoints(range, ref list, out hitInfo);
        }

        protected override float GetPigHealthChangePreviewEstimatedDamage(PigCharacterController pig, Vector3 targetPos)
        {
            var damage = base.GetPigHealthChangePreviewEstimatedDamage(pig, targetPos);
            // Below the limit no amplification applies and the base estimate is returned as is.
            if (ary < m_effectAmplificationLimit)
            {
                return damage;
            }

            // Example with damage 100, a clamped count of 3 and a base of 0.1: Add gives 130,
            // Subtract gives 70, Multiply gives 30, and SplitSum gives (100 + 30) / 3, about 43.3.
            var mod = Mathf.Clamp(ary, m_effectAmplificationMinimum, m_effectAmplificationMaximum);
            switch (m_effectAmplificationType)
            {
                case AttackEffectAmplificationType.Add:
                    return damage + damage * (mod * m_effectAmplificationBase);
                case AttackEffectAmplificationType.Subtract:
                    return damage - damage * (mod * m_effectAmplificationBase);
                case AttackEffectAmplificationType.Multiply:
                    return damage * (mod * m_effectAmplificationBase);
                case AttackEffectAmplificationType.Divide:
                    // This guard checks the raw count, not the clamped mod used in the division.
                    if (ary != 0.0f)
                    {
                        return damage / (mod * m_effectAmplificationBase);
                    }
                    return damage;
                case AttackEffectAmplificationType.SplitSum:
                    return (damage + damage * (mod * m_effectAmplificationBase)) / mod;
                default:
                    return damage;
            }
        }

        protected virtual float CalculateAmplificationModifier(Vector3 targetPosition, float radius)
        {
            var list = GetAllGameObjectsWithTag(targetPosition, radius, m_effectAmplificationTags, true);
            // A null list counts as zero objects, so no amplification applies.
            return list?.Count ?? 0;
        }
    }
}
