/*
 * Applies a per-prop modifier to characters while they are inside the prop, listing each
 * controller in m_applied. A controller gets the modifier once on Hit and loses it on Leave or on
 * Cleanup. The base version registers, under an instance GUID, a damage-intake modifier on pigs
 * that returns m_damage. Subclasses override ApplyEffect and RemoveEffect to change what is
 * applied.
 */
namespace PELVAVIO.Combat.ArenaProps {
  using System.Collections.Generic;
  using UnityEngine;

  public class IncreaseDamageTakenArenaPropEffect : EmptyArenaPropEffect {

    protected List<BaseCharacterController> m_applied;
    private string m_guid;

    public override void Init(ArenaProp prop, float damage, int level) {
      base.Init(prop, damage, level);
      // Percent to factor: 150 becomes 1.5.
      m_damage = m_damage / 100;
      m_applied = new List<BaseCharacterController>();

      m_guid = System.Guid.NewGuid().ToString();
    }

    public override void Hit(GameObject character) {
      m_lastTargets.Clear();
      BaseCharacterController controller = character.GetComponent<BaseCharacterController>();
      // Objects without a controller, and controllers already applied, are ignored, and last
      // targets then stay empty.
      if (controller == null || m_applied.Contains(controller)) {
        return;
      }
      m_lastTargets.Add(new ArenaPropEffectTarget(character, 0, GetCollisionPoint(character, m_prop.transform.position)));

      ApplyEffect(controller);
      m_applied.Add(controller);
    }

    public override void Leave(GameObject character) {
      BaseCharacterController controller = character.GetComponent<BaseCharacterController>();
      if (controller == null || !m_applied.Contains(controller)) {
        return;
      }
      this.RemoveEffect(controller);
      m_applied.Remove(controller);
    }

    public override void Cleanup() {
      // Cleanup strips the modifier from every controller still listed.
      foreach (BaseCharacterController controller in m_applied) {
        RemoveEffect(controller);
      }
      m_applied.Clear();
    }

    protected virtual void ApplyEffect(BaseCharacterController controller) {
      if (controller is PigCharacterController) {
        (controller as PigCharacterController).AddDamageIntakeModifer(m_guid, delegate (BaseCharacterController attacker) {
          return m_damage;
        });
      }
    }

    protected virtual void RemoveEffect(BaseCharacterController controller) {
      if (controller is PigCharacterController) {
        (controller as PigCharacterController).RemoveDamageIntakeModifier(m_guid);
      }
    }
  }

}
