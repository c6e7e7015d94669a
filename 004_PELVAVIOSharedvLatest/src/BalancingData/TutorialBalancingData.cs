/*
 * Holds one tutorial's protobuf-serializable balancing data: its ordered step template names,
 * follow-up tutorials, start, finish and fallback finish requirements, finish loot and priority
 * settings. The string lists start empty through backing-field initializers. The requirement and
 * loot lists stay null until they are set or deserialized. The Deserialize...FromString methods
 * only turn a text form into objects through the shared serializer helpers and return the result,
 * so callers must assign it to the matching property themselves.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
	[ProtoContract]
	public class TutorialBalancingData : IBalancingData
	{
		/// <summary>
		/// The ProtoMember numbers 1 to 14 identify each field in the binary form, so renumbering
		/// or reusing one makes stored data read into the wrong property.
		/// </summary>
		[ProtoMember(1)]
		public string NameId { get; set; }

		/// <summary>
		/// Initialized here so a newly constructed instance returns an empty list rather than null,
		/// but the setter still accepts and stores null.
		/// </summary>
		List<string> m_stepTemplates = new List<string>();
		[ProtoMember(2)]
		public List<string> StepTemplates
		{
			get
			{
				return m_stepTemplates;
			}
			set
			{
				m_stepTemplates = value;
			}
		}

		[ProtoMember(3)]
		public bool NonPersistant { get; set; }
		[ProtoMember(4)]
		public bool ForceStartNextTutorials { get; set; }

		[ProtoMember(5)]
		public int NextTutorialStartStep { get; set; }

		List<string> m_followUpTutorials = new List<string>();
		[ProtoMember(6)]
		public List<string> FollowUpTutorials
		{
			get
			{
				return m_followUpTutorials;
			}
			set
			{
				m_followUpTutorials = value;
			}
		}

		[ProtoMember(7)]
		public List<Requirement> TutorialStartRequirment { get; set; }
		
		[ProtoMember(8)]
		public List<Requirement> TutorialFinishRequirment { get; set; }

		[ProtoMember(9)]
		public List<LootDropTable> TutorialFinishLoot { get; set; }

		[ProtoMember(10)]
		public bool TrackTutorialPassed { get; set; }

		List<string> m_possibleTutorialSpawnTriggers = new List<string>();
		[ProtoMember(11)]
		public List<string> PossibleTutorialSpawnTriggers
		{
			get
			{
				return m_possibleTutorialSpawnTriggers;
			}
			set
			{
				m_possibleTutorialSpawnTriggers = value;
			}
		}

		[ProtoMember(12)]
		public int Priority { get; set; }

		public List<LootDropTable> DeserializeTutorialFinishLootFromString(string serialized)
		{
			return LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString(serialized);
		}

		[ProtoMember(13)]
		public string PriorityTag { get; set; }

		[ProtoMember(14)]
		public List<Requirement> TutorialFallbackFinishRequirments { get; set; }


		public List<Requirement> DeserializeTutorialFallbackFinishRequirmentsFromString(string serialized)
		{
			return RequirementSerializerHelper.DeserializeRequirementsFromString(serialized);
		}

		public List<Requirement> DeserializeTutorialStartRequirmentFromString(string serialized)
		{
			return RequirementSerializerHelper.DeserializeRequirementsFromString(serialized);
		}
		public List<Requirement> DeserializeTutorialFinishRequirmentFromString(string serialized)
		{
			return RequirementSerializerHelper.DeserializeRequirementsFromString(serialized);
		}
	}
}
