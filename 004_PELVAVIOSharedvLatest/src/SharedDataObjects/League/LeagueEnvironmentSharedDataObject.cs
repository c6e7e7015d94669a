/*
 * Carries league, group, current and previous schedule ids as strings, and can be serialized
 * through protobuf or .NET binary serialization.
 */
using ProtoBuf;
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.League {

	[ProtoContract]
	[Serializable]
	public class LeagueEnvironmentSharedDataObject {

		/// <summary>
		/// Protobuf tags 1 to 4 identify these fields in stored data, so they must stay fixed.
		/// </summary>
		[ProtoMember(1)]
		public string JoinedLeagueNameId { get; set; }

		[ProtoMember(2)]
		public string JoinedLeagueGroupId { get; set; }

		[ProtoMember(3)]
		public string JoinedScheduleId { get; set; }

		[ProtoMember(4)]
		public string PastJoinedScheduleId { get; set; }

	}
}
