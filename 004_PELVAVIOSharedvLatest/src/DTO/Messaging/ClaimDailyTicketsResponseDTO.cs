/*
 * Response to a daily ticket claim, carrying generic shared data that SharedDataObject returns
 * untyped, or null when unset.
 */
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    [ProtoContract]
    public class ClaimDailyTicketsResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public GenericSharedDataObject GenericSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return GenericSharedData; }
        }
    }
}
