/*
 * Restores health each time the effect triggers. Which health pool it fills depends on what kind
 * of character owns the effect. For a flocker, Init resolves a FlockerTeam once: it takes the side
 * whose turn it is from CoreGamePlayPvP when that behaviour is registered, and otherwise the
 * player team from CoreGamePlayBase. Trigger then adds a fraction of that team's maximum group
 * health. For a pig, Trigger adds the same fraction of the pig's own modified health and clamps
 * the result. Init must run before Trigger so that the fraction and the team are set.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class HealWhenEnemyIsHitAttackEffect : EmptyAttackEffect
    {
        protected FlockerTeam m_team;
        /// <summary>
        /// Fraction of maximum health restored per trigger, stored as a factor rather than a
        /// percent: a balancing value of 5 becomes 0.05.
        /// </summary>
        protected float m_healPercentagePerHit;
        
        public bool IsFlocker => Character is FlockerCharacterController;

        public HealWhenEnemyIsHitAttackEffect()
            : base() { }

        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            // Default of 1 percent, used when the balancing data has no HealPercentagePerHit
            // entry.
            m_healPercentagePerHit = 0.01f;

            if (balancingData.Parameters.ContainsKey("HealPercentagePerHit"))
            {
                m_healPercentagePerHit = balancingData.Parameters["HealPercentagePerHit"] / 100f;
            }

            if (IsFlocker)
            {
                var coreGamePlayPvp = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>();

                if (coreGamePlayPvp)
                {
                    // The team is chosen only here, from whoever's turn it is at Init; later turn
                    // changes do not rebind it.
                    m_team = coreGamePlayPvp.m_isPlayersTurn ? coreGamePlayPvp.m_PlayerFlockerTeam : coreGamePlayPvp.m_opponentFlockerTeam;
                }
                else
                {
                    var coreGamePlayBase = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
                    m_team = coreGamePlayBase.m_PlayerFlockerTeam;
                }
            }
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            // Returns true only when healing was applied to a flocker or a pig; any other
            // character type reports that nothing triggered.
            if (Character is FlockerCharacterController)
            {
                ApplyFlockerHealing();
                return true;
            }
            else if (Character is PigCharacterController)
            {
                ApplyPigHealing();
                return true;
            }

            return false;
        }

        protected void ApplyFlockerHealing()
        {
            // m_team is set only in Init and only for flocker characters, so a missing team skips
            // healing instead of throwing.
            if (m_team == null)
            {
                return;
            }

            m_team.Health += m_team.m_maxGroupHealth * m_healPercentagePerHit;
        }

        protected void ApplyPigHealing()
        {
            var pig = Character as PigCharacterController;
            // Example: a ModifiedHealth of 200 with a factor of 0.05 adds 10 HP, and the clamp
            // then keeps the total between 0 and 200.
            pig.CurrentHealth += pig.ModifiedHealth * m_healPercentagePerHit;

            // Clamp HP
            pig.CurrentHealth = Mathf.Clamp(pig.CurrentHealth, 0.0f, pig.ModifiedHealth);
        }
    }
}
