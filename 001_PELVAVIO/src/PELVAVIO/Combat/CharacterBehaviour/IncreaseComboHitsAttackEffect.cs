/*
 * Overrides how many combo hits the owning character contributes for each hit type while the
 * effect is active. Init resolves five counts, looking first in the effect's parameters, then in
 * the skill's parameters, then falling back to defaults. Each Trigger writes these counts to the
 * character through SetComboHitIncrease, and Finish clears them with ClearComboHitIncrease.
 * Default and critical counts are always written. Kill and spectator counts are written only when
 * they differ from their defaults, so an unconfigured value leaves the character's existing
 * setting untouched.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class IncreaseComboHitsAttackEffect : EmptyAttackEffect
    {
        protected int m_comboPerHit;
        protected int m_comboPerCriticalHit;
        protected int m_comboPerKill;
        protected int m_comboPerPigSpectatorHit;
        protected int m_comboPerFlockerSpectatorHit;
        protected ComboMeter comboMeter;
        
        public IncreaseComboHitsAttackEffect()
            : base() { }

        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            // The tags carry the resolved counts after defaults are applied, so unconfigured keys
            // show their default numbers rather than nothing.
            tags.Add("{combo_per_hit}", m_comboPerHit.ToString());
            tags.Add("{combo_per_critical_hit}", m_comboPerCriticalHit.ToString());
            tags.Add("{combo_per_kill}", m_comboPerKill.ToString());
            tags.Add("{combo_per_pig_spectator}", m_comboPerPigSpectatorHit.ToString());
            tags.Add("{combo_per_bird_spectator}", m_comboPerFlockerSpectatorHit.ToString());
            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            if (!TryGetIntFromParameters("ComboPerHit", out m_comboPerHit, balancingData.Parameters, (skillBalancing.Parameters)))
            {
                m_comboPerHit = 1;
            }

            if (!TryGetIntFromParameters("ComboPerCriticalHit", out m_comboPerCriticalHit, balancingData.Parameters, (skillBalancing.Parameters)))
            {
                // Critical hits default to the normal per-hit count, so configuring only
                // ComboPerHit as 3 also gives 3 for critical hits.
                m_comboPerCriticalHit = m_comboPerHit;
            }

            if (!TryGetIntFromParameters("ComboPerKill", out m_comboPerKill, balancingData.Parameters, (skillBalancing.Parameters)))
            {
                m_comboPerKill = 0;
            }

            if (!TryGetIntFromParameters("ComboPerPigSpectator", out m_comboPerPigSpectatorHit, balancingData.Parameters, (skillBalancing.Parameters)))
            {
                m_comboPerPigSpectatorHit = 1;
            }

            if (!TryGetIntFromParameters("ComboPerFlockerSpectator", out m_comboPerFlockerSpectatorHit, balancingData.Parameters, (skillBalancing.Parameters)))
            {
                m_comboPerFlockerSpectatorHit = 1;
            }
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            AddHitIncrease();
            return true;
        }

        public override void Finish()
        {
            base.Finish();

            // Runs after base.Finish and undoes the overrides written in AddHitIncrease through
            // the character's clear call.
            Character.ClearComboHitIncrease();
        }

        protected void AddHitIncrease()
        {
            Character.SetComboHitIncrease(ComboMeter.ComboHitType.Default, m_comboPerHit);
            Character.SetComboHitIncrease(ComboMeter.ComboHitType.Critical, m_comboPerCriticalHit);

            // A kill count of 0 or less counts as not configured and is not written.
            if (m_comboPerKill > 0)
            {
                Character.SetComboHitIncrease(ComboMeter.ComboHitType.Kill, m_comboPerKill);
            }

            // 1 is the default for spectator hits, so the count is written only when set to
            // something else, such as 2 or 0.
            if (m_comboPerPigSpectatorHit != 1)
            {
                Character.SetComboHitIncrease(ComboMeter.ComboHitType.SpectatorPig, m_comboPerPigSpectatorHit);
            }

            if (m_comboPerFlockerSpectatorHit != 1)
            {
                Character.SetComboHitIncrease(ComboMeter.ComboHitType.SpectatorFlocker, m_comboPerFlockerSpectatorHit);
            }
        }
    }
}
