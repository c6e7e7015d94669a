/*
 * Slows anything staying inside the prop on every call, characters through their move speed and
 * objects with ArenaPropMoveable through their speed.
 */
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    public class SlowDownArenaPropEffect : EmptyArenaPropEffect
    {
        public override void Stay(GameObject obj)
        {
            m_lastTargets.Clear();

            if (obj == null)
            {
                return;
            }
            m_lastTargets.Add(new ArenaPropEffectTarget(obj, 0f, GetCollisionPoint(obj, m_prop.transform.position)));

            BaseCharacterController characterController = obj.GetComponent<BaseCharacterController>();

            if (characterController != null)
            {
                // Each call removes (1 - m_damage/100) of the speed, scaled by the fixed step.
                // Example: m_damage 40 and a 0.02 s step cut a speed of 10 to 9.88, while m_damage
                // 100 leaves it unchanged.
                characterController.MoveSpeed -= (1f - m_damage * 0.01f) * characterController.MoveSpeed * Time.fixedDeltaTime;
            }
            else
            {
                ArenaPropMoveable moveable = obj.GetComponent<ArenaPropMoveable>();
                if(moveable != null)
                {
                    moveable.SetSpeed(moveable.GetSpeed() - (1f - m_damage * 0.01f) * moveable.GetSpeed() * Time.fixedDeltaTime);
                }
            }
        }
    }
}
