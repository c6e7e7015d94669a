/*
 * Power-up that heals the collecting flocker's team by a random percentage of its maximum group
 * health, scaled by the team's effectiveness factor.
 */
namespace PELVAVIO.Combat.ArenaProps {
  using System;
  using UnityEngine;
  using PELVAVIO.Shared;
  using PELVAVIO.Shared.vLatest.BalancingData;

  public class PowerUpHealthBoostArenaPropEffect : PowerUpArenaPropEffect {
    private CoreGamePlayBase m_coreGame;

    public override PowerUpType GetPowerUpType() {
      return PowerUpType.HealthBoost;
    }

    public override void Init(ArenaProp prop, float damage, int level) {
      base.Init(prop, damage, level);
      m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
    }

    protected override void ApplyEffect(FlockerCharacterController flocker) {
      FlockerTeam flockCreatorGroup = m_coreGame.GetTeamForFlocker(flocker);
      // A flocker without a team gets nothing.
      if (flockCreatorGroup == null) {
        return;
      }
      // A roll of 10 with factor 2 gives 0.2, so a team maximum of 500 heals 100.
      float healPercentage = UnityEngine.Random.Range(MinValue, MaxValue) / 100f;
      healPercentage *= flockCreatorGroup.PowerUpEffectivenessFactor;

      flockCreatorGroup.Health += flockCreatorGroup.m_maxGroupHealth * healPercentage;
    }
  }

}
