/*
 * Splits a shot into prop clones rather than character copies. Init reads the prop name from the
 * "Prop" parameter, using an empty string when it is missing. CreateMirrorImages spawns one prop
 * per split slot, fanned by m_splitAngle around the move direction, and skips the middle slot,
 * which the original keeps. Each clone is built from a participant record at the character's
 * level, pushed along its rotated direction, parented under the arena prop root and turned to face
 * its horizontal speed.
 */
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class PropMirrorAttackBehaviour : MirrorAttackBehaviour
    {
        string m_propNameId;

        /// <summary>
        /// Every successfully created clone is added here; nothing in this class removes entries.
        /// </summary>
        List<ArenaProp> m_createdProps = new List<ArenaProp>();

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            if(!skillBalancing.Parameters.TryGetValue("Prop", out m_propNameId))
                m_propNameId = string.Empty;

            return this;
        }

        protected override void CreateMirrorImages()
        {
            // An empty name, including a missing "Prop" parameter, logs an error and creates no
            // clones.
            if (string.IsNullOrEmpty(m_propNameId))
            {
                DIContainer.Logger.Error(GetType(), "No valid prop specified, unable to create mirror images!");
                return;
            }

            var participant = new CombatParticipantSharedDataObject();
            participant.NameId = m_propNameId;
            participant.PartType = ParticipantType.Prop;
            participant.Level = CharacterController.Level;
            participant.Defeated = false;

            // Start angle centres the fan: with 3 splits at 30 the slots are -30, 0 and 30; with 4
            // they are -45, -15, 15 and 45.
            float angle = -(m_splitAmount / 2f - 0.5f) * m_splitAngle;

            // Index of the middle slot that is skipped: 1 for 3 splits (0°), 2 for 4 splits (15°).
            int remainder = Mathf.FloorToInt(m_splitAmount / 2f);
            
            for (int i = 0; i < m_splitAmount; i++)
            {
                if (i == remainder)
                {   //this slot is taken by the original prop, so no clone is created for it
                    continue;
                }

                ///////////////CREATION
                CreateSingleMirrorProp(participant, angle + i * m_splitAngle);
            }

            //deal with the separation of the not created / destroyed original prop
            //rotate the tunnel LAST / original one
            if (m_splitAmount % 2 == 0)
                CharacterController.MoveSpeed = CalculateDirectionWithDelta(CharacterController.MoveSpeed, Vector3.up, angle + remainder * m_splitAngle);
        }
        
        /// <summary>
        /// A failed creation is logged and skipped, so fewer clones than slots can exist and the
        /// failed one is not recorded.
        /// </summary>
        protected void CreateSingleMirrorProp(CombatParticipantSharedDataObject participant, float angle)
        {
            //Create tunnel clone
            ArenaProp clone = CombatArenaPropFactory.CreateArenaProp(participant, CharacterController.gameObject);

            if (clone == null)
            {
                DIContainer.Logger.Error(GetType(), "Unable to create prop '" + participant.NameId + "', mirror image not created!");
                return;
            }
            m_createdProps.Add(clone);

            ///////////////ADD FORCE
            clone.ApplyForce(CalculateDirectionWithDelta(CharacterController.MoveSpeed, Vector3.up, angle));

            ///////////////MOVE
            clone.transform.SetParent(m_coreGame.GetArenaPropRoot());
            // Position and scale are set after ApplyForce, so the push does not depend on where
            // the clone was first placed.
            clone.transform.position = CharacterController.transform.position;
            clone.transform.localScale = Vector3.one;

            ///////////////ROTATE
            Vector3 tunnelSpeed = clone.CurrentSpeed.normalized;
            tunnelSpeed.y = 0;
            clone.transform.rotation = Quaternion.LookRotation(tunnelSpeed);
        }
    }
}
