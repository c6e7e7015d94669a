/*
 * Response payload with a ClaimTaskRewardSharedDataObject from the Quests namespace under tag 1;
 * the SharedDataObject override returns it unchanged as an untyped object.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
    using global::ProtoBuf;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

    [ProtoContract]
    public class ClaimTaskRewardResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public ClaimTaskRewardSharedDataObject ClaimTaskRewardSharedData{ get; set; }


        public override object SharedDataObject { get { return ClaimTaskRewardSharedData; } }
    }
}
