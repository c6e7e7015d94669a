/*
 * Pierce shot that pulls targets toward the moving character itself. Init reuses or adds a
 * ForcedMovementHelper. Execute points the helper at the character's transform with Start and
 * Finish triggers and hooks it to OnStateReached. It then runs the base pierce attack, waits until
 * the character has fully stopped, and unhooks. CleanUpAttackState also unhooks and clears the
 * helper's handlers.
 */
using System.Collections;
using UnityEngine;

using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class PullPierceAttackBehaviour : PierceAttackBehaviour
    {
        /// <summary>
        /// Shared through GetComponent with other behaviours on the character; parameters are
        /// parsed only when this one adds it.
        /// </summary>
        ForcedMovementHelper m_helper;

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            m_helper = characterController.GetComponent<ForcedMovementHelper>();
            if (m_helper == null)
            {
                m_helper = characterController.gameObject.AddComponent<ForcedMovementHelper>();
                m_helper.ParseParameters(skillBalancing.Parameters);
            }

            return this;
        }

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, System.Collections.Generic.Dictionary<string, object> parameters = null)
        {
            m_helper.ClearIgnoreList();

            m_helper.SetTriggers(CombatBehaviourState.Start, CombatBehaviourState.Finish);

            // The pull target is the character's live transform, so targets follow it as it moves.
            m_helper.PreparePoint(CharacterController.transform);

            m_helper.SetInfluenceAction(OnInfluenceTarget);

            OnStateReached -= m_helper.ControlMovement;
            OnStateReached += m_helper.ControlMovement;

            yield return m_coreGame.StartCoroutine(base.Execute(speed, lastAttackInTurn, parameters));
            // Waits for an exact stop: sqrMagnitude must reach 0, not just become small.
            yield return new WaitUntil(() => CharacterController.CurrentSpeed.sqrMagnitude <= 0);

            // Unhooking here and again in cleanup is harmless, since removing an absent handler
            // does nothing.
            OnStateReached -= m_helper.ControlMovement;
            m_helper.RemoveAllHandlers();
        }

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            base.CleanUpAttackState(moved, callBase);
            OnStateReached -= m_helper.ControlMovement;
            m_helper.RemoveAllHandlers();
        }

        public override System.Collections.Generic.Dictionary<string, object> GetVFXParameters()
        {
            System.Collections.Generic.Dictionary<string, object> parameters = base.GetVFXParameters();

            // Always the character's transform; Add throws if the base parameters already contain
            // "targetpoint".
            parameters.Add("targetpoint", CharacterController.transform);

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
