/*
 * Multiplies a character's DamageReduction by m_damage on entry and divides it back on leave,
 * using the base class's tracking of who is inside.
 */
namespace PELVAVIO.Combat.ArenaProps {
  using UnityEngine;

  public class ReduceDamageArenaPropEffect : IncreaseDamageTakenArenaPropEffect {

    protected override void ApplyEffect(BaseCharacterController controller) {
      controller.DamageReduction *= m_damage;
    }

    protected override void RemoveEffect(BaseCharacterController controller) {
      controller.DamageReduction /= m_damage;
    }

  }

}
