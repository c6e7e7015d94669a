/*
 * Places a number of arena props in an even ring around a target, with a random start angle. Init
 * reads the radius, the optional collider-radius bonus, the anchor (taken from a parameter key),
 * the parenting, linking and facing settings. On each trigger, every prop is spawned at the
 * anchor, then pushed out along its own direction turned by its share of the circle. It can be
 * parented to the anchor and turned to a configured facing. When linking is on, one
 * ArenaPropEffectLink added to the caster is handed to every prop spawned in that call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Combat.ArenaProps;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Creates an arena prop around the targeted enemy.
    /// </summary>
	public class SpawnArenaPropSurroundingAttackEffect : SpawnArenaPropAttackEffect
    {
        /// <summary>
        /// This is the ring radius in world units; Init resets it to 3 when the parameters give
        /// none.
        /// </summary>
        private float m_radius = 3f;
        private bool m_addTargetColliderRadius;
        private AssetControllerAnchor m_anchor;
        private bool m_linkProps;
        private Facing m_facing;

        /// <summary>
        /// Controls the direction of the spawned props.
        /// </summary>
        public enum Facing { Default, Inward, Outward, Forward, Backward }
       
        public SpawnArenaPropSurroundingAttackEffect() : base() { }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            // Only a missing Radius key triggers the default; a value that is present, including
            // zero, is used as is.
            if (!balancingData.Parameters.TryGetValue("Radius", out m_radius)) m_radius = 3f;
            m_addTargetColliderRadius = GetFlagFromParameters("AddColliderRadius", balancingData.Parameters);

            // Parenting stays off unless some parameter key contains "Anchor", and only then is
            // the Unparent flag consulted.
            m_parentToTarget = false;
            string anchor = string.Empty;
            List<string> parameters = new List<string>(balancingData.Parameters.Keys);
            for (int i = 0; i < parameters.Count; i++)
                if (parameters[i].Contains("Anchor"))
                {
                    // The anchor name is the text after the first colon of the first matching key;
                    // the key's value is not used.
                    anchor = parameters[i].Split(':')[1];                    
                    m_parentToTarget = !GetFlagFromParameters("Unparent", balancingData.Parameters);
                    break;
                }
            m_anchor = AssetControllerAnchor.AnchorRoot;
            try {
                // When no anchor key was found, the empty name fails to parse, so an error is
                // logged and the root anchor is used.
                m_anchor = (AssetControllerAnchor)Enum.Parse(typeof(AssetControllerAnchor), anchor);
            }
            catch (Exception e) {
                DIContainer.Logger.Error("Unable to parse AssetControllerAnchor from parameters!", e);
                m_anchor = AssetControllerAnchor.AnchorRoot;
            }
            m_linkProps = GetFlagFromParameters("Link", balancingData.Parameters);
            GetEnumFromParameters("Facing", out m_facing, Facing.Default, balancingData.Parameters);
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger)) return false;

            // The caller must pass the target as a GameObject under "target"; any other value
            // aborts with false.
            if (!parameters.TryGetValue("target", out object target)) return false;
            GameObject targetObject = target as GameObject;
            if (targetObject == null) return false;
                       
            SpawnSurroundingArenaProps(targetObject.transform);
            return true;
        }

        private void SpawnSurroundingArenaProps(Transform target)
        {
            if (m_propsToCreate <= 0) return;
            List<ArenaProp> arenaProps = new List<ArenaProp>();
            // The step spreads props evenly over the full circle. For example, 4 props are 90
            // degrees apart, starting from a random angle.
            float angle = 360f / m_propsToCreate;
            float startingAngle = UnityEngine.Random.Range(0f, 360f);

            for (int i = 0; i < m_propsToCreate; i++)
            {
                BaseCharacterController targetController = target.GetComponent<BaseCharacterController>();
                Transform anchor = null;
                // Character targets use the configured anchor on their asset controller; any other
                // object uses its own transform as the centre.
                if (targetController != null) anchor = targetController.GetAssetController().GetAnchor(m_anchor, true);
                else anchor = target;
                GameObject curObj = SpawnArenaProp(target, true, m_participant);
                ArenaProp curProp = curObj.GetComponent<ArenaProp>();

                if (curProp != null) arenaProps.Add(curProp);

                curObj.transform.position = anchor.position;

                float radius = m_radius;
                ICollidable col = target.GetComponent(typeof(ICollidable)) as ICollidable;
                // With the flag set and an ICollidable target, the ring grows by the target's
                // collider radius. For example, 3 plus 0.5 gives 3.5.
                if (m_addTargetColliderRadius && col != null) radius += col.GetColliderRadius();
                // The prop's own forward direction is turned about the vertical axis by the
                // current angle, then scaled to the radius.
                Vector3 targetOffset = Quaternion.AngleAxis(startingAngle, Vector3.up) * curObj.transform.forward * radius;

                if (m_parentToTarget)
                {
                    curObj.transform.SetParent(anchor);
                    // When parented, the local position is zeroed first, so the offset below is
                    // measured from the anchor in its local space.
                    curObj.transform.localPosition = Vector3.zero;
                }
                curObj.transform.localPosition += targetOffset;
                    
                // Facing is applied after placement because it depends on the prop's final
                // position relative to the anchor.
                if (m_facing != Facing.Default) AdjustFacing(curObj.transform, anchor);

                startingAngle += angle;
            }

            if(m_linkProps)
            {
                // A new link component is added to the caster on each trigger and is shared only
                // by the props from this call.
                ArenaPropEffectLink script = Character.gameObject.AddComponent<ArenaPropEffectLink>();
                foreach (var v in arenaProps) v.SetEffectLink(script);
            }
        }

        private void AdjustFacing(Transform obj, Transform parent)
        {
            Vector3 dir;
            switch(m_facing)
            {
                // Outward points from the anchor to the prop and Inward the reverse; Forward and
                // Backward turn the outward direction by plus or minus 90 degrees about the
                // vertical axis, giving a tangent around the ring.
                case Facing.Outward: { dir = obj.position - parent.position; break; }
                case Facing.Inward: { dir = parent.position - obj.position; break; }
                case Facing.Forward: { dir = Quaternion.AngleAxis(90f, Vector3.up) * (obj.position - parent.position); break; }
                case Facing.Backward: { dir = Quaternion.AngleAxis(-90f, Vector3.up) * (obj.position - parent.position); break; }
                default: { dir = obj.forward; break; }
            }
            // The direction is flattened and normalized so props only turn about the vertical
            // axis. The rotation is local, so parented props face relative to their anchor.
            dir.y = 0f;
            dir.Normalize();
            obj.transform.localRotation = Quaternion.LookRotation(dir);
        }
    }
}
