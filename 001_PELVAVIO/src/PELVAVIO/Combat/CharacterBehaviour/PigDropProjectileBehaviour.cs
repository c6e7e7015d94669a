using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Drops a projectile from above onto the target, thereby damaging the target.
    /// </summary>
    public class PigDropProjectileBehaviour : PigThrowAttackBehaviour
    {
        /// <summary>
        /// Only the presence of the "RespawnGear" key matters; its value is never read.
        /// </summary>
        private bool m_respawnGear;

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            m_respawnGear = skillBalancing.Parameters.ContainsKey("RespawnGear");

            return this;
        }

        /// <summary>
        /// Executes the preparation of this behaviour.
        /// </summary>
        /// <param name="speed">Speed of the Player.</param>
        /// <param name="lastAttackInTurn">Flag whether this is the last Action in this turn.</param>
        /// <param name="parameters">Additional parameters to execute this behaviour.</param>
        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            PrepareExecution();
            // Both collections are cleared first so the lookup after PrepareAttackEffects only
            // sees the projectile created in this run.
            m_throwObjects.Clear();
            m_throwTweens.Clear();

            // Pig must know about his characterProjectileHandler and CharacterFXHandler
            if (m_projectileHandler == null)
            {
                // The handler is looked up on the root first, then in children, and added as a
                // last resort, so after this block it is never null.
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
            GameObject projectile = CreateProjectile(m_projectilePrefab, false);
            // Detached from the thrower so the drop animation moves it in world space rather than
            // with the pig.
            projectile.transform.SetParent(null);
            TriggerDropVFX(projectile, VFXTrigger.Start);

            var projectileAnim = projectile.GetComponent<Animator>();
            if (projectileAnim != null)
            {
                projectileAnim.SetTrigger("Start");
            }

            if (parameters == null)
            {
                parameters = new Dictionary<string, object>();
            }

            // Dictionary.Add throws if the caller already passed "speed", "lastAttackInTurn" or
            // "target", so callers must not supply these keys.
            parameters.Add("speed", speed);
            parameters.Add("lastAttackInTurn", lastAttackInTurn);
            // The dropped projectile, not the attacked character, is passed as "target".
            parameters.Add("target", projectile);

            PrepareAttackEffects(speed, lastAttackInTurn, parameters);
            TriggerDropVFX(projectile, VFXTrigger.MovementStarted);

            FireStateReachedEvent(PELVAVIO.Shared.vLatest.BalancingData.CombatBehaviourState.MovementStarted);

            // The indexer throws KeyNotFoundException if PrepareAttackEffects did not register a
            // tween for this projectile; a registered null entry only skips the animation.
            if (m_throwTweens[projectile] != null)
            {
                yield return m_coreGame.StartCoroutine(AnimateDrop(m_throwTweens[projectile] as CurvedMotionTween));
            }

            TriggerDropVFX(projectile, VFXTrigger.MovementFinished);

            FireStateReachedEvent(PELVAVIO.Shared.vLatest.BalancingData.CombatBehaviourState.Impact);

            if (projectileAnim != null)
            {
                projectileAnim.SetTrigger("Remove");
            }

            TriggerDropVFX(projectile, VFXTrigger.Impact);
            // The drop has no separate preparation and finish phases, so its effects fire once, when
            // the projectile reaches its position.
            TriggerAttackEffects(
                AttackEffectTriggers.PositionReached,
                parameters);

            TriggerDropVFX(projectile, VFXTrigger.Finish);

            FinishAttackEffects(parameters);

            // The gear is only respawned when the skill asks for it and the handler reports that
            // gear was used as the projectile.
            if (m_respawnGear && m_projectileHandler.m_GearUsedAsProjectile &&
                m_projectileHandler.m_ProjectileGear != null)
            {
                Animator anim = m_projectileHandler.m_ProjectileGear.GetComponent<Animator>();
                if (anim != null)
                {
                    anim.SetTrigger("Spawn");
                }
            }

            CleanUpExecution();
        }

        /// <summary>
        /// Animates the drop of the projectile.
        /// </summary>
        /// <param name="tween">The projectile's motion tween.</param>
        /// <returns>The animation as a coroutine</returns>
        private IEnumerator AnimateDrop(CurvedMotionTween tween)
        {
            if (tween == null)
            {
                yield break;
            }

            // Get the tween duration
            float duration = tween.m_DurationInSeconds;
            // Any timing other than Duration falls back to a one second drop.
            if (tween.m_Timing != CHMotionTween.TimingTypes.Duration)
            {
                duration = 1.0f;
            }

            AnimationCurve curve = new AnimationCurve(tween.m_HeightMotionCurve.keys);
            // The drop height is never below the projectile's current height, so a projectile
            // already above the curve peak starts at progress 0 instead of jumping up.
            float height = Mathf.Max(tween.m_CurveHeight - tween.m_EndOffset.y, tween.transform.position.y);

            // Get the closest position of the projectile's current height on the tween curve
            float progress = GetClosestProgress(curve, 
                tween.transform.position.y, 
                height, 
                100, 
                0.5f);
            float time = duration * progress;

            Vector3 position = tween.transform.position;

            // While the tween's duration is not over
            while (time <= duration)
            {
                // Example: duration 1, time 0.3 evaluates the curve at 0.3, and y becomes
                // curve(0.3) * height + end offset.
                progress = Mathf.Clamp01(time / duration);
                position.y = curve.Evaluate(progress) * height + tween.m_EndOffset.y;
                tween.transform.position = position;

                // Check whether the tween should be stopped
                if (position.y < tween.m_EndOffset.y)
                {
                    break;
                }

                // Increment time by one frame to further adjust projectile position
                time += Time.deltaTime;

                yield return null;
            }

            // Make sure the projectile stays exactly at the tween's end after the animation finishes
            position.y = tween.m_EndOffset.y;
            tween.transform.position = position;
        }

        /// <summary>
        /// Gets the closest time progress on a projectile's tween curve to reach the wanted height. 
        /// This method is used to efficiently jump into the tween's animation curve.
        /// </summary>
        /// <param name="curve">The tween's animation curve.</param>
        /// <param name="currentHeight">The projectile's current height.</param>
        /// <param name="totalHeight">The projectile's total height.</param>
        /// <param name="accuracy">How many checks should be done to find the most accurate match (higher is more CPU intensive).</param>
        /// <param name="maximum">The maximum iteration (gets calculated as fraction of accuracy) to check in the animationCurve.</param>
        /// <returns>The closest match of animation time progress.</returns>
        private float GetClosestProgress(AnimationCurve curve,
            float currentHeight,
            float totalHeight,
            float accuracy,
            float maximum = 0.5f)
        {
            // With accuracy below 1 the loop never runs and progress 0 is returned.
            float result = 0;
            float bestFit = float.PositiveInfinity;

            // Sample the curve up to the maximum progress
            for (int i = 0; i < (int)accuracy; i++)
            {
                // Example: accuracy 100 and maximum 0.5 sample progress 0, 0.005, ... up to 0.495;
                // 0.5 itself is never sampled.
                float progress = (i / accuracy) * maximum;
                float value = Mathf.Abs(currentHeight - (curve.Evaluate(progress) * totalHeight));

                // Strict less-than keeps the earliest sample when several fit equally well.
                if (value < bestFit)
                {
                    result = progress;
                    bestFit = value;
                }
            }

            return result;
        }

        /// <summary>
        /// Triggers the visual effects for the drop behaviour VFX of a specific trigger.
        /// </summary>
        /// <param name="projectile">The projectile gameobject.</param>
        /// <param name="trigger">The firing trigger.</param>
        private void TriggerDropVFX(GameObject projectile, VFXTrigger trigger)
        {
            VisualEffectPlayData playData = new VisualEffectPlayData(projectile, null, null);
            CharacterController.TriggerVisualEffect(playData, trigger, this, string.Empty);
        }
    }
}
