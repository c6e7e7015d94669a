using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;


namespace PELVAVIO.Shared.vLatest.DTO.Flocker
{
	/// <summary>
	/// Response transfer object for the revive flocker request
	/// </summary>
	[ProtoContract]
    public class ReviveFlockersResponseDTO : TNTBaseResponse
	{
		#region implemented abstract members of TNTBaseResponse

		/// <summary>
		/// Gets / sets the revive flockers response shared data.
		/// </summary>
		/// <value>The revive flockers response shared data.</value>
		[ProtoMember(1)]
                public ReviveFlockersResultSharedDataObject ReviveFlockersResultSharedData{ get; set;}

		/// <summary>
		/// Gets the SharedData object
		/// </summary>
		public override object SharedDataObject {
			get {
                                // Returns the revive result as the untyped shared data, null if
                                // none was received.
                                return ReviveFlockersResultSharedData;
			}
		}

		#endregion
	}
}
