/*
 * Power-up that adds a random amount from the range to the flocker's speed and keeps its
 * direction; a standing flocker gains nothing, because a zero vector normalizes to zero.
 */
namespace PELVAVIO.Combat.ArenaProps {
  using System;
  using UnityEngine;
  using PELVAVIO.Shared;
  using PELVAVIO.Shared.vLatest.BalancingData;

  public class PowerUpSpeedBoostArenaPropEffect : PowerUpArenaPropEffect {
    public override PowerUpType GetPowerUpType() {
      return PowerUpType.SpeedBoost;
    }

    protected override void ApplyEffect(FlockerCharacterController flocker) {
      flocker.MoveSpeed = flocker.MoveSpeed + flocker.MoveSpeed.normalized * UnityEngine.Random.Range(MinValue, MaxValue);
    }
  }

}
