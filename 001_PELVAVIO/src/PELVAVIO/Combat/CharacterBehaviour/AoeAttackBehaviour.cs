/*
 * Area attack in which the character jumps to a target point and then hits or pushes everything
 * within a radius of where it lands. Init reads the radius and delays from the skill balancing and
 * the AOE range limits from the global values. While the player aims, GetCollisionPoints projects
 * the target point and keeps the tracked pigs and props in step with what is inside the radius,
 * showing or hiding pig turn counters. Execute disables the colliders for the jump and restores
 * them on landing. UpdateCollisionWrapper then starts the explosion coroutine, which waits, hits
 * props, spectators, pigs, rubble and a PvP team, waits again, and finally sets m_attackFinished.
 */
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class AoeAttackBehaviour : BaseAttackBehaviour
    {
        /// <summary>
        /// Seconds between landing and explosion; it stays 0 when the DelayBefore key is missing or
        /// cannot be parsed.
        /// </summary>
        protected float m_delayBefore;
        /// <summary>
        /// True when the balancing has a DelayExecution key, whatever its value; makes the
        /// explosion yield one frame after each spectator hit.
        /// </summary>
        protected bool m_delayExecution;
        /// <summary>
        /// Pigs whose turn counter this preview turned on, so the counter can be hidden again once
        /// the pig leaves the radius.
        /// </summary>
        protected List<BaseCharacterController> m_targetedCharacters = new List<BaseCharacterController>();
        protected List<ArenaProp> m_targetedProps = new List<ArenaProp>();

        protected float m_radius = 3.1f;
        /// <summary>
        /// A missing DelayAfter key keeps this 1 second, but a value that cannot be parsed sets it
        /// to 0.
        /// </summary>
        protected float m_delayAfter = 1f;
        /// <summary>
        /// Landing point, set in Execute; KnockBack pushes pigs away from it.
        /// </summary>
        protected Vector3 m_targetPosition = Vector3.zero;

        public AoeAttackBehaviour() { }

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);
            m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            // TryParse writes 0 on failure, so the default is put back here. For example, a Radius
            // of "abc" yields 3.1, not 0.
            if (skillBalancing.Parameters.ContainsKey("Radius") && !float.TryParse(skillBalancing.Parameters["Radius"], out m_radius))
            {
                m_radius = 3.1f;
            }
            if (skillBalancing.Parameters.ContainsKey("DelayBefore") && !float.TryParse(skillBalancing.Parameters["DelayBefore"], out m_delayBefore))
            {
                m_delayBefore = 0.0f;
            }
            if (skillBalancing.Parameters.ContainsKey("DelayAfter") && !float.TryParse(skillBalancing.Parameters["DelayAfter"], out m_delayAfter))
            {
                m_delayAfter = 0.0f;
            }
            m_delayExecution = skillBalancing.Parameters.ContainsKey("DelayExecution");

            // Each limit keeps its inherited value when the global key is missing.
            m_shootingMaxRange = DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("ShootingMaxRangeAOE", out float maxRange) ? maxRange : m_shootingMaxRange;
            m_shootingMinRange = DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("ShootingMinRangeAOE", out float minRange) ? minRange : m_shootingMinRange;
            return this;
        }

        public override void GetCollisionPoints(float range, ref List<ShootingHUDCollisionInformationElement> list, out RaycastHit hitInfo)
        {
            if (list == null)
            {
                list = new List<ShootingHUDCollisionInformationElement>();
            }

            var targetPos = GetTargetPosition(range, out hitInfo);
            var enemies = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetAllEnemiesWithinDistance(targetPos, m_radius, true);

            // Iterates backwards so that RemoveAt does not skip entries; pigs no longer in range
            // get their counter hidden.
            for (var i = m_targetedCharacters.Count - 1; i >= 0; i--)
            {
                if (enemies.Contains(m_targetedCharacters[i]))
                {
                    continue;
                }

                m_targetedCharacters[i].HideTurnCounter();
                m_targetedCharacters.RemoveAt(i);
            }

            foreach (var pig in enemies)
            {
                // The health change is collected for every pig in range, including pigs skipped
                // below.
                CollectHealthChange(pig, targetPos);

                // Pigs whose counter is already shown by something else are not added, so this
                // method never hides counters it did not show.
                if (m_targetedCharacters.Contains(pig) || pig.IsTurnCounterShowing())
                {
                    continue;
                }

                pig.ShowTurnCounter(true, false);
                m_targetedCharacters.Add(pig);
            }

            // Props are tracked but get no HUD change apart from their health change.
            var props = m_coreGame.GetAllArenaPropsWithinDistance(targetPos, m_radius, null);
            for (var i = m_targetedProps.Count - 1; i >= 0; i--)
            {
                if (props.Contains(m_targetedProps[i]))
                {
                    continue;
                }

                m_targetedProps.RemoveAt(i);
            }

            foreach (var prop in props)
            {
                CollectHealthChange(prop, targetPos);

                if (m_targetedProps.Contains(prop))
                {
                    continue;
                }

                m_targetedProps.Add(prop);
            }

            // A marker is added on each call; the list is never cleared here, so the caller owns
            // its reuse.
            list.Add(new ShootingHUDCollisionInformationElement(ShootingHUDInformationEnum.TargetMarker, targetPos, Vector3.zero));
        }

        protected Vector3 GetTargetPosition(float range, out RaycastHit hitInfo)
        {
            var speed = GetSpeedVector(range, CharacterController);
            var targetPos = Vector3.zero;

            // Only arena borders stop the aim; other objects do not shorten the range.
            var collisionMask = 1 << LayerMask.NameToLayer("ArenaBorders");

            if (CharacterController.CheckCollision(speed, out hitInfo, range, collisionMask, 0.25f))
            {
                // Pulled back from the wall along its normal by the capsule radius so the
                // character fits, then put on the ground. Example: a wall at x = 10 facing -x with
                // radius 0.5 gives x = 9.5.
                targetPos = hitInfo.point + (hitInfo.normal * CharacterController.GetCapsuleCollider().radius);
                targetPos.y = 0.0f;
            }
            else
            {
                // Without a hit, the target is at full range along the speed direction.
                targetPos = CharacterController.transform.position + speed.normalized * range;
            }

            return targetPos;
        }

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            // Returns at once while an earlier explosion has not yet set m_attackFinished.
            if(!m_attackFinished)
            {
                yield break;
            }

            TriggerVisualEffect(VFXTrigger.Start);

            CharacterController.HasUsedSkill = true;

            if (parameters == null)
            {
                parameters = new Dictionary<string, object>();
            }
            // Dictionary.Add throws if a caller's dictionary already holds either key.
            parameters.Add("speed", speed);
            parameters.Add("lastAttackInTurn", lastAttackInTurn);
            PrepareAttackEffects(speed, lastAttackInTurn, parameters);

            // Set back to true only at the end of PerformRadialExplosionCoroutine, after the delay
            // that follows the explosion.
            m_attackFinished = false;

            // Both colliders are turned off so the character collides with nothing during the
            // jump.
            CharacterController.GetCapsuleCollider().enabled = false;
            CharacterController.GetComponent<Collider>().enabled = false;

            // Only a black attack marker supplies an impact point; any other marker makes the
            // character jump in place.
            var marker = m_coreGame.GetShootingHUD().GetAttackMarker(SkillBalancing.AttackMarker);
            if (marker != null && marker is AttackMarkerBlack)
            {
                m_targetPosition = (marker as AttackMarkerBlack).GetImpactMarker().position;
            }
            else
            {
                m_targetPosition = CharacterController.transform.position;
            }

            TriggerVisualEffect(VFXTrigger.MovementStarted, m_targetPosition);
            FireStateReachedEvent(CombatBehaviourState.MovementStarted);

            // Colliders stay off until the jump coroutine has completed.
            yield return CharacterController.StartCoroutine(PerformJumpToTarget(m_targetPosition));

            CharacterController.GetCapsuleCollider().enabled = true;
            CharacterController.GetComponent<Collider>().enabled = true;

            // Virtual hook; a subclass can recompute state here before the explosion starts.
            UpdateCollisionWrapper();
        }

        protected virtual IEnumerator PerformJumpToTarget(Vector3 targetPosition)
        {
            yield return CharacterController.StartCoroutine(CharacterController.JumpToPosition(targetPosition, CharacterController.JumpHandler.GetSettings("BlackJumpAttack"), false));
        }

        protected virtual void UpdateCollisionWrapper()
        {
            TriggerVisualEffect(VFXTrigger.MovementFinished);
            TriggerAttackEffects(AttackEffectTriggers.PositionReached, new Dictionary<string, object>());
            FireStateReachedEvent(CombatBehaviourState.MovementFinished);
            // Runs on m_coreGame, so Execute returns before the explosion ends; completion is
            // signalled only through m_attackFinished.
            m_coreGame.StartCoroutine(PerformRadialExplosionCoroutine(m_delayBefore, m_delayAfter, m_radius, CharacterController.transform));
        }

        protected virtual IEnumerator PerformRadialExplosionCoroutine(float delayBefore, float delayAfterwards, float radius, Transform impactTransform)
        {
            // Movement and animation speed are stopped before the optional delay.
            CharacterController.MoveSpeed = Vector3.zero;
            CharacterController.GetAssetController().UpdateSpeed(0f);

            CharacterController.GetAssetController().ApplyFrameTrap = true;

            if (delayBefore > 0.0f)
            {
                yield return new WaitForSeconds(delayBefore);
            }

            yield return CharacterController.StartCoroutine(RadialExplosion(radius, impactTransform));

            if (delayAfterwards > 0.0f)
            {
                yield return new WaitForSeconds(delayAfterwards);
            }

            m_attackFinished = true;
        }

        private IEnumerator RadialExplosion(float radius, Transform targetPos)
        {
            var characterHeight = CharacterController.GetCapsuleCollider().height;
            // Ranges are measured from the character's position; the passed transform, which is
            // the character's own here, only shapes hit points.
            var arenaPropList = m_coreGame.GetAllArenaPropsWithinDistance(CharacterController.transform.position, radius, null);
            if (arenaPropList != null)
            {
                foreach (var prop in arenaPropList)
                {
                    // For a flocker, power-up props are either collected and hit, or, with
                    // IgnorePowerUpCollection, only receive an impact.
                    if (prop.GetBalancing().Parameters.ContainsKey("PowerUp") && CharacterController is FlockerCharacterController)
                    {
                        if (SkillBalancing.Parameters.ContainsKey("IgnorePowerUpCollection"))
                        {
                            UpdateHitImpactPowerUp(prop, AttackEffectTriggers.AffectPowerUp);
                        }
                        else
                        {
                            (CharacterController as FlockerCharacterController).CollisionWithTriggerProp(prop);
                            prop.Hit(CharacterController.gameObject);
                        }
                    }
                    else if (prop.GetBalancing().RangeActivation)
                    {
                        var col = prop.GetComponent<Collider>();
                        // Uses the point on the prop's bounds nearest the impact, or its position
                        // without a collider, raised by half the character height.
                        var hitPoint = col != null ? col.ClosestPointOnBounds(targetPos.position) : prop.transform.position;
                        hitPoint.y += CharacterController.GetCapsuleCollider().height * 0.5f;
                        UpdateHitImpactProp(prop, hitPoint);
                    }
                    else if (FactorSpeedAmount != 0.0f)
                    {
                        // Other props are only pushed straight away from the character, and only
                        // when a push factor is set.
                        prop.ApplyForce((prop.transform.position - CharacterController.transform.position).normalized * FactorSpeedAmount);
                    }
                }
            }

            var specManager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<SpectatorManager>();
            if (specManager != null)
            {
                var hitPoint = targetPos.position;
                foreach (var spec in specManager.GetAllSpectatorsWithinDistance(CharacterController.transform.position, radius))
                {
                    hitPoint = spec.transform.position;
                    var collider = spec.GetComponentInChildren<CapsuleCollider>();
                    if (collider!= null)
                    {
                        // Moves the hit point onto the spectator's capsule surface on the side
                        // facing the impact.
                        hitPoint = spec.transform.position + (targetPos.position - spec.transform.position).normalized * collider.radius;
                    }
                    UpdateHitImpactSpectator(spec, hitPoint);

                    if (m_delayExecution)
                    {
                        yield return null;
                    }
                }
            }

            var pigList = m_coreGame.GetAllEnemiesWithinDistance(CharacterController.transform.position, radius, true);
            if (pigList != null)
            {
                var hitPoint = targetPos.position;
                foreach (var pig in pigList)
                {
                    // Point on the pig's capsule facing the impact, raised below by half the
                    // taller of the two heights; for example, heights 2 and 1.5 add 1.0.
                    hitPoint = pig.transform.position + (targetPos.position - pig.transform.position).normalized * pig.GetCapsuleCollider().radius;
                    var y = hitPoint.y;
                    var maxHeight = characterHeight > pig.GetCapsuleCollider().height ? characterHeight * 0.5f : pig.GetCapsuleCollider().height * 0.5f;
                    hitPoint.y = y + maxHeight;

                    UpdateHitImpactPig(pig, hitPoint, false, null);
                }
            }

            var propList = m_coreGame.GetAllRubbleWithinDistance(CharacterController.transform.position, radius);
            if (propList != null)
            {
                foreach (var prop in propList)
                {
                    prop.ApplyForce(CharacterController, FactorSpeedAmount);
                }
            }

            var pvp = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>();
            if (pvp)
            {
                // Only one team within range is hit; the closest flocker is used just to place the
                // hit point, and the damage is the character's current damage.
                var team = pvp.GetPvPTeamWithinRange(targetPos.position, radius);
                if (team != null)
                {
                    var flocker = team.GetClosestFlockerToPosition(targetPos.position);
                    var hitPoint = flocker.transform.position + (targetPos.position - flocker.transform.position).normalized * flocker.GetCapsuleCollider().radius;
                    var y = hitPoint.y;
                    var maxHeight = characterHeight > flocker.GetCapsuleCollider().height ? characterHeight * 0.5f : flocker.GetCapsuleCollider().height * 0.5f;
                    hitPoint.y = y + maxHeight;
                    UpdateHitImpactPvP(team, CharacterController.CurrentDamage, hitPoint);
                }
            }

            CharacterController.MoveSpeed = Vector3.zero;
            TriggerAttackEffects(AttackEffectTriggers.AfterExplosion, new Dictionary<string, object>());
        }

        /// <summary>
        /// Empties both lists without hiding any turn counters.
        /// </summary>
        public void ClearTargetList()
        {
            if (m_targetedCharacters != null)
            {
                m_targetedCharacters.Clear();
            }
            if (m_targetedProps != null)
            {
                m_targetedProps.Clear();
            }
        }

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            // Always passes moved = false to the base, whatever the caller gives.
            base.CleanUpAttackState(false, callBase);
        }

        public override void KnockBack(BaseCharacterController other, bool critical)
        {
            // Only pigs are knocked back; every other character is ignored.
            if(!(other is PigCharacterController))
            {
                return;
            }

            (other as PigCharacterController).KnockBack((m_targetPosition - other.transform.position).normalized * FactorSpeedAmount, critical, true, false);
        }

        public override float GetPushMagnitude(BaseCharacterController other)
        {
            return FactorSpeedAmount;
        }

        public override float ShootingMaxRange
        {
            get
            {
                return m_shootingMaxRange;
            }
        }

        public override float ShootingMinRange
        {
            get
            {
                return m_shootingMinRange;
            }
        }
    }
}
