/*
 * Deals damage derived from the creating character's ModifiedDamage to whatever the prop touches.
 * Init turns the balancing values into fractions and caches the creator's controller and the core
 * gameplay object. Each Hit can then damage an enemy flocker team, a pig or an arena prop, and
 * records the touched object as the last target.
 */
using UnityEngine;
using PELVAVIO.Combat;

namespace PELVAVIO.Combat.ArenaProps
{
    /// <summary>
    /// Deal the damage of the prop creator to targets hit by the prop
    /// </summary>
    public class DealCreatorDamageArenaPropEffect : EmptyArenaPropEffect
    {
        bool m_ignoreCreator;
        bool m_addCombo;
        CoreGamePlayBase m_core;
        BaseCharacterController m_creatorController;

        public DealCreatorDamageArenaPropEffect()
        {
        }

        /// <summary>
        /// Returning false keeps base Init from scaling the balancing values, so they stay plain
        /// percentages until they are divided below.
        /// </summary>
        public override bool ScaleDamage()
        {
            return false;
        }

        public override void Init(ArenaProp prop, float damage, int level)
        {
            base.Init(prop, damage, level);
            // If the balancing data has no PropDamage entry, the prop's own damage multiplier is
            // set to 1.
            if (!m_prop.BalancingData.Parameters.ContainsKey(ArenaPropEffectConstant.PROP_DAMAGE))
            {
                m_prop.ArenaPropDamage = 1.0f;
            }            
            // The values are percentages of the creator's ModifiedDamage. A PigDamage of 50
            // becomes 0.5, so a creator with 200 ModifiedDamage deals 100 to a pig.
            m_damage /= 100.0f;
            m_flockerDamage /= 100.0f;
            m_pigDamage /= 100.0f;

            m_creatorController = m_prop.Creator.GetComponent<BaseCharacterController>();


            m_core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

            // Both flags depend only on the key being present; their values are never read.
            m_ignoreCreator = m_prop.BalancingData.Parameters.ContainsKey("IgnoreCreator");
            m_addCombo = m_prop.BalancingData.Parameters.ContainsKey("AddCombo");
        }

        public override void Hit(GameObject character)
        {            
            // Clearing first means an early return leaves no recorded targets for this hit.
            m_lastTargets.Clear();
            if (character == null || (m_ignoreCreator && character == m_prop.Creator))
                return;

            bool hitTarget = false;
            BaseCharacterController next = character.GetComponent<BaseCharacterController>();
            if (next != null)
            {
                if (next is FlockerCharacterController)
                {
                    FlockerTeam enemy = m_core.GetTeamForFlocker(next as FlockerCharacterController);
                    FlockerTeam friendly = m_core.GetTeamForFlocker(m_prop.Creator.GetComponent<FlockerCharacterController>());
                    // A flocker is hurt only when its team differs from the creator's team, and
                    // then the whole team takes the damage.
                    if (enemy != null && enemy != friendly)
                    {
                        next.PlayGetHit();
                        enemy.Hit(m_creatorController.ModifiedDamage * m_flockerDamage, false);
                        hitTarget = true;
                    }
                }
                else if (next is PigCharacterController)
                {
                    // The hit position is half a unit in front of the pig's face anchor.
                    Vector3 damagePos = next.GetAssetController().GetAnchor(AssetControllerAnchor.AnchorFace).position + next.transform.forward * 0.5f;
                    (next as PigCharacterController).GetHit(m_creatorController, m_creatorController.ModifiedDamage * m_pigDamage, damagePos, true, false, m_addCombo);
                    hitTarget = true;
                }
            }

            // This check runs independently of the character branch, so an object that is both a
            // character and a prop takes both hits. Props receive the pig share of damage.
            ArenaProp prop = character.GetComponent<ArenaProp>();
            if (prop != null && !prop.IsDestroyed)
            {
                prop.Hit(m_prop.gameObject, m_creatorController.ModifiedDamage * m_pigDamage, m_attackElement);
                hitTarget = true;
            }

            if (hitTarget)
            {
                m_lastTargets.Add(new ArenaPropEffectTarget(character, 0.0f, GetCollisionPoint(character, m_prop.transform.position)));
            }
        }
    }
}
