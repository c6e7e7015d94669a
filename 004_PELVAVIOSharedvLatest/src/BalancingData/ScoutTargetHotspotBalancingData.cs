/*
 * Holds the balancing settings for one scout target hotspot as a protobuf-net contract:
 * identifiers, mission and level settings, spawn and open requirements, per-difficulty loot
 * tables, dialog triggers and combat options. Each public property has a fixed ProtoMember tag
 * from 1 to 30. Four collections are backed by private fields that start out empty, while the
 * other list properties stay null until assigned. The DeserializeXFromString methods parse a
 * string into a requirement or loot list through shared helpers and return it for the caller to
 * store.
 */
using ProtoBuf;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
	/// <summary>
	/// Tag numbers identify fields in the serialized data, so renumbering or reusing one makes
	/// previously serialized data load into the wrong property; a new member needs an unused
	/// number.
	/// </summary>
	[ProtoContract]
	public class ScoutTargetHotspotBalancingData : Chimera.Library.Components.Interfaces.IBalancingData
	{
		[ProtoMember( 1 )]
		public string NameId { get; set;}

		[ProtoMember( 2 )]
		public string AssetId { get; set;}

		[ProtoMember( 3 )]
		public MissionTemplateType MissionType { get; set;}

		[ProtoMember( 4 )]
		public RelativeLevelType LevelType { get; set;}

		[ProtoMember( 5 )]
		public int Level { get; set;}

		[ProtoMember( 6 )]
		public int Weight { get; set;}

		[ProtoMember( 7 )]
		public List<string> TemplateFilterList { get; set;}

		[ProtoMember( 8 )]
		public List<string> CombatBackgroundFilterList { get; set;}

		[ProtoMember( 9 )]
		public List<Requirement> SpawnRequirements { get; set;}

		[ProtoMember( 10 )]
		public List<LootDropTable> HiddenLootTable { get; set;}

		[ProtoMember( 11 )]
		public int Rarity { get; set;}

		[ProtoMember( 12 )]
		public string LocaId { get; set;}

		[ProtoMember( 13 )]
		public List<Requirement> OpenRequirements { get; set;}

		[ProtoMember( 14 )]
		public string EnemyIconId { get; set;}

		[ProtoMember( 15 )]
		public string PresenterId { get; set;}

		/// <summary>
		/// Backed by a field initialized to an empty dictionary, so a new instance never returns
		/// null here; assigning null through the setter replaces that default.
		/// </summary>
		[ProtoMember( 16 )]
		public Dictionary<DialogTrigger, string> DialogTriggers
		{
			get { return m_dialogTriggers; }
			set { m_dialogTriggers = value; }
		}

		[ProtoMember( 17 )]
		public int ForcedTeamPower { get; set;}

		[ProtoMember( 18 )]
		public List<LootDropTable> LootTableNormal
		{
			get { return m_lootTableNormal; }
			set { m_lootTableNormal = value; }
		}

		[ProtoMember( 19 )]
		public List<LootDropTable> LootTableHard
		{
			get { return m_lootTableHard; }
			set { m_lootTableHard = value; }
		}

		[ProtoMember( 20 )]
		public List<LootDropTable> LootTableInsane
		{
			get { return m_lootTableInsane; }
			set { m_lootTableInsane = value; }
		}

		[ProtoMember( 21 )]
		public bool UnlimitedLifeTime { get; set;}

		[ProtoMember( 22 )]
		public int WaveCount { get; set;}

		[ProtoMember( 23 )]
		public bool IsBoss { get; set;}

		[ProtoMember( 24 )]
		public int OverrideZone {get; set;}

		[ProtoMember( 25 )]
		public string OverrideHint { get; set;}

		[ProtoMember( 26 )]
		public string ContentAssetId { get; set;}

		[ProtoMember( 27 )]
		public string LockedContentAssetId { get; set;}

		[ProtoMember( 28 )]
		public bool ClanEgg { get; set; }

		[ProtoMember( 29 )]
		public bool AllowQuickBattle { get; set; }

		[ProtoMember( 30 )]
		public CombatTableType DefaultCombatTableType { get; set; }

		/// <summary>
		/// Returns the parsed list without assigning SpawnRequirements and reads no instance state;
		/// the open-requirements variant below calls the same helper.
		/// </summary>
		public List<Requirement> DeserializeSpawnRequirementsFromString( string serialized )
		{
			return RequirementSerializerHelper.DeserializeRequirementsFromString( serialized );
		}

		/// <summary>
		/// The normal, hard, insane and hidden variants all call one helper, so every loot table
		/// string uses the same format; the result is returned, not stored.
		/// </summary>
		public List<LootDropTable> DeserializeLootTableNormalFromString( string serialized )
		{
			return LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString( serialized );
		}

		public List<LootDropTable> DeserializeLootTableHardFromString( string serialized )
		{
			return LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString( serialized );
		}

		public List<LootDropTable> DeserializeLootTableInsaneFromString( string serialized )
		{
			return LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString( serialized );
		}

		public List<LootDropTable> DeserializeHiddenLootTableFromString( string serialized )
		{
			return LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString( serialized );
		}

		public List<Requirement> DeserializeOpenRequirementsFromString( string serialized )
		{
			return RequirementSerializerHelper.DeserializeRequirementsFromString( serialized );
		}

		/// <summary>
		/// These initializers run when an instance is constructed, which is why only these four
		/// collections are non-null by default.
		/// </summary>
		private List<LootDropTable> m_lootTableNormal = new List<LootDropTable>();
		private List<LootDropTable> m_lootTableHard = new List<LootDropTable>();
		private List<LootDropTable> m_lootTableInsane = new List<LootDropTable>();
		private Dictionary<DialogTrigger, string> m_dialogTriggers = new Dictionary<DialogTrigger, string>();
	}
}
