using ProtoBuf;
using PELVAVIO.Shared.DTO;


namespace PELVAVIO.Shared.vLatest.DTO.Inventory
{
    /// <summary>
    /// Request transfer object for the update special offer environment request
    /// </summary>
    [ProtoContract]
	public class UpdateSpecialOfferEnvironmentRequestDTO : TNTBaseRequest
	{

		/// <summary>
		/// Serialized as member 1; both true and false are accepted.
		/// </summary>
		[ProtoMember(1)]
		public bool RefreshNews {get;set;}

		/// <summary>
		/// Validate this instance.
		/// </summary>
		public override bool Validate ()
		{
			// No field can be invalid, so validation always succeeds.
			return true;
		}
	}
}
