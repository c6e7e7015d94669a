using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Starts all configured sub-attacks in the same frame and finishes only when every one reports
    /// IsAttackFinished. States are forwarded in the same way as the chained variant.
    /// </summary>
    public class ParallelPigAttackBehaviour : PigAttackBehaviour
    {
        private int m_impactBehaviour;
        private int m_movementBehaviour;
        private List<string> m_attackBehaviourNames;
        private List<ICombatBehaviour> m_attackBehaviours;

        public ParallelPigAttackBehaviour() : base() { }

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            // Get pig parameters
            base.Init(characterController, skillBalancing);

            // Create all attack behaviours
            m_attackBehaviourNames = new List<string>();
            m_attackBehaviours = new List<ICombatBehaviour>();
            int behaviourCount = 0;
            bool masterFound;
            string param;
            do {
                behaviourCount++;
                masterFound = false;
                // Loading stops at the first gap in AttackBehaviour1..N, exactly as in the chained
                // variant.
                if (!skillBalancing.Parameters.TryGetValue("AttackBehaviour" + behaviourCount, out param) || string.IsNullOrEmpty(param)) {
                    continue;
                }
                CombatSkillBalancingData attackBehaviourBalancing = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(param);
                if (attackBehaviourBalancing == null) {
                    continue;
                }
                ICombatBehaviour behaviour = System.Activator.CreateInstance(System.Type.GetType($"PELVAVIO.Combat.CharacterBehaviour.{attackBehaviourBalancing.TargetingBehaviour}Behaviour", true, true)) as ICombatBehaviour;
                behaviour.Init(characterController, attackBehaviourBalancing);

                // Add skill effects
                behaviour.AddSkillEffects(skillBalancing);
                
                // Store behaviour
                m_attackBehaviourNames.Add(param);
                m_attackBehaviours.Add(behaviour);
                masterFound = true;
            } while (masterFound);

            // Get impact behaviour
            if (!skillBalancing.Parameters.TryGetValue("ImpactBehaviour", out param) || !int.TryParse(param, out m_impactBehaviour)) {
                m_impactBehaviour = 0; // Assume first behaviour is the one creating the impact state
            } else {
                // This is 1-based and clamped into range. For example, a value
                // of 2 selects index 1.
                m_impactBehaviour = Mathf.Clamp(m_impactBehaviour-1, 0, m_attackBehaviours.Count-1);
            }

            // Get movement behaviour
            if (!skillBalancing.Parameters.TryGetValue("MovementBehaviour", out param) || !int.TryParse(param, out m_movementBehaviour)) {
                m_movementBehaviour = 0; // Assume first behaviour is the one creating the throw state
            } else {
                m_movementBehaviour = Mathf.Clamp(m_movementBehaviour-1, 0, m_attackBehaviours.Count-1);
            }

            // Link events of the chosen sub-attacks, once per sub-attack
            if (m_attackBehaviours.Count > 0) {
                m_attackBehaviours[m_impactBehaviour].OnStateReached += this.OnLinkStateReached;
                if (m_movementBehaviour != m_impactBehaviour) {
                    m_attackBehaviours[m_movementBehaviour].OnStateReached += this.OnLinkStateReached;
                }
            }

            return this;
        }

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

            // Execute all attack behaviours at once
            for (int i = 0; i < m_attackBehaviours.Count; i++) {
                if (m_attackBehaviours[i] == null) {
                    continue;
                }
                // Make sure transferred parameters are not cleared between the consecutive executions
                Dictionary<string, object> paramsCopy = null;
                if (parameters == null) {
                    paramsCopy = new Dictionary<string, object>();
                } else {
                    // Each sub-attack gets its own copy of the parameters, so sub-attacks running
                    // at the same time do not share one dictionary.
                    paramsCopy = new Dictionary<string, object>(parameters);
                }
                m_coreGame.StartCoroutine(m_attackBehaviours[i].Execute(speed, lastAttackInTurn, paramsCopy));
            }

            // Wait for all behaviours to be finished
            yield return null; // Wait one frame to give a chance to behaviours to set their "IsAttackFinished" flag
            bool allFinished = false;
            // Null entries count as finished. One extra frame passes after all are done, before
            // Finish is fired.
            while(!allFinished) {
                allFinished = true;
                foreach(ICombatBehaviour behaviour in m_attackBehaviours) {
                    if (behaviour == null || behaviour.IsAttackFinished()) {
                        continue;
                    }
                    allFinished = false;
                    break;
                }
                yield return null;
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

        #region Private methods

        /// <summary>
        /// Format and re-fire chained behaviour events
        /// </summary>
        private void OnLinkStateReached(ICombatBehaviour behaviour, CombatBehaviourState state)
        {
            // Only the chosen sub-attacks' states are re-fired, so several sub-attacks running at
            // once report Impact and movement only once.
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
