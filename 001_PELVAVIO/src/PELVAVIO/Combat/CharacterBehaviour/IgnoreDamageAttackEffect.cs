/*
 * Cancels incoming damage by returning a zero defensive modifier when the hit matches any
 * configured condition; otherwise the incoming modifier passes through unchanged. Conditions are
 * set in Init, where only the presence of the Normal, Critical, Front and Back keys matters, not
 * their values.
 */
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class IgnoreDamageAttackEffect : EmptyAttackEffect
    {
        private bool m_ignoreNormal;
        private bool m_ignoreCritical;
        private bool m_ignoreFront;
        private bool m_ignoreBack;

        public IgnoreDamageAttackEffect()
            : base() { }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            m_ignoreNormal = balancingData.Parameters.ContainsKey("Normal");
            m_ignoreCritical = balancingData.Parameters.ContainsKey("Critical");
            m_ignoreFront = balancingData.Parameters.ContainsKey("Front");
            m_ignoreBack = balancingData.Parameters.ContainsKey("Back");
        }

        public override float GetDefensiveDamageModifier(float modifier, BaseCharacterController other, bool isCritical, AttackDirectionType direction)
        {
            // The conditions are OR-ed: a critical hit from behind is cancelled if either Back or
            // Critical is set, and setting both Normal and Critical cancels every hit.
            if ((direction == AttackDirectionType.Front && m_ignoreFront) ||
                (direction == AttackDirectionType.Back && m_ignoreBack) ||
                (!isCritical && m_ignoreNormal) ||
                (isCritical && m_ignoreCritical))
            {
                return 0.0f;
            }

            return modifier;
        }
    }
}
