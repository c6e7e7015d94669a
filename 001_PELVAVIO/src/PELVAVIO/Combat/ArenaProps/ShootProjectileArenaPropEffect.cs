/*
 * Fires projectiles at a flocker chosen from the opposing team and deals damage when each lands.
 * Init reads the prop's balancing parameters: projectile asset, target rule, shoot animation,
 * attack duration and creator damage. The Attack coroutine picks a target and turns the turret. It
 * then either spawns and launches the projectile at once or leaves both steps to the prop's
 * OnProjectileSpawn and OnProjectileStart events, after setting the shoot animation trigger.
 * SpawnProjectile queues a projectile with its tween, StartProjectile takes the oldest off the
 * queue, and ProjectileMotion flies it to the target, applies damage and calls Finish, which sets
 * m_attackFinished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    public class ShootProjectileArenaPropEffect : EmptyArenaPropEffect
    {
        private CoreGamePlayBase m_coreGame;

        private CharacterProjectileHandler m_projectileHandler = null;
        private ArenaPropShooter m_shooter = null;

        /// <summary>
        /// Projectiles spawned but not yet launched, oldest first; Finish(false) does nothing while
        /// any remain.
        /// </summary>
        private List<GameObject> m_throwObjects = null;
        /// <summary>
        /// Tween per queued projectile, removed when that projectile is launched.
        /// </summary>
        private Dictionary<GameObject, CHMotionTween> m_throwTweens = null;

        private GameObject m_projectilePrefab = null;

        private string m_shootAnimation;

        private TargetSelectionRule m_targetSelectionRule;
        private Transform m_target;

        private BaseCharacterController m_creatorController;
        /// <summary>
        /// When set, damage scales with the creator's own damage instead of being a fixed amount;
        /// see Init.
        /// </summary>
        private bool m_creatorDamage = true;

        private float m_attackDuration;
        /// <summary>
        /// Assigned whenever a timed attack starts and never set back to null in this class, so
        /// from then on only the forced finish from FinishAfterTime completes an attack.
        /// </summary>
        private Coroutine m_attackEndRoutine = null;

        /// <summary>
        /// Only the presence of the CreatorDamage key counts, so this returns false even when Init
        /// turns creator damage off for a missing creator.
        /// </summary>
        public override bool ScaleDamage()
        {
            if (m_prop.BalancingData.Parameters.ContainsKey("CreatorDamage"))
            {
                return false;
            }
            return true;
        }

        public override void Init(ArenaProp prop, float damage, int level)
        {
            base.Init(prop, damage, level);

            m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

            // Default projectile when the prop's balancing data names none.
            string projectilePrefabId = "Projectile_MudLump";

            if (prop.BalancingData.Parameters.ContainsKey("Projectile"))
            {
                projectilePrefabId = prop.BalancingData.Parameters["Projectile"];
            }
            m_projectilePrefab = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject(projectilePrefabId) as GameObject;

            string param;

            if (prop.BalancingData.Parameters.TryGetValue("TargetSelection", out param))
            {
                try
                {
                    // Case-insensitive parse. An unknown name is logged and falls back to Any, as
                    // does a missing key.
                    m_targetSelectionRule = (TargetSelectionRule) System.Enum.Parse(typeof(TargetSelectionRule), param, true);
                }
                catch(System.Exception ex)
                {
                    DIContainer.Logger.Error("Unable to parse TargetSelectionRule from '" + param + "', using TargetSelectionRule.Any", ex);
                    m_targetSelectionRule = TargetSelectionRule.Any;
                }
            }
            else
            {
                m_targetSelectionRule = TargetSelectionRule.Any;
            }

            if (!prop.BalancingData.Parameters.TryGetValue("ShootAnimation", out m_shootAnimation))
            {
                m_shootAnimation = string.Empty;
            }

            if (prop.BalancingData.Parameters.TryGetValue("AttackDuration", out param))
            {
                // Parsed with the invariant culture so "1.5" reads the same on every locale. An
                // unparsable value counts as 0, which means no timer.
                if (!float.TryParse(param, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out m_attackDuration))
                {
                    m_attackDuration = 0f;
                }
            }
            else
            {
                m_attackDuration = 0f;
            }

            m_creatorDamage = prop.BalancingData.Parameters.ContainsKey("CreatorDamage");

            // Creator damage needs a creator carrying a BaseCharacterController; otherwise the
            // effect falls back to fixed damage.
            if(m_creatorDamage)
            {
                if (m_prop.Creator == null)
                {
                    m_creatorDamage = false;
                }
                else
                {
                    m_creatorController = m_prop.Creator.GetComponent<BaseCharacterController>();
                    if(m_creatorController == null)
                    {
                        m_creatorDamage = false;
                    }
                    else
                    {
                        // The configured damage values become fractions of the creator's
                        // ModifiedDamage. Example: a flocker damage of 50 becomes 0.5, and a
                        // creator with ModifiedDamage 120 then deals 60 per hit.
                        m_damage /= 100f;
                        m_flockerDamage /= 100f;
                        m_pigDamage /= 100f;
                    }
                }
            }
        }

        /// <summary>
        /// Runs as a coroutine. m_attackFinished is set when there is no target, when no prefab is
        /// loaded, or by Finish.
        /// </summary>
        public override IEnumerator Attack()
        {
            m_lastTargets.Clear();
            m_attackFinished = false;

            // The projectile handler and shooter are looked up on the prop, then on its children,
            // and added to the prop if absent; once found they are cached for later attacks.
            if (m_projectileHandler == null)
            {
                m_projectileHandler = m_prop.GetComponent<CharacterProjectileHandler>();

                if (m_projectileHandler == null)
                {
                    m_projectileHandler = m_prop.GetComponentInChildren<CharacterProjectileHandler>();
                }
                if (m_projectileHandler == null)
                {
                    m_projectileHandler = m_prop.gameObject.AddComponent<CharacterProjectileHandler>();
                }
            }

            if (m_shooter == null)
            {
                m_shooter = m_prop.GetComponent<ArenaPropShooter>();
                if (m_shooter == null)
                {
                    m_shooter = m_prop.GetComponentInChildren<ArenaPropShooter>();
                }
                if (m_shooter == null)
                {
                    m_shooter = m_prop.gameObject.AddComponent<ArenaPropShooter>();
                }
            }

            GetTarget();

            if (m_target == null)
            {
                m_attackFinished = true;
                yield break;
            }

            BaseCharacterController controller = m_target.GetComponent<BaseCharacterController>();
            if (controller == null)
            {
                controller = m_target.GetComponentInParent<BaseCharacterController>();
            }
            if (controller != null)
            {
                // The collision point is the target's face anchor when it has a character
                // controller, otherwise its transform position.
                m_lastTargets.Add(new ArenaPropEffectTarget(m_target.gameObject, 0f, controller.GetAssetController().m_AnchorFace.position));
            }
            else
            {
                m_lastTargets.Add(new ArenaPropEffectTarget(m_target.gameObject, 0f, m_target.position));
            }


            m_prop.TriggerVFXForTargets(new List<IArenaPropEffect>() { this }, VFXTrigger.Start, string.Empty, true);

            if(m_shooter != null)
            {
                // Waits until the turret has turned toward the same point used as the collision
                // point.
                yield return m_coreGame.StartCoroutine(m_shooter.RotateTurretToTarget((controller != null ? controller.GetAssetController().m_AnchorFace.position : m_target.position)));
            }

            // A fresh queue and tween map for each attack, so leftovers from an earlier attack are
            // dropped.
            m_throwObjects = new List<GameObject>();
            m_throwTweens = new Dictionary<GameObject, CHMotionTween>();

            // Removing before adding keeps exactly one subscription per handler however many times
            // Attack runs.
            m_prop.OnProjectileSpawn -= SpawnProjectile;
            m_prop.OnProjectileStart -= StartProjectile;
            m_prop.OnProjectileSpawn += SpawnProjectile;
            m_prop.OnProjectileStart += StartProjectile;

            if (m_prop.GetAnimator() != null)
            {
                m_prop.GetAnimator().SetTrigger(m_shootAnimation);
            }
            if (m_attackDuration > 0)
            {
                m_attackEndRoutine = m_prop.StartCoroutine(FinishAfterTime(m_attackDuration));
            }
            // Without a usable animation the projectile is spawned and launched directly instead
            // of waiting for the prop's events.
            if (string.IsNullOrEmpty(m_shootAnimation) || m_prop.GetAnimator() == null || !m_prop.GetAnimator().enabled)
            {
                SpawnProjectile();
                StartProjectile();
            }
        }

        public override void Cleanup()
        {
            base.Cleanup();

            // Unsubscribed so that events raised after cleanup no longer spawn or launch
            // projectiles.
            m_prop.OnProjectileSpawn -= SpawnProjectile;
            m_prop.OnProjectileStart -= StartProjectile;
        }

        protected virtual void GetTarget()
        {
            // In PvP the side is picked from the prop's position: a prop at negative z targets the
            // player's team, any other prop targets the opponent's team.
            if(m_coreGame is CoreGamePlayPvP)
            {
                CoreGamePlayPvP pvp = m_coreGame as CoreGamePlayPvP;
                bool team1 = m_prop.transform.position.z < 0;
                SelectTarget(team1 ? pvp.m_PlayerFlockerTeam : pvp.m_opponentFlockerTeam);
            }
            else
            {
                SelectTarget(m_coreGame.m_PlayerFlockerTeam);
            }
        }

        protected void SelectTarget(FlockerTeam targetTeam)
        {
            // Applies the rule read in Init. A team with no matching flocker leaves m_target null
            // and Attack ends early.
            FlockerCharacterController target = targetTeam.GetFlockerTarget(m_targetSelectionRule);

            if (target == null)
            {
                m_target = null;
                return;
            }
            m_target = target.transform;
        }

        public void SpawnProjectile()
        {
            // Without a prefab the attack is marked finished at once; StartProjectile then finds
            // an empty queue and does the same.
            if (m_projectilePrefab == null)
            {
                m_attackFinished = true;
                return;
            }

            GameObject throwObj = GameObject.Instantiate(m_projectilePrefab);

            m_throwObjects.Add(throwObj);

            CHMotionTween throwMotion = throwObj.GetComponent<CHMotionTween>();

            if (throwMotion == null)
            {
                // Prefabs without their own tween get a linear 0.25 second flight.
                throwMotion = throwObj.AddComponent<CHMotionTween>();
                throwMotion.m_AnimationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
                throwMotion.m_DurationInSeconds = 0.25f;
            }
            m_throwTweens.Add(throwObj, throwMotion);

            // Starts parented to the prop's projectile anchor at the handler's spawn offset, so it
            // follows the prop until launched.
            throwObj.transform.parent = m_prop.m_AnchorProjectile;
            throwObj.transform.localPosition = m_projectileHandler.m_SpawnOffset;
            throwObj.transform.localEulerAngles = Vector3.zero;

            // If the handler uses a piece of gear as the projectile, the gear's animator gets the
            // Remove trigger.
            if (m_projectileHandler.m_GearUsedAsProjectile && m_projectileHandler.m_ProjectileGear != null)
            {
                Animator gearAnimator = m_projectileHandler.m_ProjectileGear.GetComponent<Animator>();
                if (gearAnimator != null)
                {
                    gearAnimator.SetTrigger("Remove");
                }
            }
        }

        public void StartProjectile()
        {
            // Called with nothing spawned, the attack counts as finished.
            if (m_throwObjects == null || m_throwObjects.Count <= 0)
            {
                m_attackFinished = true;
                return;
            }

            // First in, first out: the oldest spawned projectile is launched.
            GameObject obj = m_throwObjects[0];
            m_throwObjects.RemoveAt(0);

            Animator anim = obj.GetComponent<Animator>();

            if (anim != null)
            {
                anim.SetTrigger("Start");
            }

            CHMotionTween throwMotion = m_throwTweens[obj];
            m_throwTweens.Remove(obj);
            // The flight coroutine runs on the game object rather than on this effect's prop.
            m_coreGame.StartCoroutine(ProjectileMotion(obj, throwMotion));
        }

        private IEnumerator ProjectileMotion(GameObject obj, CHMotionTween tween)
        {
            tween.enabled = true;

            tween.m_StartTransform = null;

            BaseCharacterController controller = m_target.GetComponent<BaseCharacterController>();
            if (controller == null)
            {
                controller = m_target.GetComponentInParent<BaseCharacterController>();
            }
            // The end point is the target's face anchor transform, so the tween ends at the
            // target's face.
            tween.m_EndTransform = controller.GetAssetController().m_AnchorFace;

            Vector3 offsetPos = obj.transform.position - tween.m_EndTransform.position;

            Vector3 direction = offsetPos.normalized;
            // The handler's target offset is rotated to face from the target back toward the
            // projectile, so the offset keeps the same meaning relative to the throw from any
            // direction.
            tween.m_EndOffset = Quaternion.LookRotation(direction) * m_projectileHandler.m_TargetOffset;
            // Unparented so the projectile no longer follows the prop while it flies.
            obj.transform.parent = null;

            tween.Play();

            // Damage lands only once the tween's duration has passed.
            yield return new WaitForSeconds(tween.Duration);

            Animator anim = obj.GetComponent<Animator>();

            if (anim != null)
            {
                anim.SetTrigger("Remove");
            }

            controller.PlayGetHit();

            if (m_creatorDamage)
            {
                DealCreatorDamage(controller);
            }
            else
            {
                DealFixedDamage(controller);
            }

            if (m_lastTargets.Count > 0)
            {
                // The impact VFX uses the face anchor's position at the moment of impact.
                m_lastTargets[0].m_CollisionPoint = tween.m_EndTransform.position;
            }
            m_prop.TriggerVFXForTargets(new List<IArenaPropEffect>() { this }, VFXTrigger.Impact, string.Empty, true);

            Finish(false);
        }

        private void Finish(bool force)
        {
            // A non-forced finish is ignored while a duration timer is set or projectiles are
            // still queued. A forced one always completes and fires the Finish VFX.
            if (m_attackEndRoutine != null || m_throwObjects.Count > 0)
            {
                if (!force)
                {
                    return;
                }
            }
            m_prop.TriggerVFXForTargets(new List<IArenaPropEffect>() { this }, VFXTrigger.Finish, string.Empty, true);
            m_lastTargets.Clear();
            m_attackFinished = true;
        }

        private IEnumerator FinishAfterTime(float time)
        {
            yield return new WaitForSeconds(time);
            Finish(true);
        }

        /// <summary>
        /// Damage is the creator's ModifiedDamage times the per-target fraction from Init; pigs are
        /// hit with the creator as attacker, from the creator's position.
        /// </summary>
        private void DealCreatorDamage(BaseCharacterController controller)
        {
            if(controller is FlockerCharacterController)
            {
                FlockerTeam targetTeam = m_coreGame.GetTeamForFlocker(controller as FlockerCharacterController);
                FlockerTeam ownerTeam = m_coreGame.GetTeamForFlocker(m_prop.Creator.GetComponent<FlockerCharacterController>());

                // Creator damage only hits fighters on a team other than the creator's; pigs are hit
                // whatever their team.
                if(targetTeam != null && targetTeam != ownerTeam)
                {
                    targetTeam.Hit(m_creatorController.ModifiedDamage * m_flockerDamage, false, default(Vector3));
                }
            }
            else if(controller is PigCharacterController)
            {
                (controller as PigCharacterController).GetHit(m_creatorController, m_creatorController.ModifiedDamage * m_pigDamage, m_creatorController.transform.position, false, false, true);
            }
        }

        private void DealFixedDamage(BaseCharacterController controller)
        {
            // Fixed damage hits a flocker's team whichever side it is on, and hits pigs with no
            // attacker, from the prop's position.
            if (controller is FlockerCharacterController)
            {
                FlockerTeam targetTeam = m_coreGame.GetTeamForFlocker(controller as FlockerCharacterController);

                if (targetTeam != null)
                {
                    targetTeam.Hit(m_flockerDamage, false, default(Vector3));
                }
            }
            else if (controller is PigCharacterController)
            {
                (controller as PigCharacterController).GetHit(null, m_pigDamage, m_prop.transform.position, false, false, true);
            }
        }
    }
}
