/*
 * Adventure start response carrying a StartAdventureSharedDataObject as field 1; SharedDataObject
 * returns that reference, which is null when the field was absent from the message.
 */
namespace PELVAVIO.Shared.DTO.Event
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
    using PELVAVIO.Shared.vLatest.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class StartAdventureResponseDTO : TNTBaseResponse
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public StartAdventureSharedDataObject StartAdventureSharedData { get; set; }
        override public object SharedDataObject { get { return StartAdventureSharedData; } }
    }
}
