/*
 * Adds to the combo meter's one-time damage bonus each time the trigger fires. Init reads the
 * per-hit increase, which defaults to 0 so the effect does nothing unless configured, and fetches
 * the ComboMeter from the registry. Trigger then scales that increase by the character's current
 * default combo hit increase.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class IncreaseComboDamageMultiplierAttackEffect : EmptyAttackEffect
    {
        protected float m_increasePerHit;
        protected ComboMeter comboMeter;
        
        public IncreaseComboDamageMultiplierAttackEffect()
            : base() { }

        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            // The tag shows the raw per-hit value from balancing, so it only reflects
            // configuration after Init has run.
            tags.Add("{multiplier_per_hit}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_increasePerHit));
            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);
            m_increasePerHit = 0.0f;
            if (balancingData.Parameters.ContainsKey("IncreaseMultiplierPerHit"))
            {
                m_increasePerHit = balancingData.Parameters["IncreaseMultiplierPerHit"];
            }

            comboMeter = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ComboMeter>();
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            AddDamageMultiplier();
            return true;
        }

        protected void AddDamageMultiplier()
        {
            // The bonus is added to rather than replaced, so repeated triggers accumulate.
            // Example: an increase of 0.5 with a default combo hit increase of 2 adds 1.0 per
            // trigger.
            comboMeter.OneTimeEffectDamageBonus += m_increasePerHit * Character.GetComboHitIncrease(ComboMeter.ComboHitType.Default);
        }
    }
}
