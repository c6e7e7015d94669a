/*
 * Beam attack that also drags hit targets along the beam line through a ForcedMovementHelper on
 * the character. Init reuses or adds the helper and reads the start and finish trigger states.
 * Start defaults to Start and finish to Finish. Execute resets the helper and aims it along the
 * sweep test volume's forward direction. It then hooks the helper to OnStateReached and runs the
 * base beam on the core game's coroutine. With an Impact start trigger, ChangeTriggers starts the
 * movement once instead. CleanUpAttackState unhooks both handlers and clears the helper's
 * handlers.
 */
using System.Collections;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class PullBeamAttackBehaviour : BeamAttackBehaviour
    {
        /// <summary>
        /// Shared with any other behaviour on the character through GetComponent; only the
        /// behaviour that adds it parses its parameters.
        /// </summary>
        ForcedMovementHelper m_helper;
        private CombatBehaviourState m_startTrigger;
        private CombatBehaviourState m_finishTrigger;

        /// <summary>
        /// Makes the delayed Impact start fire once per Execute; reset at the start of Execute.
        /// </summary>
        private bool m_triggeredImpact;

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);
            
            m_helper = characterController.GetComponent<ForcedMovementHelper>();
            if (m_helper == null)
            {
                m_helper = characterController.gameObject.AddComponent<ForcedMovementHelper>();
                m_helper.ParseParameters(skillBalancing.Parameters);
            }

            if (!TryGetEnumFromParameters("MovementTriggerStart", out m_startTrigger, skillBalancing.Parameters))
                m_startTrigger = CombatBehaviourState.Start;

            if (!TryGetEnumFromParameters("MovementTriggerFinish", out m_finishTrigger, skillBalancing.Parameters))
                m_finishTrigger = CombatBehaviourState.Finish;

            return this;
        }

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, System.Collections.Generic.Dictionary<string, object> parameters)
        {
            m_triggeredImpact = false;

            m_helper.ClearIgnoreList();

            m_helper.SetTriggers(m_startTrigger, m_finishTrigger);

            // Pull line starts at the sweep volume and runs along its forward direction, so the
            // volume must exist before Execute.
            m_helper.PrepareLine(m_AttackMarkerSweepTestVolume.transform, m_AttackMarkerSweepTestVolume.transform.forward);

            m_helper.SetInfluenceAction(OnInfluenceTarget);

            // An Impact start is left to ChangeTriggers; any other start trigger reaches the
            // helper directly through OnStateReached.
            if (m_startTrigger != CombatBehaviourState.Impact) //special case we do not subscribe to the cast state change here as we have to delay the impact call until the impact is triggered
            {
                OnStateReached -= m_helper.ControlMovement;
                OnStateReached += m_helper.ControlMovement;
            }

            OnStateReached -= ChangeTriggers;
            OnStateReached += ChangeTriggers;

            // The base beam runs on the core game's coroutine rather than the character's, and
            // this one waits for it.
            yield return m_coreGame.StartCoroutine(base.Execute(speed, lastAttackInTurn, parameters));
        }

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            // Base cleanup runs first; removing handlers that were never added does nothing.
            base.CleanUpAttackState(moved, callBase);

            OnStateReached -= m_helper.ControlMovement;
            OnStateReached -= ChangeTriggers;

            m_helper.RemoveAllHandlers();
        }

        private void ChangeTriggers(ICombatBehaviour behaviour, CombatBehaviourState state)
        {//required too late cast via vfx and we need to create them delayed but we do not want to lose the dash effect
            // Fires only for an Impact start trigger on the Impact state, and once per run.
            if (m_helper != null && state == m_startTrigger && m_startTrigger == CombatBehaviourState.Impact && !m_triggeredImpact)
            {
                m_helper.ControlMovement(this, CombatBehaviourState.Impact);

                m_triggeredImpact = true;
            }
        }

        /// <summary>
        /// Movement radius is the MovementRadius parameter if it parses as a float, otherwise the
        /// base's radius entry, otherwise absent.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, object> GetVFXParameters()
        {
            System.Collections.Generic.Dictionary<string, object> parameters = base.GetVFXParameters();

            string strVal = string.Empty;
            float val = 0;
            if (SkillBalancing.Parameters.TryGetValue("MovementRadius", out strVal) && float.TryParse(strVal, out val))
            {
                parameters.Add("movementradius", val);
            }
            else if (parameters.ContainsKey("radius"))
            {
                parameters.Add("movementradius", parameters["radius"]);
            }

            return parameters;
        }
    }
}
