/*
 * A throw variant in which each projectile carries a prop generated from a loot table; when the
 * projectile lands, the prop bounces to a free arena spot and is released there. Execute generates
 * the prop list before running the base throw, and each SpawnProjectile takes one entry and
 * attaches a deactivated ArenaProp to the newest projectile. Init wraps the base end action:
 * landing calls BounceToBattlefield, which reserves space, tweens the projectile to the spot,
 * frees the prop and then runs the previous action (FinishMotion). m_spawnedProps maps each
 * projectile to its prop from spawn until the prop is released.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class PigThrowNewPropAttackBehaviour : PigThrowAttackBehaviour
    {
        #region members

        protected string m_lootTableName;
        protected int m_spawnAmount;
        protected float m_minBounceRadius = 0f;
        protected float m_maxBounceRadius = 0f;
        protected float m_finalForce = 0f;

        protected List<LootDropResult> m_propsToSpawn = null;
        protected Dictionary<GameObject, ArenaProp> m_spawnedProps = null;
        protected Action<GameObject> m_bounceEndAction = null;

        #endregion members

        #region public API

        /// <summary>
        /// Base Init runs first so m_motionEndAction holds FinishMotion before it is swapped; this
        /// returns itself rather than the base result.
        /// </summary>
        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            // Kept so the bounce can hand back to normal projectile removal and finishing.
            m_bounceEndAction = m_motionEndAction;
            m_motionEndAction = BounceToBattlefield;

            if (!skillBalancing.Parameters.TryGetValue("Props", out m_lootTableName)) {
                m_lootTableName = string.Empty;
            }
            string amountTmp = string.Empty;
            // Missing or unparsable values use defaults: one prop, zero radii, no landing push.
            if (!skillBalancing.Parameters.TryGetValue("Amount", out amountTmp) || !int.TryParse(amountTmp, out m_spawnAmount)) {
                m_spawnAmount = 1;
            }
            if (!skillBalancing.Parameters.TryGetValue("MinBounceRadius", out amountTmp) || !float.TryParse(amountTmp, out m_minBounceRadius)) {
                m_minBounceRadius = 0f;
            }
            if (!skillBalancing.Parameters.TryGetValue("MaxBounceRadius", out amountTmp) || !float.TryParse(amountTmp, out m_maxBounceRadius)) {
                // Without a maximum the bounce radius is fixed, e.g. "MinBounceRadius" = "2" alone
                // gives 2 to 2.
                m_maxBounceRadius = m_minBounceRadius;
            }
            if (!skillBalancing.Parameters.TryGetValue("LandingPushForce", out amountTmp) || !float.TryParse(amountTmp, out m_finalForce)) {
                m_finalForce = 0f;
            }

            m_spawnedProps = new Dictionary<GameObject, ArenaProp>();

            return this;
        }

        /// <summary>
        /// Without a loot table or any generated loot it logs and ends without throwing anything.
        /// </summary>
        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            // clear packages from old throws
            m_spawnedProps.Clear();

            // if no loot table given can't proceed!
            if (string.IsNullOrEmpty(m_lootTableName)) {
                DIContainer.Logger.Error(this.GetType(), "No loot table specified for PigThrowNewPropAttack behaviour! Unable to execute.");
                yield break;
            }

            // generate the props that will be spawned during the throw
            LootDropTable loot = new LootDropTable();
            loot.Amount = m_spawnAmount;
            loot.NameId = m_lootTableName;
            List<Requirement> requirements = new List<Requirement>();
            // Loot is generated at the character's level; the requirements output is not used.
            m_propsToSpawn = DIContainerLogic.LootService.GenerateLoot(new List<LootDropTable> { loot }, CharacterController.Level, DIContainer.Player, out requirements);
            if (m_propsToSpawn == null || m_propsToSpawn.Count <= 0) {
                DIContainer.Logger.Error(this.GetType(), "Specified loot table generated no elements, spawning and throwing nothing.");
                yield break;
            }

            // continue normal execution
            yield return m_coreGame.StartCoroutine(base.Execute(speed, lastAttackInTurn, parameters));
        }

        /// <summary>
        /// Base SpawnProjectile appends to m_throwObjects, so the last entry is the one just
        /// created.
        /// </summary>
        public override void SpawnProjectile()
        {
            base.SpawnProjectile();
            if (m_throwObjects == null || m_throwObjects.Count < 1) {
                return;
            }
            GameObject sack = m_throwObjects[m_throwObjects.Count - 1];
            SpawnArenaProp(sack);
        }

        #endregion public API

        #region pig throw new prop API
        
        /// <summary>
        /// Takes the first remaining loot entry; once entries run out, projectiles fly empty and
        /// land through the plain end action.
        /// </summary>
        private void SpawnArenaProp(GameObject projectile)
        {
            // check if there still are props to spawn left
            if (m_propsToSpawn == null || m_propsToSpawn.Count < 1) {
                return;
            }

            // spawn the dummy object
            CombatParticipantSharedDataObject dataObject = new CombatParticipantSharedDataObject();
            dataObject.NameId = m_propsToSpawn[0].NameId;
            dataObject.PartType = ParticipantType.Prop;
            dataObject.Level = CharacterController.Level;
            m_propsToSpawn.RemoveAt(0);
            ArenaProp arenaProp = CombatArenaPropFactory.CreateArenaProp(dataObject, CharacterController.gameObject);
            m_spawnedProps.Add(projectile, arenaProp);
            // Deactivated and zeroed in local space so the prop rides inside the projectile
            // without acting on the arena.
            m_spawnedProps[projectile].Deactivate();
            m_spawnedProps[projectile].transform.SetParent(projectile.transform);
            m_spawnedProps[projectile].transform.localPosition = Vector3.zero;
            m_spawnedProps[projectile].transform.localEulerAngles = Vector3.zero;
            m_spawnedProps[projectile].transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Projectiles without a prop skip the bounce and go straight to the previous end action.
        /// </summary>
        private void BounceToBattlefield(GameObject projectile)
        {
            if (!m_spawnedProps.ContainsKey(projectile)) {
                if (m_bounceEndAction != null) {
                    m_bounceEndAction(projectile);
                }
                return;
            }
            // calculate position where object will land
            Vector3 bouncePosition = Vector3.zero;
            // Tries a free spot in a 60-degree cone along world forward between the bounce radii,
            // then any free spot within 50 of the world origin, and otherwise uses the pig's own
            // position.
            if (!m_coreGame.GetUnoccupiedPositionWithinCone(projectile.transform.position, Vector3.forward, 60f, 
                        m_minBounceRadius, m_maxBounceRadius, m_spawnedProps[projectile].GetColliderRadius(), out bouncePosition)
                    && !m_coreGame.GetUnoccupiedPosition(Vector3.zero, 50f, m_spawnedProps[projectile].GetColliderRadius(), out bouncePosition))
            {
                bouncePosition = CharacterController.transform.position;
            }
            // Landing is flattened to ground height and the prop faces the horizontal travel
            // direction.
            bouncePosition.y = 0f;
            Vector3 touchdownDirection = bouncePosition - projectile.transform.position;
            touchdownDirection.y = 0f;
            m_spawnedProps[projectile].transform.rotation = Quaternion.LookRotation(touchdownDirection.normalized);

            // reserve bounce off position 
            string reservationKey = System.Guid.NewGuid().ToString();
            // A fresh key reserves the landing area for the flight so other placements avoid it;
            // EndBounce frees it.
            m_coreGame.SpaceManager.Reserve(reservationKey, bouncePosition, m_spawnedProps[projectile].GetColliderRadius());

            // animate the projectile to the determined spot
            m_coreGame.StartCoroutine(BounceMotion(projectile, bouncePosition, (GameObject obj) => { EndBounce(obj, reservationKey); }));
        }

        /// <summary>
        /// With both transforms null the tween moves by the offset alone, so m_EndOffset is the
        /// displacement from the current position.
        /// </summary>
        private IEnumerator BounceMotion(GameObject projectile, Vector3 destination, Action<GameObject> endAction)
        {
            CHMotionTween tween = projectile.GetComponent<CHMotionTween>();
            if (tween == null) {
                yield break;
            }

            tween.m_StartTransform = null;
            tween.m_EndTransform = null;
            tween.m_EndOffset = destination - projectile.transform.position;
            tween.Play();
            // Waits on IsPlaying, unlike the base motion, which waits for the tween's Duration.
            yield return new WaitWhile(() => { return tween.IsPlaying; });

            if (endAction != null) {
                endAction(projectile);
            }
        }

        /// <summary>
        /// The prop is released before the reservation is freed and before the previous end action
        /// may remove the projectile.
        /// </summary>
        private void EndBounce(GameObject projectile, string spaceKey)
        {
            FinalizeProp(projectile);
            m_coreGame.SpaceManager.Free(spaceKey);

            // finish the bounce
            if (m_bounceEndAction != null) {
                m_bounceEndAction(projectile);
            }
        }

        /// <summary>
        /// Expects an entry in m_spawnedProps; BounceToBattlefield only reaches this path when one
        /// exists.
        /// </summary>
        private void FinalizeProp(GameObject projectile)
        {
            ArenaProp prop = m_spawnedProps[projectile];

            // set the prop free
            prop.transform.SetParent(m_coreGame.GetArenaPropRoot());
            // Keeps the horizontal position and yaw while clearing height and tilt.
            prop.transform.localPosition = new Vector3(prop.transform.localPosition.x, 0f, prop.transform.localPosition.z);
            prop.transform.localEulerAngles = new Vector3(0f, prop.transform.localEulerAngles.y, 0f);
            prop.transform.localScale = Vector3.one;
            m_coreGame.AddArenaProp(prop);

            // activate it
            prop.Activate();

            // apply final force
            if (m_finalForce > 0f) {
                // Pushes along the prop's facing, which BounceToBattlefield set to the travel
                // direction.
                prop.ApplyForce(prop.transform.forward * m_finalForce);
            }

            // remove from list of spawned props
            m_spawnedProps.Remove(projectile);
        }

        #endregion pig throw new prop API
    }

    /// <summary>
    /// Plain container of references for one throw, with no behaviour of its own.
    /// </summary>
    public class PigThrowData
    {
        public PigCharacterController m_Pig = null;
        public GameObject m_ThrowContainer = null;
        public Transform m_Target = null;
        public Transform m_Anchor = null;
        public Vector3 m_BounceOffPosition;
        public string m_SpaceReservationKey;
    }
}
