/*
 * Base for power-ups that flockers collect. Init sets a value range from m_damage and the optional
 * MinValue and MaxValue parameters. When the player is in a clan, Init may then rescale the range
 * by a perk. Hit hands the flocker to ApplyEffect for the subclass and registers a Collect quest
 * trigger for the prop. Subclasses report their type through GetPowerUpType and can leave the
 * collector out of last targets through AffectCollector.
 */
namespace PELVAVIO.Combat.ArenaProps {
  using UnityEngine;
  using PELVAVIO.Shared;
  using PELVAVIO.Shared.vLatest.BalancingData;
  using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;

  public class PowerUpArenaPropEffect : EmptyArenaPropEffect {
    protected float MinValue { get; private set; }
    protected float MaxValue { get; private set; }

    public override bool ScaleDamage() {
      return false;
    }

    protected virtual bool AffectCollector() {
      return true;
    }
    public virtual PowerUpType GetPowerUpType() {
      return PowerUpType.None;
    }

    public override void Init(ArenaProp prop, float damage, int level) {
      base.Init(prop, damage, level);
      // Defaults are MinValue = m_damage and MaxValue = MinValue, and a parameter that fails to
      // parse keeps them.
      MinValue = m_damage;
      string valueString = string.Empty;
      if (prop.BalancingData.Parameters.TryGetValue("MinValue", out valueString)) {
        float min = m_damage;
        if (float.TryParse(valueString, out min)) {
          MinValue = min;
        }
      }
      MaxValue = MinValue;
      if (prop.BalancingData.Parameters.TryGetValue("MaxValue", out valueString)) {
        float max = MinValue;
        if (float.TryParse(valueString, out max)) {
          MaxValue = max;
        }
      }

      // Without a current clan no perk scaling happens.
      if (DIContainer.Player.SocialEnvironment.CurrentClan == null) {
        return;
      }

      string perk = string.Empty;
      if (prop.BalancingData.Parameters.TryGetValue("Perk", out perk)) {
        AdjustValuesByPerk(perk);
      }
    }

    public override void Hit(GameObject character) {
      m_lastTargets.Clear();
      FlockerCharacterController controller = character.GetComponent<FlockerCharacterController>();
      // Only flockers collect; any other object does nothing.
      if (controller == null) {
        return;
      }
      if (AffectCollector()) {
        m_lastTargets.Add(new ArenaPropEffectTarget(character, 0, GetCollisionPoint(character, m_prop.transform.position)));
      }
      ApplyEffect(controller);

      // The quest trigger is registered on every flocker hit, whatever ApplyEffect did.
      MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().RegisterClientTrigger(new QuestTriggerSetup(TargetType.Collect, m_prop.BalancingData.NameId));
    }

    protected virtual void ApplyEffect(FlockerCharacterController flocker) {
    }

    private void AdjustValuesByPerk(string perk) {
      int perkLevel = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetPerkLevel(perk);
      // A perk level of zero or below removes the prop at once.
      if (perkLevel <= 0) {
        m_prop.DestroyInstantly(null);
        return;
      }
      // The balancing id is the perk name plus a two-digit level: level 3 gives perk + "_03".
      PerkBalancingData perkBalancing = DIContainerBalancing.PerkBalancingDataProvider.GetBalancingData(perk + "_" + perkLevel.ToString("00"));

      if (perkBalancing == null) {
        return;
      }
      // m_damage becomes a factor, 50 to 0.5, so a perk min of 20 gives MinValue 10.
      m_damage = m_damage / 100;

      string valueString;
      if (perkBalancing.PerkParameters.TryGetValue("min", out valueString)) {
        int min = 0;
        // An unparsable value leaves 0.
        int.TryParse(valueString, out min);
        MinValue = min * m_damage;
      }
      if (perkBalancing.PerkParameters.TryGetValue("max", out valueString)) {
        int max = 0;
        int.TryParse(valueString, out max);
        MaxValue = max * m_damage;
      } else {
        MaxValue = MinValue;
      }
    }

  }
}
