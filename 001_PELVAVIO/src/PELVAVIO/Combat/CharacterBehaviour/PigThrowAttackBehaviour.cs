/*
 * A pig attack that spawns a projectile prefab at an anchor on the pig, tweens it to the target's
 * face anchor and applies impact effects when it arrives. Init reads the projectile name, an
 * optional spawn delay, the spawn anchor and an optional fallback behaviour from the skill
 * parameters. Execute turns to the target and starts the throw, or runs the fallback when
 * GetTarget finds no target. Projectiles are spawned and launched by the asset controller's
 * OnProjectileSpawn/OnProjectileStart events, or directly by StartThrow after the configured
 * delay. m_throwObjects and m_throwTweens hold each projectile between spawn and launch, and
 * Finish ends the attack only once nothing is pending or when forced by the duration timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class PigThrowAttackBehaviour : PigAttackBehaviour
    {
        #region members

        /// <summary>
        /// Looked up lazily on the character, then in its children, and added if absent; supplies
        /// spawn offset and rotation, target offset and the optional gear used as a projectile.
        /// </summary>
        protected CharacterProjectileHandler m_projectileHandler = null;
        protected bool m_lastAttackInTurn = false;

        protected GameObject m_projectilePrefab = null;
        /// <summary>
        /// True only when "ProjectileDelay" exists and parses as a float; StartThrow then spawns
        /// and launches a projectile itself after m_projectileSpawnDelay seconds.
        /// </summary>
        protected bool m_useSpawnDelay = false;
        protected float m_projectileSpawnDelay = 0f;
        protected AssetControllerAnchor m_projectileSpawnAnchor;
        /// <summary>
        /// Called once per projectile after its impact; Init sets it to FinishMotion, and a
        /// subclass may replace it and chain the previous value.
        /// </summary>
        protected Action<GameObject> m_motionEndAction = null;

        protected string m_animStart;
        protected string m_animEnd;

        /// <summary>
        /// Projectiles spawned but not yet launched: CreateProjectile appends and StartProjectile
        /// removes index 0, so they launch in spawn order.
        /// </summary>
        protected List<GameObject> m_throwObjects = new List<GameObject>();
        /// <summary>
        /// Tween for each queued projectile, keyed by the instance so StartProjectile can find it
        /// after dequeuing.
        /// </summary>
        protected Dictionary<GameObject, CHMotionTween> m_throwTweens = new Dictionary<GameObject, CHMotionTween>();
        /// <summary>
        /// When true, ProjectileMotion sets the m_animEnd trigger on the pig as each projectile
        /// starts moving.
        /// </summary>
        protected bool m_triggerAnimEnd = true;
        /// <summary>
        /// Only executed when GetTarget leaves m_target null.
        /// </summary>
        protected ICombatBehaviour asb; // fallback attack behaviour

        #endregion members

        #region public API

        /// <summary>
        /// Parameters fall back to defaults when missing or unparsable, e.g. "ProjectileDelay" =
        /// "0.5" gives a 0.5 s delay, while "abc" or no key turns the delay off.
        /// </summary>
        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            string projectilePrefabName = "Projectile_MudLump";
            if (skillBalancing.Parameters.ContainsKey("Projectile")) {
                projectilePrefabName = skillBalancing.Parameters["Projectile"];
            }
            m_projectilePrefab = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject(projectilePrefabName) as GameObject;

            string spawnDelay = string.Empty;
            // The key lookup short-circuits, so TryParse runs only when the key exists.
            if (!skillBalancing.Parameters.TryGetValue("ProjectileDelay", out spawnDelay) || !float.TryParse(spawnDelay, out m_projectileSpawnDelay)) {
                m_useSpawnDelay = false;
                m_projectileSpawnDelay = 0f;
            } else {
                m_useSpawnDelay = true;
            }

            AssetControllerAnchor anchorTmp;
            if (!TryGetEnumFromParameters("SpawnAnchor", out anchorTmp, skillBalancing.Parameters)) {
                anchorTmp = AssetControllerAnchor.AnchorProjectile;
            }
            m_projectileSpawnAnchor = anchorTmp;

            m_motionEndAction = FinishMotion;

            m_animStart = skillBalancing.AnimStart;
            m_animEnd = skillBalancing.AnimEnd;

            // load the fallback attack type if there is one specified and instantiate its behaviour
            this.asb = null;
            string fallbackId = string.Empty;
            if (skillBalancing.Parameters.TryGetValue("FallbackBehaviour", out fallbackId) && !string.IsNullOrEmpty(fallbackId)) {
                CombatSkillBalancingData fallbackBalancing = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(fallbackId);
                if (fallbackBalancing != null) {
                    // Resolves the class name from TargetingBehaviour plus the suffix "Behaviour"
                    // in this namespace, case-insensitively; Type.GetType throws if no such type
                    // exists.
                    this.asb = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + fallbackBalancing.TargetingBehaviour + "Behaviour", true, true)) as ICombatBehaviour;
                    this.asb.Init(characterController, fallbackBalancing);
                }
            }

            // Base Init runs last and its return value is passed through.
            return base.Init(characterController, skillBalancing);
        }

        /// <summary>
        /// With no target and no fallback the coroutine ends without throwing anything.
        /// </summary>
        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            GetTarget();
            if (m_target != null) {
                StartExecution(speed, lastAttackInTurn, parameters);
                // Faces the target before the throw animation starts, with 0.2 as the rotation
                // duration argument.
                yield return CharacterController.StartCoroutine(CharacterController.RotateToDirection(Quaternion.LookRotation((m_target.position - CharacterController.transform.position).normalized), 0.2f, "default"));
                yield return CharacterController.StartCoroutine(StartThrow());
            } else if (asb != null) {
                // m_attackFinished is cleared here and set after the fallback so IsAttackFinished
                // on this behaviour follows the fallback's progress.
                m_attackFinished = false;
                yield return CharacterController.StartCoroutine(asb.Execute(speed, lastAttackInTurn, parameters));
                // The fallback's Execute can end before its attack does, so this waits on its own
                // finished flag.
                yield return new WaitUntil(asb.IsAttackFinished);
                m_attackFinished = true;
            }
        }

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            if (callBase) {
                // Base clean-up always gets moved = false here, whatever value was passed in.
                base.CleanUpAttackState(false);
            }
            // Removing the handlers here stops a later animation event from spawning into a
            // finished attack.
            CharacterController.GetAssetController().OnProjectileSpawn -= SpawnProjectile;
            CharacterController.GetAssetController().OnProjectileStart -= StartProjectile;

            if (asb != null) {
                // The fallback receives the caller's original arguments.
                asb.CleanUpAttackState(moved, callBase);
            }
        }

        #endregion public API

        #region throw API

        protected void StartExecution(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            PrepareExecution();

            // forget projectiles of earlier throws
            m_throwObjects.Clear();
            // Both collections are emptied together so every queued projectile keeps a matching
            // tween.
            m_throwTweens.Clear();

            // get the projectile controller
            if (m_projectileHandler == null) {
                m_projectileHandler = CharacterController.GetComponent<CharacterProjectileHandler>();
                if (m_projectileHandler == null) {
                    m_projectileHandler = CharacterController.GetComponentInChildren<CharacterProjectileHandler>();
                }
                if (m_projectileHandler == null) {
                    m_projectileHandler = CharacterController.gameObject.AddComponent<CharacterProjectileHandler>();
                }
            }

            // save some attack data for the spawning
            m_lastAttackInTurn = lastAttackInTurn;

            // run VFX start event
            TriggerVisualEffect(VFXTrigger.Start);

            // run attack effects events
            if (parameters == null) {
                parameters = new Dictionary<string, object>();
            }
            // Dictionary.Add throws if the caller's dictionary already holds "speed" or
            // "lastAttackInTurn"; the passed dictionary itself is modified.
            parameters.Add("speed", speed);
            parameters.Add("lastAttackInTurn", lastAttackInTurn);
            PrepareAttackEffects(speed, lastAttackInTurn, parameters);
        }

        /// <summary>
        /// Must run after StartExecution, which resolves m_projectileHandler that CreateProjectile
        /// reads.
        /// </summary>
        protected IEnumerator StartThrow()
        {
            // setup the spawning and starting event callbacks
            CharacterController.GetAssetController().OnProjectileSpawn -= SpawnProjectile;
            // Removing before adding keeps exactly one subscription per handler across repeated
            // throws; removing an absent handler does nothing.
            CharacterController.GetAssetController().OnProjectileStart -= StartProjectile;

            CharacterController.GetAssetController().OnProjectileSpawn += SpawnProjectile;
            CharacterController.GetAssetController().OnProjectileStart += StartProjectile;

            // play the throw animation start which will trigger the above spawner&starter
            SetAttackArmStance(false);
            CharacterController.GetAssetController().SetTrigger(m_animStart);
            if (m_attackDuration > 0f) {
                // This routine forces Finish after m_attackDuration; while m_attackEndRoutine is
                // set, Finish(false) returns early.
                m_attackEndRoutine = CharacterController.StartCoroutine(FinishAfterTime(m_attackDuration));
            }

            if (m_useSpawnDelay) {
                yield return new WaitForSeconds(m_projectileSpawnDelay);

                // The delayed path spawns and launches right away, one projectile per StartThrow
                // call.
                SpawnProjectile();
                StartProjectile();
            }
        }

        /// <summary>
        /// Public because the asset controller's OnProjectileSpawn event calls it.
        /// </summary>
        public virtual void SpawnProjectile()
        {
            // do we have a projectile and a controller?
            if (m_projectileHandler == null) {
                m_projectileHandler = CharacterController.GetComponent<CharacterProjectileHandler>();
                if (m_projectileHandler == null) {
                    m_projectileHandler = CharacterController.GetComponentInChildren<CharacterProjectileHandler>();
                }
                if (m_projectileHandler == null) {
                    m_projectileHandler = CharacterController.gameObject.AddComponent<CharacterProjectileHandler>();
                }
            }
            if (m_projectilePrefab == null || m_projectileHandler == null) {
                // Without a prefab or handler there is nothing to throw, so the attack ends at
                // once.
                CleanUpExecution();
                FireStateReachedEvent(CombatBehaviourState.Finish);
                return;
            }

            // spawn the projectile
            CreateProjectile(m_projectilePrefab);
        }

        /// <summary>
        /// Each call creates a new instance, so the m_throwTweens.Add below cannot collide.
        /// </summary>
        protected GameObject CreateProjectile(GameObject prefab, bool lookAt = true)
        {
            GameObject sack = GameObject.Instantiate(prefab);
            m_throwObjects.Add(sack);

            // get the motion tween
            CHMotionTween tween = sack.GetComponent<CHMotionTween>();
            if (tween == null) {
                tween = sack.AddComponent<CHMotionTween>();
                // Default tween when the prefab has none: linear curve over 0.25 s.
                tween.m_AnimationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
                tween.m_DurationInSeconds = 0.25f;
            }
            m_throwTweens.Add(sack, tween);

            // set it at the right position and rotation
            sack.transform.parent = CharacterController.GetAssetController().GetAnchor(m_projectileSpawnAnchor, true);
            sack.transform.localEulerAngles = m_projectileHandler.m_SpawnRotation;
            sack.transform.localPosition = m_projectileHandler.m_SpawnOffset;

            if (lookAt && m_target != null) {
                // Turns the whole character toward the target, not just the projectile.
                CharacterController.transform.LookAt(m_target);
            }

            // do we have to remove a gear?
            if (m_projectileHandler.m_GearUsedAsProjectile && m_projectileHandler.m_ProjectileGear != null ) {
                Animator gearAnim = m_projectileHandler.m_ProjectileGear.GetComponent<Animator>();
                if (gearAnim != null) {
                    gearAnim.SetTrigger("Remove");
                }
            }

            return sack;
        }

        /// <summary>
        /// Public because the asset controller's OnProjectileStart event calls it; with an empty
        /// queue the attack ends instead.
        /// </summary>
        public virtual void StartProjectile()
        {
            if (m_throwObjects == null || m_throwObjects.Count < 1) {
                CleanUpExecution();
                FireStateReachedEvent(CombatBehaviourState.Finish);
                return;
            }

            GameObject sack = m_throwObjects[0];
            m_throwObjects.RemoveAt(0);

            // start the sack animator
            Animator sackAnimator = sack.GetComponent<Animator>();
            if (sackAnimator != null) {
                sackAnimator.SetTrigger("Start");
            }

            // start the motion
            CHMotionTween tween = m_throwTweens[sack];
            m_throwTweens.Remove(sack);
            // The motion coroutine runs on m_coreGame rather than on CharacterController.
            m_coreGame.StartCoroutine(ProjectileMotion(sack, tween));
        }

        /// <summary>
        /// Target controller is taken from m_target or, failing that, its parents; the projectile's
        /// end point is that controller's face anchor plus the handler's target offset.
        /// </summary>
        private IEnumerator ProjectileMotion(GameObject obj, CHMotionTween tween)
        {
            // trigger the pigs use animation
            if (m_triggerAnimEnd) {
                CharacterController.GetAssetController().SetTrigger(m_animEnd);
            }

            // trigger VFX movement event
            TriggerVisualEffect(VFXTrigger.MovementStarted, new List<GameObject> { obj }, new Dictionary<GameObject, Vector3>());

            // setup the motion tween
            tween.m_StartTransform = null;
            BaseCharacterController controller = m_target.GetComponent<BaseCharacterController>();
            if (controller == null) {
                controller = m_target.GetComponentInParent<BaseCharacterController>();
            }
            tween.m_EndTransform = controller.GetAssetController().m_AnchorFace;
            // Points from the target's face back toward the projectile.
            Vector3 direction = (obj.transform.position - tween.m_EndTransform.position).normalized;
            // Rotates the handler's offset into a frame facing back along the throw, e.g.
            // m_TargetOffset (0,0,1) ends the flight one unit in front of the face on the
            // thrower's side.
            tween.m_EndOffset = Quaternion.LookRotation(direction) * m_projectileHandler.m_TargetOffset;
            // Detached so the pig's later movement no longer drags the projectile along.
            obj.transform.parent = null;

            // start movement
            tween.Play();
            
            // wait till motion finished
            yield return new WaitForSeconds(tween.Duration);

            // trigger VFX motion finished event
            TriggerVisualEffect(VFXTrigger.MovementFinished, new List<GameObject> { obj }, new Dictionary<GameObject, Vector3>());

            // apply damage/effect to target
            ImpactTarget(controller, tween.m_EndTransform.position);

            // finish the motion
            if (m_motionEndAction != null) {
                // Runs after impact, so any replacement action sees the hit already applied.
                m_motionEndAction(obj);
            }
        }

        /// <summary>
        /// A projectile with an Animator gets the "Remove" trigger instead of being destroyed here;
        /// Finish(false) then ends the attack only if nothing else is pending.
        /// </summary>
        private void FinishMotion(GameObject projectile)
        {
            Animator sackAnimator = projectile.GetComponent<Animator>();
            if (sackAnimator != null) {
                sackAnimator.SetTrigger("Remove");
            } else {
                GameObject.Destroy(projectile);
            }
            Finish(false);
        }

        /// <summary>
        /// A flocker component takes precedence; a pig gets effects without a damage entry; any
        /// other target gets nothing.
        /// </summary>
        protected void ImpactTarget(BaseCharacterController target, Vector3 hitPoint)
        {
            FlockerCharacterController flocker = target.GetComponent<FlockerCharacterController>();
            if (flocker != null) {
                ExecuteHitOnFlocker(target, hitPoint);
                return;
            }

            // Checks the controller the hit was applied to, which may sit on a parent of
            // m_target.
            PigCharacterController pig = target.GetComponent<PigCharacterController>();
            if (pig != null) {
                Dictionary<string, object> effectParams = new Dictionary<string, object>();
                effectParams["target"] = target.gameObject;
                effectParams["hitpoint"] = hitPoint;
                TriggerAttackEffects(AttackEffectTriggers.ImpactPig, effectParams);

                VFXTrigger vTrigger = VFXTrigger.CharacterImpact;
                List<GameObject> objs = new List<GameObject>() { target.gameObject };
                Dictionary<GameObject, Vector3> hitPoints = new Dictionary<GameObject, Vector3>();
                hitPoints.Add(target.gameObject, hitPoint);
                TriggerVisualEffect(vTrigger, objs, hitPoints);
            }
        }

        /// <summary>
        /// Returns early unless target is itself a FlockerCharacterController; damage is the
        /// attacker's CurrentDamage and the effect target is the flocker's team object.
        /// </summary>
        protected void ExecuteHitOnFlocker(BaseCharacterController target, Vector3 hitPoint)
        {
            FlockerCharacterController flocker = target as FlockerCharacterController;
            if (flocker == null) {
                return;
            }

            flocker.PlayGetHit();

            Dictionary<string, object> effectParams = new Dictionary<string, object>();
            effectParams.Add("target", m_coreGame.GetTeamForFlocker(flocker).gameObject);
            effectParams.Add("damage", CharacterController.CurrentDamage);
            effectParams.Add("flocker", flocker);
            effectParams.Add("hitpoint", hitPoint);
            TriggerAttackEffects(AttackEffectTriggers.ImpactPlayer, effectParams);

            VFXTrigger vTrigger = VFXTrigger.CharacterImpact;
            List<GameObject> objs = new List<GameObject> { flocker.gameObject };
            Dictionary<GameObject, Vector3> hitPoints = new Dictionary<GameObject, Vector3>();
            hitPoints.Add(flocker.gameObject, hitPoint);
            TriggerVisualEffect(vTrigger, objs, hitPoints);
        }

        /// <summary>
        /// Without force it returns while a duration timer is set or projectiles still await
        /// launch, e.g. after the first of two spawned projectiles lands while the second is still
        /// queued.
        /// </summary>
        protected void Finish(bool force)
        {
            if (m_attackEndRoutine != null || m_throwObjects.Count > 0) {
                if (!force) {
                    return;
                }
            }

            // run VFX finish event
            TriggerVisualEffect(VFXTrigger.Finish);

            // run attack effects finish event
            FinishAttackEffects(new Dictionary<string, object>());

            // set attack end state for the team controller
            FireStateReachedEvent(CombatBehaviourState.Finish);

            // unsubscribe from events
            CharacterController.GetAssetController().OnProjectileSpawn -= SpawnProjectile;
            CharacterController.GetAssetController().OnProjectileStart -= StartProjectile;

            // final clean up
            CleanUpExecution();
            // The visual effect is set again with this behaviour's Guid after clean-up.
            CharacterController.VFXTriggerGroup.SetEffect(Guid, SkillBalancing.VisualEffectAssetId);
        }

        /// <summary>
        /// Ends the attack after time seconds even if projectiles are still queued or flying.
        /// </summary>
        protected IEnumerator FinishAfterTime(float time)
        {
            yield return new WaitForSeconds(time);

            Finish(true);
        }

        #endregion throw API
    }
}
