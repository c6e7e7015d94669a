/*
 * Adds m_damage to the speed of characters or moveable props that hit the prop, limited by a
 * charge count read from the "charges" parameter. Charges refill at every turn end unless
 * blockchargerefill is set.
 */
namespace PELVAVIO.Combat.ArenaProps {
  using UnityEngine;
  using PELVAVIO.Shared;
  using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
  using PELVAVIO.Shared.vLatest.BalancingData;

  public class ModifySpeedArenaPropEffect : EmptyArenaPropEffect {
    int charges;

    public override void Init(ArenaProp prop, float damage, int level) {
      base.Init(prop, damage, level);

      InitalizeCharges();
    }

    public override void Hit(GameObject character) {
      m_lastTargets.Clear();
      // With no charges left, hits do nothing and leave last targets empty.
      if (charges <= 0) return;
      charges--;

      m_lastTargets.Add(new ArenaPropEffectTarget(character, 0, GetCollisionPoint(character, m_prop.transform.position)));

      var controller = character.GetComponent<BaseCharacterController>();
      if (controller != null) {
        // Direction stays and magnitude grows: speed 4 with m_damage 2 gives 6, while a zero
        // vector stays zero because it normalizes to zero.
        controller.MoveSpeed = controller.MoveSpeed.normalized * ( controller.MoveSpeed.magnitude + m_damage );
      }
      else {
        var moveableProp = character.GetComponent<ArenaPropMoveable>();
        if (moveableProp != null) {
          moveableProp.SetSpeed(moveableProp.GetSpeed().normalized * ( moveableProp.GetSpeed().magnitude + m_damage ));
        }
      }
    }

    public override void TurnEnd() {
      base.TurnEnd();
      // When blockchargerefill is set, the charges given at Init are not refilled.
      if (!string.IsNullOrEmpty(m_prop.GetParameter("blockchargerefill"))) return;
      InitalizeCharges();
    }

    private void InitalizeCharges() {

      // On a failed parse TryParse sets charges to 0, so the prop has no charges until a later
      // parse succeeds.
      if (!int.TryParse(m_prop.GetParameter("charges"), out charges)) {
        Debug.LogError("Could not parse value of \"charges\" of prop " + m_prop.GetBalancing().NameId);
      }
    }

  }
}
