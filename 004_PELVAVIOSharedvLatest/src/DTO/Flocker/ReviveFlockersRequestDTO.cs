using ProtoBuf;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;

namespace PELVAVIO.Shared.vLatest.DTO.Flocker
{
	/// <summary>
	/// Request transfer object for the revive flockers request
	/// </summary>
	[ProtoContract]
    public class ReviveFlockersRequestDTO : TNTBaseRequest
	{
		/// <summary>
		/// Validate this instance.
		/// </summary>
		public override bool Validate()
		{
			// The request has no fields, so validation always succeeds.
			return true;
		}

	}
}
