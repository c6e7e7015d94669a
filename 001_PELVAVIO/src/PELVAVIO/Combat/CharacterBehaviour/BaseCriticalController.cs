/*
 * Decides whether a hit counts as critical. The base rule returns true when any effect of the
 * attack has a ForceCritical parameter or the attacker has a passive with GuaranteedCritical;
 * otherwise it asks the target whether the hit point is critical. The inverted variant keeps these
 * forced cases but flips the target's answer. The threat and no-threat variants first return true
 * based on the target's turn counter and otherwise fall back to the base rule.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Combat.CharacterBehaviour;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class BaseCriticalController : ICriticalController
    {
        public virtual void Init()
        {
        }

        public BaseCriticalController()
        {
        }

        public virtual bool IsCritical(BaseCharacterController attacker, BaseCharacterController target, ICombatBehaviour attack, Vector3 hitPoint)
        {
            // check if the skill or character has always-critical effect
            foreach (var effect in attack.Effects)
            {
                // Only the presence of the key counts; its value is ignored.
                if (!effect.Balancing.Parameters.ContainsKey("ForceCritical"))
                {
                    continue;
                }
                return true;
            }   
            if (attacker.HasPassiveSkillParameter("GuaranteedCritical", attacker))
            {
                return true;
            }
           
            // Unless the hit is forced, a null target is never critical.
            return (target != null && target.IsCriticalAttack(hitPoint, attack.CharacterController));
        }
    }

    public class InvertedCriticalController : BaseCriticalController
    {
        public InvertedCriticalController()
        {
        }

        public override bool IsCritical(BaseCharacterController attacker, BaseCharacterController target, ICombatBehaviour attack, Vector3 hitPoint)
        {
            // check if the skill or character has always-critical effect
            foreach (var effect in attack.Effects)
            {
                if (!effect.Balancing.Parameters.ContainsKey("ForceCritical"))
                {
                    continue;
                }
                return true;
            }
            if (attacker.HasPassiveSkillParameter("GuaranteedCritical", attacker))
            {
                return true;
            }

            // The target's answer is flipped: a hit it judges critical is not, and any other hit
            // on a non-null target is. A null target still gives false.
            return (target != null && !target.IsCriticalAttack(hitPoint, attack.CharacterController));
        }
    }

    public class NoThreatCriticalController : BaseCriticalController, ICriticalController
    {
        public NoThreatCriticalController()
        {
        }

        public override bool IsCritical(BaseCharacterController attacker, BaseCharacterController target, ICombatBehaviour attack, Vector3 hitPoint)
        {
            // no threat => can be critical if turn counter greater than one
            if (target != null && target.TurnCounter > 1)
            {
                return true;
            }
            // A counter of 0 or 1 falls through to the base checks, while a counter of 3, for
            // example, is critical at once.
            return base.IsCritical(attacker, target, attack, hitPoint);
        }
    }

    public class ThreatCriticalController : BaseCriticalController, ICriticalController
    {
        public ThreatCriticalController()
        {
        }

        public override bool IsCritical(BaseCharacterController attacker, BaseCharacterController target, ICombatBehaviour attack, Vector3 hitPoint)
        {
            // threat => always critical if turncounter equals one
            if (target != null && target.TurnCounter == 1)
            {
                return true;
            }
            // A counter of exactly 1 is always critical; 0, or 2 and above, goes through the base
            // checks.
            return base.IsCritical(attacker, target, attack, hitPoint);
        }
    }
}
