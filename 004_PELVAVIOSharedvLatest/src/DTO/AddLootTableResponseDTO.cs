/*
 * Response message whose only content is a GenericSharedDataObject at protobuf tag 1, handed out
 * untyped through the base class's SharedDataObject property.
 */
using PELVAVIO.Shared.DTO;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.vLatest.DTO
{
    [ProtoContract]
    public class AddLootTableResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public GenericSharedDataObject GenericSharedData { get; set; }
        
        public override object SharedDataObject
        {
            get { return GenericSharedData; }
        }
    }
}
