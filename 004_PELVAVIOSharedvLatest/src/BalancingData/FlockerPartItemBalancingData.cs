/*
 * Describes a flocker part inventory item for protobuf serialization. Unlike FlockerBalancingData,
 * ItemType here is a tagged, settable property, so its value comes from the data.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
	[ProtoContract]
	public class FlockerPartItemBalancingData : IInventoryItemBalancingData, IBalancingData
	{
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

		/// <summary>
		/// Plain int set from data; nothing in this class checks that it is positive.
		/// </summary>
		[ProtoMember(6)]
		public int NeededParts
		{
			get;
			set;
		}

		[ProtoMember(7)]
		public string LinkedFlockerNameId
		{
			get;
			set;
		}

		/// <summary>
		/// Parameterless constructor used to create an instance before tagged properties are
		/// filled.
		/// </summary>
		public FlockerPartItemBalancingData()
		{
		}
	}
}
