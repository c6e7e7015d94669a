using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using ProtoBuf;
using System.Collections.Generic;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects {
	/// <summary>Server shared data object representing a player's inventory</summary>
	[ProtoContract]
	public class InventorySharedDataObject {
		/// <summary>
		/// Every list starts non-null so a fresh instance, or a message with no entries for a
		/// field, exposes an empty list instead of null; a setter can still store null.
		/// </summary>
		private List<BasicItemSharedDataObject> m_basicItems = new List<BasicItemSharedDataObject>();
		private List<QuestItemSharedDataObject> m_questItems = new List<QuestItemSharedDataObject>();
		private List<FlockerPartItemSharedDataObject> m_flockerParts = new List<FlockerPartItemSharedDataObject>();
		private List<FlockerSharedDataObject> m_flockers = new List<FlockerSharedDataObject>();
		private List<ContainerItemSharedDataObject> m_containers = new List<ContainerItemSharedDataObject>();
		private List<NonStackableItemSharedDataObject> m_nonStackableItems = new List<NonStackableItemSharedDataObject>();
		private List<TimerSharedDataObject> m_timers = new List<TimerSharedDataObject>();
        private List<int> m_collectedFlockers = new List<int>();
        private List<int> m_collectedPigs = new List<int> ();
        private List<int> m_unclaimedFlockerCollectionRewards = new List<int> ();
        private List<int> m_unclaimedPigCollectionRewards = new List<int> ();

		/// <summary>NameId of inventory data file on server</summary>
		[ProtoMember(1)]
		public string NameId { get; set; }

		/// <summary>Contents of the "Basic" tab - arranged with position, amount</summary>
		[ProtoMember(2)]
		public List<BasicItemSharedDataObject> BasicItems { get { return m_basicItems; } set { m_basicItems = value; } }

		/// <summary>Contents of the "NonStackableItems" tab</summary>
		[ProtoMember(3)]	
		public List<NonStackableItemSharedDataObject> NonStackableItems { get { return m_nonStackableItems; } set { m_nonStackableItems = value; } }

		/// <summary>Contents of the "Quest" tab - arranged with position, quest id, player id</summary>
		[ProtoMember(4)]
		public List<QuestItemSharedDataObject> QuestItems { get { return m_questItems; } set { m_questItems = value; } }

		/// <summary>Contents of the "Flocker Parts" tab - arranged with position, flocker part id, player id</summary>
		[ProtoMember(5)]
		public List<FlockerPartItemSharedDataObject> FlockerParts { get { return m_flockerParts; } set { m_flockerParts = value; } }

		/// <summary>Contents of the "Flockers" tab - arranged with position, flocker id, color, player id</summary>
		[ProtoMember(6)]
		public List<FlockerSharedDataObject> Flockers { get { return m_flockers; } set { m_flockers = value; } }

		/// <summary>Contents of the "Containers" tab - arranged with position, item set id, item id, amount</summary> 
		[ProtoMember(7)]
		public List<ContainerItemSharedDataObject> Containers { get { return m_containers; } set { m_containers = value; } }
		
		/// <summary>
		/// Protobuf field numbers identify each member on the wire, so they must stay unique and
		/// never be renumbered or reused once client and server exchange this type.
		/// </summary>
		[ProtoMember(8)]
		public int LastMaxUniqueId { get; set; }

		/// <summary>
		/// Timers travel with the inventory as field 9; their order in the list is kept as sent.
		/// </summary>
		[ProtoMember(9)]
		public List<TimerSharedDataObject> Timers { get { return m_timers; } set{ m_timers = value; } }

		[ProtoMember(10)]
		public float TimeZoneOffset { get; set; }

        /// <summary>
        /// Lists of plain ints; protobuf-net writes each entry as its own field 11 value, so an
        /// empty list sends nothing and reads back as the initial empty list.
        /// </summary>
        [ProtoMember(11)]
        public List<int> CollectedFlockers { get { return m_collectedFlockers; } set { m_collectedFlockers = value; } }

        [ProtoMember(12)]
        public List<int> CollectedPigs { get { return m_collectedPigs; } set { m_collectedPigs = value; } }

        /// <summary>
        /// Unclaimed rewards are kept apart from the collected ids, so one id can appear in both
        /// lists.
        /// </summary>
        [ProtoMember(13)]
        public List<int> UnclaimedFlockerCollectionRewards { get { return m_unclaimedFlockerCollectionRewards; } set { m_unclaimedFlockerCollectionRewards = value; } }

        [ProtoMember(14)]
        public List<int> UnclaimedPigCollectionRewards { get { return m_unclaimedPigCollectionRewards; } set { m_unclaimedPigCollectionRewards = value; } }

	}
}
