/*
 * Grants a percentage bonus to normal and critical damage for a duration handled by
 * DurationAttackEffect. ApplyEffect and RemoveEffect are overrides, so the base class decides when
 * they run. This class only writes and deletes entries in the target combatant's additive modifier
 * dictionaries, keyed by a reference guid derived from the originator. Both percentages default to
 * 0 when neither the effect parameters nor the skill parameters provide them.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class IncreaseDamageAttackEffect : DurationAttackEffect
    {
        private int m_damageIncreaseInPercent;
        private int m_criticalDamageIncreaseInPercent;
        
        public IncreaseDamageAttackEffect()
            : base() { }

        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            tags.Add("{increase_damage}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_damageIncreaseInPercent));
            tags.Add("{increase_critical_damage}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_criticalDamageIncreaseInPercent));
            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            if (!TryGetIntFromParameters("IncreaseDamageInPercent", out m_damageIncreaseInPercent, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_damageIncreaseInPercent = 0;
            }

            if (!TryGetIntFromParameters("IncreaseCriticalDamageInPercent", out m_criticalDamageIncreaseInPercent, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_criticalDamageIncreaseInPercent = 0;
            }
        }

        protected override BaseCharacterController GetTargetCharacter(Dictionary<string, object> parameters)
        {
            // When the trigger parameters name no target, the effect falls back to its own
            // character, so a self-buff needs no target entry.
            var target = base.GetTargetCharacter(parameters);
            if (target == null)
            {
                target = Character;
            }

            return target;
        }

        protected override void ApplyEffect(BaseCharacterController character, BaseCharacterController originator)
        {
            // This assigns rather than adds: applying again under the same originator key
            // overwrites the earlier value instead of stacking, so two applications of 20 leave
            // 20.
            character.Combatant.AdditiveDamageModifiersInPercent[GetReferenceGuid(originator)] = m_damageIncreaseInPercent;
            character.Combatant.AdditiveCriticalDamageModifiersInPercent[GetReferenceGuid(originator)] = m_criticalDamageIncreaseInPercent;
        }

        protected override void RemoveEffect(BaseCharacterController character, string key)
        {
            // Removing by key drops the normal and critical entries together and leaves modifiers
            // stored under other keys intact.
            character.Combatant.AdditiveDamageModifiersInPercent.Remove(key);
            character.Combatant.AdditiveCriticalDamageModifiersInPercent.Remove(key);
        }
    }
}
