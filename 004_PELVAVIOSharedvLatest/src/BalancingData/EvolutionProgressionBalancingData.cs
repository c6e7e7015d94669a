/*
 * One row of an evolution cost table: for a rarity star count and an evolution state it stores the
 * material cost, keyed by NameId and serialized under protobuf tags 1 to 4.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
	[ProtoContract]
	public class EvolutionProgressionBalancingData : IBalancingData
	{
		private string m_nameId;

		/// <summary>
		/// All three numbers are unchecked ints, so zero or negative values pass through exactly as
		/// set.
		/// </summary>
		private int m_rarityStars;

		private int m_evolutionState;

		private int m_evolutionMaterialCost;

		[ProtoMember(1)]
		public string NameId
		{
			get
			{
				return m_nameId;
			}
			set
			{
				m_nameId = value;
			}
		}

		[ProtoMember(2)]
		public int RarityStars
		{
			get
			{
				return m_rarityStars;
			}
			set
			{
				m_rarityStars = value;
			}
		}

		[ProtoMember(3)]
		public int EvolutionState
		{
			get
			{
				return m_evolutionState;
			}
			set
			{
				m_evolutionState = value;
			}
		}

		[ProtoMember(4)]
		public int EvolutionMaterialCost
		{
			get
			{
				return m_evolutionMaterialCost;
			}
			set
			{
				m_evolutionMaterialCost = value;
			}
		}
	}
}
