/*
 * Applies damage to a whole team in PvP matches rather than to individual characters. It reuses
 * the parent's Init, attacker lookup and damage estimate, but replaces AffectTarget. The team is
 * chosen by the sign of the target's z coordinate, and the estimated front damage is applied to
 * it. The hit may count toward the combo, a hit visual shows on the flocker closest to the
 * attacker, and DealHit fires.
 */
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;
using System.Collections.Generic;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class DamagePvPAttackEffect : DamageDefaultAttackEffect
    {
        private bool m_countTowardsCombo = false;

        /// <summary>
        /// Separate from the parent's private field of the same name, so it is looked up again in
        /// Init.
        /// </summary>
        private CoreGamePlayBase m_coreGame;

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing,
           AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

            m_countTowardsCombo = GetFlagFromParameters("CountTowardsCombo", balancingData.Parameters, skillBalancing.Parameters);
        }

        protected override bool AffectTarget(GameObject goTarget, Dictionary<string, object> parameters)
        {
            // Outside a CoreGamePlayPvP match, the effect logs an error and does nothing.
            if (!(m_coreGame is CoreGamePlayPvP))
            {
                DIContainer.Logger.Error(GetType(), "Using " + GetType().ToString() + " in non-pvp combat; effect will not trigger!");
                return false;
            }

            BaseCharacterController attacker = GetAttacker(parameters);
            if (attacker == null)
            {
                return false;
            }

            FlockerTeam targetTeam = GetTargetTeam(goTarget);
            if (targetTeam == null)
            {
                DIContainer.Logger.Error(GetType(), "Targeting invalid team!");
                return false;
            }

            // Estimated as non-critical, so the skill's front modifier applies unless
            // ForceCritical is set.
            float modifiedDamage = GetEstimatedDamage(attacker, attacker.CurrentDamage, null, false);
            targetTeam.Hit(modifiedDamage, false, attacker.transform.position);
            // Only hits on the opponent team count toward the combo, and only when
            // CountTowardsCombo is set.
            if (targetTeam.m_IsOpponent && m_countTowardsCombo)
                (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>()).
                    AddComboHit(attacker, ComboMeter.ComboHitType.Default, ComboMeter.ComboHitType.Default);

            BaseCharacterController flocker = targetTeam.GetClosestFlockerToPosition(attacker.transform.position);
            if (flocker != null)
            {
                flocker.TriggerVisualHitEffect(flocker.GetAssetController().GetAnchor(AssetControllerAnchor.AnchorFace, true).position, false);
            }

            attacker.TriggerPassiveSkills(BehaviourTriggers.DealHit,
                                                    m_coreGame.m_CurrentFlockerTeam, new Dictionary<string, object> { { "target", targetTeam.gameObject } });
            return true;
        }

        /// <summary>
        /// Targets with negative z map to the player's team, and all others to the opponent team.
        /// </summary>
        private FlockerTeam GetTargetTeam(GameObject target)
        {
            if (target.transform.position.z < 0f)
            {
                return m_coreGame.m_PlayerFlockerTeam;
            }

            return ((CoreGamePlayPvP) m_coreGame).m_opponentFlockerTeam;
        }
    }
}
