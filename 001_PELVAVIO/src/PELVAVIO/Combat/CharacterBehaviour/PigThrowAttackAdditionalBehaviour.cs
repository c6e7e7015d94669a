/*
 * Extends the pig throw attack so that, besides its main projectile, one extra projectile flies at
 * each object with a configured tag within a radius of the thrower. Init reads the tag, radius,
 * self-exclusion flag and extra prefab from the skill's balancing parameters. SpawnProjectile
 * collects the targets and creates one extra projectile per target. StartProjectile then pairs
 * each target with the front entry of m_throwObjects and starts a coroutine that flies that
 * projectile and applies its impact. SpawnProjectile must run before StartProjectile, because
 * m_additionalTargets is only filled there.
 */
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class PigThrowAttackAdditionalBehaviour : PigThrowAttackBehaviour
    {
        /// <summary>
        /// Search radius around the thrower for extra targets; it is 2 when the Radius parameter is
        /// missing or is not a valid float.
        /// </summary>
        protected float m_radius;
        /// <summary>
        /// True whenever the IgnoreSelf parameter key exists, whatever its value.
        /// </summary>
        protected bool m_ignoreSelf;

        protected GameObject m_additionalProjectilePrefab;
        /// <summary>
        /// Targets found by the last SpawnProjectile call. Their count equals the number of extra
        /// projectiles created, and StartAdditionalProjectiles matches them to thrown objects by
        /// list order.
        /// </summary>
        protected List<GameObject> m_additionalTargets;

        /// <summary>
        /// Single tag passed to the target search; it stays empty when no Tag parameter is given.
        /// </summary>
        protected string m_targetTag = string.Empty;

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            // Reassigned on a miss because a failed TryGetValue overwrites the out field.
            if (!skillBalancing.Parameters.TryGetValue("Tag", out m_targetTag))
            {
                m_targetTag = string.Empty;
            }

            string sRadius = string.Empty;
            // A missing key and a non-numeric string both fall through to the default radius of 2.
            if (!skillBalancing.Parameters.TryGetValue("Radius", out sRadius) || !float.TryParse(sRadius, out m_radius))
            {
                m_radius = 2;
            }

            m_ignoreSelf = skillBalancing.Parameters.ContainsKey("IgnoreSelf");

            // Without an AdditionalProjectile parameter, the extra projectiles load the same asset
            // name as the main projectile.
            string additionalProjectilePrefabName = m_projectilePrefab.name;
            if (skillBalancing.Parameters.ContainsKey("AdditionalProjectile"))
            {
                additionalProjectilePrefabName = skillBalancing.Parameters["AdditionalProjectile"];
            }

            // If the loaded asset is not a GameObject, the cast leaves this null, and
            // SpawnProjectile then creates no extra projectiles.
            m_additionalProjectilePrefab = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject(additionalProjectilePrefabName) as GameObject;
            
            return this;
        }

        public override void SpawnProjectile()
        {
            base.SpawnProjectile();

            // Without both the extra prefab and the projectile handler, no targets are gathered
            // here and no extra projectiles are created.
            if (m_additionalProjectilePrefab != null && m_projectileHandler != null)
            {
                // Searches around the thrower's current position for objects with the one
                // configured tag, leaving out the thrower when m_ignoreSelf is set.
                m_additionalTargets = GetAllGameObjectsWithTag(CharacterController.transform.position, m_radius, new List<string>() { m_targetTag }, m_ignoreSelf);
                SpawnAdditionalProjectiles();
            }
        }

        public override void StartProjectile()
        {
            base.StartProjectile();

            if (m_throwObjects != null && m_throwObjects.Count > 0)
            {
                StartAdditionalProjectiles();
            }
        }

        protected void SpawnAdditionalProjectiles()
        {
            // Creates exactly one projectile per target by counting down. For example, 3 targets
            // give i = 2, 1, 0, which makes three CreateProjectile calls.
            int i = m_additionalTargets.Count-1;
            while(i >= 0)
            {
                // StartAdditionalProjectiles expects each object created here to be found in
                // m_throwObjects and in m_throwTweens.
                CreateProjectile(m_additionalProjectilePrefab, false);
                i--;
            }
        }

        protected void StartAdditionalProjectiles()
        {
            // Each target takes the current first thrown object, so targets and projectiles are
            // matched in list order. The object and its tween are removed so that neither is
            // launched twice.
            foreach(GameObject target in m_additionalTargets)
            {
                GameObject obj = m_throwObjects[0];
                m_throwObjects.RemoveAt(0);

                Animator anim = obj.GetComponent<Animator>();
                if (anim != null)
                {
                    anim.SetTrigger("Start");
                }

                CHMotionTween tween = m_throwTweens[obj];
                m_throwTweens.Remove(obj);

                // The coroutines are started without waiting, so all extra projectiles fly at the
                // same time.
                m_coreGame.StartCoroutine(AdditionalProjectileMotion(obj, tween, target));
            }
        }

        /// <summary>
        /// Checks the target object and then its parents for the first matching kind: an arena
        /// prop, then a flocker, then a pig. Each kind fires its own attack-effect trigger plus the
        /// impact visual. A target matching none of them gets no effect.
        /// </summary>
        protected void ImpactAdditionalTarget(GameObject target, Vector3 hitPoint)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            ArenaProp prop = target.GetComponent<ArenaProp>();
            if (prop == null)
            {
                prop = target.GetComponentInParent<ArenaProp>();
            }

            if(prop != null)
            {
                parameters.Add("target", prop.gameObject);
                TriggerAttackEffects(AttackEffectTriggers.ImpactProp, parameters);
                TriggerImpactEffect(target, hitPoint);
                return;
            }

            FlockerCharacterController charController = target.GetComponent<FlockerCharacterController>();
            if (charController == null)
            {
                charController = target.GetComponentInParent<FlockerCharacterController>();
            }

            if (charController != null)
            {
                // For flockers, the effect target is the flocker's team object. The flocker itself
                // is passed separately, together with the thrower's current damage.
                parameters.Add("target", m_coreGame.GetTeamForFlocker(charController).gameObject);
                parameters.Add("damage", CharacterController.CurrentDamage);
                parameters.Add("flocker", charController);
                parameters.Add("hitpoint", hitPoint);

                TriggerAttackEffects(AttackEffectTriggers.ImpactFlocker, parameters);
                TriggerImpactEffect(target, hitPoint);
                return;
            }

            PigCharacterController pigController = target.GetComponent<PigCharacterController>();
            if(pigController == null)
            {
                pigController = target.GetComponentInParent<PigCharacterController>();
            }

            if(pigController != null)
            {
                parameters.Add("target", pigController.gameObject);
                // Pig impacts report the pig's face anchor as the hit point to the attack effects,
                // while the visual effect still uses the given hitPoint.
                parameters.Add("hitpoint", pigController.GetAssetController().m_AnchorFace.position);

                TriggerAttackEffects(AttackEffectTriggers.ImpactPig, parameters);
                TriggerImpactEffect(target, hitPoint);
                return;
            }
        }

        private void TriggerImpactEffect(GameObject target, Vector3 hitPoint)
        {
            VFXTrigger targetTrigger = VFXTrigger.CharacterImpact; //Throwing projectiles used for attacks almost always attach.
            List<GameObject> targetTriggerTargets = new List<GameObject>() { target }; //We use only the target as trigger target.
            Dictionary<GameObject, Vector3> targetTriggerPositions = new Dictionary<GameObject, Vector3>(); //We also set the appropriate position for the effect spawn.
            targetTriggerPositions.Add(target, hitPoint);

            TriggerVisualEffect(targetTrigger, targetTriggerTargets, targetTriggerPositions); //Finally, we trigger the effect.
        }

        /// <summary>
        /// Flies one extra projectile to its target and waits out the tween's duration. It then
        /// plays the Remove trigger, applies the impact and calls Finish(false).
        /// </summary>
        private IEnumerator AdditionalProjectileMotion(GameObject obj, CHMotionTween tween, GameObject target)
        {
            tween.m_StartTransform = null;
            tween.m_EndTransform = GetTargetEndTransform(target);

            // When the target has no end transform, the projectile does not fly, and the impact
            // happens at its current position without delay.
            if (tween.m_EndTransform != null)
            {
                // The offset is rotated to face from the target back toward the projectile, so the
                // handler's target offset is applied relative to the approach direction rather
                // than along world axes.
                Vector3 direction = (obj.transform.position - tween.m_EndTransform.position).normalized;
                tween.m_EndOffset = Quaternion.LookRotation(direction) * m_projectileHandler.m_TargetOffset;

                // Detached so that the thrower's movement no longer carries the projectile along
                // during the flight.
                obj.transform.parent = null;

                tween.Play();

                yield return new WaitForSeconds(tween.Duration);
            }
            Animator anim = obj.GetComponent<Animator>();
            if (anim != null)
            {
                anim.SetTrigger("Remove");
            }

            ImpactAdditionalTarget(target, tween.m_EndTransform != null ? tween.m_EndTransform.position : obj.transform.position);

            Finish(false);
        }

        /// <summary>
        /// Picks the flight end point. For a prop, checked on the object itself only, it uses the
        /// centre anchor. For a character, checked on the object or its parents, it uses the face
        /// anchor. Each falls back to the owner's transform when the anchor is unset, and the
        /// result is null when the target is neither.
        /// </summary>
        protected Transform GetTargetEndTransform(GameObject target)
        {
            ArenaProp prop = target.GetComponent<ArenaProp>();
            if(prop != null)
            {
                return prop.m_AnchorCenter != null? prop.m_AnchorCenter : prop.transform;
            }

            BaseCharacterController charController = target.GetComponent<BaseCharacterController>();
            if (charController == null)
            {
                charController = target.GetComponentInParent<BaseCharacterController>();
            }

            if (charController != null)
            {
                // Unity's implicit bool test treats a missing or destroyed anchor as unset.
                return charController.GetAssetController().m_AnchorFace? charController.GetAssetController().m_AnchorFace : charController.transform;
            }
            return null;
        }

        /// <summary>
        /// Plays the get-hit animation on the character that owns the target, looking at the object
        /// and then its parents. It does nothing for non-characters.
        /// </summary>
        protected void TriggerTargetHitAnimation(GameObject target)
        {
            BaseCharacterController charController = target.GetComponent<BaseCharacterController>();
            if (charController == null)
            {
                charController = target.GetComponentInParent<BaseCharacterController>();
            }

            if (charController != null)
            {
                charController.PlayGetHit();
            }
        }
    }
}
