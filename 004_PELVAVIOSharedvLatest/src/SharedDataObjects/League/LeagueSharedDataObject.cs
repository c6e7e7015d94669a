/*
 * Holds a league's name id, unique id and two timers for protobuf or .NET binary serialization.
 */
using ProtoBuf;
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.League {
	
	[ProtoContract]
	[Serializable]
	public class LeagueSharedDataObject {

		[ProtoMember(1)]
		public string NameId { get; set; }

		[ProtoMember(2)]
		public string UniqueId { get; set; }

		/// <summary>
		/// Neither timer is initialized here, so each stays null until it is set or deserialized.
		/// </summary>
		[ProtoMember(3)]
		public TimerSharedDataObject RunningTimer { get; set; }

		[ProtoMember(4)]
		public TimerSharedDataObject LiveTimer { get; set; }

	}
}
