/*
 * Holds a SkipTaskSharedDataObject as protobuf field 1 and returns it as the untyped payload
 * through the SharedDataObject override.
 */
using ProtoBuf;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;

namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    [ProtoContract]
    public class SkipTaskInstantResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public SkipTaskSharedDataObject SkipTaskSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return SkipTaskSharedData; }
        }
    }
}
