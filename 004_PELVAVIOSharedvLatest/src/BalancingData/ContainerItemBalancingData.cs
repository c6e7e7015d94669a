/*
 * Describes one container inventory item for protobuf serialization. Each property carries a fixed
 * ProtoMember tag that identifies it on the wire, and the parameterless constructor lets the
 * serializer create an empty instance before filling it.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
	[ProtoContract]
	public class ContainerItemBalancingData : IInventoryItemBalancingData, IBalancingData
	{
		/// <summary>
		/// Tags, not property names, link stored data to properties, so renumbering a member makes
		/// existing serialized data load into the wrong property or none.
		/// </summary>
		[ProtoMember(1)]
		public string NameId
		{
			get;
			set;
		}

		[ProtoMember(2)]
		public InventoryItemType ItemType
		{
			get;
			set;
		}

		[ProtoMember(3)]
		public string AssetBaseId
		{
			get;
			set;
		}

		[ProtoMember(4)]
		public string LocaBaseId
		{
			get;
			set;
		}

		[ProtoMember(5)]
		public int SortPriority
		{
			get;
			set;
		}

		[ProtoMember(6)]
		public ContainerType ContainerType
		{
			get;
			set;
		}

		[ProtoMember(7)]
		public int Rarity
		{
			get;
			set;
		}

		[ProtoMember(8)]
		public int StackAmount
		{
			get;
			set;
		}

		public ContainerItemBalancingData()
		{
		}
	}
}
