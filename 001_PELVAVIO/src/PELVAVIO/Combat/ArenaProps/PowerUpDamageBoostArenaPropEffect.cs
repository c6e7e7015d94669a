/*
 * Power-up that gives the collecting flocker's team a damage boost. The boost is a random value
 * from the range, read as a percent and scaled by the team's effectiveness factor.
 */
namespace PELVAVIO.Combat.ArenaProps {
  using UnityEngine;
  using PELVAVIO.Shared;
  using PELVAVIO.Shared.vLatest.BalancingData;

  public class PowerUpDamageBoostArenaPropEffect : PowerUpArenaPropEffect {
    private CoreGamePlayBase m_coreGame;

    public override PowerUpType GetPowerUpType() {
      return PowerUpType.DamageBoost;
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
      // A roll of 20 becomes 0.2, and with a factor of 1.5 the boost is 0.3.
      float value = UnityEngine.Random.Range(MinValue, MaxValue) / 100f;
      value *= flockCreatorGroup.PowerUpEffectivenessFactor;

      flockCreatorGroup.AddDamageBoost(value);
    }
  }

}
