/*
 * Spawns an arena prop that runs from the caster toward an end point given at trigger time, either
 * as one stretched object or as a stretched parent filled with tile children. Init reads the
 * placement type, prop size, tile delay and tile asset once from the effect's parameters. Trigger
 * checks the end point and then picks a path: the stretched path scales the prop's z axis by the
 * flat distance to the end point, and the tiled path does the same but then adds tiles one by one
 * in a coroutine, waiting between them.
 */
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Creates a pre-aimed arena prop from the source character's position to a specified target.
    /// </summary>
    public class SpawnArenaPropLineAttackEffect : SpawnArenaPropAttackEffect
    {
        private PlacementType m_placementType;
        private float m_propSize, m_tileSize;
        private float m_tileDelay;
        private GameObject m_tileAsset;

        public SpawnArenaPropLineAttackEffect() : base() { }

        public enum PlacementType { Stretched, Tiled }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            m_propSize = GetEnumFromParameters("PlacementType", out m_placementType, PlacementType.Stretched, balancingData.Parameters);
            // Prop size is the divisor for the z scale in SpawnStretchedArenaProp, so zero or
            // negative values are logged and replaced with 1 rather than used.
            if(m_propSize <= 0f)
            {
                DIContainer.Logger.Error(GetType(), "Specified invalid prop size of " + m_propSize + ", using 1.0!");
                m_propSize = 1f;
            }
            // A missing delay defaults to 1 second between tiles; a configured value of zero or
            // less makes the coroutine place every tile in the same frame.
            if (!TryGetFloatFromParameters("TileDelay", out m_tileDelay, balancingData.Parameters)) m_tileDelay = 1f;

            if (m_placementType == PlacementType.Tiled)
            {
                // An empty or missing path leaves the tile asset null; in that case the tile size
                // is never read.
                if (!TryGetStringFromParameters("TileAsset", out var path, balancingData.Parameters) || string.IsNullOrEmpty(path)) m_tileAsset = null;
                else
                {
                    m_tileAsset = DIContainer.GetAssetProvider("AssetProviderArenaProps").GetObject(path) as GameObject;
                    // The tile size is stored under a key built from the asset path, so each tile
                    // asset can carry its own size; a missing or non-positive size falls back to
                    // 1.
                    if (!TryGetFloatFromParameters("TileAsset:" + path, out m_tileSize, balancingData.Parameters) || m_tileSize <= 0f)
                    {
                        DIContainer.Logger.Error(GetType(), "Specified invalid tile size of " + m_tileSize + ", using 1.0!");
                        m_tileSize = 1f;
                    }
                }
                // A missing tile asset is only logged here; the coroutine checks again on every
                // trigger and spawns nothing.
                if (m_tileAsset == null) DIContainer.Logger.Error(GetType(), "No valid tile asset was specified to create an arena prop line!");
            }
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger)) return false;

            // The caller must put a Vector3 under "endpoint"; any other type, or no entry, aborts
            // before anything is spawned.
            if (!parameters.TryGetValue("endpoint", out object objEnd) || !(objEnd is Vector3))
            {
                DIContainer.Logger.Error(GetType(), "No line end point defined, unable to spawn.");
                return false;
            }

            switch(m_placementType)
            {
                // Tiles are placed over time in a coroutine on the caster, so Trigger returns true
                // before the line is complete.
                case PlacementType.Tiled: { Character.StartCoroutine(SpawnTiledArenaProp(Character.transform, (Vector3)objEnd)); break; }
                default: { SpawnStretchedArenaProp(Character.transform, (Vector3)objEnd); break; }
            }
            return true;
        }

        private System.Collections.IEnumerator SpawnTiledArenaProp(Transform target, Vector3 endPoint)
        {
            if (m_tileAsset == null)
            {
                DIContainer.Logger.Error(GetType(), "Not spawning arena prop line because the tile asset is missing, please specify a valid one in the effect's parameters.");
                yield break;
            }

            // The stretched prop becomes the parent of every tile, so tile scale and position
            // below are in the parent's stretched local space.
            GameObject obj = SpawnStretchedArenaProp(target, endPoint);
            if (obj == null) yield break;

            ArenaProp prop = obj.GetComponent<ArenaProp>();

            Vector3 direction = endPoint - obj.transform.position;
            direction.y = 0f;
            float distance = direction.magnitude;
            // The tile count rounds up. For example, a flat distance of 5.5 with a tile size of 2
            // gives 2.75 and then 3 tiles; a distance of 0 gives no tiles.
            int amount = Mathf.CeilToInt(distance / m_tileSize);

            for (int i = 0; i < amount; i++)
            {
                GameObject tile = GameObject.Instantiate(m_tileAsset);
                tile.name = "Tile " + i + " (" + tile.name.Replace("(Clone)", string.Empty) + ")";
                tile.transform.SetParent(obj.transform);
                tile.transform.localEulerAngles = Vector3.zero;
                // Each tile takes 1/amount of the parent's local z length. With 3 tiles and a tile
                // size of 2, tiles sit at local z 0, 0.667 and 1.333, before the parent's z scale
                // applies.
                tile.transform.localScale = new Vector3(1f, 1f, 1f / amount);
                tile.transform.localPosition = new Vector3(0f, 0f, i * m_tileSize * (1f / amount));

                ColliderPiece collider = tile.GetComponent<ColliderPiece>();
                // Tile colliders forward trigger enter and stay events to the parent prop, so hits
                // on any tile act on the one prop.
                if (collider != null && prop != null) collider.SetActions(prop.OnTriggerEnter, prop.OnTriggerStay, null);                
                PELVAVIO.Combat.ArenaProps.ArenaPropTile propTile = tile.GetComponent<PELVAVIO.Combat.ArenaProps.ArenaPropTile>();
                // Prefabs without an ArenaPropTile get one added, so every tile can be registered
                // with the prop.
                if (propTile == null) propTile = tile.AddComponent<PELVAVIO.Combat.ArenaProps.ArenaPropTile>();
                prop.AddTile(propTile);

                // The wait also runs after the last tile, so the coroutine ends one delay after
                // the final placement.
                if (m_tileDelay > 0f) yield return new WaitForSeconds(m_tileDelay);
            }
        }

        private GameObject SpawnStretchedArenaProp(Transform target, Vector3 endPoint)
        {
            GameObject obj = SpawnArenaProp(target, false, m_participant);

            if (obj == null) return null;
            // Height is ignored, so only the horizontal distance to the end point stretches the
            // prop.
            Vector3 direction = endPoint - obj.transform.position;
            direction.y = 0f;
            float distance = direction.magnitude;

            Vector3 scale = obj.transform.localScale;
            // Only z is changed, and x and y keep the spawned scale. For example, a distance of 8
            // with a prop size of 2 gives a z scale of 4.
            scale.z = distance / m_propSize;

            obj.transform.localScale = scale;
            return obj;
        }
    }
}
