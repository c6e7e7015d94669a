/*
 * Returns a GenericSharedDataObject as protobuf field 1, and also exposes it untyped through
 * SharedDataObject so code holding the base type can read it.
 */
using ProtoBuf;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    [ProtoContract]
    public class SpawnGoldmineResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public GenericSharedDataObject GenericSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return GenericSharedData; }
        }
    }
}
