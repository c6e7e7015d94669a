/*
 * Spreads damage over time to each enemy within a radius of the owning character whenever the
 * effect triggers. Init reads the damage percentage, range and duration from the effect's own
 * parameters only. DamageOverDuration then starts a coroutine on each enemy that spreads the
 * computed amount across the duration.
 */
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class DamageOverDurationAttackEffect : EmptyAttackEffect
    {
        /// <summary>
        /// Fraction of damage that is spread; a configured 50 becomes 0.5, and the default is 1.
        /// </summary>
        protected float m_damagePercentage;
        /// <summary>
        /// Search radius around the owning character; defaults to 0.
        /// </summary>
        protected float m_range;
        /// <summary>
        /// Seconds over which the damage is spread; defaults to 1.
        /// </summary>
        protected float m_duration;

        /// <summary>
        /// The total-damage tag takes the first available source, as in the other damage effects,
        /// and the combatant branch skips DamageReduction. The duration and range tags are added on
        /// every call under fixed keys, so a dictionary that already holds them throws.
        /// </summary>
        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            string dmgTag = "{damage_total}" + (obfuscate ? "_OBFUSCATE" : string.Empty);
             if (controller != null)
            {
                tags.Add(dmgTag, DIContainer.NumberFormatProvider.GetBattleStatsFormat(controller.ModifiedDamage * m_damagePercentage * controller.DamageReduction));
            }
            else if (Character != null)
            {
                tags.Add(dmgTag, DIContainer.NumberFormatProvider.GetBattleStatsFormat(Character.ModifiedDamage * m_damagePercentage * Character.DamageReduction));
            }
            else if (combatant != null)
            {
                tags.Add(dmgTag, DIContainer.NumberFormatProvider.GetBattleStatsFormat(combatant.Damage * m_damagePercentage));
            }
            tags.Add("{damage_duration}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_duration));
            tags.Add("{damage_range}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_range));

            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            m_damagePercentage = 1;
            if (balancingData.Parameters.ContainsKey("SpreadDamagePercentage"))
            {
                m_damagePercentage = balancingData.Parameters["SpreadDamagePercentage"] / 100f;
            }
            m_range = 0;
            if (balancingData.Parameters.ContainsKey("SpreadDamageRange"))
            {
                m_range = balancingData.Parameters["SpreadDamageRange"];
            }
            m_duration = 1;
            if (balancingData.Parameters.ContainsKey("SpreadDamageDuration"))
            {
                m_duration = balancingData.Parameters["SpreadDamageDuration"];
            }
        }


        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }
            // Centered on the owning character; the trigger parameters are not read.
            DamageOverDuration(Character.transform.position);
            return true;
        }

        /// <summary>
        /// Example: CurrentDamage 100, fraction 0.5, reduction 1 and duration 2 hand each enemy 50
        /// damage over 2 seconds, with 0.2 (the duration divided by 10) as the last argument.
        /// </summary>
        protected void DamageOverDuration(Vector3 center)
        {
            CoreGamePlayBase coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            List<BaseCharacterController> enemies = coreGame.GetAllEnemiesWithinDistance(center, m_range, false);

            for (int i = 0; i < enemies.Count; i++)
            {
                enemies[i].StartCoroutine(enemies[i].SpreadDamageOverTimeSpan( Character, Character.CurrentDamage * m_damagePercentage * Character.DamageReduction, m_duration, m_duration / 10f));
            }
        }

        /// <summary>
        /// Ignores isCritical and the other character; only the fraction and the attacker's
        /// DamageReduction scale the damage.
        /// </summary>
        public override float GetEstimatedDamage(BaseCharacterController attacker, float damage, BaseCharacterController other, bool isCritical)
        {
            return damage*
                    m_damagePercentage*attacker.DamageReduction;
        }
    }
}
