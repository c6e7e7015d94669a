/*
 * Runs a jump-kick skill. Execute saves the start position, casts a ray along the aim vector and
 * jumps the character to a point just short of whatever it hits. The asset controller's OnImpact
 * event then resolves the hit by the kind of object struck and starts a bounce jump. OnFinish
 * stops that bounce and jumps the character back to its start line, and WaitForTarget then waits
 * for the struck character to stop before setting m_attackFinished. A struck pig can get a
 * temporary skill and movement behaviour built by reflection from balancing data; its old ones are
 * queued and put back in CleanUpAttackState. GetCollisionPoints builds the aiming HUD lines for
 * the same kick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Combat.CharacterBehaviour;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    ///     Controls the Pig throwing behaviour.
    /// </summary>
    public class ThrowPigAttackBehaviour : BaseAttackBehaviour
    {
        #region Fields

        /// <summary>
        /// Guards ThrowPig so a pig is thrown at most once per kick; only Execute resets it.
        /// </summary>
        private bool m_hasHitted;
        private bool m_noKnockback;
        private bool m_noBounceLine;
        /// <summary>
        /// GameObject whose collider Execute's ray hit, or null when the ray missed; HitTarget and
        /// WaitForTarget read it to find what was struck.
        /// </summary>
        protected GameObject asa;

        /// <summary>
        /// Bounce jump started on impact; JumpBack stops it if it is still running.
        /// </summary>
        private Coroutine m_bounceOffCoroutine;

        /// <summary>
        /// True from JumpBack until the return jump completes.
        /// </summary>
        protected bool m_finishedKick;

        //Pig throw stuff vars
        private readonly Queue<BehaviourCache> m_queueOldBehaviour = new Queue<BehaviourCache>();
        /// <summary>
        /// Init overwrites this from whether the PigCollisionDamage key exists, so this initial
        /// value only applies before Init.
        /// </summary>
        private bool m_pigCollisionDamage = true;
        /// <summary>
        /// Balancing name of the temporary skill given to a struck pig; also the fallback when
        /// PigSkill is missing.
        /// </summary>
        private string m_pigSkill = "skill_kickedbyred";
        /// <summary>
        /// Extra factor on the push given to a struck pig; 1 leaves the push unchanged.
        /// </summary>
        private float m_pushModifier = 1.0f;
        /// <summary>
        /// Point the kick aims at: the ray's contact point or, with no contact, the landing point;
        /// it is passed to the impact handlers.
        /// </summary>
        protected Vector3 m_hitPoint = Vector3.zero;

        /// <summary>
        /// Start position saved by Execute; its z is replaced by the team's exhausted-position z
        /// before the return jump.
        /// </summary>
        private Vector3 m_returnPosition = Vector3.zero;

        /// <summary>
        /// JumpHandler settings name for the return jump; protected so subclasses can change it.
        /// </summary>
        protected string m_jumpBackSetting = "JumpBack";

        #endregion Fields

        #region Public Methods and Operators

        public override ICombatBehaviour Init(BaseCharacterController characterController,
            CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            // A missing PigSkill key makes TryGetValue write null, so the default name is put
            // back.
            if (!skillBalancing.Parameters.TryGetValue("PigSkill", out m_pigSkill))
            {
                m_pigSkill = "skill_kickedbyred";
            }

            string pushModifierTMP;
            // Falls back to 1 when the key is missing or its value does not parse as a float,
            // since a failed TryParse leaves 0.
            if (!skillBalancing.Parameters.TryGetValue("PushModifier", out pushModifierTMP) ||
                !float.TryParse(pushModifierTMP, out m_pushModifier))
            {
                m_pushModifier = 1.0f;
            }

            // These three flags depend only on whether the key exists; the value is ignored, so a
            // PigCollisionDamage entry of "false" still turns the feature on.
            m_pigCollisionDamage = skillBalancing.Parameters.ContainsKey("PigCollisionDamage");
            m_noKnockback = skillBalancing.Parameters.ContainsKey("NoKnockback");
            m_noBounceLine = skillBalancing.Parameters.ContainsKey("NoBounceLine");
            // Global kick ranges replace the base class values only when the global value exists.
            m_shootingMaxRange = DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("ShootingMaxRangeKick", out float maxRange) ? maxRange : m_shootingMaxRange;
            m_shootingMinRange = DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("ShootingMinRangeKick", out float minRange) ? minRange : m_shootingMinRange;
            return this;
        }

        public override void GetCollisionPoints(float range, ref List<ShootingHUDCollisionInformationElement> list,
            out RaycastHit hitInfo)
        {
            if (list == null)
            {
                list = new List<ShootingHUDCollisionInformationElement>();
            }
            // The range argument is ignored and set to 100, so both the speed vector and the
            // raycast always use that fixed length.
            range = 100;
            Vector3 speed = GetSpeedVector(range, CharacterController);

            // Only interactables and arena borders are probed here; Execute also includes
            // spectators.
            var layerMask = 1 << LayerMask.NameToLayer("Interactables");
            layerMask |= 1 << LayerMask.NameToLayer("ArenaBorders");

            if (CharacterController.CheckCollision(speed, out hitInfo, range, layerMask))
            {
                // The controller may sit on the collider's own object or on its parent.
                BaseCharacterController otherCharacter = hitInfo.transform.gameObject
                    .GetComponent<BaseCharacterController>();
                if (otherCharacter == null && hitInfo.transform.parent != null)
                {
                    otherCharacter = hitInfo.transform.parent.gameObject
                        .GetComponent<BaseCharacterController>();
                }
                

                if (otherCharacter != null)
                {
                    list.Add(ShootingHUDCollisionInformationElement.CreateCollisionMarkerOther(
                        hitInfo.collider.transform.position, otherCharacter));

                    // Base line from the kicker to 1.5 units past the contact distance along its
                    // facing.
                    list.Add(ShootingHUDCollisionInformationElement.CreateLine(
                        CharacterController.transform.position,
                        CharacterController.transform.position +
                        CharacterController.transform.forward * (hitInfo.distance + 1.5f),
                        ShootingHUDInformationEnum.BaseLineWithCollision));

                    if (!m_noBounceLine)
                    {
                        // Vector from the struck object's center to the contact point, mirrored in
                        // x and z and flattened, so it points from the contact through the center,
                        // the way the target is pushed. E.g. a contact 1 unit in front of the
                        // center gives a 1-unit dir pointing away; the line then runs from
                        // radius+0.5 beyond the center out to 9 units, since the end point uses
                        // dir unnormalized.
                        Vector3 dir = hitInfo.point - hitInfo.transform.position;
                        dir.z = -dir.z;
                        dir.x = -dir.x;
                        dir.y = 0;
                        list.Add(ShootingHUDCollisionInformationElement.CreateLine(
                            hitInfo.collider.transform.position +
                            dir.normalized * (otherCharacter.GetRadius() + 0.5f),
                            hitInfo.collider.transform.position + dir * 9,
                            ShootingHUDInformationEnum.BounceLine));
                    }
                }
                else
                {
                    // Anything hit that is not a character only gets the base line, with no marker
                    // or bounce line.
                    list.Add(ShootingHUDCollisionInformationElement.CreateLine(
                        CharacterController.transform.position,
                        CharacterController.transform.position +
                        CharacterController.transform.forward * (hitInfo.distance + 1.5f),
                        ShootingHUDInformationEnum.BaseLineWithCollision));
                }
            }
            else
            {
                // No HUD element is added when the ray hits nothing.
                Debug.LogError("ThrowPigAttackBehaviour:GetCollisionPoints: There is no collision, but expected");
            }
        }

        public override void UpdateHitImpactPig(BaseCharacterController otherCharacter, Vector3 hitPoint,
            bool forceImpact = false, Dictionary<string, object> parameters = null)
        {
            // Only pigs are handled, and only the first hit per kick.
            if (m_hasHitted || !(otherCharacter is PigCharacterController))
            {
                return;
            }
            m_hasHitted = true;
                ThrowPig(otherCharacter, hitPoint);
        }

        protected virtual void ThrowPig(BaseCharacterController otherCharacter, Vector3 hitPoint)
        {
            #region GraphicEffect and AttackImpact
            TriggerImpactVFX(otherCharacter);
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("target", otherCharacter.gameObject);
            parameters.Add("hitpoint", hitPoint);
     
            // The critical check picks the critical variant of the pig impact effect.
            TriggerAttackEffects(CheckIfCriticalAttack(hitPoint, otherCharacter) ? AttackEffectTriggers.ImpactPigCritical : AttackEffectTriggers.ImpactPig, parameters);
			
            // m_pigKOs keeps PigKO from firing twice for the same defeated pig.
            if (otherCharacter.IsDefeated && !m_pigKOs.Contains(otherCharacter))
            {
                TriggerAttackEffects(AttackEffectTriggers.PigKO, parameters);
                m_pigKOs.Add(otherCharacter);
            }
            #endregion
            
            // Calculate damage
            bool isCriticalHit = CharacterController.AttackBehaviour.CheckIfCriticalAttack(hitPoint, otherCharacter);
            float rawDmg = otherCharacter.AttackBehaviour.GetEstimatedDealtDamage(CharacterController.CurrentDamage,
                otherCharacter.transform.position - hitPoint, otherCharacter);
            float estimatedDamage = otherCharacter.GetEstimatedReceivedDamage(rawDmg, CharacterController,
                isCriticalHit, otherCharacter.GetIncomingAttackDirection(hitPoint));
            // Push direction runs from the hit point through the pig's center, flattened; e.g. a
            // hit at (0,0,1) on a pig at the origin gives (0,0,-1).
            Vector3 speed = hitPoint - otherCharacter.transform.position;
            speed = -speed;
            speed.y = 0;
            
            CharacterController.GetAssetController().ApplyFrameTrap = true;
            
            if (m_pigCollisionDamage)
            {
                // The pig's current behaviours are cached first so ResetPigBehaviour can restore
                // them; each throw enqueues one entry.
                m_queueOldBehaviour.Enqueue(new BehaviourCache(otherCharacter));
                
                // Change to steerable behaviour while other pig handles collision
                CombatSkillBalancingData combatData =
                    DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(m_pigSkill);
                // The type is resolved from the balancing TargetingBehaviour name with
                // throwOnError and ignoreCase both true, so an unknown name throws instead of
                // returning null.
                BaseAttackBehaviour combatBehaviour =
                    Activator.CreateInstance(
                            Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + combatData.TargetingBehaviour + "Behaviour",
                                true, true)) as
                        BaseAttackBehaviour;
                otherCharacter.AttackBehaviour = combatBehaviour.Init(otherCharacter, combatData);

                MovementBehaviourBalancingData movementData =
                    DIContainerBalancing.MovementBehaviourBalancingDataProvider.GetBalancingData(
                        combatData.MovementBehaviour);
                // Movement behaviour is built the same way from the skill's MovementBehaviour
                // balancing entry.
                otherCharacter.MovementBehaviour =
                    Activator.CreateInstance(
                        Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + movementData.BehaviourTemplate + "Behaviour",
                            true, true)) as BaseMovementBehaviour;
                otherCharacter.MovementBehaviour.Init(otherCharacter, movementData);

                // The pig runs its temporary skill as its own coroutine, with a zero speed vector
                // and empty parameters.
                otherCharacter.StartCoroutine(combatBehaviour.Execute(Vector3.zero, false,
                    new Dictionary<string, object>()));
            }

            if (!m_noKnockback)
            {
                // Push size is the product of the pig's own PushModifier, this skill's modifier
                // and FactorSpeedAmount; KnockBack receives the negated vector.
                otherCharacter.PushSpeed = speed.normalized * otherCharacter.PushModifier
                                           * m_pushModifier * FactorSpeedAmount;

                (otherCharacter as PigCharacterController).KnockBack(-otherCharacter.PushSpeed, false);
            }
            if (m_pigCollisionDamage)
            {
                // Set only after the knockback call; ResetPigBehaviour sets it back to true.
                otherCharacter.CanBeKnockedBack = false;
            }
            
        }

        protected virtual void TriggerImpactVFX(BaseCharacterController otherCharacter)
        {
            VFXTrigger imapctTrigger = VFXTrigger.CharacterImpact;
            List<GameObject> controller = new List<GameObject> {otherCharacter.gameObject};
            Dictionary<GameObject, Vector3> anchors = new Dictionary<GameObject, Vector3>();
            // The effect is placed at the kicker's special anchor, not at the pig.
            anchors.Add(otherCharacter.gameObject, CharacterController.GetAssetController()
                .GetAnchor(AssetControllerAnchor.AnchorSpecial, true).position);
            TriggerVisualEffect(imapctTrigger, controller, anchors);
        }
    
        #endregion

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            // Unsubscribing first keeps late animation events from reaching this behaviour after
            // cleanup.
            CharacterController.GetAssetController().OnFinish -= JumpBack;
            CharacterController.GetAssetController().OnImpact -= HitTargetAndBounce;
            
            // Puts back one struck pig's cached behaviours, if any.
            ResetPigBehaviour();
            Transform specialAnchor =
                CharacterController.GetAssetController().GetAnchor(AssetControllerAnchor.AnchorSpecial, false);
            if (specialAnchor != null)
                specialAnchor.rotation = Quaternion.Euler(Vector3.zero);
            // The base call always gets moved = false, whatever was passed in.
            base.CleanUpAttackState(false, callBase);
        }

        /// <summary>
        ///     Resets the behaviour of the pig, if they have bounced off the wall
        /// </summary>
        private void ResetPigBehaviour()
        {
            if (m_queueOldBehaviour.Count <= 0)
                return;

            // Dequeues only one cached entry per call; the temporary skill is cleaned up before
            // the old behaviour is restored.
            BehaviourCache tmp = m_queueOldBehaviour.Dequeue();
            tmp.Controller.AttackBehaviour.CleanUpAttackState();
            tmp.Reset();
            tmp.Controller.CanBeKnockedBack = true;
        }

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn,
            Dictionary<string, object> parameters)
        {
            // Per-kick state is reset here, which also re-arms the single pig throw.
            m_finishedKick = false;
            m_hasHitted = false;
            m_attackFinished = false;

            // Spectators are included here, unlike in the HUD probe, so a kick can reach them.
            int layer = 1 << LayerMask.NameToLayer("ArenaSpectators");
            layer |= 1 << LayerMask.NameToLayer("ArenaBorders");
            layer |= 1 << LayerMask.NameToLayer("Interactables");

            CharacterController.HasUsedSkill = true;

            m_returnPosition = CharacterController.transform.position;

            Vector3 jumpPosition = Vector3.zero;
            RaycastHit hitInfo;
            // Ray length is ten times the aim vector's magnitude.
            if (CharacterController.CheckCollision(speed, out hitInfo, (speed * 10).magnitude, layer))
            {
                var target = hitInfo.collider.gameObject.GetComponentInParent<BaseCharacterController>();
                if (target != null)
                {
                    // Landing point sits at the target's center height, pulled back toward the
                    // kicker by the target's capsule radius so the kicker lands in front of it.
                    // Because direction is flattened after normalizing, the pull-back is shorter
                    // when the two heights differ.
                    jumpPosition = hitInfo.point;
                    jumpPosition.y = target.GetAssetController()
                        .GetAnchor(AssetControllerAnchor.AnchorCenter, true).position.y;
                    Vector3 direction = (CharacterController.transform.position - jumpPosition).normalized;
                    direction.y = 0;
                    jumpPosition += direction * target.GetCapsuleCollider().radius;
                }
                else
                {
                    // Other obstacles: stop half the kicker's own radius short of the contact
                    // point, at ground level.
                    jumpPosition = hitInfo.point + (CharacterController.transform.position - hitInfo.point).normalized *
                                   CharacterController.GetCapsuleCollider().radius * 0.5f;
                    jumpPosition.y = 0;
                }

                m_hitPoint = hitInfo.point;

                // Kept for HitTarget and WaitForTarget, which run after the jump.
                asa = hitInfo.collider.gameObject;
            }
            else
            {
                // With no collision the aim vector is applied from the character's position.
                jumpPosition = CharacterController.transform.position + speed;
                m_hitPoint = jumpPosition;
                asa = null;
            }
            // Points the special anchor horizontally at the landing point before any effect
            // starts.
            SetSpecialAnchorOrientation(jumpPosition);
            TriggerVisualEffect(VFXTrigger.Start);
            if (parameters == null)
            {
                parameters = new Dictionary<string, object>();
            }
            // Dictionary.Add throws if the caller already put these keys in the dictionary.
            parameters.Add("speed", speed);
            parameters.Add("lastAttackInTurn", lastAttackInTurn);
            PrepareAttackEffects(speed, lastAttackInTurn, parameters);
            TriggerVisualEffect(VFXTrigger.MovementStarted, jumpPosition);
            if (!CharacterController.GetAssetController().m_Animator.GetBool("Active"))
            {
                CharacterController.GetAssetController().m_Animator.SetBool("Active", true);
            }
            if (!CharacterController.GetAssetController().m_Animator.GetBool("Aiming"))
            {
                CharacterController.GetAssetController().m_Animator.SetBool("Aiming", true);
            }
            CharacterController.SkipGetHitAnimation = true;

            // Removing before adding keeps each handler subscribed only once, even if Execute runs
            // again before cleanup.
            CharacterController.GetAssetController().OnImpact -= HitTargetAndBounce;
            CharacterController.GetAssetController().OnImpact += HitTargetAndBounce;
            CharacterController.GetAssetController().OnFinish -= JumpBack;
            CharacterController.GetAssetController().OnFinish += JumpBack;
            // Execute's coroutine ends when the forward jump ends; impact, bounce and return run
            // from the animation events.
            yield return CharacterController.StartCoroutine(CharacterController.JumpToPosition(jumpPosition,
                CharacterController.JumpHandler.GetSettings("RedJumpAttack")));
        }

        /// <summary>
        ///     Called when the throw animation impacts with the ground
        /// </summary>
        protected virtual void HitTarget()
        {
            TriggerAttackEffects(AttackEffectTriggers.PositionReached, new Dictionary<string, object>());
            // Nothing is resolved when Execute's ray missed.
            if (asa != null)
            {
                SetSpecialAnchorOrientation(asa.transform.position);
                BaseCharacterController otherCharacter = asa.GetComponentInParent<BaseCharacterController>();
                var teamImpacted = asa.gameObject.GetComponent<FlockerTeam>();
                var spectatorImpacted = asa.gameObject.GetComponent<Spectator>();
                var arenaPropImpacted = asa.gameObject.GetComponent<ArenaProp>();

                // Checks run in order: character, range-activated prop, team, spectator; the first
                // match wins. A struck flocker character gets no impact, and UpdateHitImpactPig
                // drops other non-pig characters.
                if (otherCharacter != null)
                {
                    if (!(otherCharacter is FlockerCharacterController))
                    {
                        UpdateHitImpactPig(otherCharacter, m_hitPoint);
                    }
                }
                else if (arenaPropImpacted != null && arenaPropImpacted.GetBalancing().RangeActivation)
                {
                    UpdateHitImpactProp(arenaPropImpacted, m_hitPoint);
                }
                else if (teamImpacted != null)
                {
                    UpdateHitImpactPvP(teamImpacted, CharacterController.CurrentDamage, m_hitPoint);
                }
                else if (spectatorImpacted != null)
                {
                    UpdateHitImpactSpectator(spectatorImpacted, m_hitPoint);
                }
            }
        }

        /// <summary>
        ///     Called when the throw animation impacts with the ground, and thus makes the pig jump back
        /// </summary>
        private void HitTargetAndBounce()
        {
            HitTarget();
            if (CharacterController.GetAssetController().m_Animator.GetBool("Aiming"))
            {
                CharacterController.GetAssetController().m_Animator.SetBool("Aiming", false);
            }
            // Bounce lands behind the kicker by its current height: e.g. at y = 2 facing +z it
            // lands 2 units back along -z, on the ground.
            Vector3 newPosition = CharacterController.transform.position -
                                  CharacterController.transform.forward *
                                  CharacterController.transform.position.y;
            newPosition.y = 0;
            
            m_bounceOffCoroutine = CharacterController.StartCoroutine(CharacterController.JumpToPosition(
                newPosition, CharacterController.JumpHandler.GetSettings("RedBounce")));
        }

        /// <summary>
        ///     Called when the throw is finished and the pig jumps back
        /// </summary>
        protected void JumpBack()
        {
            // Stops the bounce if it is still running so two jumps don't move the character at
            // once.
            if (m_bounceOffCoroutine != null)
            {
                CharacterController.StopCoroutine(m_bounceOffCoroutine);
            }
            m_bounceOffCoroutine = null;
            m_finishedKick = true;
            TriggerVisualEffect(VFXTrigger.MovementFinished);
            CharacterController.StartCoroutine(ExecuteJumpBack());
        }

        private IEnumerator ExecuteJumpBack()
        {
            // Keeps the start x but moves z to the team's exhausted position; the team is looked
            // up with the controller cast to FlockerCharacterController.
            m_returnPosition.z = m_coreGame.GetTeamForFlocker(CharacterController as FlockerCharacterController)
                .GetExhaustedPosition().z;
            // Not awaited, so the turn to face world forward runs during the return jump.
            CharacterController.StartCoroutine(CharacterController.RotateToDirection(
                Quaternion.LookRotation(Vector3.forward), 0.5f, "default"));
            yield return CharacterController.StartCoroutine(CharacterController.JumpToPosition(m_returnPosition,
                CharacterController.JumpHandler.GetSettings(m_jumpBackSetting)));
            // The attack is not marked finished here; WaitForTarget does that once the target has
            // stopped.
            CharacterController.SkipGetHitAnimation = false;
            m_finishedKick = false;
            CharacterController.StartCoroutine(WaitForTarget());
        }

        /// <summary>
        ///     Waiting for target to land, trigger hit impact
        /// </summary>
        protected virtual IEnumerator WaitForTarget()
        {
            if (asa != null)
            {
                BaseCharacterController character = asa.GetComponentInParent<BaseCharacterController>();
                if (character != null)
                {
                    // Waits until the struck character's speed is at most 0.001 (squared 1e-6);
                    // with no struck character the attack finishes at once.
                    yield return new WaitUntil(() => character.CurrentSpeed.sqrMagnitude <= 0.000001f);
                }
            }
            m_attackFinished = true;
        }

        private void SetSpecialAnchorOrientation(Vector3 target)
        {
            Transform specialAnchor =
                CharacterController.GetAssetController().GetAnchor(AssetControllerAnchor.AnchorSpecial, false);
            if (specialAnchor != null)
            {
                // Flattened so the anchor only turns about the vertical axis.
                Vector3 direction = target - CharacterController.transform.position;
                direction.y = 0.0f;
                direction.Normalize();
                specialAnchor.rotation = Quaternion.LookRotation(direction);
            }
        }

        /// <summary>
        /// Both range properties return the values Init may have replaced with the global kick
        /// ranges.
        /// </summary>
        public override float ShootingMaxRange
        {
            get { return m_shootingMaxRange; }
        }

        public override float ShootingMinRange
        {
            get { return m_shootingMinRange; }
        }
    }
}
