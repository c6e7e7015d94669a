using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Character jumps towards the Player = the 'attack'.
    /// </summary>
    public class PigJumpAttackBehaviour : PigAttackBehaviour
    {
        protected Dictionary<string, object> m_parameters;
        /// <summary>
        /// False while approaching and true after impact; StartMovement uses it to choose between
        /// the approach and retreat jumps.
        /// </summary>
        protected bool m_impacted;

        protected CharacterJumpHandler m_jumpHandler;
        /// <summary>
        /// The approach jump settings key.
        /// </summary>
        protected string m_approachJumpSettings = string.Empty;
        /// <summary>
        /// The retreat jump settings key.
        /// </summary>
        protected string m_retreatJumpSettings = string.Empty;
        /// <summary>
        /// The minimum radius in which to search for an unoccupied position to jump back to.
        /// </summary>
        protected float m_retreatRadiusMin = 4f;
        /// <summary>
        /// The maximum radius in which to search for an unoccupied position to jump back to.
        /// </summary>
        protected float m_retreatRadiusMax = 6f;
        /// <summary>
        /// The occupancy key of the position where the character jumps back to.
        /// </summary>
        protected string m_occupancyKey = string.Empty;

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            if (!skillBalancing.Parameters.TryGetValue("JumpToSettings", out m_approachJumpSettings))
            {
                m_approachJumpSettings = "JumpTo";
            }

            if (!skillBalancing.Parameters.TryGetValue("BounceOffSettings", out m_retreatJumpSettings))
            {
                m_retreatJumpSettings = "BounceOff";
            }

            string parameter = string.Empty;
            if (!skillBalancing.Parameters.TryGetValue("BounceOffRadiusMin", out parameter) || !float.TryParse(parameter, out m_retreatRadiusMin))
            {
                // Without a "BounceOffRadiusMin" parameter the minimum radius becomes 0, not the
                // field's initial 4.
                m_retreatRadiusMin = 0;
            }

            if (!skillBalancing.Parameters.TryGetValue("BounceOffRadiusMax", out parameter) || !float.TryParse(parameter, out m_retreatRadiusMax))
            {
                // A missing maximum makes the retreat radius fixed at the minimum.
                m_retreatRadiusMax = m_retreatRadiusMin;
            }

            // The base Init runs after the jump settings have been read.
            return base.Init(characterController, skillBalancing);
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

            GetTarget();
            if (m_target == null)
            {
                Finish();
                yield break;
            }

            yield return CharacterController.StartCoroutine(StartJump());
        }

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            UnsubscribeAnimationEvents();
            // Always reports that the pig moved, because the jump leaves its original position.
            base.CleanUpAttackState(true, callBase);
        }

        /// <summary>
        /// Executes the preparation of all things and flags.
        /// </summary>
        /// <param name="speed">Speed of the Player.</param>
        /// <param name="lastAttackInTurn">Flag whether this is the last Action in this turn.</param>
        /// <param name="parameters">Additional parameters to execute this behaviour.</param>
        /// <returns></returns>
        protected bool ExecutePreparation(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            if (m_jumpHandler == null)
            {
                m_jumpHandler = CharacterController.GetComponent<CharacterJumpHandler>();
                if (m_jumpHandler == null)
                {
                    m_jumpHandler = CharacterController.GetComponentInChildren<CharacterJumpHandler>();
                }
            }

            // Without a jump handler the attack is marked finished and the skill as used, so the
            // turn can go on.
            if (m_jumpHandler == null)
            {
                DIContainer.Logger.Warn(GetType(), "Pig has no CharacterJumpHandler and cannot execute a PigJumpAttack!");

                m_attackFinished = true;
                CharacterController.HasUsedSkill = true;

                return false;
            }

            PrepareExecution();
            TriggerVisualEffect(VFXTrigger.Start);

            if (parameters != null)
            {
                // The caller's dictionary is copied so the keys added below never change it.
                m_parameters = new Dictionary<string, object>(parameters);
            }
            else
            {
                m_parameters = new Dictionary<string, object>();
            }
            
            // Add throws if the caller already passed "speed" or "lastAttackInTurn".
            m_parameters.Add("speed", speed);
            m_parameters.Add("lastAttackInTurn", lastAttackInTurn);

            PrepareAttackEffects(speed, lastAttackInTurn, m_parameters);

            return true;
        }

        /// <summary>
        /// Prepares the execution.
        /// </summary>
        protected override void PrepareExecution()
        {
            base.PrepareExecution();

            // Jump!
            SetAttackArmStance(false);

            m_impacted = false;
        }

        /// <summary>
        /// Starts the jump animation.
        /// </summary>
        /// <returns>Jump coroutine</returns>
        protected IEnumerator StartJump()
        {
            yield return CharacterController.StartCoroutine(
                CharacterController.RotateToDirection(
                    Quaternion.LookRotation((m_target.position - CharacterController.transform.position).normalized), 0.2f, "default"));

            // Subscribed only after rotating so the animation events belong to the jump that
            // starts next.
            SubscribeAnimationEvents();

            CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimStart);
        }

        protected virtual void SubscribeAnimationEvents()
        {
            // Unsubscribing first stops handlers being added twice when the attack runs again.
            UnsubscribeAnimationEvents();

            CharacterController.GetAssetController().OnStartMovement += StartMovement;
            CharacterController.GetAssetController().OnImpact += Impact;
            CharacterController.GetAssetController().OnFinish += Finish;
        }

        protected virtual void UnsubscribeAnimationEvents()
        {
            CharacterController.GetAssetController().OnStartMovement -= StartMovement;
            CharacterController.GetAssetController().OnImpact -= Impact;
            CharacterController.GetAssetController().OnFinish -= Finish;
        }

        /// <summary>
        /// When actually jumping, jump
        /// </summary>
        protected virtual void StartMovement()
        {
            if (m_jumpHandler == null)
            {
                CleanUpExecution();
                return;
            }

            // The same animation event fires twice: before impact it starts the approach, after
            // impact the retreat.
            JumpSettings settings = m_jumpHandler.GetSettings(m_impacted ? m_retreatJumpSettings : m_approachJumpSettings);
            if (settings == null)
            {
                CleanUpExecution();
                return;
            }

            // Start jump
            CharacterController.StartCoroutine(CharacterController.JumpToPosition(
                m_impacted ? GetJumpRetreatPosition(m_target) : GetJumpApproachPosition(m_target),
                settings, false));

            TriggerVisualEffect(m_impacted ? VFXTrigger.MovementFinished : VFXTrigger.MovementStarted);
            FireStateReachedEvent(m_impacted
                ? PELVAVIO.Shared.vLatest.BalancingData.CombatBehaviourState.Impact
                : PELVAVIO.Shared.vLatest.BalancingData.CombatBehaviourState.MovementStarted);
        }

        /// <summary>
        /// When the Pig is next to the player
        /// </summary>
        protected virtual void Impact()
        {
            // Set before ImpactTarget so the next movement event starts the retreat.
            m_impacted = true;

            ImpactTarget(m_parameters);
        }

        protected virtual void Finish()
        {
            // Guards against running the cleanup twice, for example from the no-target path and
            // the animation event.
            if (m_attackFinished)
            {
                return;
            }

            TriggerVisualEffect(VFXTrigger.Finish);
            FinishAttackEffects(new Dictionary<string, object>());

            // Unsubscribe from all events
            CharacterController.GetAssetController().OnStartMovement -= StartMovement;
            CharacterController.GetAssetController().OnImpact -= Impact;
            CharacterController.GetAssetController().OnFinish -= Finish;

            // Frees the retreat position reserved in GetJumpRetreatPosition.
            m_coreGame.SpaceManager.Free(m_occupancyKey);
            CleanUpExecution();
        }

        /// <summary>
        /// Gets the position the character should jump to when approaching the target.
        /// </summary>
        /// <param name="target">The targeted transform.</param>
        /// <returns></returns>
        protected virtual Vector3 GetJumpApproachPosition(Transform target)
        {
            Vector3 position = target.position;

            // Get the place at which the character's collider will be touching the target's collider
            Vector3 direction = (CharacterController.transform.position - target.position).normalized;
            // Example: pig radius 0.5 and target radius 0.7 place the pig 1.2 units from the
            // target, on its own side.
            float distance = CharacterController.GetCapsuleCollider().radius;
            BaseCharacterController targetCharacter = target.GetComponent<BaseCharacterController>();
            if (targetCharacter != null)
            {
                distance += targetCharacter.GetCapsuleCollider().radius;
            }

            position += (direction * distance);
            position.y = 0; // Make sure the character will always be on the arena floor

            return position;
        }

        /// <summary>
        /// Gets the position the character should jump to after impacting its attack.
        /// </summary>
        /// <param name="target">The targeted transform.</param>
        /// <returns></returns>
        protected virtual Vector3 GetJumpRetreatPosition(Transform target)
        {
            Vector3 position = target.position;

            // Get a random unoccupied position in a cone in front of the target
            if (!m_coreGame.GetUnoccupiedPositionWithinCone(target.position, target.forward, 60,
                m_retreatRadiusMin, m_retreatRadiusMax, CharacterController.GetCapsuleCollider().radius, out position))
            {
                // Get the place at which the character's collider will be touching the target's collider
                Vector3 direction = (CharacterController.transform.position - target.position).normalized;
                // In this fallback the random radius scales the pig's own collider radius; radius
                // 0.5 and a range of 4 to 6 gives 2 to 3 units, plus the target's radius.
                float distance = CharacterController.GetCapsuleCollider().radius * Random.Range(m_retreatRadiusMin, m_retreatRadiusMax);
                BaseCharacterController targetCharacter = target.GetComponent<BaseCharacterController>();
                if (targetCharacter != null)
                {
                    distance += targetCharacter.GetCapsuleCollider().radius;
                }

                position = target.position + (direction * distance);
                position.y = 0; // Make sure the character will always be on the arena floor
            }
            
            // Reserve the position until the behaviour finishes
            m_occupancyKey = System.Guid.NewGuid().ToString();
            m_coreGame.SpaceManager.Reserve(m_occupancyKey, position, CharacterController.GetCapsuleCollider().radius);

            return position;
        }
    }
}
