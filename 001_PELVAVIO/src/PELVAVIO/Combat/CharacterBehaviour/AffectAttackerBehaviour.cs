/*
 * Applies the skill's effects back to whoever attacked this character, as found under the
 * "attacker" key.
 */
using UnityEngine;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
  public class AffectAttackerBehaviour : AffectSelfBehaviour
  {
    public AffectAttackerBehaviour() : base() { }

    /// <summary>
    /// A flocker attacker has its team set as the target and takes the ImpactPlayer effects with
    /// this character's current damage, hit at its face anchor; any other attacker becomes the
    /// target itself. Both cases then trigger the AffectTarget effects with the same dictionary.
    /// The flocker branch uses Add, which throws if any of those keys are already present.
    /// </summary>
    protected override void AffectTarget(Dictionary<string, object> parameters)
    {
      if (!parameters.ContainsKey("attacker"))
        return;

      if (parameters["attacker"] is FlockerCharacterController)
      {
        parameters.Add("target", m_coreGame.GetTeamForFlocker(parameters["attacker"] as FlockerCharacterController).gameObject);
        parameters.Add("damage", CharacterController.CurrentDamage);
        parameters.Add("flocker", parameters["attacker"]);
        parameters.Add("hitpoint", (parameters["attacker"] as FlockerCharacterController).GetAssetController().GetAnchor(AssetControllerAnchor.AnchorFace, true).position);
        TriggerAttackEffects(AttackEffectTriggers.ImpactPlayer, parameters);
      }
      else
      {
        parameters["target"] = (parameters["attacker"] as BaseCharacterController).gameObject;
      }

      TriggerAttackEffects(AttackEffectTriggers.AffectTarget, parameters);
    }
  }
}
