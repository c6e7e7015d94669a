/*
 * Narrows the area skill to pigs only: props, spectators and flockers are never collected, while
 * the self-ignore rule and ignore list still apply through CollectPigImpacts.
 */
using UnityEngine;
using System.Collections.Generic;

using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
  public class AffectAreaPigsBehaviour : AffectAreaBehaviour
  {
    public AffectAreaPigsBehaviour() : base() { }

    protected override List<DelayedImpact> CollectImpacts(Transform origin, float radius, Dictionary<string, object> parameters)
    {
      List<DelayedImpact> impacts = new List<DelayedImpact>();
      CollectPigImpacts(ref impacts, origin, radius, parameters);
      return impacts;
    }
  }
}
