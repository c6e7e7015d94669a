/*
 * Mirror split that first pulls targets toward the point where the split happens. Init reuses or
 * adds a ForcedMovementHelper and reads MovementDuration, which is 0 when missing or unparsable.
 * When the duration is positive, CreateMirrorImages sets up the helper with a target point at the
 * character's position. It starts the movement directly before the base creates the images.
 * CleanUpAttackState sends Finish to the helper and destroys the point. The VFX parameters add the
 * point, a movement radius and a VFX duration.
 */
using UnityEngine;

using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class PullMirrorAttackBehaviour : MirrorAttackBehaviour
    {
        /// <summary>
        /// Only its sign is used here: a value above 0 turns the pull on.
        /// </summary>
        float m_movementDuration;
        ForcedMovementHelper m_helper;
        private GameObject m_targetPoint;

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            m_helper = characterController.GetComponent<ForcedMovementHelper>();
            if (m_helper == null)
            {
                m_helper = characterController.gameObject.AddComponent<ForcedMovementHelper>();
                m_helper.ParseParameters(skillBalancing.Parameters);
            }

            // ContainsKey guards the indexer against a missing key; a value that does not parse
            // also leaves the pull off.
            if (!skillBalancing.Parameters.ContainsKey("MovementDuration") || !float.TryParse(skillBalancing.Parameters["MovementDuration"], out m_movementDuration))
                m_movementDuration = 0;

            return this;
        }

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            base.CleanUpAttackState(moved, callBase);

            // The Finish state is passed to stop any movement that is still running.
            if (m_helper != null)
                m_helper.ControlMovement(this, CombatBehaviourState.Finish);

            GameObject.Destroy(m_targetPoint);
        }

        protected override void CreateMirrorImages()
        {
            // Both checks are needed: a duration of 0 disables the pull, and the helper may be
            // absent.
            if (m_movementDuration > 0 && m_helper != null)
            {
                m_helper.ClearIgnoreList();

                m_helper.SetTriggers(CombatBehaviourState.Start, CombatBehaviourState.Finish);

                m_helper.SetInfluenceAction(OnInfluenceTarget);

                m_targetPoint = new GameObject("ForcedMovementTarget");
                m_targetPoint.transform.position = CharacterController.transform.position;
                m_helper.PreparePoint(m_targetPoint.transform);

                // Movement starts immediately through a direct call rather than through
                // OnStateReached.
                m_helper.ControlMovement(this, CombatBehaviourState.Start);
            }

            base.CreateMirrorImages();
        }

        public override System.Collections.Generic.Dictionary<string, object> GetVFXParameters()
        {
            System.Collections.Generic.Dictionary<string, object> parameters = base.GetVFXParameters();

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

            // VFX duration prefers VFXDuration, falls back to MovementDuration, and is absent if
            // neither parses.
            if (SkillBalancing.Parameters.TryGetValue("VFXDuration", out strVal) && float.TryParse(strVal, out val))
            {
                parameters.Add("vfxduration", val);
            }
            else if (SkillBalancing.Parameters.TryGetValue("MovementDuration", out strVal) && float.TryParse(strVal, out val))
            {
                parameters.Add("vfxduration", val);
            }

            return parameters;
        }
    }
}
