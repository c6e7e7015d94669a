/*
 * Pairs an egg id with the name of what it hatches into, as a protobuf contract with two string
 * tags.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
	[ProtoContract]
	public class EggBalancingData : IBalancingData
	{
		private string m_nameId;

		private string m_hatchResultType;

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
		public string HatchResultType
		{
			get
			{
				return m_hatchResultType;
			}
			set
			{
				m_hatchResultType = value;
			}
		}

		/// <summary>
		/// protobuf-net needs this parameterless constructor to create instances when reading; it
		/// leaves both strings null.
		/// </summary>
		public EggBalancingData()
		{
		}

		public EggBalancingData(string nameId, string hatchResultType)
		{
			NameId = nameId;
			HatchResultType = hatchResultType;
		}
	}
}
