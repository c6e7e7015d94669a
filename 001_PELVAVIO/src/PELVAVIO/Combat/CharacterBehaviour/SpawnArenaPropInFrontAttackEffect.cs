/*
 * Spawns the configured arena prop just in front of the effect's character, searching outward for
 * a free spot and destroying the prop if none is found. Setup comes from
 * SpawnArenaPropAttackEffect, but this path ignores the base spawn cap, scale, custom height and
 * ParentToTarget, and always parents to the arena prop root. The prop is first created at the
 * character and sized from its collider. It is then moved to the first position that
 * CoreGamePlayBase reports as unoccupied, and on success the character may turn to face it.
 */
using System.Collections.Generic;

using UnityEngine;

using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class SpawnArenaPropInFrontAttackEffect : SpawnArenaPropAttackEffect
    {
        /// <summary>
        /// Set by the mere presence of a TurnTowards key; its value is not read.
        /// </summary>
        private bool m_turnTowardsProp;

        public SpawnArenaPropInFrontAttackEffect()
        {
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            m_turnTowardsProp = balancingData.Parameters.ContainsKey("TurnTowards");
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if(!CanTrigger(trigger))
            {
                return false;
            }

            SpawnArenaPropInFront();

            return true;
        }

        protected void SpawnArenaPropInFront()
        {
            Vector3 position = Character.transform.position;

            CoreGamePlayBase gamePlay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            GameObject spawnedProp = null;
            
            ArenaPropBalancingData balancing = DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingData(m_participant.NameId) as ArenaPropBalancingData;
            if (balancing != null)
            {
                ArenaProp prop = CombatArenaPropFactory.CreateArenaProp(m_participant, Character.gameObject);
                // Added directly to the arena prop list, not through AddArenaProp as in the base
                // class.
                gamePlay.GetArenaPropList().Add(prop);

                prop.transform.SetParent(gamePlay.GetArenaPropRoot());
                prop.transform.localPosition = position;
                
                prop.transform.localEulerAngles = (m_fixedRotation ? Character.transform.localEulerAngles : new Vector3(m_participant.Rotation.X, m_participant.Rotation.Y, m_participant.Rotation.Z));

                if(m_colliderDeactivationTimer > 0.0f)
                {
                    prop.DeactivateForTimeIntervall(m_colliderDeactivationTimer);
                }
                
                spawnedProp = prop.gameObject;
            }
            else
            {
                spawnedProp = DIContainer.GetAssetProvider("AssetProviderArenaProps").GetObject(m_participant.NameId) as GameObject;
                if (spawnedProp == null)
                {
                    return;
                }

                spawnedProp = GameObject.Instantiate(spawnedProp);

                spawnedProp.name = spawnedProp.name.Replace("(Clone)", string.Empty);
                spawnedProp.transform.SetParent(gamePlay.GetArenaPropRoot());
                spawnedProp.transform.localPosition = position;
                spawnedProp.transform.localEulerAngles = (m_fixedRotation ? Character.transform.localEulerAngles : new Vector3(m_participant.Rotation.X, m_participant.Rotation.Y, m_participant.Rotation.Z));
                gamePlay.AddRubble(spawnedProp.GetComponent<RubblePiece>());
            }

            // With FixedRotation, a pig's prop is turned a further 180 degrees around y from the
            // copied angles.
            if (m_fixedRotation && Character is PigCharacterController)
            {
                Vector3 rot = spawnedProp.transform.localEulerAngles;
                rot.y -= 180f;
                spawnedProp.transform.localEulerAngles = rot;
            }
            
            // minDist is the distance from the character's centre at which the prop's edge meets
            // the character's capsule. A capsule radius of 0.5 and a box 2 wide and 1 deep give
            // propSize 1 and minDist 1.5.
            float propSize   = GetColliderSize(spawnedProp) * 0.5f;
            float minDist    = Character.GetCapsuleCollider().radius + propSize;
            Vector3 moveDir  = Character.transform.forward.normalized;

            // Probes straight ahead first, then left and right at 10, 20 and on up to 170 degrees
            // around the vertical axis, 35 positions in all. The first position reported free is
            // used.
            if (gamePlay.GetUnoccupiedPosition(Character.transform.position + moveDir * minDist, 0.0f, propSize, out position))
            {
                spawnedProp.transform.localPosition = position;
                TurnCharacterTowardsProp(Character, spawnedProp.transform);
                return;
            }
            else
                for (float a = 10.0f; a < 180.0f; a += 10.0f)
                {
                    if (gamePlay.GetUnoccupiedPosition(Character.transform.position + Quaternion.AngleAxis(a, Vector3.up) * moveDir * minDist, 0.0f, propSize, out position))
                    {
                        spawnedProp.transform.localPosition = position;
                        TurnCharacterTowardsProp(Character, spawnedProp.transform);
                        return;
                    }

                    if (gamePlay.GetUnoccupiedPosition(Character.transform.position + Quaternion.AngleAxis(-a, Vector3.up) * moveDir * minDist, 0.0f, propSize, out position))
                    {
                        spawnedProp.transform.localPosition = position;
                        TurnCharacterTowardsProp(Character, spawnedProp.transform);
                        return;
                    }
                }

            // No free position was found within the sweep, so the prop is destroyed.
            Object.Destroy(spawnedProp);
        }

        /// <summary>
        /// Footprint width: the diameter for capsules and spheres, or the larger of a box's x and
        /// z. Any other collider, or none, gives 0, so only the character's radius sets the
        /// distance.
        /// </summary>
        private float GetColliderSize(GameObject obj)
        {
            Collider collider = obj.GetComponent<Collider>();
            if (collider is CapsuleCollider)
            {
                return (collider as CapsuleCollider).radius * 2f;
            }
            else if (collider is SphereCollider)
            {
                return (collider as SphereCollider).radius * 2f;
            }
            else if (collider is BoxCollider)
            {
                BoxCollider box = collider as BoxCollider;
                return box.size.x > box.size.z ? box.size.x : box.size.z;
            }

            return 0f;
        }

        /// <summary>
        /// Turns only when TurnTowards was set, starting the character's RotateToDirection
        /// coroutine toward the prop's direction.
        /// </summary>
        private void TurnCharacterTowardsProp(BaseCharacterController character, Transform prop)
        {
            if (!m_turnTowardsProp)
            {
                return;
            }

            Quaternion from = Quaternion.LookRotation((prop.position - character.transform.position).normalized);
            character.StartCoroutine(character.RotateToDirection(from, 0.2f, "default"));
        }
    }
}
