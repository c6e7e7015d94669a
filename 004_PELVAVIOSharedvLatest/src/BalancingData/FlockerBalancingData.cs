/*
 * Describes one flocker for protobuf serialization. Most properties are tagged members read and
 * written by the serializer, while ItemType is computed and has no tag, so it is never stored.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
	[ProtoContract]
	public class FlockerBalancingData : IInventoryItemBalancingData, IBalancingData
	{
		[ProtoMember(1)]
		public string NameId
		{
			get;
			set;
		}

		[ProtoMember(2)]
		public int EvolutionState
		{
			get;
			set;
		}

		/// <summary>
		/// Neither list is created by the constructor, so both stay null until they are assigned or
		/// deserialized.
		/// </summary>
		[ProtoMember(3)]
		public List<string> EvolvableFlockersList
		{
			get;
			set;
		}

		[ProtoMember(4)]
		public List<string> RequiredSupertrainers
		{
			get;
			set;
		}

		[ProtoMember(5)]
		public int RarityStars
		{
			get;
			set;
		}

		[ProtoMember(6)]
		public string ProgressionType
		{
			get;
			set;
		}

		[ProtoMember(7)]
		public string FuseValueType
		{
			get;
			set;
		}

		[ProtoMember(8)]
		public int HealthContribution
		{
			get;
			set;
		}

		[ProtoMember(9)]
		public string CombatSkill
		{
			get;
			set;
		}

		[ProtoMember(10)]
		public int BaseDamage
		{
			get;
			set;
		}

		[ProtoMember(11)]
		public float BounceFactor
		{
			get;
			set;
		}

		[ProtoMember(12)]
		public string CombatLeaderSkill
		{
			get;
			set;
		}

		/// <summary>
		/// Tag 14 follows 12; number 13 is used by no member of this class.
		/// </summary>
		[ProtoMember(14)]
		public string AssetBaseId
		{
			get;
			set;
		}

		[ProtoMember(15)]
		public string LocaBaseId
		{
			get;
			set;
		}

		[ProtoMember(16)]
		public CharacterSizeType CharacterSize
		{
			get;
			set;
		}

		[ProtoMember(17)]
		public string BirdType
		{
			get;
			set;
		}

		/// <summary>
		/// Without a ProtoMember tag this property is not serialized. The getter always returns
		/// Flocker, and the empty setter discards any assigned value, so writes through
		/// IInventoryItemBalancingData cannot change the type.
		/// </summary>
		public InventoryItemType ItemType
		{
			get
			{
				return InventoryItemType.Flocker;
			}
			set
			{
			}
		}

		/// <summary>
		/// Tag 19 follows 17; number 18 is used by no member of this class.
		/// </summary>
		[ProtoMember(19)]
		public int SortPriority
		{
			get;
			set;
		}

		[ProtoMember(20)]
		public int CollectionId
		{
			get;
			set;
		}

		[ProtoMember(21)]
		public FlockerGender Gender
		{
			get;
			set;
		}

		[ProtoMember(22)]
		public string VoiceType
		{
			get;
			set;
		}

		/// <summary>
		/// Creates an empty instance for the serializer. Reference properties start null, and
		/// numeric and enum properties start at their defaults.
		/// </summary>
		public FlockerBalancingData()
		{
		}
	}
}
