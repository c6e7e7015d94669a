/*
 * Grants damage bonuses scaled by m_flockersOfSet, a count provided by FlockerSetAttackEffect, and
 * removes them all when the effect finishes. Each Trigger picks a target (its own character by
 * default) and an owner (optionally the originator passed in the parameters). AddDamageIncrease
 * then adds percent times count into the target's additive damage and critical damage
 * dictionaries. The key combines the skill id, the owner's team name and the effect index.
 * m_applied remembers the key each target received so Finish can delete exactly those entries.
 * m_sources can optionally block repeated triggers from the same source object.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class IncreaseDamageFlockerSetAttackEffect : FlockerSetAttackEffect
    {
        private int m_damageIncreaseInPercent;
        private int m_criticalDamageIncreaseInPercent;
        /// <summary>
        /// When set, the originator from the trigger parameters owns the bonus instead of this
        /// effect's character, which changes the key and so the team the bonus is filed under.
        /// </summary>
        private bool m_preferOriginator;
        /// <summary>
        /// When set, each non-null source object can grant the bonus only once until Finish clears
        /// the list.
        /// </summary>
        private bool m_limitSource;
        private List<GameObject> m_sources;
        /// <summary>
        /// Maps each buffed character to the single key it was given; a character already buffed
        /// under one team's key rejects bonuses under another.
        /// </summary>
        private Dictionary<BaseCharacterController, string> m_applied;
        /// <summary>
        /// Template in the form skillId:{owner}:index; GetReferenceGuid replaces the placeholder
        /// for each originator.
        /// </summary>
        private string m_effectKey;

        public IncreaseDamageFlockerSetAttackEffect()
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
                // Critical damage follows the normal damage percent unless it is configured
                // separately.
                m_criticalDamageIncreaseInPercent = m_damageIncreaseInPercent;
            }

            m_preferOriginator = GetFlagFromParameters("PreferOriginator", balancingData.Parameters, skillBalancing.Parameters);
            m_limitSource = GetFlagFromParameters("LimitSource", balancingData.Parameters, skillBalancing.Parameters);
            m_sources = new List<GameObject>();
            m_applied = new Dictionary<BaseCharacterController, string>();
            m_effectKey = SetupReferenceGuid(skillBalancing.NameId, index);
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            if (m_limitSource)
            {
                var src = GetTargetObject(parameters);

                // A null source passes this check, so triggers without a target object are never
                // blocked here.
                if (src != null && m_sources.Contains(src))
                {
                    return false;
                }

                m_sources.Add(src);
            }

            var target = GetTargetCharacter(parameters);

            if (target == null)
            {
                return false;
            }

            BaseCharacterController owner = null;

            if (m_preferOriginator)
            {
                object pValue = null;
                if (parameters.TryGetValue("originator", out pValue))
                {
                    // A value that is not a controller becomes null through the cast and falls
                    // back to the effect's own character below.
                    owner = pValue as BaseCharacterController;
                }
            }

            if (owner == null)
            {
                owner = Character;
            }

            return AddDamageIncrease(target, owner);
        }

        public override void Finish()
        {
            base.Finish();

            // Removes the whole entry under each recorded key, which holds the sum of every
            // trigger applied to that target.
            foreach (var target_to_key in m_applied)
            {
                RemoveDamageIncrease(target_to_key.Key, target_to_key.Value);
            }
            m_applied.Clear();
            m_sources.Clear();
        }

        protected override BaseCharacterController GetTargetCharacter(Dictionary<string, object> parameters)
        {
            var target = base.GetTargetCharacter(parameters);
            if (target == null)
            {
                target = Character;
            }

            return target;
        }

        private bool AddDamageIncrease(BaseCharacterController character, BaseCharacterController originator)
        {
            var key = GetReferenceGuid(originator);
            // The first bonus a character receives fixes its key; later triggers whose owner maps
            // to a different key return false without adding anything.
            if (!m_applied.ContainsKey(character))
            {
                m_applied.Add(character, key);
            }
            else if (!key.Equals(m_applied[character]))
            {
                return false;
            }

            // Seeding 0 lets the += below work on a fresh key, because += on a missing dictionary
            // key would throw KeyNotFoundException.
            if (!character.Combatant.AdditiveDamageModifiersInPercent.ContainsKey(key))
            {
                character.Combatant.AdditiveDamageModifiersInPercent[key] = 0;
            }

            if (!character.Combatant.AdditiveCriticalDamageModifiersInPercent.ContainsKey(key))
            {
                character.Combatant.AdditiveCriticalDamageModifiersInPercent[key] = 0;
            }

            // Bonuses stack per trigger: 10 percent with 3 flockers in the set adds 30, and a
            // second trigger raises the entry to 60.
            character.Combatant.AdditiveDamageModifiersInPercent[key] += m_damageIncreaseInPercent * m_flockersOfSet;
            character.Combatant.AdditiveCriticalDamageModifiersInPercent[key] += m_criticalDamageIncreaseInPercent * m_flockersOfSet;

            return true;
        }

        private void RemoveDamageIncrease(BaseCharacterController character, string key)
        {
            character.Combatant.AdditiveDamageModifiersInPercent.Remove(key);
            character.Combatant.AdditiveCriticalDamageModifiersInPercent.Remove(key);
        }

        protected string SetupReferenceGuid(string skillNameId, int index)
        {
            return skillNameId + ":" + "{owner}" + ":" + index;
        }

        protected string GetReferenceGuid(BaseCharacterController originator)
        {
            // Non-flocker originators and flockers without a team share the literal owner segment
            // "null", giving keys like skillId:null:0.
            string key = "null";
            if (originator is FlockerCharacterController)
            {
                var originatorsTeam = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetTeamForFlocker(originator as FlockerCharacterController);
                if (originatorsTeam != null)
                {
                    key = originatorsTeam.name;
                }
            }
            return m_effectKey.Replace("{owner}", key);
        }
    }
}
