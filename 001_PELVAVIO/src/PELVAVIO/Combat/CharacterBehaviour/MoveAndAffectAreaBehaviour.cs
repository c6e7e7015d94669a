/*
 * Sends a character running in a random direction while it acts as a thrown pig, then applies the
 * area effect around the spot where it stopped. Execute caches the current attack and movement
 * behaviours and installs those of the configured move skill. It pushes the character for
 * MovementDuration seconds, holding speed and facing, then restores the cached behaviours. Next it
 * collects and runs impacts within m_radius and waits for the slower bounce-off push to end.
 * m_isRunning blocks overlapping runs, and m_attackFinished goes false at the start and true only
 * at the end.
 */
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class MoveAndAffectAreaBehaviour : AffectAreaBehaviour
    {
        #region Private attributes

        /// <summary>
        /// Field defaults apply on first Init; each numeric parameter below overrides its field
        /// only when present.
        /// </summary>
        private string m_moveSkill = "skill_thrownpig";
        private float m_movementDuration = 1f;
        private float m_movementSpeed = 1f;
        /// <summary>
        /// Angles in degrees about world up, relative to the character's forward; -90 to 90 covers
        /// the whole front half.
        /// </summary>
        private float m_minDirectionAngle = -90f;
        private float m_maxDirectionAngle = 90f;
        /// <summary>
        /// Filled by SwitchBehaviour and used by LoadPreviousBehaviour, so it is only valid between
        /// those two calls in one Execute.
        /// </summary>
        private BehaviourCache m_previousBehaviour;
        private float m_startDelay;
        private float m_pushModifier;
        private bool m_isRunning;

        #endregion

        #region Lifecycle

        public MoveAndAffectAreaBehaviour() : base() { }

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            string strParam = string.Empty;

            // Movement data
            if (!skillBalancing.Parameters.TryGetValue("Skill", out m_moveSkill)) {
                // TryGetValue leaves null on a missing key, so this puts the default skill back.
                m_moveSkill = "skill_thrownpig";
            }
            // A missing key leaves the field as it is; a present but unparsable value is zeroed by
            // TryParse and then set back to 1. The four checks below work the same way.
            if (skillBalancing.Parameters.TryGetValue("MovementDuration", out strParam) && !float.TryParse(strParam, out m_movementDuration)) {
                m_movementDuration = 1f;
            }
            if (skillBalancing.Parameters.TryGetValue("MovementSpeed", out strParam) && !float.TryParse(strParam, out m_movementSpeed)) {
                m_movementSpeed = 1f;
            }
            if (skillBalancing.Parameters.TryGetValue("MinMoveAngle", out strParam) && !float.TryParse(strParam, out m_minDirectionAngle)) {
                m_minDirectionAngle = -90f;
            }
            if (skillBalancing.Parameters.TryGetValue("MaxMoveAngle", out strParam) && !float.TryParse(strParam, out m_maxDirectionAngle)) {
                m_maxDirectionAngle = 90f;
            }
            if (skillBalancing.Parameters.TryGetValue("StartDelay", out strParam) && !float.TryParse(strParam, out m_startDelay)) {
                m_startDelay = 0f;
            }

            return base.Init(characterController, skillBalancing);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Behaviour execution entry point
        /// </summary>
        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            // A second call during a run returns at once without firing any state events or
            // changing m_attackFinished.
            if (m_isRunning) {
                yield break;
            }
            m_isRunning = true;
            m_attackFinished = false;

            // Start fearful movement
            CharacterController.SkipGetHitAnimation = true;
            // Clears any pending GetHit trigger; SkipGetHitAnimation stays true until the end of
            // the run.
            CharacterController.GetAssetController().m_Animator.ResetTrigger("GetHit");
            CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimStart);

            // Start push at slow speed in current direction
            Vector3 direction = GetInitialMovementDirection(m_minDirectionAngle, m_maxDirectionAngle);
            // During the start delay the character drifts at half the configured speed, e.g. speed
            // 4 gives 2.
            CharacterController.PushSpeed = direction * m_movementSpeed * 0.5f;

            // Wait a moment
            if (m_startDelay > 0f) {
                yield return new WaitForSeconds(m_startDelay);
            }

            // Change back to life piggy behaviour
            this.SwitchBehaviour();
            // The effect goes to CharacterController.AttackBehaviour, which at this point is the
            // newly installed move-skill behaviour.
            this.TriggerVFXForActiveBehaviour(VFXTrigger.Start);

            // Start actual push and throw the pig
            this.StartMovement(direction, m_movementSpeed);

            // Keep moving for the movement duration
            float duration = m_movementDuration;
            // Each frame the push is scaled back to m_movementSpeed, so anything that turns the
            // push changes only its direction; the character also turns to face its direction of
            // travel.
            while (duration > 0f) {
                // Update duration
                duration -= Time.deltaTime;
                // Keep movement speed
                CharacterController.PushSpeed = CharacterController.PushSpeed.normalized * m_movementSpeed; 
                // Rotate continuously
                if (CharacterController.PushSpeed.magnitude >= 0f) {
                    CharacterController.transform.rotation = Quaternion.LookRotation(CharacterController.PushSpeed.normalized);
                }

                yield return null;
            }
            
            // The final direction is taken before StopMovement so the bounce-off push below can
            // reuse it.
            direction = CharacterController.PushSpeed.normalized;

            // Fires Impact and puts back the push modifier saved in StartMovement.
            this.StopMovement();
            
            // Global finishing
            this.TriggerVFXForActiveBehaviour(VFXTrigger.Finish);
            
            // Reset to piggy attack settings
            LoadPreviousBehaviour();
            // By this point the cached behaviours have been reloaded, so the end animation plays
            // on the restored setup.
            CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimEnd);
            
            // Add parameters
            if (parameters == null) {
                // As with the throw behaviours, a caller's dictionary is changed in place, and Add
                // throws on a key that already exists.
                parameters = new Dictionary<string, object>();
            }
            parameters.Add("speed", speed);
            parameters.Add("lastAttackInTurn", lastAttackInTurn);
            // Trigger start VFX
            TriggerVisualEffect(VFXTrigger.Start);
            // MovementStarted and Impact are each fired twice per run: once by
            // StartMovement/StopMovement and again here and after the bounce.
            TriggerVisualEffect(VFXTrigger.MovementStarted, CharacterController.transform.position);
            
            // Set start move state
            FireStateReachedEvent(CombatBehaviourState.MovementStarted);

            // Trigger attack effects for new target (bump/paw)
            // Prepare effects for attacking
            PrepareAttackEffects(speed, lastAttackInTurn, parameters);                          
            // Compute impacts 
            List<DelayedImpact> impacts = CollectImpacts(CharacterController.transform, m_radius, parameters);

            // Execute impacts
            m_coreGame.StartCoroutine(ExecuteImpacts(impacts));

            // Wait one frame to give time to the execute attack effects to update the direction and get the pig end position right
            yield return null;
            
            // Bounce off speed
            CharacterController.PushSpeed = direction * m_movementSpeed * 0.75f;
            
            // Wait until the movement is finished
            yield return m_coreGame.StartCoroutine(this.WaitForMovementEnd());
            // Reached after the bounce-off push ends, or once the character controller is gone.
            TriggerVisualEffect(VFXTrigger.MovementFinished);

            // Set end move state
            FireStateReachedEvent(CombatBehaviourState.Impact);

            TriggerVisualEffect(VFXTrigger.Finish);

            // SkipGetHitAnimation is set back only here, so a run that stops early leaves it set.
            FinishAttackEffects(parameters);
            CharacterController.SkipGetHitAnimation = false;

            // Set attack as finished
            m_attackFinished = true;
            // Cleared last, so a new Execute is accepted only after this run has fully finished.
            m_isRunning = false;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The cache is taken before any swap. The types are found as "{name}Behaviour" in this
        /// namespace, ignoring case; an unknown name throws, because Type.GetType is called with
        /// throwOnError true.
        /// </summary>
        private void SwitchBehaviour()
        {
            m_previousBehaviour = new BehaviourCache(CharacterController);

            CombatSkillBalancingData pigBehaviourBalancingData = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(m_moveSkill);
            BaseAttackBehaviour currentBehaviour = System.Activator.CreateInstance(System.Type.GetType($"PELVAVIO.Combat.CharacterBehaviour.{pigBehaviourBalancingData.TargetingBehaviour}Behaviour", true, true)) as BaseAttackBehaviour;
            CharacterController.AttackBehaviour = currentBehaviour.Init(CharacterController, pigBehaviourBalancingData);

            // Load piggy movement behaviour as well
            MovementBehaviourBalancingData pigMovementBalancingData = DIContainerBalancing.MovementBehaviourBalancingDataProvider.GetBalancingData(pigBehaviourBalancingData.MovementBehaviour);
            // The movement behaviour comes from the MovementBehaviour key of the move skill's
            // balancing data.
            CharacterController.MovementBehaviour = System.Activator.CreateInstance(System.Type.GetType($"PELVAVIO.Combat.CharacterBehaviour.{pigMovementBalancingData.BehaviourTemplate}Behaviour", true, true)) as BaseMovementBehaviour;
            CharacterController.MovementBehaviour.Init(CharacterController, pigMovementBalancingData);
        }

        private void LoadPreviousBehaviour()
        {
            m_previousBehaviour.Reset();
        }

        private Vector3 GetInitialMovementDirection(float minAngle, float maxAngle)
        {
            Vector3 direction = CharacterController.transform.forward;

            // Picks a random angle between minAngle and maxAngle; a result of 30 turns forward 30
            // degrees about world up.
            float rndAngle = Random.Range(minAngle, maxAngle);
            direction = Quaternion.AngleAxis(rndAngle, Vector3.up) * direction;

            return direction;
        }

        /// <summary>
        /// Saves the current push modifier and sets it to 1 so the push speed set here is the one
        /// applied; StopMovement puts the saved value back.
        /// </summary>
        private void StartMovement(Vector3 direction, float speed)
        {
            // Capture push modifier
            m_pushModifier = CharacterController.PushModifier;
            // Modify push modifier to fit the current speed
            CharacterController.PushModifier = 1f;
            
            // Set push speed
            CharacterController.PushSpeed = direction * speed;

            TriggerVFXForActiveBehaviour(VFXTrigger.MovementStarted);
            FireStateReachedEvent(CombatBehaviourState.MovementStarted);
        }

        private void StopMovement()
        {
            TriggerVFXForActiveBehaviour(VFXTrigger.MovementFinished);
            FireStateReachedEvent(CombatBehaviourState.Impact);
            
            CharacterController.PushModifier = m_pushModifier;
        }

        private IEnumerator WaitForMovementEnd()
        {
            // Loops until the controller is null or its movement behaviour no longer reports a
            // running push, turning the character to face its push each frame.
            while (CharacterController != null && CharacterController.MovementBehaviour.IsPushRunning) {
                // Rotate continuously
                if (CharacterController.PushSpeed.magnitude >= 0f) {
                    CharacterController.transform.rotation = Quaternion.LookRotation(CharacterController.PushSpeed.normalized);
                }
                yield return null;
            }
        }

        private void TriggerVFXForActiveBehaviour(VFXTrigger trigger)
        {
            // Passes the current attack behaviour, so the same trigger targets the pig behaviour
            // or the restored one, depending on when it is called.
            CharacterController.TriggerVisualEffect(trigger, CharacterController.AttackBehaviour);
        }
        #endregion
    }
}
