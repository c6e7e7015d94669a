using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;


namespace PELVAVIO.Shared.vLatest.DTO.Flocker
{
	/// <summary>
	/// Response transfer object for the sell flocker request
	/// </summary>
	[ProtoContract]
	public class SellFlockerResponseDTO : TNTBaseResponse
	{
		#region implemented abstract members of TNTBaseResponse

		/// <summary>
		/// Gets / sets the sell flocker response shared data.
		/// </summary>
		/// <value>The sell flocker response shared data.</value>
		[ProtoMember(1)]
        public SellFlockerResultSharedDataObject SellFlockerResultSharedData { get; set; }

		/// <summary>
		/// Gets the SharedData object
		/// </summary>
		public override object SharedDataObject
		{
			get
			{
                // Returns the sell result as the untyped shared data, null if member 1 was absent.
                return SellFlockerResultSharedData;
			}
		}

		#endregion
	}
}
