/*
 * Reply whose single field, a CreateClanSharedDataObject at protobuf tag 1, is also what the
 * SharedDataObject override returns, typed as object.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;

namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    [ProtoContract]
    public class CreateNewClanResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public CreateClanSharedDataObject CreateClanSharedData { get; set; }
        
        public override object SharedDataObject
        {
            get { return CreateClanSharedData; }
        }
    }
}
