using PELVAVIO.Shared.vLatest.BalancingData;

using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	/// <summary>
	/// Scales push strength on pigs by their size between SmallPig and HugePig, mapped through a
	/// curve.
	/// </summary>
	public class ScaledPushPierceAttackBehaviour : PierceAttackBehaviour
	{
		#region Member variables

		const CharacterSizeType m_pigSizeSmallest = CharacterSizeType.SmallPig;
		const CharacterSizeType m_pigSizeLargest = CharacterSizeType.HugePig;

		private int m_indexLargest;

		private float m_minimumScale;
		private float m_maximumScale;
		private AnimationCurve m_scaleCurve;

		#endregion
		#region Construction

		public ScaledPushPierceAttackBehaviour()
		{
		}

		#endregion
		#region Behaviour

		public override ICombatBehaviour Init( BaseCharacterController characterController, CombatSkillBalancingData skillBalancing )
		{
			base.Init( characterController, skillBalancing );

			string paramString;
			// Both scales default to 1, so without balancing values the push equals move speed
			// whatever the curve.
			if( !skillBalancing.Parameters.TryGetValue( "MinimumPushScale", out paramString ) || !float.TryParse( paramString, out m_minimumScale ) )
			{
				m_minimumScale = 1f;
			}

			if( !skillBalancing.Parameters.TryGetValue( "MaximumPushScale", out paramString ) || !float.TryParse( paramString, out m_maximumScale ) )
			{
				m_maximumScale = 1f;
			}

			if( !skillBalancing.Parameters.TryGetValue( "PushScaleCurve", out paramString ) )
			{
				paramString = "default";
			}

			m_scaleCurve = m_coreGame.GetCurve( paramString );

			// Relies on the enum values from SmallPig to HugePig being contiguous; if they were
			// equal this would be zero and the division below would not be finite.
			m_indexLargest = (int) m_pigSizeLargest - (int) m_pigSizeSmallest;

			return this;
		}

		public override float GetPushMagnitude( BaseCharacterController other )
		{
			var otherPig = other as PigCharacterController;
			if( otherPig == null ) return base.GetPushMagnitude( other );

			int indexOther = (int) otherPig.GetBalancing().SizeType - (int) m_pigSizeSmallest;

			float pushMagnitude = CharacterController.MoveSpeed.magnitude;
			if( m_scaleCurve != null )
			{
				// Example: min 0.5, max 2, curve value 0.25 at the size fraction gives a factor of
				// 0.5 + 1.5 × 0.25 = 0.875 of move speed.
				pushMagnitude *= m_minimumScale + ( m_maximumScale - m_minimumScale ) * m_scaleCurve.Evaluate( (float) indexOther / (float) m_indexLargest );
			}

			return pushMagnitude;
		}

		#endregion
	}
}
