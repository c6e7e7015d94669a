/*
 * Heals what an arena prop touches by a percentage of its maximum health, and counts hits per
 * touched object so each can be healed at most TurnLimit times per counting window. Init turns
 * m_damage into that percentage and reads flags from the prop's balancing parameters. Hit either
 * heals a prop directly or redirects to the prop's creator, then heals a flocker team only when it
 * is the creator's team, or heals a pig up to its ModifiedHealth. TurnEnd either clears every
 * count or, in PvP with ConstrainToCreator, keeps some counts across turns.
 */
namespace PELVAVIO.Combat.ArenaProps {
  using System.Collections.Generic;
  using UnityEngine;
  using PELVAVIO.Shared;

  public class HealPercentageArenaPropEffect : EmptyArenaPropEffect {

    private CoreGamePlayBase m_core;
    float m_healPercentage;
    bool m_constrainToCreator;
    bool m_targetPropCreator;
    Dictionary<GameObject, int> m_activations;
    int m_limit;

    public override void Init(ArenaProp prop, float damage, int level) {
      base.Init(prop, damage, level);
      // Percent to factor: a damage of 25 becomes 0.25, so each hit heals 25% of maximum health.
      m_healPercentage = m_damage / 100f;
      m_constrainToCreator = m_prop.BalancingData.Parameters.ContainsKey("ConstrainToCreator");
      m_targetPropCreator = m_prop.BalancingData.Parameters.ContainsKey("TargetPropCreator");

      string limitString;
      // A missing or non-numeric TurnLimit means no limit, stored as int.MaxValue.
      if (!m_prop.BalancingData.Parameters.TryGetValue("TurnLimit", out limitString) || !int.TryParse(limitString, out m_limit))
        m_limit = int.MaxValue;

      m_activations = new Dictionary<GameObject, int>();
      m_core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

    }

    public override void Hit(GameObject obj) {
      m_lastTargets.Clear();

      // The first contact registers a zero count, and later contacts stop once the count reaches
      // m_limit; with a limit of 2 the third hit in one window does nothing.
      if (!m_activations.ContainsKey(obj))
        m_activations.Add(obj, 0);
      else if (m_activations[obj] >= m_limit)
        return;

      // The count rises before any healing is checked, so a hit counts even when nothing ends up
      // healed.
      m_activations[obj]++;
      m_lastTargets.Add(new ArenaPropEffectTarget(obj, 0, GetCollisionPoint(obj, m_prop.transform.position)));

      BaseCharacterController characterController = obj.GetComponent<BaseCharacterController>();

      ArenaProp prop = obj.GetComponent<ArenaProp>();
      if (prop != null) {
        // With TargetPropCreator the creator's controller is healed instead of the prop; otherwise
        // the prop heals itself by the percentage of its MaxHealth.
        if (m_targetPropCreator && prop.Creator != null)
          characterController = prop.Creator.GetComponent<BaseCharacterController>();
        else
          prop.Heal(prop.MaxHealth * m_healPercentage);
      }

      if (characterController != null) {
        if (characterController is FlockerCharacterController) {
          FlockerTeam flockTargetGroup = m_core.GetTeamForFlocker(characterController as FlockerCharacterController);
          FlockerTeam flockCreatorGroup = m_core.GetTeamForFlocker(m_prop.Creator.GetComponent<FlockerCharacterController>());
          // Only the creator's own team is healed; an enemy flocker, or a side without a team,
          // gets nothing.
          if (flockTargetGroup != null && flockCreatorGroup != null && flockTargetGroup == flockCreatorGroup) {
            flockTargetGroup.Health += flockTargetGroup.m_maxGroupHealth * m_healPercentage;
          }

        } else {
          // Every controller that is not a flocker is handled as a pig: with ModifiedHealth 200,
          // current 180 and 25%, 230 is clamped to 200.
          PigCharacterController pigCharacter = characterController as PigCharacterController;
          pigCharacter.CurrentHealth += pigCharacter.ModifiedHealth * m_healPercentage;
          pigCharacter.CurrentHealth = Mathf.Clamp(pigCharacter.CurrentHealth, 0, pigCharacter.ModifiedHealth);
        }
      }
    }

    public override void TurnEnd() {
      // Outside PvP, or without ConstrainToCreator, all counts reset at every turn end.
      if (!m_constrainToCreator || !(m_core is CoreGamePlayPvP)) {
        m_activations.Clear();
        return;
      }

      CoreGamePlayPvP corePVP = m_core as CoreGamePlayPvP;
      List<GameObject> targets = new List<GameObject>(m_activations.Keys);
      // The loop walks a copy of the keys so entries can be removed while it runs.
      for (int i = targets.Count - 1; i >= 0; i--) {
        BaseCharacterController controller = targets[i].GetComponent<BaseCharacterController>();

        ArenaProp prop = targets[i].GetComponent<ArenaProp>();
        if (prop != null) {
          if (m_targetPropCreator && prop.Creator != null)
            controller = prop.Creator.GetComponent<BaseCharacterController>();
          else {
            // Props healed directly lose their count.
            m_activations.Remove(targets[i]);
            continue;
          }
        }

        if (controller != null) {
          // Flockers of the current flocker team keep their count, so their limit spans turns;
          // other targets with a controller are reset, and entries without a controller stay.
          if (controller is FlockerCharacterController && corePVP.GetTeamForFlocker(controller as FlockerCharacterController) == corePVP.m_CurrentFlockerTeam)
            continue;
          m_activations.Remove(targets[i]);
        }
      }
    }

  }

}
