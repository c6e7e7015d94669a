/*
 * Area attack that also drags targets toward a point through a ForcedMovementHelper on the
 * character. Init reuses a helper already on the character or adds one, and reads the start and
 * finish trigger states. Execute resets the helper and creates a target point at the black attack
 * marker's impact position or at the character. It then hooks the helper to OnStateReached before
 * running the base attack. If the start trigger is Impact, movement is started once by
 * ChangeTriggers instead of the direct hook. CleanUpAttackState unhooks, clears handlers and
 * destroys the point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class PullAoeAttackBehaviour : AoeAttackBehaviour
    {
        /// <summary>
        /// Found with GetComponent, so pull behaviours on one character share a helper; skill
        /// parameters are parsed only by the one that adds it.
        /// </summary>
        protected ForcedMovementHelper m_helper;
        private CombatBehaviourState m_startTrigger;
        private CombatBehaviourState m_finishTrigger;
        /// <summary>
        /// Guards the Impact start so it fires once per Execute; reset at the start of Execute.
        /// </summary>
        private bool m_triggeredImpact;

        /// <summary>
        /// Created on each Execute and destroyed in CleanUpAttackState.
        /// </summary>
        private GameObject m_targetPoint;

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {   //Default attack initialization
            base.Init(characterController, skillBalancing);

            m_helper = characterController.GetComponent<ForcedMovementHelper>();
            if (m_helper == null)
            {
                m_helper = characterController.gameObject.AddComponent<ForcedMovementHelper>();
                m_helper.ParseParameters(skillBalancing.Parameters);
            }

            // Defaults to Start and Finish when the parameters are missing or do not
            // parse.
            if (!TryGetEnumFromParameters("MovementTriggerStart", out m_startTrigger, skillBalancing.Parameters))
                m_startTrigger = CombatBehaviourState.Start;

            if (!TryGetEnumFromParameters("MovementTriggerFinish", out m_finishTrigger, skillBalancing.Parameters))
                m_finishTrigger = CombatBehaviourState.Finish;

            return this;
        }

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            m_triggeredImpact = false;

            // The helper is shared and reused, so its ignore list, triggers and influence action
            // are set again for this run.
            m_helper.ClearIgnoreList();

            m_helper.SetTriggers(m_startTrigger, m_finishTrigger);

            m_helper.SetInfluenceAction(OnInfluenceTarget);

            m_targetPoint = new GameObject("ForcedMovementTarget");

            AttackMarkerBase marker = m_coreGame.GetShootingHUD().GetAttackMarker(SkillBalancing.AttackMarker);
            // Without a black attack marker the pull point is placed at the character's position.
            if (marker != null && marker is AttackMarkerBlack)
            {
                m_targetPoint.transform.position = (marker as AttackMarkerBlack).GetImpactMarker().position;
            }
            else
            {
                m_targetPosition = CharacterController.transform.position;
                m_targetPoint.transform.position = CharacterController.transform.position;
            }

            m_helper.PreparePoint(m_targetPoint.transform);

            // Removing before adding keeps a single subscription if Execute runs again without a
            // cleanup in between.
            if (m_startTrigger != CombatBehaviourState.Impact) //special case we do not subscribe to the cast state change here as we have to delay the impact call until the impact is triggered
            {
                OnStateReached -= m_helper.ControlMovement;
                OnStateReached += m_helper.ControlMovement;
            }

            OnStateReached -= ChangeTriggers;
            OnStateReached += ChangeTriggers;

            // The base attack runs on the character's coroutine and this one waits for it to
            // finish.
            yield return CharacterController.StartCoroutine(base.Execute(speed, lastAttackInTurn, parameters));
        }

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            base.CleanUpAttackState(moved, callBase);

            OnStateReached -= ChangeTriggers;
            OnStateReached -= m_helper.ControlMovement;

            m_helper.RemoveAllHandlers();

            GameObject.Destroy(m_targetPoint);
        }

        private void ChangeTriggers(ICombatBehaviour behaviour, CombatBehaviourState state)
        {//required too late cast via vfx and we need to create them delayed but we do not want to lose the dash effect
            // Acts only when the start trigger is Impact, the reached state is Impact and it has
            // not fired yet in this run.
            if (m_helper != null && state == m_startTrigger && m_startTrigger == CombatBehaviourState.Impact && !m_triggeredImpact)
            {
                m_helper.ControlMovement(this, CombatBehaviourState.Impact);

                m_triggeredImpact = true;
            }
        }

        /// <summary>
        /// Adds the pull point and a movement radius: the MovementRadius parameter if it parses as
        /// a float, otherwise the base's radius entry; neither gives no entry. Add throws if the
        /// base dictionary already holds one of these keys.
        /// </summary>
        public override Dictionary<string, object> GetVFXParameters()
        {
            Dictionary<string, object> parameters = base.GetVFXParameters();

            if (m_targetPoint != null)
                parameters.Add("targetpoint", m_targetPoint.transform);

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
