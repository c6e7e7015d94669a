/*
 * Narrows the inherited damage intake bonus to hits from flockers of one configured bird type, and
 * can optionally play an impact visual on those hits. ApplyEffect registers closures with the pig
 * that capture the originator and re-check the attacker on every hit. RemoveEffect removes both
 * the modifier and the impact effect under the same key. Applying, counting and removing are still
 * driven by the base class's Trigger.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class IncreaseDamageIntakeOfColorAttackEffect : IncreaseDamageIntakeAttackEffect
    {
        protected string m_color;
        protected string m_impactVFX;
        
        public IncreaseDamageIntakeOfColorAttackEffect()
            : base() { }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            if (!TryGetStringFromParameters("Color", out m_color, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_color = string.Empty;
            }

            if (!TryGetStringFromParameters("ImpactVFX", out m_impactVFX, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_impactVFX = string.Empty;
            }
        }

        protected override void ApplyEffect(PigCharacterController pig, BaseCharacterController originator)
        {
            var key = GetReferenceGuid(originator);

            // The color is lowercased here and the bird type is lowercased in the check, so
            // matching ignores case: "Red" in balancing matches a bird type of "RED".
            pig.AddDamageIntakeModifer(key, (BaseCharacterController attacker) => GetDamageIntakeModifier(attacker, originator, m_color.ToLower(), m_modifier));
            
            // The impact closure is registered only when a VFX name is configured, while
            // RemoveEffect removes it either way.
            if (!string.IsNullOrEmpty(m_impactVFX))
            {
                pig.AddDamageIntakeImpactEffect(key, (BaseCharacterController defender, BaseCharacterController attacker) => PlayImpactVFX(attacker, defender, originator, m_color.ToLower()));
            }
        }
        
        protected override void RemoveEffect(PigCharacterController pig, string key)
        {
            base.RemoveEffect(pig, key);
            pig.RemoveDamageIntakeImpactEffect(key);
        }
        
        private float GetDamageIntakeModifier(BaseCharacterController attacker, BaseCharacterController originator, string color, float modifier)
        {
            // Attackers that are not flockers, and flockers of other bird types, add nothing, so
            // the bonus applies only on matching hits.
            if (!(attacker is FlockerCharacterController) || !(attacker as FlockerCharacterController).BalancingData.BirdType.ToLower().Equals(color))
            {
                return 0.0f;
            }

            if (originator is FlockerCharacterController)
            {
                // The attacker's team must contain the originator; if the team lookup returns
                // null, the hit still counts.
                var team = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetTeamForFlocker(attacker as FlockerCharacterController);
                
                if (team != null && !team.Contains(originator as FlockerCharacterController))
                {
                    return 0.0f;
                }
            }

            return modifier;
        }

        private void PlayImpactVFX(BaseCharacterController attacker, BaseCharacterController defender, BaseCharacterController originator, string color)
        {
            // Repeats the color and team checks from GetDamageIntakeModifier, so the visual plays
            // exactly when the bonus applies.
            if (string.IsNullOrEmpty(m_impactVFX) || !(attacker is FlockerCharacterController) || !(attacker as FlockerCharacterController).BalancingData.BirdType.ToLower().Equals(color))
            {
                return;
            }

            if (originator is FlockerCharacterController)
            {
                var team = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetTeamForFlocker(attacker as FlockerCharacterController);

                if (team != null && !team.Contains(originator as FlockerCharacterController))
                {
                    return;
                }
            }

            // The effect plays from the attacker toward the defender, with the defender as the
            // only target object.
            VisualEffectPlayData visualEffectInfo = new VisualEffectPlayData(attacker.gameObject, new List<UnityEngine.GameObject>() { defender.gameObject });
            DIContainer.GetVisualEffectPlayer().TryPlayEffectSetting(visualEffectInfo, m_impactVFX, VFXTrigger.Impact);
        }
    }
}
