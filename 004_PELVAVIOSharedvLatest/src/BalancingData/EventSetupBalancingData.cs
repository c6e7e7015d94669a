/*
 * Sets up one event by naming an event balancing entry through EventBalancingNameId and giving
 * four timestamps: teaser start, start, end and expiration. Nothing here checks their order or
 * unit; each is stored exactly as set, so a consumer that expects teaser ≤ start ≤ end ≤
 * expiration must validate that itself.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
	[ProtoContract]
	public class EventSetupBalancingData : IBalancingData
	{
		private string m_nameId;

		private string m_eventBalancingNameId;

		/// <summary>
		/// The timestamps are longs that default to 0 when never set, which a consumer could read
		/// as a real time value.
		/// </summary>
		private long m_eventTeaserStartTimeStamp;

		private long m_eventStartTimeStamp;

		private long m_eventEndTimeStamp;

		private long m_eventExpirationTimeStamp;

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
		public string EventBalancingNameId
		{
			get
			{
				return m_eventBalancingNameId;
			}
			set
			{
				m_eventBalancingNameId = value;
			}
		}

		[ProtoMember(3)]
		public long EventTeaserStartTimeStamp
		{
			get
			{
				return m_eventTeaserStartTimeStamp;
			}
			set
			{
				m_eventTeaserStartTimeStamp = value;
			}
		}

		[ProtoMember(4)]
		public long EventStartTimeStamp
		{
			get
			{
				return m_eventStartTimeStamp;
			}
			set
			{
				m_eventStartTimeStamp = value;
			}
		}

		[ProtoMember(5)]
		public long EventEndTimeStamp
		{
			get
			{
				return m_eventEndTimeStamp;
			}
			set
			{
				m_eventEndTimeStamp = value;
			}
		}

		[ProtoMember(6)]
		public long EventExpirationTimeStamp
		{
			get
			{
				return m_eventExpirationTimeStamp;
			}
			set
			{
				m_eventExpirationTimeStamp = value;
			}
		}
	}
}
