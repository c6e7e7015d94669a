/*
 * Contract for a single attack effect tied to a character and a skill. Init receives the effect's
 * index, the owning controller, the skill and effect balancing data, the skill level and the skill
 * behaviour. RegisterTriggers receives a list of trigger kinds. Trigger takes one trigger with
 * named arguments and returns a bool. Prepare takes a speed and a last-attack flag, and Finish
 * takes nothing. The remaining methods return damage estimates and defensive damage modifiers, or
 * fill localization tags by reference.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Interface for all attack effects
    /// Used for Skills and Officers
    /// </summary>
    public interface IAttackEffect
    {
        BaseCharacterController Character { get; set; }

        AttackEffectBalancingData Balancing { get; set; }

        void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill);

        void RegisterTriggers(List<AttackEffectTriggers> triggers);

        bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> arguments);

        void Prepare(Vector3 speed, bool lastAttackInTurn);

        void Finish();

        void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false);

        float GetEstimatedDamage(BaseCharacterController attacker, float damage, BaseCharacterController other, bool backAttack);

        float GetDefensiveDamageModifier(float modifier, BaseCharacterController other, bool isCritical, AttackDirectionType direction);
    }
}
