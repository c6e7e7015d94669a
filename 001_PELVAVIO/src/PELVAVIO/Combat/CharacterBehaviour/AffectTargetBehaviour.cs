using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Causes an effect on the _Target_ (Play only -> target is the character selected when trigger is skill.
    /// Shared parameters across characters and skills:
    /// <see cref="AffectSelfBehaviour"/>
    /// </summary>
    public class AffectTargetBehaviour : AffectSelfBehaviour
    {
        public AffectTargetBehaviour() : base()
        {
        }

        /// <summary>
        /// Effects go to the target already present in the parameters. Unlike the base, it never
        /// sets "target" to the caster.
        /// </summary>
        protected override void AffectTarget(Dictionary<string, object> parameters)
        {
            TriggerAttackEffects(AttackEffectTriggers.AffectTarget, parameters);
        }
    }
}
