/*
 * Response payload carrying a ServerVersion string under tag 1; unlike the other responses, its
 * SharedDataObject override returns null.
 */
namespace PELVAVIO.Shared.vLatest.DTO
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using global::ProtoBuf;

    [ProtoContract]
    public class VersionQueryResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public string ServerVersion{ get; set; }


   public override object SharedDataObject { get { return null; } }
  }
}
