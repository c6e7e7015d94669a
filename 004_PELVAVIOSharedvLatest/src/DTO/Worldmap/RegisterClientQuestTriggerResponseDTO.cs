/*
 * Response payload carrying a RegisterClientQuestTriggerSharedDataObject from the Quests namespace
 * under tag 1, which the SharedDataObject override returns unchanged, typed as object.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
    using global::ProtoBuf;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

    [ProtoContract]
    public class RegisterClientQuestTriggerResponseDTO : TNTBaseResponse
    {
        [ProtoMember(1)]
        public RegisterClientQuestTriggerSharedDataObject RegisterClientQuestTriggerSharedData{ get; set; }


        public override object SharedDataObject { get { return RegisterClientQuestTriggerSharedData; } }
    }
}
