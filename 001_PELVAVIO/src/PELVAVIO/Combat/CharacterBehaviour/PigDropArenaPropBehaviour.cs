/*
 * Rolls arena props from a loot table and drops them around the pig. Init reads the loot table
 * name, amount, radius range, cone angle, sample count, drop delay and respawn flag. Execute rolls
 * the loot, makes sure a projectile handler exists, starts the animation, waits the drop delay,
 * and has PrepareDrop build one projectile carrying a hidden prop for each drop. MonitorDrops then
 * starts an ExecuteDrop coroutine per projectile and waits until m_throwObjects is empty, after
 * which Finish ends the attack. Each ExecuteDrop picks a landing spot, reserves it during flight,
 * animates the projectile, then reparents, registers and activates its prop.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class PigDropArenaPropBehaviour : PigThrowAttackBehaviour
    {
        /// <summary>
        /// Loot table name; when it is empty, Execute logs an error and stops at once.
        /// </summary>
        private string m_lootTableName;
        /// <summary>
        /// Passed as LootDropTable.Amount when the loot is rolled.
        /// </summary>
        private int m_spawnAmount;
        private bool m_respawnGear;
        /// <summary>
        /// Together with the maximum, this sets the radii GetDropPosition tries.
        /// </summary>
        private float m_minimumRadius;
        private float m_maximumRadius;
        /// <summary>
        /// When above 0, drop spots are searched in a cone facing the player's flocker team;
        /// otherwise in all directions.
        /// </summary>
        private float m_coneAngle;
        /// <summary>
        /// The number of radii tried; 0 or a negative value skips the search, and the prop lands
        /// below its projectile.
        /// </summary>
        private int m_samples;
        private List<LootDropResult> m_propsToSpawn;

        /// <summary>
        /// Maps each projectile to the prop it carries; ExecuteDrop looks props up by projectile.
        /// </summary>
        private Dictionary<GameObject, ArenaProp> m_spawnedProps;

        public PigDropArenaPropBehaviour()
            : base()
        {

        }

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            // Base Init runs first, so the DropDelay read below replaces whatever
            // m_projectileSpawnDelay held after it. This method returns itself rather than the
            // base result.
            base.Init(characterController, skillBalancing);

            if (!skillBalancing.Parameters.TryGetValue("Props", out m_lootTableName))
            {
                m_lootTableName = string.Empty;
            }

            string value;
            if (!skillBalancing.Parameters.TryGetValue("Amount", out value) || !int.TryParse(value, out m_spawnAmount))
            {
                m_spawnAmount = 1;
            }

            // Float values parse with the invariant culture, so "1.5" reads the same on any
            // locale; the int values use the current culture.
            if (!skillBalancing.Parameters.TryGetValue("MinRadius", out value) || !float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out m_minimumRadius))
            {
                m_minimumRadius = 0f;
            }

            if (!skillBalancing.Parameters.TryGetValue("MaxRadius", out value) || !float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out m_maximumRadius))
            {
                // A missing MaxRadius equals MinRadius, which leaves a radius step of 0 in
                // GetDropPosition.
                m_maximumRadius = m_minimumRadius;
            }

            if (!skillBalancing.Parameters.TryGetValue("ConeAngle", out value) || !float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out m_coneAngle))
            {
                m_coneAngle = 0f;
            }

            if (!skillBalancing.Parameters.TryGetValue("Samples", out value) || !int.TryParse(value, out m_samples))
            {
                m_samples = 1;
            }

            if (!skillBalancing.Parameters.TryGetValue("DropDelay", out value) || !float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out m_projectileSpawnDelay))
            {
                m_projectileSpawnDelay = 0f;
            }

            // Only the presence of the key matters.
            m_respawnGear = skillBalancing.Parameters.ContainsKey("RespawnGear");

            return this;
        }

        #region Execution

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            // The loot checks come before PrepareExecution, so a failed roll does not touch
            // m_attackFinished or HasUsedSkill.
            if (string.IsNullOrEmpty(m_lootTableName))
            {
                DIContainer.Logger.Error(GetType(), "No loot table specified for PigDropArenaProp behaviour! Unable to execute.");
                yield break;
            }

            LootDropTable loot = new LootDropTable();
            loot.Amount = m_spawnAmount;
            loot.NameId = m_lootTableName;

            List<Requirement> requirements = new List<Requirement>();
            // Loot is rolled with the pig's level and the player.
            m_propsToSpawn = DIContainerLogic.LootService.GenerateLoot(new List<LootDropTable> { loot }, CharacterController.Level, DIContainer.Player, out requirements);

            if (m_propsToSpawn == null || m_propsToSpawn.Count <= 0)
            {
                DIContainer.Logger.Error(GetType(), "Specified loot table generated no elements, spawning nothing.");
                yield break;
            }

            PrepareExecution();

            // Clears leftovers from an earlier execution of this instance.
            m_throwObjects.Clear();
            m_throwTweens.Clear();

            // The handler is looked for on the controller, then on its children, and added if
            // neither has one; it stays cached for later runs.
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

            if (parameters == null)
            {
                parameters = new Dictionary<string, object>();
            }

            // Dictionary.Add throws if the caller already supplied these keys.
            parameters.Add("speed", speed);
            parameters.Add("lastAttackInTurn", lastAttackInTurn);

            CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimStart);

            //Wait for the magazine to become visible
            if (m_projectileSpawnDelay > 0f)
            {
                yield return new WaitForSeconds(m_projectileSpawnDelay);
            }

            //Spawn a prop for every drop
            m_spawnedProps = new Dictionary<GameObject, ArenaProp>();
            // One prop per loot result, looked up by its NameId; PrepareDrop skips ids with no
            // balancing.
            foreach(var drop in m_propsToSpawn)
            {
                PrepareDrop(drop.NameId);
            }

            // Runs on the core game object rather than on the character.
            yield return m_coreGame.StartCoroutine(MonitorDrops());

            Finish();
        }

        private IEnumerator MonitorDrops()
        {
            // Iterating a copy matters: Unity runs each coroutine up to its first yield inside
            // StartCoroutine, and an ExecuteDrop without a tween removes its projectile from
            // m_throwObjects before it yields.
            foreach(GameObject obj in new List<GameObject>(m_throwObjects))
            {
                m_coreGame.StartCoroutine(ExecuteDrop(obj));
            }

            // Ends once each ExecuteDrop has removed its projectile.
            yield return new WaitUntil(() => { return m_throwObjects.Count == 0; });
        }

        private void PrepareDrop(string propTypeId)
        {
            var balancingData = DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingData(propTypeId);
            if (balancingData == null)
            {
                DIContainer.Logger.Error(GetType(), "Unable to locate balancing for ArenaProp '"+propTypeId+"'; unable to spawn an instance of it.");
                return;
            }

            // Detaching the projectile lets it move in world space independently of the pig.
            var projectileInstance = CreateProjectile(m_projectilePrefab, false);
            projectileInstance.transform.SetParent(null);

            //Create representation object for prop
            var serverDataObject = new CombatParticipantSharedDataObject();
            serverDataObject.NameId = propTypeId;
            serverDataObject.PartType = ParticipantType.Prop;
            serverDataObject.Level = CharacterController.Level;

            // The prop is hidden and parented under the projectile at the handler's spawn offset,
            // so it rides along in flight; its rotation is set in world space while its position
            // is local.
            var prop = CombatArenaPropFactory.CreateArenaProp(serverDataObject, CharacterController.gameObject);
            m_spawnedProps.Add(projectileInstance, prop);
            m_spawnedProps[projectileInstance].Deactivate();
            m_spawnedProps[projectileInstance].transform.SetParent(projectileInstance.transform);
            m_spawnedProps[projectileInstance].transform.localPosition = m_projectileHandler.m_SpawnOffset;
            m_spawnedProps[projectileInstance].transform.eulerAngles = m_projectileHandler.m_SpawnRotation;
            m_spawnedProps[projectileInstance].transform.localScale = Vector3.one;

            TriggerDropVFX(projectileInstance, VFXTrigger.Start);
            Animator anim = projectileInstance.GetComponent<Animator>();
            if (anim != null)
            {
                anim.SetTrigger("Start");
            }

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("target", projectileInstance);
            // Each prop gets its own effect preparation, with its projectile as target and zero
            // speed.
            PrepareAttackEffects(Vector3.zero, m_lastAttackInTurn, parameters);
        }

        private IEnumerator ExecuteDrop(GameObject projectile)
        {
            //Remove projectile from gear used ad projectile
            if (m_projectileHandler.m_GearUsedAsProjectile && m_projectileHandler.m_ProjectileGear != null)
            {
                // Plays the removal animation on the gear carried by the pig when the gear serves
                // as the projectile.
                Animator anim = m_projectileHandler.m_ProjectileGear.GetComponent<Animator>();
                if (anim != null)
                {
                    anim.SetTrigger("Remove");
                }
            }

            TriggerDropVFX(projectile, VFXTrigger.MovementStarted);
            FireStateReachedEvent(CombatBehaviourState.MovementStarted);

            //Select a target position for the drop
            Vector3 targetPosition = GetDropPosition(projectile);
            
            //Reserve space for the drop
            string guid = System.Guid.NewGuid().ToString();
            // A fresh guid keys a reservation sized to the prop's collider; it lasts until the
            // drop lands.
            m_coreGame.SpaceManager.Reserve(guid, targetPosition, m_spawnedProps[projectile].GetColliderRadius());

            //If a tween is available, use it to move the projectile to the target position
            if (m_throwTweens[projectile] != null)
            {
                //Determine values to use in tween
                targetPosition -= projectile.transform.position;
                // AnimateDrop reads only m_EndOffset and the curves. Target x and z become an
                // offset from the projectile while y keeps the tween's end height: a projectile at
                // (2,5,0) with a target of (4,0,1) gives (2, y, 1) plus the handler's target
                // offset.
                m_throwTweens[projectile].m_StartTransform = null;
                m_throwTweens[projectile].m_EndTransform = null;
                m_throwTweens[projectile].m_EndOffset = new Vector3(targetPosition.x, m_throwTweens[projectile].m_EndOffset.y, targetPosition.z) + m_projectileHandler.m_TargetOffset;
                
                // A tween that is not a CurvedMotionTween becomes null, and AnimateDrop then
                // returns at once, leaving the projectile where it is.
                yield return m_coreGame.StartCoroutine(AnimateDrop(m_throwTweens[projectile] as CurvedMotionTween));
            }

            //Drop landed; free reserved spot
            m_coreGame.SpaceManager.Free(guid);

            // Order on landing: MovementFinished, Impact VFX, PositionReached attack effects, then
            // Finish VFX.
            TriggerDropVFX(projectile, VFXTrigger.MovementFinished);
            FireStateReachedEvent(CombatBehaviourState.MovementFinished);
            TriggerDropVFX(projectile, VFXTrigger.Impact);

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("target", projectile);
            TriggerAttackEffects(AttackEffectTriggers.PositionReached, parameters);
            
            TriggerDropVFX(projectile, VFXTrigger.Finish);

            //Reparent the prop
            m_spawnedProps[projectile].transform.SetParent(m_coreGame.GetArenaPropRoot());
            // The prop moves under the arena prop root at height 0 with rotation reset, keeping
            // its x and z.
            m_spawnedProps[projectile].transform.localPosition = new Vector3(m_spawnedProps[projectile].transform.localPosition.x, 0f, m_spawnedProps[projectile].transform.localPosition.z);
            m_spawnedProps[projectile].transform.localRotation = Quaternion.identity;
            m_spawnedProps[projectile].transform.localScale = Vector3.one;

            // The prop is registered with the core game before it is activated and shown.
            m_coreGame.AddArenaProp(m_spawnedProps[projectile]);
            m_spawnedProps[projectile].Activate();

            // Removing the projectile lets MonitorDrops end once all drops are done.
            m_throwObjects.Remove(projectile);

            Animator projectileAnim = projectile.GetComponent<Animator>();
            if (projectileAnim != null)
            {
                projectileAnim.SetTrigger("Remove");
            }
        }

        private Vector3 GetDropPosition(GameObject projectile)
        {
            float currentRadius = m_maximumRadius;
            float radiusSpawnStep = (m_maximumRadius - m_minimumRadius) / (m_samples);
            Vector3 targetPosition;
            //Prioritize selecting points closer to the pig but do not forget to try further positions
            for (int i = m_samples - 1; i >= 0; i--)
            {
                // Radii run from far to near but never reach the maximum itself: a minimum of 1, a
                // maximum of 3 and 4 samples give a step of 0.5 and try 2.5, 2, 1.5, then 1.
                currentRadius = m_minimumRadius + (radiusSpawnStep * i);

                // The search starts from the ground point below the projectile.
                targetPosition = new Vector3(projectile.transform.position.x, 0f, projectile.transform.position.z);

                bool targetFound;
                if (m_coneAngle > 0f)
                {
                    // The cone points from the drop origin toward m_PlayerFlockerTeam, whatever
                    // side the pig is on.
                    targetFound = m_coreGame.GetUnoccupiedPositionWithinCone(targetPosition, (m_coreGame.m_PlayerFlockerTeam.transform.position - targetPosition).normalized, m_coneAngle, currentRadius, m_maximumRadius, m_spawnedProps[projectile].GetColliderRadius(), out targetPosition);
                }
                else
                {
                    targetFound = m_coreGame.GetUnoccupiedPosition(targetPosition, currentRadius, m_maximumRadius, m_spawnedProps[projectile].GetColliderRadius(), out targetPosition);
                }

                if (targetFound)
                {
                    return targetPosition;
                }
            }

            // When no sample finds a free spot, the drop lands straight below the projectile.
            return new Vector3(projectile.transform.position.x, 0f, projectile.transform.position.z);
        }

        private IEnumerator AnimateDrop(CurvedMotionTween tween)
        {
            if (tween == null)
            {
                yield break;
            }

            var duration = tween.m_DurationInSeconds;
            // For timings other than Duration, time runs from 0 to 1 and the curves set the
            // pace.
            if (tween.m_Timing != CHTween.TimingTypes.Duration)
            {
                //Use a unified scale and rely on the animation curves to ensure proper durations
                duration = 1f;
            }

            // The larger of the curve height minus the end height and the projectile's current y:
            // a curve height of 6, an end y of 1 and a y of 3 give 5.
            var height = Mathf.Max(tween.m_CurveHeight - tween.m_EndOffset.y, tween.transform.position.y);
            // Looks for the progress in [0, 0.5) whose curve height matches the current altitude,
            // so the fall continues from where the projectile already is.
            var progress = GetClosestProgress(tween.m_HeightMotionCurve, tween.transform.position.y, height, 100, 0.5f);

            //Measure timing from current progress
            var time = duration * progress;
            // Vertical motion uses the overall time, while horizontal motion restarts from 0 at
            // this point.
            var startTime = time;

            //Fetch starting position
            var startPosition = tween.transform.position;

            Vector3 position = startPosition;
            while (time <= duration)
            {
                progress = Mathf.Clamp01(time / duration);
                // y is clamped so it never drops below the end height.
                position.y = (tween.m_HeightMotionCurve.Evaluate(progress) * height) + tween.m_EndOffset.y;
                
                if (position.y < tween.m_EndOffset.y)
                {
                    position.y = tween.m_EndOffset.y;
                }

                // Horizontal progress is rescaled: with a duration of 1 and startTime 0.25, a time
                // of 0.625 gives 0.5. The divisor stays positive because startTime is at most
                // 0.495 times the duration.
                progress = Mathf.Clamp01((time - startTime) / (duration - startTime));
                position.x = startPosition.x + (tween.m_EndOffset.x * tween.m_AnimationCurve.Evaluate(progress));
                position.z = startPosition.z + (tween.m_EndOffset.z * tween.m_AnimationCurve.Evaluate(progress));

                tween.transform.position = position;

                // Driven by frame time; the loop ends once time passes the duration.
                time += Time.deltaTime;

                yield return null;
            }

            // Snaps to the exact end point whatever the last frame reached.
            position = startPosition + tween.m_EndOffset;
            tween.transform.position = position;
        }

        private float GetClosestProgress(AnimationCurve curve, float currentHeight, float totalHeight, float accuracy, float maximum = 0.5f)
        {
            // A brute-force search over accuracy steps, keeping the earliest best match; it
            // returns 0 when accuracy is below 1.
            float curveValue = 0f;
            float progressBest = 0f;
            float height = float.PositiveInfinity;
            float progress;

            for (var i = 0; i < (int)accuracy; i++)
            {
                progress = ((float)i) / accuracy;
                progress *= maximum;
                curveValue = Mathf.Abs(currentHeight - (curve.Evaluate(progress) * totalHeight));

                if (curveValue < height)
                {
                    progressBest = progress;
                    height = curveValue;
                }
            } //end for

            return progressBest;
        }

        private void TriggerDropVFX(GameObject projectile, VFXTrigger trigger)
        {
            VisualEffectPlayData vfx = new VisualEffectPlayData(projectile, null, null);
            CharacterController.TriggerVisualEffect(vfx, trigger, this);
        }

        private void Finish()
        {
            // The gear spawn animation plays only when RespawnGear is set and the gear was used as
            // the projectile.
            if (m_respawnGear && m_projectileHandler.m_GearUsedAsProjectile && m_projectileHandler.m_ProjectileGear != null)
            {
                Animator anim = m_projectileHandler.m_ProjectileGear.GetComponent<Animator>();
                if (anim != null)
                {
                    anim.SetTrigger("Spawn");
                }
            }

            CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimEnd);
            // Finish passes a new empty dictionary, not the parameters built in Execute.
            FinishAttackEffects(new Dictionary<string, object>());
            CleanUpExecution();
        }

        #endregion

    }

}
