/*
 * Attaches a trail to an arena prop. Init picks the prop's creator, or the prop itself when it has
 * no creator, and looks for a movement source on that object. If it finds one, it adds an
 * ArenaPropTrail to the prop's object and starts it. Cleanup closes the trail if it is still being
 * built.
 */
using PELVAVIO.Combat;
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    /// <summary>
    /// prop effect which creates a trail. This effect will finish the trail if it is
    /// removed. The trail only works with characters or ArenaPropMoveables
    /// </summary>
    public class CreateTrailArenaPropEffect : EmptyArenaPropEffect
    {
        ArenaPropTrail m_trail;
        Transform m_target;
        IMovementInformer m_movement;

        public CreateTrailArenaPropEffect(){
        }

        public override void Init(ArenaProp prop, float damage, int level)
        {
            base.Init(prop, damage, level);
            m_target = m_prop.Creator != null ? m_prop.Creator.transform : m_prop.transform;
            BaseCharacterController controller = m_target.GetComponent<BaseCharacterController>();
            if (controller != null)
            {
                m_movement = controller.MovementBehaviour;
            }
            else
            {
                ArenaPropMoveable moveable = m_target.GetComponent<ArenaPropMoveable>();
                if (moveable != null)
                {
                    // Only characters and ArenaPropMoveable objects provide a movement source.
                    // Anything else leaves m_trail null, and then Cleanup does nothing.
                    m_movement = moveable as IMovementInformer;
                }
            }
            if (m_movement == null)
                return;

            m_trail = m_prop.gameObject.AddComponent<ArenaPropTrail>();
            m_trail.Init(m_target, m_movement, m_prop);
            // The first segment starts at the prop's own transform, because the trail component
            // sits on the prop's object.
            m_trail.CreateTrailSegment(m_trail.transform);
        }

        public override void Cleanup()
        {
            if (m_trail != null && !m_trail.TrailFinished)
            {
                m_trail.FinishTrailCreation(m_target);
            }
        }
    }
}
