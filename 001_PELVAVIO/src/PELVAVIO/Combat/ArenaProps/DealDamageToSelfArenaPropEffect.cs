using PELVAVIO.Combat;

namespace PELVAVIO.Combat.ArenaProps
{
    /// <summary>
    /// Arena prop effect which deals damage to itself. Designed for arena props which are placed on a poisoned cloth for example.
    /// </summary>
    public class DealDamageToSelfArenaPropEffect : EmptyArenaPropEffect
    {
        public DealDamageToSelfArenaPropEffect()
        {
        }

        public override void Hit(UnityEngine.GameObject character)
        {
            if (m_prop == null)
                return;

            // The prop hits itself with its own base damage whatever object triggered the effect.
            m_prop.Hit(m_prop.gameObject, m_damage, m_attackElement);
        }
    }
}
