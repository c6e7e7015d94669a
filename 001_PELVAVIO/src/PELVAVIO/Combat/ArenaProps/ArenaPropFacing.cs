using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    public class ArenaPropFacing : MonoBehaviour
    {
        [SerializeField] Transform m_facingObject;

        /// <summary>
        /// Checks if the dohit comes from the opened side of the gate
        /// </summary>
        public bool IsCriticalAttack(Transform attacker)
        {
            // True when the attacker lies within 80 degrees of the facing object's forward
            // direction, that is, in front of it.
            return Vector3.Angle(attacker.position - m_facingObject.position, m_facingObject.forward) < 80;
        }
    }
}
