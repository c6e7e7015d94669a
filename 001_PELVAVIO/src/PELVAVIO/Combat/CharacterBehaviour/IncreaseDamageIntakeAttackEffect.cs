/*
 * Makes pigs take extra damage by registering a damage intake modifier on each pig the trigger
 * targets, and removes those modifiers once a configured trigger has fired often enough. Trigger
 * accepts both the effect's own triggers and the remove trigger. On an own trigger it applies the
 * modifier once per pig and records that pig's key in m_applied. On the remove trigger it
 * increments a counter and, once the bound is reached, removes every recorded modifier.
 * ApplyEffect and RemoveEffect are virtual, so subclasses can change what gets registered while
 * reusing this bookkeeping.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class IncreaseDamageIntakeAttackEffect : EmptyAttackEffect
    {
        /// <summary>
        /// Stored as a fraction rather than a percent: a Modifier of 25 becomes 0.25 here, and the
        /// loca tag multiplies it back to show 25.
        /// </summary>
        protected float m_modifier;
        protected AttackEffectTriggers m_removeTrigger;
        /// <summary>
        /// Number of remove-trigger firings needed before the modifiers are removed, taken from the
        /// return value of GetEnumFromParameters.
        /// </summary>
        protected int m_removeBound;
        protected bool m_preferOriginator;
        
        protected int m_removeCount;
        protected Dictionary<BaseCharacterController, string> m_applied;
        protected string m_effectKey;

        public IncreaseDamageIntakeAttackEffect()
            : base() { }

        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            tags.Add("{increase_damage_intake}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_modifier * 100));
            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            if (!TryGetFloatFromParameters("Modifier", out m_modifier, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_modifier = 0.0f;
            }
            m_modifier /= 100;

            m_preferOriginator = GetFlagFromParameters("PreferOriginator", balancingData.Parameters, skillBalancing.Parameters);

            m_removeBound = (int)GetEnumFromParameters<AttackEffectTriggers>("RemoveTrigger", out m_removeTrigger, AttackEffectTriggers.FinishUse, balancingData.Parameters, skillBalancing.Parameters);
            
            m_removeCount = 0;
            m_applied = new Dictionary<BaseCharacterController, string>();
            m_effectKey = SetupReferenceGuid(skillBalancing.NameId, index);
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            // Lets the remove trigger through even when it is not one of the effect's own
            // triggers, so removal can be driven by a different event.
            if (!CanTrigger(trigger) && trigger != m_removeTrigger)
            {
                return false;
            }

            // A zero modifier turns every trigger, including the remove trigger, into a no-op that
            // returns false.
            if (m_modifier == 0.0f)
            {
                return false;
            }

            var target = GetTargetCharacter(parameters);

            // Only pigs carry damage intake modifiers, so any other target is rejected before
            // anything is recorded.
            if (target == null || !(target is PigCharacterController))
            {
                return false;
            }

            BaseCharacterController owner = null;

            if (m_preferOriginator)
            {
                object pValue = null;
                if(parameters.TryGetValue("originator", out pValue))
                {
                    owner = pValue as BaseCharacterController;
                }
            }

            if(owner == null )
            {
                owner = Character;
            }

            // Each pig gets one application: a second hit on the same pig registers nothing new.
            // The recorded key is recomputed from the same owner, so it matches the key
            // ApplyEffect used.
            if (CanTrigger(trigger) && !m_applied.ContainsKey(target))
            {
                ApplyEffect(target as PigCharacterController, owner);
                m_applied.Add(target, GetReferenceGuid(owner));
            }

            if (trigger == m_removeTrigger)
            {
                m_removeCount++;

                // Example: with a bound of 2, the first remove trigger only counts, and the second
                // removes all recorded modifiers.
                if (m_removeCount >= m_removeBound)
                {
                    foreach (var target_to_key in m_applied)
                    {
                        RemoveEffect(target_to_key.Key as PigCharacterController, target_to_key.Value);
                    }
                }
            }

            return true;
        }

        protected virtual void ApplyEffect(PigCharacterController pig, BaseCharacterController originator)
        {
            pig.AddDamageIntakeModifer(GetReferenceGuid(originator), (BaseCharacterController attacker) =>
            {
                return m_modifier;
            });
        }
        
        protected virtual void RemoveEffect(PigCharacterController pig, string key)
        {
            pig.RemoveDamageIntakeModifier(key);
        }

        protected string SetupReferenceGuid(string skillNameId, int index)
        {
            return skillNameId + ":" + "{owner}" + ":" + index;
        }

        protected string GetReferenceGuid(BaseCharacterController originator)
        {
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
