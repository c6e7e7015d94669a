using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Character behaviour where pigs drop piles of rubbles from the ceiling.
    /// </summary>
    public class PigDropRubbleBehaviour : AffectSelfBehaviour
    {
        /// <summary>
        /// Null when no "Rubble" parameter is set; Execute then does nothing.
        /// </summary>
        private GameObject m_rubblePrefab;
        private AssetControllerAnchor m_spawnAnchor;

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            m_rubblePrefab = null;
            // This default is overwritten by TryGetValue, so without a "Rubble" parameter no
            // prefab is loaded.
            string rubbleName = "ArenaProp_Rubble";
            if (skillBalancing.Parameters.TryGetValue("Rubble", out rubbleName))
            {
                m_rubblePrefab = DIContainer.GetAssetProvider("AssetProviderArenaProps").GetObject(rubbleName) as GameObject;
            }

            if (!this.TryGetEnumFromParameters<AssetControllerAnchor>("SpawnAnchor", out m_spawnAnchor, skillBalancing.Parameters))
            {
                // Rubble falls from the top anchor unless the skill names a different one.
                m_spawnAnchor = AssetControllerAnchor.AnchorTop;
            }

            return this;
        }

        /// <summary>
        /// Executes the preparation of all things and flags, but does not start executing asset controller events, effects or animation.
        /// </summary>
        /// <param name="speed">Speed of the Player.</param>
        /// <param name="lastAttackInTurn">Flag whether this is the last Action in this turn.</param>
        /// <param name="parameters">Additional parameters to execute this behaviour.</param>
        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            // Without a prefab the whole behaviour is skipped, including the base effects and
            // animations.
            if (m_rubblePrefab == null)
            {
                yield break;
            }

            yield return m_coreGame.StartCoroutine(base.Execute(speed, lastAttackInTurn, parameters));
        }

        protected override void AffectTarget(Dictionary<string, object> parameters)
        {
            // Rubble spawns at the anchor on the attacking pig itself, not on the target.
            GameObject rubble  = SpawnRubble(m_rubblePrefab, CharacterController.GetAssetController().GetAnchor(m_spawnAnchor, true).position);
            // The force component is optional; without it the rubble only falls under physics.
            var applyForce = rubble.GetComponent<ApplyForceToRigidbody>();
            if (applyForce != null)
            {
                applyForce.ApplyForce();
            }
        }

        private GameObject SpawnRubble(GameObject prefab, Vector3 position)
        {
            GameObject spawnedProp = GameObject.Instantiate(prefab);
            // Removes the Unity clone suffix so the prop keeps its prefab name.
            spawnedProp.name = spawnedProp.name.Replace("(Clone)", string.Empty);
            spawnedProp.transform.SetParent(m_coreGame.GetArenaPropRoot());
            // The anchor's world position is assigned as a local position under the arena prop
            // root, so both match only if that root sits at the origin.
            spawnedProp.transform.localPosition = position;
            spawnedProp.transform.localScale = Vector3.one;

            // Registered with the core game, which is then responsible for the rubble piece.
            m_coreGame.AddRubble(spawnedProp.GetComponent<RubblePiece>());

            return spawnedProp;
        }
    }
}
