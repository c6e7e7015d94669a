using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Runs the configured sub-attacks one after another, each waiting for the previous one to
    /// finish. It forwards Impact from one chosen sub-attack and Move or Throw from another.
    /// </summary>
    public class ChainedPigAttackBehaviour : PigAttackBehaviour
    {
        #region Private attributes

        private float m_chainDelay;
        private int m_impactBehaviour;
        private int m_movementBehaviour;
        private List<string> m_attackBehaviourNames;
        private List<ICombatBehaviour> m_attackBehaviours;

        #endregion

        #region Lifecycle

        public ChainedPigAttackBehaviour() : base() { }

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            // Get pig parameters
            base.Init(characterController, skillBalancing);
            string param;

            // Get attack parameters
            if (!skillBalancing.Parameters.TryGetValue("ChainDelay", out param) || !float.TryParse(param, out m_chainDelay)) {
                m_chainDelay = 0f;
            }
            // Only the presence of the "TransferEffects" key matters. Its value is never read.
            bool transferEffects = skillBalancing.Parameters.ContainsKey("TransferEffects");

            // Create all attack behaviours
            m_attackBehaviourNames = new List<string>();
            m_attackBehaviours = new List<ICombatBehaviour>();
            int behaviourCount = 0;
            bool masterFound;
            // Reads AttackBehaviour1, AttackBehaviour2 and so on, and stops at the first index
            // that is missing, empty or has no balancing data. With 1, 2 and 4 set, only 1 and 2
            // are loaded.
            do {
                behaviourCount++;
                masterFound = false;
                if (!skillBalancing.Parameters.TryGetValue("AttackBehaviour" + behaviourCount, out param) || string.IsNullOrEmpty(param)) {
                    // This continue jumps to the while check with masterFound false, so the loop
                    // ends instead of skipping ahead to the next index.
                    continue;
                }
                CombatSkillBalancingData attackBehaviourBalancing = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(param);
                if (attackBehaviourBalancing == null) {
                    continue;
                }
                ICombatBehaviour behaviour = System.Activator.CreateInstance(System.Type.GetType($"PELVAVIO.Combat.CharacterBehaviour.{attackBehaviourBalancing.TargetingBehaviour}Behaviour", true, true)) as ICombatBehaviour;
                behaviour.Init(characterController, attackBehaviourBalancing);

                // Add skill effects
                if (transferEffects) {
                    behaviour.AddSkillEffects(skillBalancing);
                }

                // Store behaviour
                m_attackBehaviourNames.Add(param);
                m_attackBehaviours.Add(behaviour);
                masterFound = true;
            } while (masterFound);

            // Get impact behaviour
            if (!skillBalancing.Parameters.TryGetValue("ImpactBehaviour", out param) || !int.TryParse(param, out m_impactBehaviour)) {
                // When the key is missing or unparsable, the first sub-attack is linked.
                m_impactBehaviour = 0; // Assume first behaviour is the one creating the impact state
                if (m_attackBehaviours.Count > 0) {
                    m_attackBehaviours[m_impactBehaviour].OnStateReached += this.OnLinkStateReached;
                }
            } else {
                // The setting is 1-based and clamped into range. For example, with 3 sub-attacks,
                // 0 maps to index 0 and 5 maps to index 2. With no sub-attacks, Clamp(x, 0, -1)
                // gives 0 and indexing the empty list throws.
                m_impactBehaviour = Mathf.Clamp(m_impactBehaviour-1, 0, m_attackBehaviours.Count-1);
                m_attackBehaviours[m_impactBehaviour].OnStateReached += this.OnLinkStateReached;
            }

            // Get movement behaviour
            if (!skillBalancing.Parameters.TryGetValue("MovementBehaviour", out param) || !int.TryParse(param, out m_movementBehaviour)) {
                m_movementBehaviour = 0; // Assume first behaviour is the one creating the throw state
                if (m_attackBehaviours.Count > 0 && m_movementBehaviour != m_impactBehaviour) {
                    m_attackBehaviours[m_movementBehaviour].OnStateReached += this.OnLinkStateReached;
                }
            } else {
                m_movementBehaviour = Mathf.Clamp(m_movementBehaviour-1, 0, m_attackBehaviours.Count-1);
                // If the impact and movement indices are the same, the handler is already added.
                if (m_movementBehaviour != m_impactBehaviour) {
                    m_attackBehaviours[m_movementBehaviour].OnStateReached += this.OnLinkStateReached;
                }
            }

            return this;
        }

        #endregion

        #region Overrides

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            if (m_attackBehaviours == null || m_attackBehaviours.Count < 1) {
                // Do nothing
                yield break;
            }

            // Base preparations for pig attacks
            PrepareExecution();

            // Start state is reached
            FireStateReachedEvent(CombatBehaviourState.Start);

            // Execute all attack behaviours with a short delay between
            for (int i = 0; i < m_attackBehaviours.Count; i++) {
                if (m_attackBehaviours[i] == null) {
                    continue;
                }
                // Make sure transferred parameters are not cleared between the consecutive executions
                Dictionary<string, object> paramsCopy = null;
                if (parameters == null) {
                    paramsCopy = new Dictionary<string, object>();
                } else {
                    // Each sub-attack gets its own copy, so keys that one sub-attack adds or
                    // removes do not change what the next one receives.
                    paramsCopy = new Dictionary<string, object>(parameters);
                }
                m_coreGame.StartCoroutine(m_attackBehaviours[i].Execute(speed, lastAttackInTurn, paramsCopy));

                // Wait until attack behaviour is finished
                yield return new WaitUntil(() => m_attackBehaviours[i].IsAttackFinished());

                // Wait a bit before continuing with the next behaviour in the chain
                if (i < m_attackBehaviours.Count-1 && m_chainDelay > 0f) {
                    // The delay is applied only between sub-attacks, never after the last one.
                    yield return new WaitForSeconds(m_chainDelay);
                }
            }

            // Behaviour is finished once all the sub-behaviours are done
            FireStateReachedEvent(CombatBehaviourState.Finish);

            // Assume no more attacks are required
            CleanUpExecution();
        }

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            // Cleanup all sub-behaviours
            for (int i = 0; i < m_attackBehaviours.Count; i++) {
                if (m_attackBehaviours[i] == null) {
                    continue;
                }
                m_attackBehaviours[i].CleanUpAttackState(moved, callBase);
            }

            // Unlink events
            m_attackBehaviours[m_impactBehaviour].OnStateReached -= this.OnLinkStateReached;
            m_attackBehaviours[m_movementBehaviour].OnStateReached -= this.OnLinkStateReached;

            // Base cleanup for base online attack effects registered to the owner player
            base.CleanUpAttackState(moved, callBase);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Format and re-fire chained behaviour events
        /// </summary>
        private void OnLinkStateReached(ICombatBehaviour behaviour, CombatBehaviourState state)
        {
            // Only Impact from the impact sub-attack and Move or Throw from the movement
            // sub-attack are re-fired as this behaviour's own states. All other states are
            // dropped.
            if (behaviour == m_attackBehaviours[m_impactBehaviour] && state == CombatBehaviourState.Impact) {
                FireStateReachedEvent(state);
            }
            if (behaviour == m_attackBehaviours[m_movementBehaviour]) {
                if (state == CombatBehaviourState.MovementStarted || state == CombatBehaviourState.Impact) {
                    FireStateReachedEvent(state);
                }
            }
        }

        #endregion
    }
}
