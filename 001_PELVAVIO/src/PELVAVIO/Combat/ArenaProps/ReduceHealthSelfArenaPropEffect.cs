/*
 * On every Hit, whatever touched it, the prop loses m_damage of its own health.
 */
namespace PELVAVIO.Combat.ArenaProps {
  using UnityEngine;

  public class ReduceHealthSelfArenaPropEffect : EmptyArenaPropEffect {

    public override void Hit(GameObject character) {
      m_prop.ReduceHealth(m_damage);
    }
  }

}
