/*
 * Holds one tutorial step's protobuf-serializable balancing data: its step type, start and
 * blocking flags, step-back width, the triggers that can fire it and named string parameters.
 * PossibleTriggers and PossibleParameters start empty through field initializers.
 * DeserializePossibleTriggersFromString converts text through the shared helper and returns the
 * list without storing it.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
	[ProtoContract]
	public class TutorialStepBalancingData : IBalancingData
	{
		[ProtoMember(1)]
		public string NameId { get; set; }
		[ProtoMember(2)]
		public PELVAVIO.Shared.Generic.TutorialStepType StepTemplate { get; set; }
		[ProtoMember(3)]
		public bool AutoStartStep { get; set; }
		[ProtoMember(4)]
		public bool NonBlocking { get; set; }

		[ProtoMember(5)]
		public int StepBackWidth { get; set; }

		[ProtoMember(6)]
		public List<PELVAVIO.Shared.Generic.TutorialTriggerSetup> PossibleTriggers
		{
			get
			{
				return m_possibleTriggers;
			}
			set
			{
				m_possibleTriggers = value;
			}
		}

		Dictionary<string,string> m_possibleParameters = new Dictionary<string,string>();
		[ProtoMember(7)]
		public Dictionary<string, string> PossibleParameters
		{
			get
			{
				return m_possibleParameters;
			}
			set
			{
				m_possibleParameters = value;
			}
		}

		public List<PELVAVIO.Shared.Generic.TutorialTriggerSetup> DeserializePossibleTriggersFromString(string serialized)
		{
			return PELVAVIO.Shared.Generic.TutorialStepSerializerHelper.DeserializeTutorialTriggerSetupsFromString(serialized);
		}

		/// <summary>
		/// Although it is declared after the property, this initializer runs during construction,
		/// so PossibleTriggers is never null on a new instance.
		/// </summary>
		List<PELVAVIO.Shared.Generic.TutorialTriggerSetup> m_possibleTriggers = new List<PELVAVIO.Shared.Generic.TutorialTriggerSetup>();
	}
}
