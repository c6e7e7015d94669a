using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Character jumps towards the Player but all arena elements with specified tags are amplifying the effect.
    /// </summary>
    public class PigJumpAttackAmplifiedBehaviour : PigJumpAttackBehaviour
    {
        protected GameObject m_projectilePrefab;
        protected List<GameObject> m_amplifyingObjects;
        /// <summary>
        /// Captured before the amplification projectiles remove entries from the list, so the
        /// attack keeps the original count.
        /// </summary>
        protected int m_amplifyingObjectCount;
        protected bool m_ignoreSelf;
        protected GameObject m_amplificationProjectilePrefab;
        protected float m_amplificationStartDelay;
        protected float m_amplificationProjectileDelay;
        /// <summary>
        /// Anchor of the pig in which direction the projectile should be shot.
        /// </summary>
        protected AssetControllerAnchor m_projectileAnchor;

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            m_ignoreSelf = skillBalancing.Parameters.ContainsKey("IgnoreSelf");

            if (skillBalancing.Parameters.ContainsKey("Projectile"))
            {
                m_projectilePrefab = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject(skillBalancing.Parameters["Projectile"]) as GameObject;
            }

            // Unless "AmplificationProjectile" is set, the amplification projectile falls back to
            // this behaviour's own projectile prefab name.
            string amplificationProjectilePrefab = m_projectilePrefab != null ? m_projectilePrefab.name : string.Empty;

            if (skillBalancing.Parameters.ContainsKey("AmplificationProjectile"))
            {
                amplificationProjectilePrefab = skillBalancing.Parameters["AmplificationProjectile"];
            }

            // With no name, no amplification projectile is loaded and the amplification phase is
            // skipped.
            if (!string.IsNullOrEmpty(amplificationProjectilePrefab))
            {
                m_amplificationProjectilePrefab = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject(amplificationProjectilePrefab) as GameObject;
            }

            string parameter = string.Empty;
            if (!skillBalancing.Parameters.TryGetValue("AmplificationStartDelay", out parameter) || !float.TryParse(parameter, out m_amplificationStartDelay))
            {
                m_amplificationStartDelay = 0f;
            }

            if (!skillBalancing.Parameters.TryGetValue("AmplificationProjectileDelay", out parameter) || !float.TryParse(parameter, out m_amplificationProjectileDelay))
            {
                m_amplificationProjectileDelay = 0f;
            }

            if (!this.TryGetEnumFromParameters<AssetControllerAnchor>("AmplificationProjectileTargetAnchor", out m_projectileAnchor, skillBalancing.Parameters))
            {
                // Amplification projectiles fly to the projectile anchor unless another anchor is
                // configured.
                m_projectileAnchor = AssetControllerAnchor.AnchorProjectile;
            }

            return this;
        }

        /// <summary>
        /// Executes the preparation of all things and flags, but does not start executing asset controller events, effects or animation.
        /// </summary>
        /// <param name="speed">Speed of the Player.</param>
        /// <param name="lastAttackInTurn">Flag whether this is the last Action in this turn.</param>
        /// <param name="parameters">Additional parameters to execute this behaviour.</param>
        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            if (!ExecutePreparation(speed, lastAttackInTurn, parameters))
            {
                yield break;
            }

            // Get all objects with specified tag near the pig before starting the jump
            m_amplifyingObjects = GetAllGameObjectsWithTag(CharacterController.transform.position, m_effectAmplificationRadius, m_effectAmplificationTags, m_ignoreSelf);
            m_amplifyingObjectCount = m_amplifyingObjects.Count;

            // If there are amplifying objects and an amplification projectile prefab is set, shoot them at the pig
            if (m_amplificationProjectilePrefab != null && m_amplifyingObjects != null && m_amplifyingObjects.Count > 0)
            {
                yield return m_coreGame.StartCoroutine(ExecuteAmplificationProcess());
            }

            // The target is chosen only after the amplification phase.
            GetTarget();
            if (m_target == null)
            {
                // Finish cleans up the effects and subscriptions when no target is found.
                Finish();
                yield break;
            }

            yield return m_coreGame.StartCoroutine(StartJump());
        }

        /// <summary>
        /// Executes the amplification process (amplification projectile just flies to pig and slows pig down).
        /// </summary>
        /// <returns>The process as a coroutine.</returns>
        protected IEnumerator ExecuteAmplificationProcess()
        {
            // Wait a little bit before starting the amplification
            if (m_amplificationStartDelay > 0)
            {
                yield return new WaitForSeconds(m_amplificationStartDelay);
            }

            // Launch the projectiles one after another
            for (int i = m_amplifyingObjects.Count - 1; i >= 0; i--)
            {
                GameObject currentProjectile = GameObject.Instantiate(m_amplificationProjectilePrefab);
                SetAmplificationProjectilePosition(currentProjectile, m_amplifyingObjects[i]);

                // Bend the projectile towards the pig
                currentProjectile.transform.LookAt(CharacterController.GetAssetController().GetAnchor(m_projectileAnchor, true).position);

                CHMotionTween tween = currentProjectile.GetComponent<CHMotionTween>();
                if (tween == null)
                {
                    // A projectile without its own tween gets a linear quarter-second one.
                    tween = currentProjectile.AddComponent<CHMotionTween>();
                    tween.m_AnimationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
                    tween.m_DurationInSeconds = 0.25f;
                }

                // Trigger the projectile animation
                Animator anim = currentProjectile.GetComponent<Animator>();
                if (anim != null)
                {
                    anim.SetTrigger("Start");
                }

                TriggerVisualEffect(VFXTrigger.Special, new List<GameObject>() { m_amplifyingObjects[i] }, new Dictionary<GameObject, Vector3>());

                // Animate the projectile towards the pig
                yield return m_coreGame.StartCoroutine(AmplificationMotion(m_amplifyingObjects[i], currentProjectile, tween));

                // Add further delay if needed
                if (m_amplificationProjectileDelay > 0)
                {
                    yield return new WaitForSeconds(m_amplificationProjectileDelay);
                }
            }
            
            // Trigger the pig's end animation
            CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimEnd);
        }

        /// <summary>
        /// Places a projectile at the center of another gameobject.
        /// </summary>
        /// <param name="projectile">The projectile object.</param>
        /// <param name="target">The object to place the projectile at.</param>
        protected void SetAmplificationProjectilePosition(GameObject projectile, GameObject target)
        {
            ArenaProp prop = target.GetComponent<ArenaProp>();
            if (prop != null)
            {
                // The center anchor is preferred; without one the object's own position is used.
                projectile.transform.position = prop.m_AnchorCenter != null ? prop.m_AnchorCenter.position : prop.transform.position;
            }
            else
            {
                BaseCharacterController character = target.GetComponent<BaseCharacterController>();
                if (character != null)
                {
                    projectile.transform.position = character.GetAssetController().m_AnchorCenter != null ? character.GetAssetController().m_AnchorCenter.position : character.transform.position;
                }
                else
                {
                    projectile.transform.position = target.transform.position;
                }
            }
        }

        /// <summary>
        /// Controls the projectile movement towards the pig using the specified tween.
        /// </summary>
        /// <param name="target">The instance the projectile starts from.</param>
        /// <param name="obj">Instance of the projectile</param>
        /// <param name="tween">Tween to animate the projectile.</param>
        /// <returns>Enumerator for the coroutine.</returns>
        protected IEnumerator AmplificationMotion(GameObject target, GameObject obj, CHMotionTween tween)
        {
            tween.m_StartTransform = target.transform;
            tween.m_EndTransform = CharacterController.GetAssetController().GetAnchor(m_projectileAnchor, true);

            obj.transform.parent = null;
            tween.Play();

            // Waits the tween's nominal duration and does not check whether the tween actually
            // reached the pig.
            yield return new WaitForSeconds(tween.Duration);

            // Trigger the projectile removal animation
            Animator anim = obj.GetComponent<Animator>();
            if (anim != null)
            {
                anim.SetTrigger("Remove");
            }

            // Remove the source object from the list of amplifying objects
            m_amplifyingObjects.Remove(target);
        }

        /// <summary>
        /// Adds additional effect amplification information to the parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        protected override void AddAdditionalParameters(ref Dictionary<string, object> parameters)
        {
            base.AddAdditionalParameters(ref parameters);

            // Uses the count captured before the list was emptied by the amplification motions.
            AddAmplificationParameters(ref parameters, m_amplifyingObjectCount);
        }
    }
}
