/*
 * Applies the skill's effects to a group of flockers chosen by a team-selection rule, optionally
 * limited to one bird color and excluding the caster. Init reads the color, self-ignore and team
 * rule from balancing parameters. AffectTarget asks GetTargets for candidates, filters them,
 * triggers the AffectTarget effects once per flocker with its own copy of the parameters, then
 * fires one Impact visual effect for the whole group. GetTargets is virtual so subclasses can
 * narrow the list; GetTargetsByTeamRule resolves teams from the core game, fetching it from the
 * registry if it is not set yet.
 */
using UnityEngine;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
  public class AffectFlockersBehaviour : AffectSelfBehaviour
  {
    protected bool m_ignoreSelf;
    protected FlockerTeamSelectionRule m_selectionRule;
    protected string m_affectedBirdType = string.Empty;

    public AffectFlockersBehaviour() : base() { }

    public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
    {
      if (!skillBalancing.Parameters.ContainsKey("Color") || !skillBalancing.Parameters.TryGetValue("Color", out m_affectedBirdType))
        m_affectedBirdType = string.Empty;
      // The color is lowercased here and bird types are lowercased before comparing, so matching
      // ignores case.
      m_affectedBirdType = m_affectedBirdType.ToLower();
      m_ignoreSelf = skillBalancing.Parameters.ContainsKey("IgnoreSelf");
      string sValue = string.Empty;
      if (skillBalancing.Parameters.TryGetValue("TeamSelection", out sValue))
      {
        try
        {
          // Enum.Parse is called with ignoreCase true, so "ownteam" and "OwnTeam" both work. An
          // unknown value is logged and treated as AllTeams, the same as a missing parameter.
          m_selectionRule = (FlockerTeamSelectionRule)System.Enum.Parse(typeof(FlockerTeamSelectionRule), sValue, true);
        }
        catch (System.Exception e)
        {
          DIContainer.Logger.Error("Unable to parse FlockerTeamSelectionRule from '" + sValue + "', using FlockerTeamSelectionRule.AllTeams", e);
          m_selectionRule = FlockerTeamSelectionRule.AllTeams;
        }
      }
      else
      {
        m_selectionRule = FlockerTeamSelectionRule.AllTeams;
      }
      return base.Init(characterController, skillBalancing);
    }

    protected override void AffectTarget(Dictionary<string, object> parameters)
    {
      List<FlockerCharacterController> flockers = GetTargets();
      // Null from GetTargets, which the team rules return when a team can't be resolved, is
      // treated the same as an empty list.
      if (flockers == null || flockers.Count <= 0)
        return;

      if (!string.IsNullOrEmpty(m_affectedBirdType))
      {
        // Only runs when a color is set; then it keeps flockers of that bird type, minus the
        // caster when self is ignored. Walking backwards keeps RemoveAt from skipping entries.
        for (int i = flockers.Count - 1; i >= 0; i--)
        {
          if (flockers[i].BalancingData.BirdType.ToLower().Equals(m_affectedBirdType) && (!m_ignoreSelf || flockers[i] != CharacterController))
            continue;
          flockers.RemoveAt(i);
        }
      }
      if (flockers.Count <= 0)
        return;

      Dictionary<string, object> pars = null;
      foreach (FlockerCharacterController flockerCharacterController in flockers)
      {
        if (m_ignoreSelf && flockerCharacterController == CharacterController)
        {
          continue;
        }

        // Each target gets a copy of the parameters, so setting "target" for one flocker does not
        // change the caller's dictionary or the other targets.
        pars = new Dictionary<string, object>(parameters);
        pars["target"] = flockerCharacterController.gameObject;
        TriggerAttackEffects(AttackEffectTriggers.AffectTarget, pars);
      }

      // The Impact visual effect fires once for all filtered flockers together, after every
      // per-target effect.
      List<GameObject> targets = new List<GameObject>();
      foreach (FlockerCharacterController flockerCharacterController in flockers)
      {
        if (flockerCharacterController == null)
          return;
        targets.Add(flockerCharacterController.gameObject);
      }
      TriggerVisualEffect(VFXTrigger.Impact, targets, new Dictionary<GameObject, Vector3>());
    }

    protected virtual List<FlockerCharacterController> GetTargets()
    {
      return GetTargetsByTeamRule(m_selectionRule);
    }

    /// <summary>
    /// Returns a new list, or null when OwnTeam finds no team for the caster or OpponentTeam is
    /// used outside PvP or finds no team for the caster. AllTeams joins the player team and, in
    /// PvP, the opponent team.
    /// </summary>
    protected List<FlockerCharacterController> GetTargetsByTeamRule(FlockerTeamSelectionRule rule)
    {
      if (m_coreGame == null)
        m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

      List<FlockerCharacterController> flockers = new List<FlockerCharacterController>();

      switch (rule)
      {
        case FlockerTeamSelectionRule.AllTeams:
          FlockerTeam team = m_coreGame.GetPlayerFlockerTeam();
          if (team != null)
          {
            flockers.AddRange(team.GetFlockerList());
          }
          if (m_coreGame is CoreGamePlayPvP)
          {
            team = (m_coreGame as CoreGamePlayPvP).GetOpponentFlockerTeam();
            if (team != null)
            {
              flockers.AddRange(team.GetFlockerList());
            }
          }
          break;
        case FlockerTeamSelectionRule.OwnTeam:
          team = m_coreGame.GetTeamForFlocker(CharacterController as FlockerCharacterController);
          if (team == null)
            return null;
          flockers.AddRange(team.GetFlockerList());
          break;
        // The caster's team is compared with both PvP teams, and whichever one differs from it
        // becomes the opponent. If neither differs, the list stays empty.
        case FlockerTeamSelectionRule.OpponentTeam:
          if (!(m_coreGame is CoreGamePlayPvP))
            return null;
          CoreGamePlayPvP pvpGame = m_coreGame as CoreGamePlayPvP;
          FlockerTeam ourTeam = pvpGame.GetTeamForFlocker(CharacterController as FlockerCharacterController);
          if (ourTeam == null)
            return null;
          FlockerTeam opponentTeam = pvpGame.GetPlayerFlockerTeam();
          if (opponentTeam != null && ourTeam != opponentTeam)
          {
            flockers.AddRange(opponentTeam.GetFlockerList());
          }
          else
          {
            opponentTeam = pvpGame.GetOpponentFlockerTeam();
            if (opponentTeam != null && ourTeam != opponentTeam)
            {
              flockers.AddRange(opponentTeam.GetFlockerList());
            }
          }
          break;
        // Outside PvP this is always the player team. In PvP the caster's z position picks the
        // side: a caster at z = -3 gets the player team and one at z = 0 gets the opponent team.
        // If z is negative but the player team is null, it falls through to the opponent team.
        case FlockerTeamSelectionRule.ClosestTeam:
          if (!(m_coreGame is CoreGamePlayPvP))
          {
            if (m_coreGame.m_PlayerFlockerTeam != null)
            {
              flockers.AddRange(m_coreGame.m_PlayerFlockerTeam.GetFlockerList());
            }
          }
          else
          {
            CoreGamePlayPvP pvpGame2 = m_coreGame as CoreGamePlayPvP;
            if (CharacterController.transform.position.z < 0 && pvpGame2.m_PlayerFlockerTeam != null)
            {
              flockers.AddRange(pvpGame2.m_PlayerFlockerTeam.GetFlockerList());
            }
            else if (pvpGame2.m_opponentFlockerTeam != null)
            {
              flockers.AddRange(pvpGame2.m_opponentFlockerTeam.GetFlockerList());
            }
          }
          break;
      }

      return flockers;
    }
  }
}
