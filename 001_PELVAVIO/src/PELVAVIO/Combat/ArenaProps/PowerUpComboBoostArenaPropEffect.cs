/*
 * Power-up that adds combo hits to the scene's ComboMeter, which Init fetches once. The number
 * added is a random value from MinValue to MaxValue, rounded to an int.
 */
namespace PELVAVIO.Combat.ArenaProps {
  using System;
  using UnityEngine;
  using PELVAVIO.Shared;
  using PELVAVIO.Shared.vLatest.BalancingData;

  public class PowerUpComboBoostArenaPropEffect : PowerUpArenaPropEffect {
    protected ComboMeter m_comboMeter;

    public override PowerUpType GetPowerUpType() {
      return PowerUpType.ComboBoost;
    }

    public override void Init(ArenaProp prop, float damage, int level) {
      base.Init(prop, damage, level);
      m_comboMeter = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ComboMeter>();
    }

    protected override void ApplyEffect(FlockerCharacterController flocker) {
      // A range of 2 to 5 might roll 3.6, which rounds to 4 hits.
      m_comboMeter.IncreaseComboHits(Mathf.RoundToInt(UnityEngine.Random.Range(MinValue, MaxValue)), true);
    }

  }
}
