/*
 * Runs a pig's barrage attack, which drops a random number of projectiles onto random player
 * flockers and can also drop an arena prop that bounces to a free spot. Init reads every tuning
 * value from the skill's parameter dictionary once. Execute rolls the drop count, faces the player
 * team and plays the start animation. It then launches each drop as its own coroutine through
 * DropMotion, so the drops are not awaited. If a prop is configured, Execute replaces one drop
 * with DropArenaProp, which reuses DropMotion and then BounceMotion on the same projectile and
 * waits for both to finish.
 */
using Chimera.Library.Components.DotNet;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class PigProjectileBarrageAttackBehaviour : PigAttackBehaviour
    {
        #region protected members
        /// <summary>
        /// Loaded in Init from the combat asset provider; any instance without a CHMotionTween is
        /// destroyed by CreateProjectile.
        /// </summary>
        protected GameObject m_projectilePrefab;
        protected GameObject m_propProjectilePrefab;

        /// <summary>
        /// Set only when the Prop parameter names known arena prop balancing. The prop projectile
        /// prefab is looked up only in that case, and the prop drop in Execute needs both.
        /// </summary>
        protected ArenaPropBalancingData m_propBalancing;

        /// <summary>
        /// Waits used by Execute. A missing or unparsable value becomes 0, which skips that wait.
        /// </summary>
        protected float m_startDelay;
        protected float m_dropDelay;
        protected float m_propDelay;

        /// <summary>
        /// Inclusive range for the number of drops in one Execute, prop drop included.
        /// </summary>
        protected int m_minDropAmount;
        protected int m_maxDropAmount;

        /// <summary>
        /// Distance band searched, in front of the drop point, for where a dropped prop bounces to.
        /// </summary>
        protected float m_minBounceRadius;
        protected float m_maxBounceRadius;

        /// <summary>
        /// Effect id set on this skill's VFX group only while a prop is being dropped.
        /// </summary>
        protected string m_dropVFX;

        /// <summary>
        /// Drop count rolled by the latest Execute, taken before one drop is turned into the prop
        /// drop.
        /// </summary>
        protected int m_totalDropAmount;
        #endregion

        #region public methods
        public PigProjectileBarrageAttackBehaviour() : base()
        {
        }

        public override ICombatBehaviour Init(BaseCharacterController characterController, PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            string content = string.Empty;
            // A missing projectile is only logged here; Execute checks for null and exits before
            // doing anything.
            if (skillBalancing.Parameters.TryGetValue("Projectile", out content) && !string.IsNullOrEmpty(content))
            {
                m_projectilePrefab = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject(content) as GameObject;
            }
            else
            {
                DIContainer.Logger.Error(base.GetType(), "No projectile prefab has been specified, unable to load the prefab!");
            }

            if (skillBalancing.Parameters.TryGetValue("Prop", out content) && !string.IsNullOrEmpty(content))
            {
                m_propBalancing = DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingData(content);
            }

            if (m_propBalancing != null)
            {
                if (skillBalancing.Parameters.TryGetValue("PropProjectile", out content) && !string.IsNullOrEmpty(content))
                {
                    m_propProjectilePrefab = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject(content) as GameObject;
                }
                else
                {
                    DIContainer.Logger.Error(base.GetType(), "No prop projectile prefab has been specified, unable to load the prefab to drop the arena prop!");
                }
            }

            // When the key is missing, TryParse never runs, so this assignment is what resets a
            // value left over from an earlier Init.
            if (!skillBalancing.Parameters.TryGetValue("StartDelay", out content) || !float.TryParse(content, out m_startDelay))
            {
                m_startDelay = 0;
            }

            if (!skillBalancing.Parameters.TryGetValue("DropDelay", out content) || !float.TryParse(content, out m_dropDelay))
            {
                m_dropDelay = 0;
            }

            if (!skillBalancing.Parameters.TryGetValue("PropDelay", out content) || !float.TryParse(content, out m_propDelay))
            {
                m_propDelay = 0;
            }

            if (!skillBalancing.Parameters.TryGetValue("MinAmount", out content) || !int.TryParse(content, out m_minDropAmount))
            {
                m_minDropAmount = 0;
            }

            // Falls back to the minimum, so with only MinAmount = 3 every Execute drops exactly 3.
            if (!skillBalancing.Parameters.TryGetValue("MaxAmount", out content) || !int.TryParse(content, out m_maxDropAmount))
            {
                m_maxDropAmount = m_minDropAmount;
            }

            if (!skillBalancing.Parameters.TryGetValue("MinBounceRadius", out content) || !float.TryParse(content, out m_minBounceRadius))
            {
                m_minBounceRadius = 0;
            }

            if (!skillBalancing.Parameters.TryGetValue("MaxBounceRadius", out content) || !float.TryParse(content, out m_maxBounceRadius))
            {
                m_maxBounceRadius = m_minBounceRadius;
            }

            // TryGetValue leaves null when the key is absent; an empty id is used instead.
            if (!skillBalancing.Parameters.TryGetValue("DropVFX", out m_dropVFX))
            {
                m_dropVFX = string.Empty;
            }

            return this;
        }

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            // This exit and the zero-count exit come before PrepareExecution, so no cleanup is
            // owed.
            if (m_projectilePrefab == null)
            {
                DIContainer.Logger.Error(base.GetType(), "No or invalid projectile prefab specified, unable to execute behaviour!");
                yield break;
            }

            // The int overload of Random.Range excludes its upper bound, so the +1 makes the
            // maximum reachable: min 2 and max 4 yields 2, 3 or 4.
            int dropAmount = Random.Range(m_minDropAmount, m_maxDropAmount + 1);
            if (dropAmount == 0)
            {
                yield break;
            }

            // Stored before the prop decrement, so amplification counts the prop drop too.
            m_totalDropAmount = dropAmount;

            PrepareExecution();

            TriggerVisualEffect(VFXTrigger.Start);

            if (parameters == null)
            {
                parameters = new Dictionary<string, object>();
            }
            // Dictionary.Add throws on duplicate keys, so a caller's dictionary must not already
            // hold "speed" or "lastAttackInTurn"; the caller's own dictionary is modified.
            parameters.Add("speed", speed);
            parameters.Add("lastAttackInTurn", lastAttackInTurn);

            PrepareAttackEffects(speed, lastAttackInTurn, parameters);

            yield return CharacterController.StartCoroutine(CharacterController.RotateToDirection(Quaternion.LookRotation((m_coreGame.m_PlayerFlockerTeam.transform.position - CharacterController.transform.position).normalized), 0.2f, "default"));

            CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimStart);

            if (m_startDelay > 0)
            {
                yield return new WaitForSeconds(m_startDelay);
            }

            // One rolled drop becomes the prop drop: a roll of 3 gives 2 projectiles plus the
            // prop, and a roll of 1 gives only the prop.
            if (m_propBalancing != null && m_propProjectilePrefab != null)
            {
                dropAmount--;
            }

            // Each drop runs on m_coreGame without being awaited; the loop only spaces out the
            // launches.
            for (int i = 0; i < dropAmount; i++)
            {
                FlockerCharacterController flocker = m_coreGame.m_PlayerFlockerTeam.GetFlockerTarget(TargetSelectionRule.Any);
                if (flocker == null)
                {
                    // With no target, this index drops nothing and skips the delay.
                    DIContainer.Logger.Error(base.GetType(), "No target found to drop projectile " + i + " on.");
                }
                else
                {
                    GameObject projectile = CreateProjectile(m_projectilePrefab);
                    if (projectile == null)
                    {
                        continue;
                    }

                    m_coreGame.StartCoroutine(DropMotion(projectile, flocker, true));

                    // No wait after the last drop, so the prop delay or the finish follows at
                    // once.
                    if (i < dropAmount - 1 && m_dropDelay > 0)
                    {
                        yield return new WaitForSeconds(m_dropDelay);
                    }
                }
            }

            if (m_propBalancing != null && m_propProjectilePrefab != null)
            {
                if (m_propDelay > 0)
                {
                    yield return new WaitForSeconds(m_propDelay);
                }

                FlockerCharacterController flocker = m_coreGame.m_PlayerFlockerTeam.GetFlockerTarget(TargetSelectionRule.Any);
                if (flocker == null)
                {
                    DIContainer.Logger.Error(base.GetType(), "No target found to drop arena prop on!");
                }
                else
                {
                    // Unlike the plain drops, the prop drop is awaited, so Finish fires only after
                    // the prop has landed and been activated.
                    yield return m_coreGame.StartCoroutine(DropArenaProp(flocker));
                }
            }

            TriggerVisualEffect(VFXTrigger.Finish);

            FinishAttackEffects(parameters);

            CleanUpExecution();
        }

        protected override void AddAdditionalParameters(ref Dictionary<string, object> parameters)
        {
            base.AddAdditionalParameters(ref parameters);

            // Amplification scales with the total number of drops rolled for this attack.
            AddAmplificationParameters(ref parameters, m_totalDropAmount);
        }

        /// <summary>
        /// Instantiates the prefab at (0, 20, 0) and returns null when it has no CHMotionTween, so
        /// every non-null result can be tweened.
        /// </summary>
        protected GameObject CreateProjectile(GameObject prefab)
        {
            GameObject projectile = GameObject.Instantiate(prefab);
            projectile.transform.position = new Vector3(0, 20, 0);

            CHMotionTween tween = projectile.GetComponent<CHMotionTween>();
            if (tween == null)
            {
                DIContainer.Logger.Error(base.GetType(), "Missing motion tween on projectile '" + projectile.name + "'!");
                GameObject.Destroy(projectile);
                return null;
            }

            Animator animator = projectile.GetComponent<Animator>();
            if (animator != null)
            {
                animator.SetTrigger("Spawn");
                animator.SetTrigger("Start");
            }

            return projectile;
        }

        /// <summary>
        /// Either loads the given tween settings, or aims a straight vertical fall beside the
        /// flocker. After the tween ends it always impacts the flocker, even when the projectile
        /// has no tween.
        /// </summary>
        protected IEnumerator DropMotion(GameObject projectile, FlockerCharacterController flocker, bool destroy, MotionTweenSettings settings = null)
        {
            CHMotionTween tween = projectile.GetComponent<CHMotionTween>();
            if (tween != null)
            {
                if (settings != null)
                {
                    tween.LoadSettings(settings);
                }
                else
                {
                    Vector3 destination = GetDropPosition(flocker, 1);

                    // The projectile is moved straight above the destination, so the offset is
                    // purely vertical: destination (3, 0, 4) gives start (3, 20, 4) and offset (0,
                    // -20, 0).
                    tween.transform.position = new Vector3(destination.x, 20, destination.z);

                    tween.m_StartTransform = null;
                    tween.m_EndTransform = null;
                    tween.m_EndOffset = destination - projectile.transform.position;
                }

                tween.Play();

                yield return new WaitWhile(() => tween.IsPlaying);
            }

            // ImpactTarget works on m_target, so the flocker is set as target first.
            m_target = flocker.transform;

            ImpactTarget(new Dictionary<string, object>());

            // Projectiles with an Animator get the Remove trigger instead of being destroyed here;
            // destroy is false for the prop drop because BounceMotion reuses the object.
            if (destroy)
            {
                Animator animator = projectile.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.SetTrigger("Remove");
                }
                else
                {
                    GameObject.Destroy(projectile);
                }
            }
        }

        protected Vector3 GetDropPosition(FlockerCharacterController flocker, float distance)
        {
            float radius = flocker.GetCapsuleCollider().radius;

            // Both offsets run from the capsule radius to radius + distance and are only positive.
            // With radius 0.5 and distance 1, X and Z each shift by 0.5 to 1.5.
            return flocker.transform.position + new Vector3(Random.Range(radius, radius + distance), 0f, Random.Range(radius, radius + distance));
        }

        /// <summary>
        /// Carries a new arena prop on a prop projectile down onto the flocker, bounces it to a
        /// free spot, then moves it into the arena and activates it.
        /// </summary>
        protected IEnumerator DropArenaProp(FlockerCharacterController flocker)
        {
            GameObject projectile = CreateProjectile(m_propProjectilePrefab);
            if (projectile == null)
            {
                yield break;
            }

            ArenaProp prop = CombatArenaPropFactory.CreateArenaProp(m_propBalancing.NameId, CharacterController.Level);
            if (prop == null)
            {
                yield break;
            }

            // The prop stays inactive while it rides the projectile with an identity local
            // transform.
            prop.Deactivate();

            prop.transform.SetParent(projectile.transform);
            prop.transform.localPosition = Vector3.zero;
            prop.transform.localRotation = Quaternion.identity;
            prop.transform.localScale = Vector3.one;

            // The drop effect is swapped in for the prop drop; the skill's normal effect is
            // restored at the end.
            CharacterController.VFXTriggerGroup.SetEffect(Guid, m_dropVFX);

            CHMotionTween tween = projectile.GetComponent<CHMotionTween>();

            // The prop projectile's own tween settings are saved before DropMotion loads the drop
            // settings into that tween, so they can be restored for the bounce.
            MotionTweenSettings bounceSettings = new MotionTweenSettings(tween);

            CHMotionTween prefabTween = m_projectilePrefab.GetComponent<CHMotionTween>();

            // The fall copies the regular projectile prefab's tween, aimed at the flocker's face
            // anchor, with the prop projectile's end offset.
            MotionTweenSettings dropSettings = new MotionTweenSettings(prefabTween);

            dropSettings.m_StartTransform = null;
            dropSettings.m_EndTransform = flocker.GetAssetController().GetAnchor(AssetControllerAnchor.AnchorFace, true);
            dropSettings.m_EndOffset = tween.m_EndOffset;

            yield return m_coreGame.StartCoroutine(DropMotion(projectile, flocker, false, dropSettings));

            tween.LoadSettings(bounceSettings);

            Vector3 destination = Vector3.zero;

            // First a free spot in a 60-degree cone within the bounce radii; failing that, any
            // free spot within 50 of the world origin; failing both, the attacker's own position.
            if (!m_coreGame.GetUnoccupiedPositionWithinCone(projectile.transform.position, Vector3.forward, 60f, m_minBounceRadius, m_maxBounceRadius, prop.GetColliderRadius(), out destination))
            {
                if (!m_coreGame.GetUnoccupiedPosition(Vector3.zero, 50f, prop.GetColliderRadius(), out destination))
                {
                    destination = CharacterController.transform.position;
                }
            }

            this.TriggerPropVFX(prop, VFXTrigger.MovementStarted);

            yield return m_coreGame.StartCoroutine(BounceMotion(projectile, destination));

            this.TriggerPropVFX(prop, VFXTrigger.MovementFinished);

            prop.transform.SetParent(m_coreGame.GetArenaPropRoot());
            // Once reparented, the prop is flattened to local height 0 and keeps only its yaw.
            prop.transform.localPosition = new Vector3(prop.transform.localPosition.x, 0, prop.transform.localPosition.z);
            prop.transform.localEulerAngles = new Vector3(0, prop.transform.localEulerAngles.y, 0);
            prop.transform.localScale = Vector3.one;

            // Registered with the arena before activation, then the carrier projectile is
            // destroyed.
            m_coreGame.AddArenaProp(prop);
            prop.Activate();

            GameObject.Destroy(projectile);

            CharacterController.VFXTriggerGroup.SetEffect(Guid, SkillBalancing.VisualEffectAssetId);
        }

        /// <summary>
        /// Tweens the projectile from where it is to destination, with the offset measured from the
        /// current position; it does nothing without a tween.
        /// </summary>
        protected IEnumerator BounceMotion(GameObject projectile, Vector3 destination)
        {
            CHMotionTween tween = projectile.GetComponent<CHMotionTween>();
            if (tween == null)
            {
                yield break;
            }

            tween.m_StartTransform = null;
            tween.m_EndTransform = null;
            tween.m_EndOffset = destination - projectile.transform.position;

            tween.Play();

            yield return new WaitWhile(() => tween.IsPlaying);
        }

        private void TriggerPropVFX(ArenaProp prop, VFXTrigger trigger)
        {
            VisualEffectPlayData playData = new VisualEffectPlayData(
                CharacterController.gameObject,
                new List<GameObject> { prop.gameObject },
                null
            );
            CharacterController.TriggerVisualEffect(playData, trigger, this, string.Empty);
        }
        #endregion
    }
}
