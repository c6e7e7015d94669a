/*
 * Decides whether a spot is blocked for wandering. It collects avoidance shapes from enemies and
 * arena props found within 20 units of the world origin, drops those carrying excluded tags, and
 * asks each remaining shape whether a circle of the given size overlaps it. The raycast overload
 * only checks the hit collider's TagHandler. m_coreGame is fetched in Start, so the position
 * overloads depend on Start having run first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat
{
    public class WanderAvoidanceHandler : MonoBehaviour
    {
        [SerializeField] private List<string> m_ignoredTags = new List<string>();

        private CoreGamePlayBase m_coreGame = null;

        void Start()
        {
            m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        }

        public bool CheckCollision(RaycastHit hit)
        {
            return CheckCollision(hit, this.m_ignoredTags);
        }

        /// <summary>
        /// Returns true, meaning the hit blocks, when the collider has no TagHandler or carries
        /// none of the ignored tags.
        /// </summary>
        public bool CheckCollision(RaycastHit hit, List<string> ignoredTags)
        {
            TagHandler tagHandler = hit.collider.gameObject.GetComponent<TagHandler>();
            if (tagHandler == null)
                return true;

            return !(tagHandler.HasAtLeastOneTag(ignoredTags));
        }

        public bool CheckCollision(Vector3 position, float size)
        {
            return CheckCollision(position, size, this.m_ignoredTags);
        }

        /// <summary>
        /// Returns true as soon as any remaining shape intersects; with no shapes it returns false.
        /// </summary>
        public bool CheckCollision(Vector3 position, float size, List<string> tags)
        {
            List<WanderAvoidanceShape> shapes = GetAllShapesWithoutTag(tags, null);
            foreach(WanderAvoidanceShape shape in shapes)
            {
                if (!shape.Intersects(position, size))
                    continue;
                return true;
            }

            return false;
        }


        /// <summary>
        /// Passing null for self excludes no character. A shape is removed only if its own
        /// GameObject has a TagHandler with a matching tag.
        /// </summary>
        private List<WanderAvoidanceShape> GetAllShapesWithoutTag(List<string> tags, GameObject self)
        {
            List<WanderAvoidanceShape> wanderAvoidanceShapes = new List<WanderAvoidanceShape>();
            WanderAvoidanceShape wanderAvoidanceShape = null;

            List<BaseCharacterController> baseCharacterControllers = m_coreGame.GetAllEnemiesWithinDistance(Vector3.zero, 20f, false);
            foreach(BaseCharacterController character in baseCharacterControllers)
            {
                if (character == null || character.gameObject == self)
                    continue;
                
                wanderAvoidanceShape = character.GetAssetController().GetComponent<WanderAvoidanceShape>();
                if (wanderAvoidanceShape != null)
                    wanderAvoidanceShapes.Add(wanderAvoidanceShape);
            }

            List<ArenaProp> arenaProps = m_coreGame.GetAllArenaPropsWithinDistance(Vector3.zero, 20f, null);
            foreach(ArenaProp arenaProp in arenaProps)
            {
                if (arenaProp == null)
                    continue;

                wanderAvoidanceShape = arenaProp.GetComponent<WanderAvoidanceShape>();
                if (wanderAvoidanceShape != null)
                    wanderAvoidanceShapes.Add(wanderAvoidanceShape);
            }

            // Iterating backwards keeps RemoveAt from shifting entries that have not been checked
            // yet.
            for(int i = wanderAvoidanceShapes.Count -1; i >= 0; i--)
            {
                TagHandler tag = wanderAvoidanceShapes[i].GetComponent<TagHandler>();
                if(tag != null && tag.HasAtLeastOneTag(tags))
                {
                    wanderAvoidanceShapes.RemoveAt(i);
                }
            }

            return wanderAvoidanceShapes;
        }
    }
}
