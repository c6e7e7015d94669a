using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;


namespace PELVAVIO.Shared.vLatest.DTO.Inventory
{
    /// <summary>
    /// Response transfer object for the instant buy currency request
	/// </summary>
	[ProtoContract]
    public class InstantBuyCurrencyResponseDTO : TNTBaseResponse
	{
		/// <summary>
		/// Gets / sets the generic data of the instnat buy currency response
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
	}
}
