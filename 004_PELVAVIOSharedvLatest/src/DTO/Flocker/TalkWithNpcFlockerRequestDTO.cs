using ProtoBuf;
using System.IO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.DTO;


namespace PELVAVIO.Shared.vLatest.DTO.Flocker
{
	/// <summary>
	/// Request transfer object for the talk with npc flocker request
	/// </summary>
	[ProtoContract]
	public class TalkWithNpcFlockerRequestDTO : TNTBaseRequest
	{

		/// <summary>
		/// Gets / sets the npc item shared data object.
		/// </summary>
		[ProtoMember(1)]
		public BasicItemSharedDataObject NpcItemData{ get; set; }


		#region implemented abstract members of MxRFileSerializable

		/// <summary>
		/// Validate this instance.
		/// </summary>
		public override bool Validate ()
		{
			// Only null is rejected; the fields inside NpcItemData are not inspected.
			return m_MissingArgumentCheckFactory.Create ()
				.CheckObjectForNull(NpcItemData)
				.Perform ();
		}

		#endregion
	}
}
