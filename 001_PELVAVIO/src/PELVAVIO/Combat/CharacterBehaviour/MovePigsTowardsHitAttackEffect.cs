using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;
using System.Collections.Generic;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Moves nearby pigs towards hit target.
    /// </summary>
    public class MovePigsTowardsHitAttackEffect : MovePigsTowardsAttackEffect
    {
        public MovePigsTowardsHitAttackEffect() : base()
        {
        }

        /// <summary>
        /// Attack Effect logic. Change variables, trigger other attack effects, change trigger states, etc.<br/>
        /// Changes should not be in <see cref="Init(int, BaseCharacterController, CombatSkillBalancingData, AttackEffectBalancingData, int, ICombatBehaviour)"/> or <see cref="Prepare(Vector3, bool)"/>, as those methods are only called once and all AttackEffects have to be initialized first.
        /// </summary>
        /// <param name="trigger">Attack effect trigger.</param>
        /// <param name="parameters">Additional parameters for trigger.</param>
        /// <returns>True if attack effect logic was executed, false if conditions weren't met or an error occured.</returns>
        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            object obj = null;
            if (!parameters.TryGetValue("target", out obj))
            {
                return false;
            }

            var target = obj as GameObject;
            if (target == null)
            {
                return false;
            }

            // The pull centres on the hit target and uses the same range, power and rotation
            // settings as the base class.
            PullTowards(target.transform.position);
            return true;
        }
    }
}
