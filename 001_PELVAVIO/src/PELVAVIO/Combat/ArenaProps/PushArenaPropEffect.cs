/*
 * Pushes a touched object horizontally away from the prop at speed m_damage. What gets pushed
 * depends on whether the PushTargets or Targets text contains Pigs, Flockers or Props. Hit tries a
 * character push first, then, for Props, an ArenaProp and then a RubblePiece with a Rigidbody.
 * Each helper returns whether it acted, and a true result skips the rest.
 */
namespace PELVAVIO.Combat.ArenaProps {
  using System;
  using UnityEngine;
  using PELVAVIO.Shared;

  public class PushArenaPropEffect : EmptyArenaPropEffect {

    CoreGamePlayBase m_coreGame;
    string m_targets;

    public override bool ScaleDamage() {
      return false;
    }

    public override void Init(ArenaProp prop, float damage, int level) {
      base.Init(prop, damage, level);
      m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

      // PushTargets wins over Targets, and with neither present the text is empty, so nothing is
      // pushed.
      if (!m_prop.BalancingData.Parameters.TryGetValue("PushTargets", out m_targets))
        if (!m_prop.BalancingData.Parameters.TryGetValue("Targets", out m_targets))
          m_targets = string.Empty;
    }

    public override void Hit(GameObject character) {
      m_lastTargets.Clear();

      BaseCharacterController controller = character.GetComponent<BaseCharacterController>();
      if (controller != null) {
        // These are substring checks, so "Pigs,Props" enables both kinds.
        if ((controller is PigCharacterController && m_targets.Contains("Pigs")) ||
            (controller is FlockerCharacterController && m_targets.Contains("Flockers")))
          if (PushCharacter(controller))
            return;
      }

      if (m_targets.Contains("Props")) {
        if (PushProp(character.GetComponent<ArenaProp>()))
          return;

        if (PushRubble(character.GetComponent<RubblePiece>()))
          return;
      }
    }

    bool PushCharacter(BaseCharacterController character) {
      if (character == null)
        return false;

      Vector3 direction = character.transform.position - m_prop.transform.position;
      // Zeroing y keeps the push horizontal: an offset of (3,2,4) becomes (0.6,0,0.8), and at
      // m_damage 10 the push is (6,0,8).
      direction.y = 0;

      character.PushSpeed = direction.normalized * m_damage;
      // Pigs also get a knockback, with the critical flag judged from the prop's position.
      if (character is PigCharacterController) {
        (character as PigCharacterController).KnockBack(character.PushSpeed, character.IsCriticalAttack(m_prop.transform.position, null), true, false);
      }

      return true;
    }

    bool PushProp(ArenaProp prop) {
      if (prop == null)
        return false;

      Vector3 direction = prop.transform.position - m_prop.transform.position;
      direction.y = 0;

      prop.TrySetSpeed(direction.normalized * m_damage);
      return true;
    }

    bool PushRubble(RubblePiece rubble) {
      if (rubble == null)
        return false;

      Rigidbody rubbleBody = rubble.GetComponent<Rigidbody>();
      if (rubbleBody == null)
        return false;

      Vector3 direction = rubble.transform.position - m_prop.transform.position;
      direction.y = 0;

      // WakeUp comes first so a sleeping body takes the new velocity.
      rubbleBody.WakeUp();
      rubbleBody.velocity = (rubbleBody.transform.position - m_prop.transform.position).normalized * m_damage;
      return true;
    }
  }

}
