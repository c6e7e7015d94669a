/*
 * Zone effect that raises a character's damage and critical damage by a percentage, stored under
 * one GUID per instance in the combatant's additive modifier dictionaries.
 */
namespace PELVAVIO.Combat.ArenaProps {
  using System;
  using System.Collections.Generic;
  using PELVAVIO.Shared;
  using UnityEngine;

  public class IncreaseDamageArenaPropEffect : ZoneArenaPropEffect {
    private string m_effectIdentificationGuid = string.Empty;

    public override void Init(ArenaProp prop, float damage, int level) {
      base.Init(prop, damage, level);
      // Factor to percent: 0.15 becomes 15, and ApplyEffect rounds it to an int.
      m_damage *= 100;
      // A fresh GUID per instance keeps each prop's entry separate, so overlapping props add up
      // and removing one leaves the others in place.
      m_effectIdentificationGuid = System.Guid.NewGuid().ToString();
    }

    protected override void ApplyEffect(BaseCharacterController controller) {
      // Indexer assignment overwrites, so applying twice does not stack.
      controller.Combatant.AdditiveDamageModifiersInPercent[m_effectIdentificationGuid] = Mathf.RoundToInt(m_damage);
      controller.Combatant.AdditiveCriticalDamageModifiersInPercent[m_effectIdentificationGuid] = Mathf.RoundToInt(m_damage);
    }

    protected override void RemoveEffect(BaseCharacterController controller) {
      controller.Combatant.AdditiveDamageModifiersInPercent.Remove(m_effectIdentificationGuid);
      controller.Combatant.AdditiveCriticalDamageModifiersInPercent.Remove(m_effectIdentificationGuid);
    }
  }

}
