using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Applies the inherited flocker effect either directly or when a configured sub-attack reaches
    /// its Impact state, so the flockers are pushed after the thrown attack lands.
    /// </summary>
    public class AffectFlockersAndPigAttackBehaviour : AffectFlockersBehaviour
    {
        #region Private attributes

        private string m_attackBehaviourName; 
        private ICombatBehaviour m_attackBehaviour; 


        #endregion

        #region Lifecycle

        public AffectFlockersAndPigAttackBehaviour() : base() { }

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            // Affect flockers from parent
            base.Init(characterController, skillBalancing);
            
            // Get affect behaviour
            m_attackBehaviour = null;
            m_attackBehaviourName = string.Empty;
            // The sub-attack is optional. If "AttackBehaviour" is missing, empty or has no
            // balancing data, m_attackBehaviour stays null and Execute affects the flockers at
            // once.
            if (skillBalancing.Parameters.TryGetValue("AttackBehaviour", out m_attackBehaviourName) && !string.IsNullOrEmpty(m_attackBehaviourName)) {
                CombatSkillBalancingData attackBehaviourBalancing = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(m_attackBehaviourName);
                if (attackBehaviourBalancing != null) {
                    // The type name is built from the TargetingBehaviour balancing value plus
                    // "Behaviour" in this namespace. GetType is called with throwOnError and
                    // ignoreCase both true, so an unknown name throws here during Init.
                    m_attackBehaviour = System.Activator.CreateInstance(System.Type.GetType($"PELVAVIO.Combat.CharacterBehaviour.{attackBehaviourBalancing.TargetingBehaviour}Behaviour", true, true)) as ICombatBehaviour;
                    m_attackBehaviour.Init(characterController, attackBehaviourBalancing);

                    // Add skill effects
                    m_attackBehaviour.AddSkillEffects(skillBalancing);
                }
            }

            return this;
        }

        #endregion

        #region Overrides

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            if (m_attackBehaviour != null) {
                // Capture visual effect to spawn impact effect after the full thrown movement
                m_attackBehaviour.OnStateReached -= this.ExecuteAffectFlockers;
                m_attackBehaviour.OnStateReached += this.ExecuteAffectFlockers;

                // This coroutine only completes once the sub-attack's Execute coroutine has
                // finished.
                yield return CharacterController.StartCoroutine(m_attackBehaviour.Execute(speed, lastAttackInTurn, parameters));
                
                // Clean up
                m_attackBehaviour.OnStateReached -= this.ExecuteAffectFlockers;
            } else {
                // Affect flockers directly
                AffectTarget(parameters);
                // With no sub-attack nothing is awaited, so the flocker effect runs in the same
                // frame as Execute.
                yield break;
            }
        }

        /// <summary>
        /// Sets all the required members to idle state
        /// </summary>
        /// <param name="moved">If the character did successful bump action</param>
        /// <param name="callBase">True if the Cleanup of derived classes will happen afterwards</param>
        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            base.CleanUpAttackState(moved, callBase);
            if (m_attackBehaviour != null) {
                // The sub-attack is cleaned up and unlinked here as well, so an interrupted attack
                // leaves no handler that could affect flockers later.
                m_attackBehaviour.CleanUpAttackState(moved, callBase);
                m_attackBehaviour.OnStateReached -= this.ExecuteAffectFlockers;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Compute the flockers to affect and push them towards the thrown target's position
        /// </summary>
        private void ExecuteAffectFlockers(ICombatBehaviour behaviour, CombatBehaviourState state)
        {
            // Only Impact triggers the effect. Every other state the sub-attack reports is
            // ignored.
            if (state != CombatBehaviourState.Impact) {
                return;
            }

            // Affect flockers with the original behaviour
            AffectTarget(new Dictionary<string, object>());

            // Unlink event
            if (m_attackBehaviour != null) {
                // Unlinking after the first Impact means the flockers are affected only once per
                // execution, even if the sub-attack reports Impact again.
                m_attackBehaviour.OnStateReached -= this.ExecuteAffectFlockers;
            }
        }

        #endregion
    }
}
