/*
 * Area skill that hits only objects carrying a configured tag, found through a physics sphere
 * overlap instead of the game's target lists.
 */
using UnityEngine;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
  public class AffectAreaWithTagBehaviour : AffectAreaBehaviour
  {
    protected string m_targetTag = string.Empty;

    public AffectAreaWithTagBehaviour() : base() { }

    public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
    {
      // With no "Tag" parameter the tag is empty, and CollectImpacts then returns no impacts at
      // all.
      if (!skillBalancing.Parameters.TryGetValue("Tag", out m_targetTag))
        m_targetTag = string.Empty;

      return base.Init(characterController, skillBalancing);
    }

    protected override List<DelayedImpact> CollectImpacts(Transform origin, float radius, Dictionary<string, object> parameters)
    {
      List<DelayedImpact> impacts = new List<DelayedImpact>();

      if (string.IsNullOrEmpty(m_targetTag))
        return impacts;

      // Every collider in the sphere is checked, and the TagHandler must sit on the collider's own
      // object. The ignore list and the pig, prop and flocker ignore flags are not consulted here.
      Collider[] overlaps = Physics.OverlapSphere(origin.position, radius);
      foreach (Collider collider in overlaps)
      {
        TagHandler tags = collider.gameObject.GetComponent<TagHandler>();
        if (tags == null || !tags.HasTag(m_targetTag))
          continue;
        PigCharacterController pig = collider.gameObject.GetComponent<PigCharacterController>();
        // A tagged object with a pig controller is handled only as a pig and is never also treated
        // as a prop.
        if (pig != null)
        {
          if (!m_ignoreSelf || pig != CharacterController)
            AddPigImpact(ref impacts, origin.position, pig, parameters);
          continue;
        }
        ArenaProp prop = collider.gameObject.GetComponent<ArenaProp>();
        if (prop != null)
        {
          AddPropImpact(ref impacts, origin.position, prop);
        }
      }

      return impacts;
    }
  }
}
