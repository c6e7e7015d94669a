using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Lets the pig escape after a specific timer, which makes the Player lose the battle.
    /// </summary>
    public class PigEscapeBehaviour : BaseAttackBehaviour
    {
        private float m_jumpDelay;
        private string m_jumpSettings;
        private CharacterJumpHandler m_jumpHandler;

        /// <summary>
        /// Initialize this instance with the specified characterController and skillBalancing.
        /// </summary>
        /// <param name="characterController">Character controller.</param>
        /// <param name="skillBalancing">Skill balancing.</param>
        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            characterController.DisableTurnCounterVisualization = skillBalancing.Parameters.ContainsKey("DisableTurnCounter");

            // Without a valid "TimerMin" the pig's current turn counter is used as the minimum.
            int timerMin = 1;
            if (!skillBalancing.Parameters.ContainsKey("TimerMin") || !int.TryParse(skillBalancing.Parameters["TimerMin"], out timerMin))
            {
                timerMin = characterController.TurnCounter;
            }

            int timerMax = 1;
            // A missing "TimerMax" makes the timer fixed at the minimum.
            if (!skillBalancing.Parameters.ContainsKey("TimerMax") || !int.TryParse(skillBalancing.Parameters["TimerMax"], out timerMax))
            {
                timerMax = timerMin;
            }

            if (!skillBalancing.Parameters.ContainsKey("Delay") || !float.TryParse(skillBalancing.Parameters["Delay"], out m_jumpDelay))
            {
                m_jumpDelay = 0f;
            }

            // An empty "JumpSettings" value skips the jump entirely in Execute.
            if (!skillBalancing.Parameters.TryGetValue("JumpSettings", out m_jumpSettings))
            {
                m_jumpSettings = "Flee";
            }

            // Random.Range with ints excludes the maximum, so min 2 and max 4 gives 2 or 3; equal
            // bounds always give the minimum.
            characterController.SetTurnCounter(UnityEngine.Random.Range(timerMin, timerMax));

            return this;
        }

        /// <summary>
        /// Executes the preparation of all things and flags, but does not start executing asset controller events, effects or animation.
        /// </summary>
        /// <param name="speed">Speed of the Player.</param>
        /// <param name="lastAttackInTurn">Flag whether this is the last Action in this turn.</param>
        /// <param name="parameters">Additional parameters to execute this behaviour.</param>
        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            m_attackFinished = false;

            PigCharacterController pig = CharacterController as PigCharacterController;
            // Health is set to zero before the game end actions so the pig already counts as gone
            // when the loss is processed.
            pig.CurrentHealth = 0;

            // Force the game over through the standard game end actions
            if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>() != null)
            {
                // The second argument false ends the battle as lost for the Player.
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GameEndActions(CharacterController.transform, false);
            }

            // Pig must know about his CharacterJumpHandler
            if (m_jumpHandler == null)
            {
                m_jumpHandler = CharacterController.GetComponent<CharacterJumpHandler>();

                if (m_jumpHandler == null)
                {
                    m_jumpHandler = CharacterController.GetComponentInChildren<CharacterJumpHandler>();
                }
            }

            TriggerVisualEffect(VFXTrigger.Start);

            // Trigger the escape animation
            pig.GetAssetController().SetTrigger(SkillBalancing.AnimStart);

            // Delay the start jumping
            if (m_jumpDelay > 0)
            {
                yield return new WaitForSeconds(m_jumpDelay);
            }

            TriggerVisualEffect(VFXTrigger.MovementStarted);

            FireStateReachedEvent(PELVAVIO.Shared.vLatest.BalancingData.CombatBehaviourState.MovementStarted);

            // Move the pig up
            if (m_jumpHandler != null && !string.IsNullOrEmpty(m_jumpSettings))
            {
                // The pig jumps 20 units straight up, out of view, before leaving the battle.
                yield return CharacterController.StartCoroutine(CharacterController.JumpToPosition(CharacterController.transform.position + Vector3.up * 20f, m_jumpHandler.GetSettings(m_jumpSettings), false));
            }

            TriggerVisualEffect(VFXTrigger.MovementFinished);

            FireStateReachedEvent(PELVAVIO.Shared.vLatest.BalancingData.CombatBehaviourState.Impact);

            // Leave the battle afterwards
            pig.LeaveBattle();

            TriggerVisualEffect(VFXTrigger.Finish);

            m_attackFinished = true;
        }

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            // The pig never moves to a target, so cleanup always reports no movement.
            base.CleanUpAttackState(false, callBase);
        }
    }
}
