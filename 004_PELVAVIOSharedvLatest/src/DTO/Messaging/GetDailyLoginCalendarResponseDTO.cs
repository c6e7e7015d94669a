/*
 * Response carrying the daily login calendar update as shared data; SharedDataObject exposes that
 * member untyped and returns null when nothing was set.
 */
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    [ProtoContract]
    public class GetDailyLoginCalendarResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public UpdateDailyLoginCalenderSharedDataObject UpdateDailyLoginCalenderSharedData { get; set; }

        public override object SharedDataObject
        {
            get { return UpdateDailyLoginCalenderSharedData; }
        }
    }
}
