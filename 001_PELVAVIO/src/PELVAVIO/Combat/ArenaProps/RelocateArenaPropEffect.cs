/*
 * Teleports whatever touches this prop to another prop carrying the "Relocate" hit effect, keeping
 * its speed but turning it along the exit prop's forward vector. Hit measures which side of the
 * entry prop the object was on, moves it onto the exit prop, realigns its velocity and nudges it
 * out along the exit's forward axis, reversed if it came from behind. Characters also get their
 * push or move speed redirected and a collision pass at the exit point through UpdateCollision.
 * Objects with ArenaPropMoveable only have their speed and position changed. Init must run before
 * Hit, since UpdateCollision uses the game reference cached there.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    public class RelocateArenaPropEffect : EmptyArenaPropEffect
    {
        /// <summary>
        /// Cached by Init and used only by UpdateCollision; Hit looks the game up again on its own.
        /// </summary>
        private CoreGamePlayBase m_coreGame;

        public override void Init(ArenaProp prop, float damage, int level)
        {
            base.Init(prop, damage, level);
            m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        }

        public override void Hit(GameObject character)
        {
            m_lastTargets.Clear();

            if (character == null)
            {
                return;
            }
            // The target is recorded before the exit lookup, so it stays in m_lastTargets even
            // when no second teleporter is found and nothing moves.
            m_lastTargets.Add(new ArenaPropEffectTarget(character, 0f, GetCollisionPoint(character, m_prop.transform.position)));

            var coreGamePlay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

            if (coreGamePlay == null)
            {
                DebugLog.Log("could not get CoreGamePlayBase");
                return;
            }
            var otherTeleport = coreGamePlay.GetArenaPropWithHitEffect("Relocate", m_prop);

            if (otherTeleport == null)
            {
                DebugLog.Log("Could not find other teleporter");
                return;
            }

            // Signed distance along the entry prop's forward axis, taken before the move; negative
            // means the object came in from behind. Example: entry at the origin facing +z,
            // character at (0,0,-1), so dist is -1 and the object leaves the exit backwards.
            Vector3 n = character.transform.position - m_prop.transform.position;
            float dist = Vector3.Dot(n, m_prop.GetForwardVector());

            DIContainer.GetAudioManager().PlayFromAsset("Combat_ArenaProp_Teleporter_Teleport", character, 1f, 0f);

            BaseCharacterController characterController = character.GetComponent<BaseCharacterController>();
            if (characterController != null)
            {
                // Collision is updated at the exit prop's position, before the Translate below
                // offsets the character.
                SetNewPosition(character, otherTeleport);
                UpdateCollision(characterController);

                Vector3 forward = otherTeleport.GetForwardVector();
                // Only one speed is redirected: the push speed while a push runs, otherwise the
                // move speed. The magnitude is kept and the direction becomes the exit's forward
                // vector.
                bool isPushed = characterController.MovementBehaviour != null && characterController.MovementBehaviour.IsPushRunning;
                if (isPushed)
                {
                    characterController.PushSpeed = forward * characterController.PushSpeed.magnitude;
                }
                else
                {
                    characterController.MoveSpeed = forward * characterController.MoveSpeed.magnitude;
                }

                // Read after the speed was redirected. A stationary character is moved a fixed 1
                // unit, a moving one two capsule radii, so a radius of 0.4 gives 0.8 units.
                bool hasMovement = characterController.CurrentSpeed.magnitude > 0;

                // Coming from behind, the redirected speed is turned 180 degrees around the y axis
                // and the object is placed on the back side of the exit, so it keeps travelling
                // the way it entered relative to the prop.
                if (dist < 0)
                {
                    if (isPushed)
                    {
                        characterController.PushSpeed = Quaternion.Euler(0, 180, 0) * characterController.PushSpeed;
                    }
                    else
                    {
                        characterController.MoveSpeed = Quaternion.Euler(0, 180, 0) * characterController.MoveSpeed;
                    }
                    character.transform.Translate(-forward * (hasMovement ? characterController.GetCapsuleCollider().radius * 2 : 1), Space.World);
                }
                else
                {
                    character.transform.Translate(forward * (hasMovement ? characterController.GetCapsuleCollider().radius * 2 : 1), Space.World);
                }
            }
            else
            {
                ArenaPropMoveable moveable = character.GetComponent<ArenaPropMoveable>();
                if (moveable != null)
                {
                    SetNewPosition(character, otherTeleport);
                    // Moveable props follow the same side rule as characters but are always offset
                    // by exactly one unit and get no collision pass.
                    moveable.SetSpeed(otherTeleport.GetForwardVector() * moveable.GetSpeed().magnitude);

                    if (dist < 0)
                    {
                        moveable.SetSpeed(Quaternion.Euler(0, 180, 0) * moveable.GetSpeed());
                        character.transform.Translate(-otherTeleport.GetForwardVector(), Space.World);
                    }
                    else
                    {
                        character.transform.Translate(otherTeleport.GetForwardVector(), Space.World);
                    }
                }
            }
        }

        private void SetNewPosition(GameObject character, ArenaProp otherTeleport)
        {
            // Rotation is copied too, so the object ends up facing the way the exit prop does.
            character.transform.localEulerAngles = otherTeleport.transform.localEulerAngles;
            character.transform.position = otherTeleport.transform.position;
        }

        private void UpdateCollision(BaseCharacterController character)
        {
            // Every enemy and every non-trigger prop within one capsule radius of the new position
            // is handed to the character's attack behaviour as if it had been struck, so overlaps
            // at the exit are handled like collisions.
            List<BaseCharacterController> characterControllers = m_coreGame.GetAllEnemiesWithinDistance(character.transform.position, character.GetCapsuleCollider().radius, true);

            foreach (BaseCharacterController otherCharacter in characterControllers)
            {
                UpdateSpecificCollision(character, otherCharacter.transform, otherCharacter.GetCapsuleCollider());
            }

            List<ArenaProp> props = m_coreGame.GetAllArenaPropsWithinDistance(character.transform.position, character.GetCapsuleCollider().radius, null);

            foreach (ArenaProp prop in props)
            {
                Collider coll = prop.GetCollider();
                if (coll == null || coll.isTrigger)
                {
                    continue;
                }
                UpdateSpecificCollision(character, prop.transform, prop.GetCollider());
            }
        }

        private void UpdateSpecificCollision(BaseCharacterController character, Transform target, Collider collider)
        {
            // The character itself can appear in the search results and is skipped.
            if (character.transform == target)
            {
                return;
            }

            // A synthetic hit: the point is the other object's centre, the normal points from it
            // toward the character, and the distance is the gap between their centres.
            RaycastHitInfo raycastHitInfo = new RaycastHitInfo();
            raycastHitInfo.point = target.position;
            raycastHitInfo.normal = (character.transform.position - target.position).normalized;
            raycastHitInfo.distance = (character.transform.position - target.position).magnitude;
            raycastHitInfo.collider = collider;
            raycastHitInfo.transform = target;

            character.AttackBehaviour.UpdateCollision(raycastHitInfo);
        }
    }
}
