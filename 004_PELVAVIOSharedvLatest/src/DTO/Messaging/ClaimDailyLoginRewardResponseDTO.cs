/*
 * Response payload carrying an UpdateDailyLoginCalenderSharedDataObject under tag 1, which the
 * SharedDataObject override returns unchanged as an untyped object through the base response.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Messaging
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using global::ProtoBuf;

    [ProtoContract]
    public class ClaimDailyLoginRewardResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public UpdateDailyLoginCalenderSharedDataObject UpdateDailyLoginCalenderSharedData{ get; set; }


        public override object SharedDataObject { get { return UpdateDailyLoginCalenderSharedData; } }
    }
}
