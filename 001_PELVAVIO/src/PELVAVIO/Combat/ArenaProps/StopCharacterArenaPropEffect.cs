/*
 * Halts whatever touches the prop by setting its speed to zero, using the character controller
 * when present and otherwise the prop's ArenaPropMoveable. The touched object is recorded as a
 * target either way.
 */
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    public class StopCharacterArenaPropEffect : EmptyArenaPropEffect
    {
        public StopCharacterArenaPropEffect() : base()
        { }

        public override void Hit(GameObject character)
        {
            m_lastTargets.Clear();
            if (character == null) return;

            m_lastTargets.Add(new ArenaPropEffectTarget(character, 0f, this.GetCollisionPoint(character, m_prop.transform.position)));

            BaseCharacterController controller = character.GetComponent<BaseCharacterController>();
            if (controller != null)
            {
                controller.MoveSpeed = Vector3.zero;
            }
            else
            {
                ArenaPropMoveable movement = character.GetComponent<ArenaPropMoveable>();
                if (movement != null) movement.SetSpeed(Vector3.zero);
            }
        }
    }
}
