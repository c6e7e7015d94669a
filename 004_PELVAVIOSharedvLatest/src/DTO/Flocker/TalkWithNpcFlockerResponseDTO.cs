using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;


namespace PELVAVIO.Shared.vLatest.DTO.Flocker
{
	/// <summary>
	/// Response transfer object for the talk with Npc flocker request
	/// </summary>
	[ProtoContract]
	public class TalkWithNpcFlockerResponseDTO : TNTBaseResponse
	{
		#region implemented abstract members of TNTBaseResponse

		/// <summary>
		/// Gets / sets the generic data of the talk with npc flocker response
		/// </summary>
		/// <value>The generic shared data.</value>
		[ProtoMember(1)]
		public GenericSharedDataObject GenericSharedData{ get; set;}

		/// <summary>
		/// Gets the SharedData object
		/// </summary>
		public override object SharedDataObject {
			get {
				// Returns the generic shared data as is, null if it was never filled.
				return GenericSharedData;
			}
		}

		#endregion
	}
}
