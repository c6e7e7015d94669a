using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;


namespace PELVAVIO.Shared.vLatest.DTO.Flocker
{
	/// <summary>
	/// Response transfer object for the set selected flocker team request
	/// </summary>
	[ProtoContract]
	public class SetSelectedFlockerTeamResponseDTO : TNTBaseResponse
	{
		#region implemented abstract members of TNTBaseResponse

		/// <summary>
		/// The shared data of the generic response.
		/// </summary>
		[ProtoMember(1)]
		public GenericSharedDataObject GenericSharedData{ get;set; }


		/// <summary>
		/// Gets the SharedData object
		/// </summary>
		public override object SharedDataObject {
			get {
				// Hands back the generic shared data unchanged, null if it was never filled.
				return GenericSharedData;
			}
		}


		#endregion

	}
}
