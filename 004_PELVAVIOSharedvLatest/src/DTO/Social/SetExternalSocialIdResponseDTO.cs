/*
 * Response payload holding a SetExternalSocialIdSharedDataObject under tag 1; the SharedDataObject
 * override returns that object as-is, typed as object.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Social
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using global::ProtoBuf;

    [ProtoContract]
    public class SetExternalSocialIdResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public SetExternalSocialIdSharedDataObject SetExternalSocialIdSharedData{ get; set; }


         public override object SharedDataObject { get { return SetExternalSocialIdSharedData; } }
     }
}
