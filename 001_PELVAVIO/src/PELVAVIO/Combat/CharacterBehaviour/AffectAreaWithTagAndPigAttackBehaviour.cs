using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	/// <summary>
	/// Extends the AffectAreaWithTagBehaviour which we can check for pigs!
	/// </summary>
	public class AffectAreaWithTagAndPigAttackBehaviour : AffectAreaWithTagBehaviour
	{
		/// <summary>
		/// Adds nothing to AffectAreaWithTagBehaviour.
		/// </summary>
		public AffectAreaWithTagAndPigAttackBehaviour()
			: base()
		{

		}
	}
}
