/*
 * Extends the pig throw attack with an amplification phase. After the main projectile spawns, one
 * projectile is created at each tagged object within the amplification radius and flown, one at a
 * time, back to the thrower's projectile anchor. Execute subscribes StartAmplificationProcess and
 * StartProjectile to the asset controller's spawn and start events, then fires the start
 * animation. StartAmplificationProcess gathers the amplifying objects and runs
 * ExecuteAmplificationProcess on the core game. This class fires the end animation trigger itself,
 * either at once when nothing amplifies or after the last flight.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class PigThrowAttackAmplifiedBehaviour : PigThrowAttackBehaviour
    {
        /// <summary>
        /// Objects still to be drained; AmplificationMotion removes each one once its flight has
        /// finished.
        /// </summary>
        protected List<GameObject> m_amplifyingObjects;
        /// <summary>
        /// Count taken when the objects were gathered. Unlike the list it does not shrink, so
        /// AddAdditionalParameters reports the original number.
        /// </summary>
        protected int m_amplifyingObjectCount;

        protected bool m_ignoreSelf;

        protected GameObject m_amplificationProjectilePrefab;
        protected float m_amplificationProjectileDelay;

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);
            // Turned off; this class fires SkillBalancing.AnimEnd itself in
            // StartAmplificationProcess or in ExecuteAmplificationProcess.
            m_triggerAnimEnd = false;

            m_ignoreSelf = skillBalancing.Parameters.ContainsKey("IgnoreSelf");

            // Defaults to the main projectile's name, or to an empty name when there is no main
            // prefab. An empty name leaves the amplification prefab null, which
            // StartAmplificationProcess treats as nothing to amplify.
            string prefabName = m_projectilePrefab != null? m_projectilePrefab.name : string.Empty;
            if (skillBalancing.Parameters.ContainsKey("AmplificationProjectile"))
            {
                prefabName = skillBalancing.Parameters["AmplificationProjectile"];
            }

            if (!string.IsNullOrEmpty(prefabName))
            {
                // Reuses the main prefab that is already loaded when the names match.
                if (m_projectilePrefab != null && prefabName.Equals(m_projectilePrefab.name))
                {
                    m_amplificationProjectilePrefab = m_projectilePrefab;
                }
                else
                {
                    m_amplificationProjectilePrefab = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject(
                        prefabName
                    ) as GameObject;
                }
            }

            string sDelay = string.Empty;
            // Pause between consecutive amplification flights. It is 0 when the parameter is
            // missing or is not a float, and 0 means no pause.
            if (!skillBalancing.Parameters.TryGetValue("AmplificationDelay", out sDelay) || !float.TryParse(sDelay, out m_amplificationProjectileDelay))
            {
                m_amplificationProjectileDelay = 0;
            }
            
            return this;
        }

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            PrepareExecution();
            // Clears objects and tweens left over from any earlier execution.
            m_throwObjects.Clear();
            m_throwTweens.Clear();

            // Looks for a projectile handler on the character, then on its children, and adds one
            // as a last resort, so later steps always have a handler.
            if (m_projectileHandler == null)
            {
                m_projectileHandler = CharacterController.GetComponent<CharacterProjectileHandler>();
                if (m_projectileHandler == null)
                {
                    m_projectileHandler = CharacterController.GetComponentInChildren<CharacterProjectileHandler>();
                }

                if (m_projectileHandler == null)
                {
                    m_projectileHandler = CharacterController.gameObject.AddComponent<CharacterProjectileHandler>();
                }
            }
            
            m_lastAttackInTurn = lastAttackInTurn;

            TriggerVisualEffect(VFXTrigger.Start);

            if (parameters == null)
            {
                parameters = new Dictionary<string, object>();
            }

            // Dictionary.Add throws on an existing key, so a dictionary passed in must not already
            // contain speed or lastAttackInTurn.
            parameters.Add("speed", speed);
            parameters.Add("lastAttackInTurn", lastAttackInTurn);

            PrepareAttackEffects(speed, lastAttackInTurn, parameters);

            GetTarget();

            // The rotation reads m_target after GetTarget has run.
            yield return CharacterController.StartCoroutine(
                CharacterController.RotateToDirection(Quaternion.LookRotation((m_target.position - CharacterController.transform.position).normalized), 0.2f, "default"
            ));
            
            // Removing each handler before adding it keeps exactly one subscription per handler,
            // even when Execute runs repeatedly on the same behaviour.
            CharacterController.GetAssetController().OnProjectileSpawn -= StartAmplificationProcess;
            CharacterController.GetAssetController().OnProjectileStart -= StartProjectile;

            CharacterController.GetAssetController().OnProjectileSpawn += StartAmplificationProcess;
            CharacterController.GetAssetController().OnProjectileStart += StartProjectile;

            SetAttackArmStance(false);
            CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimStart);
        }

        protected void StartAmplificationProcess()
        {
            SpawnProjectile();

            // Gathers objects around the thrower that match the amplification tags within the
            // amplification radius, leaving out the thrower when m_ignoreSelf is set.
            m_amplifyingObjects = GetAllGameObjectsWithTag(CharacterController.transform.position, m_effectAmplificationRadius, m_effectAmplificationTags, m_ignoreSelf);
            m_amplifyingObjectCount = m_amplifyingObjects.Count;

            // With no prefab or no objects found, amplification is skipped and the animation ends
            // at once.
            if (m_amplificationProjectilePrefab == null || m_amplifyingObjects == null || m_amplifyingObjects.Count <= 0)
            {
                CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimEnd);
                return;
            }

            m_coreGame.StartCoroutine(ExecuteAmplificationProcess());
        }

        /// <summary>
        /// Flights run strictly one after another, each waiting for its motion plus the optional
        /// delay. For example, with 3 objects, a 0.5 s tween and a 0.2 s delay, AnimEnd fires about
        /// 3 × 0.7 = 2.1 s after the spawn delay.
        /// </summary>
        protected IEnumerator ExecuteAmplificationProcess()
        {
            if (m_projectileSpawnDelay > 0)
            {
                yield return new WaitForSeconds(m_projectileSpawnDelay);
            }

            // Counts down because each AmplificationMotion removes its target from
            // m_amplifyingObjects. With 3 objects, removing index 2 first leaves indices 0 and 1
            // in place for the next passes.
            int i = m_amplifyingObjects.Count - 1;
            while (i >= 0)
            {
                GameObject obj = CreateProjectile(m_amplificationProjectilePrefab, false);
                // Taken out of m_throwObjects so that this projectile is not treated as a thrown
                // one. Its tween is read and removed from m_throwTweens below.
                m_throwObjects.Remove(obj);
                SetAmplificationProjectilePosition(obj, m_amplifyingObjects[i]);

                Animator anim = obj.GetComponent<Animator>();
                if (anim != null)
                {
                    anim.SetTrigger("Start");
                }

                CHMotionTween tween = m_throwTweens[obj];
                m_throwTweens.Remove(obj);
                // The Special effect plays on the object being drained, without explicit
                // positions.
                TriggerVisualEffect(VFXTrigger.Special, new List<GameObject>() { m_amplifyingObjects[i] }, new Dictionary<GameObject, Vector3>());
                yield return m_coreGame.StartCoroutine(AmplificationMotion(m_amplifyingObjects[i], obj, tween));

                if (m_amplificationProjectileDelay > 0)
                {
                    yield return new WaitForSeconds(m_amplificationProjectileDelay);
                }
                i--;
            }

            CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimEnd);
        }

        /// <summary>
        /// Places the projectile at a prop's centre anchor or a character's centre anchor, and
        /// otherwise at the object's own position. Only the object itself is checked, not its
        /// parents.
        /// </summary>
        protected void SetAmplificationProjectilePosition(GameObject projectile, GameObject target)
        {
            ArenaProp prop = target.GetComponent<ArenaProp>();
            if(prop != null)
            {
                projectile.transform.position = prop.m_AnchorCenter != null ? prop.m_AnchorCenter.position : prop.transform.position;
                return;
            }

            BaseCharacterController charController = target.GetComponent<BaseCharacterController>();
            if(charController != null)
            {
                projectile.transform.position =  charController.GetAssetController().m_AnchorCenter != null ? charController.GetAssetController().m_AnchorCenter.position : charController.transform.position;
                return;
            }

            projectile.transform.position = target.transform.position;
        }

        /// <summary>
        /// Flies the projectile from the amplifying object to the thrower's projectile anchor,
        /// offset by the handler's spawn offset. It then plays Remove on the projectile, drops the
        /// object from the list and plays Charge on the first remaining thrown object.
        /// </summary>
        protected IEnumerator AmplificationMotion(GameObject target, GameObject obj, CHMotionTween tween)
        {
            tween.m_StartTransform = target.transform;
            tween.m_EndTransform = CharacterController.GetAssetController().m_AnchorProjectile;
            tween.m_EndOffset = m_projectileHandler.m_SpawnOffset;

            obj.transform.parent = null;

            tween.Play();

            yield return new WaitForSeconds(tween.Duration);

            Animator anim = obj.GetComponent<Animator>();

            if (anim != null)
            {
                anim.SetTrigger("Remove");
            }

            m_amplifyingObjects.Remove(target);

            // The front thrown object, when one exists, gets a Charge trigger after every absorbed
            // projectile.
            if (m_throwObjects != null && m_throwObjects.Count > 0)
            {
                Animator projAnim = m_throwObjects[0].GetComponent<Animator>();
                if (projAnim != null)
                {
                    projAnim.SetTrigger("Charge");
                }
            }
        }

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            base.CleanUpAttackState(moved, callBase);

            // Drops the spawn handler so that a later animation event cannot restart amplification
            // after cleanup.
            CharacterController.GetAssetController().OnProjectileSpawn -= StartAmplificationProcess;
        }

        protected override void AddAdditionalParameters(ref Dictionary<string, object> parameters)
        {
            base.AddAdditionalParameters(ref parameters);
            // Passes the count captured at gathering time rather than the list's size, which
            // shrinks as the flights finish.
            AddAmplificationParameters(ref parameters, m_amplifyingObjectCount);
        }
    }
}
