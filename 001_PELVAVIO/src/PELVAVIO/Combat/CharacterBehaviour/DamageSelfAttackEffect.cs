/*
 * Makes the owning character take damage itself when its attack connects, instead of damaging the
 * target. Trigger resolves the target the way the default damage effect does, by pig, opponent
 * team or flocker component. Each handler then calls GetHit on Character with no attacker. The
 * self damage scales with the configured percentage, but its base differs: pig and flocker hits
 * use the target's CurrentDamage and DamageReduction, while team hits use Character's own
 * CurrentDamage.
 */
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class DamageSelfAttackEffect : EmptyAttackEffect
    {
        /// <summary>
        /// Fraction read from DamageInPercentSelf in the effect's parameters only; a configured 25
        /// becomes 0.25, and the default is 1.
        /// </summary>
        protected float m_selfDamagePercentage;

        /// <summary>
        /// The tag takes the first available source and is shown from ModifiedDamage, whereas the
        /// hit handlers use CurrentDamage.
        /// </summary>
        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            string dmgTag = "{damage_self}" + (obfuscate ? "_OBFUSCATE" : string.Empty);
            if (controller != null)
            {
                tags.Add(dmgTag, DIContainer.NumberFormatProvider.GetBattleStatsFormat(controller.ModifiedDamage * m_selfDamagePercentage * controller.DamageReduction));
            }
            else if (Character != null)
            {
                tags.Add(dmgTag, DIContainer.NumberFormatProvider.GetBattleStatsFormat(Character.ModifiedDamage * m_selfDamagePercentage * Character.DamageReduction));
            }
            else if (combatant != null)
            {
                tags.Add(dmgTag, DIContainer.NumberFormatProvider.GetBattleStatsFormat(combatant.Damage * m_selfDamagePercentage));
            }
            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            //Damage percentages
            m_selfDamagePercentage = 1f;

            if (balancingData.Parameters.ContainsKey("DamageInPercentSelf"))
            {
                m_selfDamagePercentage = balancingData.Parameters["DamageInPercentSelf"] / 100f;
            }
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            object val = null;

            if (!parameters.TryGetValue("target", out val))
                return false;

            GameObject goTarget = val as GameObject;
            if (goTarget == null)
                return false;

            // A pig hit returns true; the handler places the self damage at the pig's position.
            PigCharacterController pig = goTarget.GetComponent<PigCharacterController>();
            if (pig != null)
            {
                Vector3 hitpoint = Vector3.zero;
                if (!parameters.TryGetValue("hitpoint", out val))
                {
                    hitpoint = pig.transform.position;
                }
                else
                {
                    hitpoint = (Vector3)val;
                }

                UpdateHitImpactPig(null, pig, hitpoint);
                return true;
            }

            FlockerCharacterController flocker = null;
            FlockerTeam pvpTeam = goTarget.GetComponent<FlockerTeam>();
            // Only opponent teams cause self damage. The method does not return here, so the same
            // object is still checked for a flocker.
            if (pvpTeam != null)
            {
                float damage = 0f;
                if (parameters.TryGetValue("damage", out val))
                {
                    damage = (float)val;
                }

                if (pvpTeam.m_IsOpponent)
                {
                    UpdateHitImpactPvP(null, pvpTeam, damage);
                }
            }

            // A RaycastHit is built from the flocker's position when no hitpoint is given; any
            // supplied value must be a RaycastHit, or the cast throws.
            flocker = goTarget.GetComponent<FlockerCharacterController>();
            if (flocker != null)
            {
                RaycastHit hitInfo;
                if (!parameters.TryGetValue("hitpoint", out val))
                {
                    hitInfo = new RaycastHit();
                    hitInfo.point = flocker.transform.position;
                }
                else
                {
                    hitInfo = (RaycastHit)val;
                }

                UpdateHitImpactFlocker(null, flocker, hitInfo);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Example: a target CurrentDamage of 80, fraction 0.5 and target DamageReduction 1 give
        /// Character 40 damage, applied at the target's position.
        /// </summary>
        protected void UpdateHitImpactFlocker(BaseCharacterController attacker,
            BaseCharacterController otherCharacter, RaycastHit hitInfo)
        {
            Character.GetHit(null, otherCharacter.CurrentDamage * m_selfDamagePercentage * otherCharacter.DamageReduction, otherCharacter.transform.position, false,false, true);
        }

        /// <summary>
        /// Uses Character's own damage with no DamageReduction applied.
        /// </summary>
        protected void UpdateHitImpactSpectator(BaseCharacterController attacker, Spectator spectator)
        {
            Character.GetHit(null, Character.CurrentDamage * m_selfDamagePercentage, Character.transform.position, false, false, true);
        }

        /// <summary>
        /// Unity's object check skips a missing or destroyed team. The damage is Character's own
        /// CurrentDamage times the fraction.
        /// </summary>
        protected void UpdateHitImpactPvP(BaseCharacterController attacker, FlockerTeam pvpTeam, float damage)
        {
            if (pvpTeam)
            {
                Character.GetHit(null, Character.CurrentDamage * m_selfDamagePercentage, Character.transform.position, false, false, true);
            }
        }

        /// <summary>
        /// Same formula as the flocker case: the pig's CurrentDamage times the fraction times the
        /// pig's DamageReduction, applied at the pig's position.
        /// </summary>
        protected void UpdateHitImpactPig(BaseCharacterController attacker,
            BaseCharacterController otherCharacter, Vector3 hitPoint)
        {
            Character.GetHit(null, otherCharacter.CurrentDamage * m_selfDamagePercentage * otherCharacter.DamageReduction, otherCharacter.transform.position, false, false,true);
        }

        /// <summary>
        /// Scaled by the other character's DamageReduction rather than the attacker's, so a
        /// non-null other must be passed.
        /// </summary>
        public override float GetEstimatedDamage(BaseCharacterController attacker, float damage, BaseCharacterController other, bool isCritical)
        {
            return damage * m_selfDamagePercentage * other.DamageReduction;
        }
    }
}
