using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;
using System.Collections.Generic;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.Map {
	
	/// <summary>Shared data object representing a hotspot that a player can encounter that can be resolved with targets</summary>
	[ProtoContract]
	public class ScoutTargetHotspotSharedDataObject {
		/// <summary>
		/// Both lists start empty so a hotspot with no loot or targets reads as empty rather than
		/// null.
		/// </summary>
		private List<LootDropResult> m_droppedLoot = new List<LootDropResult>(); 
		private List<string> m_targetIds = new List<string>();

		/// <summary>Server data file name id of this hotspot</summary>
		[ProtoMember(1)]
		public string NameId { get; set; }

		/// <summary>Unique run time id</summary>
		[ProtoMember(2)]
		public int UniqueId { get; set; }

		/// <summary>0 to 2. Player can probe to 1, and then capture to 2.</summary>
		[ProtoMember(3)]
		public int ResolveDepth { get; set; }

		/// <summary>The index in the sd where it can be found. Front and back hotspots are sepearte, so this index starts at 0 for both sets of locations</summary>
		[ProtoMember(4)]
		public int HotspotSlotIndex { get; set; }


		/// <summary>The loot this was preconfigured to have, if any</summary>
		[ProtoMember(5)]
		public List<LootDropResult> DroppedLoot { get { return m_droppedLoot; } set { m_droppedLoot = value; } }

		/// <summary>
		/// ZoneIndex is sent separately from HotspotSlotIndex, so the two together place the
		/// hotspot.
		/// </summary>
		[ProtoMember(6)]
		public int ZoneIndex { get; set; }

		/// <summary>Optional targets that this can resolve with</summary>
		[ProtoMember(7)]
		public List<string> TargetIds { get { return m_targetIds; } set { m_targetIds = value; } }

		/// <summary>
		/// Override of standard Equals method, resolves object to its unique id
		/// </summary>
		public override bool Equals (object obj) {
			// A null or a different type gives false, so mixed collections compare safely.
			ScoutTargetHotspotSharedDataObject otherObject = obj as ScoutTargetHotspotSharedDataObject;
			if (otherObject == null) {
				return false;
			}
			// Equality uses only UniqueId; two hotspots with the same id but different NameId,
			// depth or loot count as equal, so a HashSet keeps just one of them.
			return otherObject.UniqueId == this.UniqueId;
		}

		/// <summary>
		/// Override of standard GetHashCode method, resolves object to its unique id
		/// </summary>
		public override int GetHashCode ()
		{
			// Returns UniqueId itself so equal objects always hash alike; changing UniqueId after
			// insertion into a hash set or dictionary makes the entry unreachable.
			return this.UniqueId; 
		}

	}
}
