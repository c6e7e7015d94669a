/*
 * Describes one hatch result for protobuf serialization. It can be filled through the tagged
 * properties during deserialization or built directly with the six-argument constructor.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
	[ProtoContract]
	public class HatchResultBalancingData : IBalancingData
	{
		[ProtoMember(1)]
		public string NameId
		{
			get;
			set;
		}

		[ProtoMember(2)]
		public string HatchResultType
		{
			get;
			set;
		}

		/// <summary>
		/// Stored as a float; nothing here limits its range.
		/// </summary>
		[ProtoMember(3)]
		public float Probability
		{
			get;
			set;
		}

		[ProtoMember(4)]
		public string BirdClass
		{
			get;
			set;
		}

		[ProtoMember(5)]
		public int GoldChance
		{
			get;
			set;
		}

		[ProtoMember(6)]
		public int ExpChance
		{
			get;
			set;
		}

		[ProtoMember(7)]
		public string LevelTable
		{
			get;
			set;
		}

		public HatchResultBalancingData()
		{
		}

		/// <summary>
		/// Sets six of the seven properties; LevelTable is not a parameter, so it stays null unless
		/// assigned afterwards.
		/// </summary>
		public HatchResultBalancingData(string nameId, string hatchResultType, float probability, string birdClass, int goldChance, int expChance)
		{
			this.NameId = nameId;
			this.HatchResultType = hatchResultType;
			this.Probability = probability;
			this.BirdClass = birdClass;
			this.GoldChance = goldChance;
			this.ExpChance = expChance;
		}
	}
}
