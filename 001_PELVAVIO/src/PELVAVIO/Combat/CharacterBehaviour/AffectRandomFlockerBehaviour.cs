/*
 * Narrows the flocker skill to one randomly chosen flocker from the team selection, optionally
 * only among those that still have a turn available. It can also fire a Special visual effect on
 * the whole selected team after the effect is applied.
 */
using UnityEngine;
using System.Collections.Generic;

using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
  public class AffectRandomFlockerBehaviour : AffectFlockersBehaviour
  {
    protected TargetSelectionRule m_targetSelectionRule;
    protected bool m_triggerTeamVFX;

    public AffectRandomFlockerBehaviour() : base() { }

    public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
    {
      string value = string.Empty;
      if (skillBalancing.Parameters.TryGetValue("TargetSelection", out value))
      {
        try
        {
          // Parsed ignoring case. An unknown value is logged and treated as Any, the same as a
          // missing parameter.
          m_targetSelectionRule = (TargetSelectionRule)System.Enum.Parse(typeof(TargetSelectionRule), value, true);
        }
        catch (System.Exception e)
        {
          DIContainer.Logger.Error("Unable to parse TargetSelectionRule from '" + value + "', using TargetSelectionRule.Any", e);
          m_targetSelectionRule = TargetSelectionRule.Any;
        }
      }
      else
      {
        m_targetSelectionRule = TargetSelectionRule.Any;
      }
      m_triggerTeamVFX = skillBalancing.Parameters.ContainsKey("TriggerTeamVFX");
      return base.Init(characterController, skillBalancing);
    }

    /// <summary>
    /// After the team rule and target rule, random entries are removed until at most one remains;
    /// with 3 candidates, two removals leave one. Random.Range with ints excludes its upper bound,
    /// so the index is always valid. The base color and self-ignore filters run after this pick, so
    /// if the chosen flocker fails them, nothing is affected.
    /// </summary>
    protected override List<FlockerCharacterController> GetTargets()
    {
      List<FlockerCharacterController> flockers = GetTargetsByTeamRule(m_selectionRule);
      if (flockers == null)
        return null;
      FilterTargetsByTargetRule(m_targetSelectionRule, ref flockers);
      while (flockers.Count > 1)
      {
        flockers.RemoveAt(Random.Range(0, flockers.Count));
      }
      return flockers;
    }

    protected void FilterTargetsByTargetRule(TargetSelectionRule rule, ref List<FlockerCharacterController> flockers)
    {
      switch (rule)
      {
        case TargetSelectionRule.Any:
          break;
        // Active keeps only flockers whose turn is still available, and removes the others from
        // the end of the list backwards.
        case TargetSelectionRule.Active:
          for (int i = flockers.Count - 1; i >= 0; i--)
          {
            if (flockers[i].TurnAvailable)
              continue;
            flockers.RemoveAt(i);
          }
          break;
      }
    }

    protected override void AffectTarget(Dictionary<string, object> parameters)
    {
      // The team visual effect plays after the base effect, even when the base found no target to
      // affect.
      base.AffectTarget(parameters);

      if (m_triggerTeamVFX)
      {
        TriggerTeamVFX(VFXTrigger.Special);
      }
    }

    /// <summary>
    /// Targets the whole team-rule selection, not just the single chosen flocker. It does nothing
    /// if the selection is null or holds a null entry.
    /// </summary>
    private void TriggerTeamVFX(VFXTrigger trigger)
    {
      List<FlockerCharacterController> flockers = GetTargetsByTeamRule(m_selectionRule);
      if (flockers == null)
        return;
      List<GameObject> targets = new List<GameObject>();
      foreach (FlockerCharacterController flockerCharacterController in flockers)
      {
        if (flockerCharacterController == null)
          return;
        targets.Add(flockerCharacterController.gameObject);
      }
      TriggerVisualEffect(trigger, targets, new Dictionary<GameObject, Vector3>());
    }
  }
}
