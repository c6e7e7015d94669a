/*
 * Response payload wrapping a SetPlayerNameSharedDataObject under tag 1, which SharedDataObject
 * exposes untyped through the base response type.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Social
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using global::ProtoBuf;

    [ProtoContract]
    public class SetSocialPlayerNameResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public SetPlayerNameSharedDataObject SetPlayerNameSharedData{ get; set; }


    public override object SharedDataObject { get { return SetPlayerNameSharedData; } }
  }
}
