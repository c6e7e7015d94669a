/*
 * Power-up that damages each enemy that GetAllEnemiesWithinDistance returns within 100 units of
 * the world origin, with a separate roll for each enemy. The hit enemies, not the collector, are
 * recorded as last targets.
 */
namespace PELVAVIO.Combat.ArenaProps {
  using System;
  using System.Collections.Generic;
  using UnityEngine;
  using PELVAVIO.Shared;
  using PELVAVIO.Shared.vLatest.BalancingData;

  public class PowerUpSmartBombArenaPropEffect : PowerUpArenaPropEffect {
    private CoreGamePlayBase m_coreGame;

    protected override bool AffectCollector() {
      return false;
    }
    public override PowerUpType GetPowerUpType() {
      return PowerUpType.Bomb;
    }

    public override void Init(ArenaProp prop, float damage, int level) {
      base.Init(prop, damage, level);
      m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
    }

    protected override void ApplyEffect(FlockerCharacterController flocker) {
      float damageScale = 0f;
      FlockerTeam flockerGroup = m_coreGame.GetTeamForFlocker(flocker);
      List<BaseCharacterController> controllers = m_coreGame.GetAllEnemiesWithinDistance(Vector3.zero, 100f, true);
      foreach (BaseCharacterController controller in controllers) {
        // Each enemy gets a new roll, and a flocker without a team uses factor 1; a roll of 40
        // with CurrentDamage 50 deals 0.4 * 50 = 20.
        damageScale = UnityEngine.Random.Range(MinValue, MaxValue) / 100f * (flockerGroup != null ? flockerGroup.PowerUpEffectivenessFactor : 1);
        damageScale = flocker.CurrentDamage * damageScale;
        controller.GetHit(flocker, damageScale, m_prop.transform.position, false, false, true);
        // The effect point is the center anchor when it is set, and otherwise the enemy's
        // position.
        m_lastTargets.Add(new ArenaPropEffectTarget(controller.gameObject, 0,
          controller.GetAssetController().m_AnchorCenter != null ? controller.GetAssetController().m_AnchorCenter.position : controller.transform.position));
      }
    }
  }

}
