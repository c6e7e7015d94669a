/*
 * Gives the self-affect pig throw a second hop. When the thrown projectile's motion ends, the code
 * picks another pig target and tweens the projectile onto that pig's face anchor, then applies an
 * impact there. Init swaps the base motion-end callback for BounceToSecondaryTarget and keeps the
 * old one. The old callback runs after the bounce, or at once when no second target is found.
 */
using System;
using System.Collections;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class AffectSelfAndPigThrowBounceOffAttackBehaviour : AffectSelfAndPigThrowAttackBehaviour
    {
        #region Private attributes

        /// <summary>
        /// Holds the motion-end callback as it stood after base.Init, so the bounce can hand
        /// control back to the normal end handling.
        /// </summary>
        private System.Action<GameObject> m_bounceEndAction;
        private string m_avoidedPassiveSkillTag;
        private string m_preferredPigCategoryTag;

        #endregion

        #region Lifecycle

        public AffectSelfAndPigThrowBounceOffAttackBehaviour() : base() { }

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            // Cache bump end action
            m_bounceEndAction = m_motionEndAction;
            // This must follow the capture above; in the reverse order the cached callback would
            // be the bounce itself.
            m_motionEndAction = BounceToSecondaryTarget;

            // Get balancing data
            if (!skillBalancing.Parameters.TryGetValue("AvoidedSkillTag", out m_avoidedPassiveSkillTag)) {
                // A missing tag becomes an empty string, and that is what GetPigTarget receives.
                m_avoidedPassiveSkillTag = string.Empty;
            }
            if (!skillBalancing.Parameters.TryGetValue("PreferredPigTag", out m_preferredPigCategoryTag)) {
                m_preferredPigCategoryTag = string.Empty;
            }

            // Returns this, not the value returned by base.Init.
            return this;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Overwrites m_target, so anything that reads it after the bounce sees the secondary pig.
        /// </summary>
        private void BounceToSecondaryTarget(GameObject projectile)
        {
            // Get target
            m_target = GetSecondaryTarget();

            // Bounce if a valid target was found
            if (m_target != null) {
                CHMotionTween tween = projectile.GetComponent<CHMotionTween>();
                // The bounce coroutine runs on m_coreGame rather than on the character.
                m_coreGame.StartCoroutine(BounceMotion(projectile, tween));
                return;
            }

            // Execute original end action if available
            if (m_bounceEndAction != null) {
                m_bounceEndAction(projectile);
            }
        }

        private Transform GetSecondaryTarget()
        {
            return this.GetPigTarget(m_preferredPigCategoryTag, m_avoidedPassiveSkillTag);
        }

        private IEnumerator BounceMotion(GameObject projectile, CHMotionTween tween)
        {
            tween.m_StartTransform = null;
            // The controller is looked up on the target first, then on its parents.
            BaseCharacterController controller = m_target.GetComponent<BaseCharacterController>();
            if (controller == null) {
                controller = m_target.GetComponentInParent<BaseCharacterController>();
            }
            tween.m_EndTransform = controller.GetAssetController().m_AnchorFace;
            Vector3 direction = (projectile.transform.position - tween.m_EndTransform.position).normalized;
            // The handler's target offset is rotated to face along the line from the target to the
            // projectile.
            tween.m_EndOffset = Quaternion.LookRotation(direction) * m_projectileHandler.m_TargetOffset;
            tween.Play();
            // The impact is applied only after the full tween duration, at the anchor's position
            // at that moment.
            yield return new WaitForSeconds(tween.Duration);
            
            ImpactTarget(controller, tween.m_EndTransform.position);

            // Execute original end action if available
            if (m_bounceEndAction != null) {
                m_bounceEndAction(projectile);
            }
        }

        #endregion
    }
}
