/*
 * Response payload carrying a ConfirmAndRewardQuestSharedDataObject under tag 1, which the
 * SharedDataObject override returns unchanged, typed as object, through the base response.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
    using global::ProtoBuf;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

    [ProtoContract]
    public class ConfirmAndRewardQuestResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public ConfirmAndRewardQuestSharedDataObject ConfirmAndRewardQuestSharedData{ get; set; }

        public override object SharedDataObject { get { return ConfirmAndRewardQuestSharedData; } }
    }
}
