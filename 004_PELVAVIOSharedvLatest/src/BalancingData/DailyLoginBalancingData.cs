/*
 * Holds one daily-login balancing entry as a protobuf contract: an id, a list of requirements,
 * special slot numbers and two lists of loot tables, each exposed through a plain property tagged
 * 1 to 5. The three string helpers turn text into the matching list types so a loader can fill
 * Requirements, LootPerDay and CalenderFinishedLoot; they return their lists and leave the
 * object's own fields untouched.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
	[ProtoContract]
	public class DailyLoginBalancingData : IBalancingData
	{
		private string m_nameId;

		/// <summary>
		/// None of the lists in this class has an initializer, so each stays null until a setter or
		/// the deserializer assigns it.
		/// </summary>
		private List<Requirement> m_requirements;

		private List<int> m_specialLootSlots;

		private List<LootDropTable> m_lootPerDay;

		private List<LootDropTable> m_calenderFinishedLoot;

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
		public List<Requirement> Requirements
		{
			get
			{
				return m_requirements;
			}
			set
			{
				m_requirements = value;
			}
		}

		[ProtoMember(3)]
		public List<int> SpecialLootSlots
		{
			get
			{
				return m_specialLootSlots;
			}
			set
			{
				m_specialLootSlots = value;
			}
		}

		[ProtoMember(4)]
		public List<LootDropTable> LootPerDay
		{
			get
			{
				return m_lootPerDay;
			}
			set
			{
				m_lootPerDay = value;
			}
		}

		[ProtoMember(5)]
		public List<LootDropTable> CalenderFinishedLoot
		{
			get
			{
				return m_calenderFinishedLoot;
			}
			set
			{
				m_calenderFinishedLoot = value;
			}
		}

		public List<Requirement> DeserializeRequirementsFromString(string serialized)
		{
			return RequirementSerializerHelper.DeserializeRequirementsFromString(serialized);
		}

		public List<LootDropTable> DeserializeLootPerDayFromString(string serialized)
		{
			return LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString(serialized);
		}

		/// <summary>
		/// Uses the same helper as DeserializeLootPerDayFromString, so both loot lists are read
		/// from one text format.
		/// </summary>
		public List<LootDropTable> DeserializeCalenderFinishedLootFromString(string serialized)
		{
			return LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString(serialized);
		}
	}
}
