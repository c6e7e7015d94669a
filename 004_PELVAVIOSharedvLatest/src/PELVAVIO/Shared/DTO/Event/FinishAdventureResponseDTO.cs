/*
 * Reply carrying a FinishAdventureSharedDataObject at tag 1. It sits in the
 * PELVAVIO.Shared.DTO.Event namespace but imports vLatest namespaces, and SharedDataObject returns
 * the payload as object.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

namespace PELVAVIO.Shared.DTO.Event
{
    [ProtoContract]
    public class FinishAdventureResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public FinishAdventureSharedDataObject FinishAdventureSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return FinishAdventureSharedData; }
        }
    }
}
