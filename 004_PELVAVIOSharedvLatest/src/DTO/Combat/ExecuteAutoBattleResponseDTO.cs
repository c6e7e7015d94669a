/*
 * Auto-battle response holding a CombatEndSharedDataObject; its only member uses tag 4, not 1, and
 * that number is what appears on the wire.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Combat
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;

    [ProtoBuf.ProtoContractAttribute]
    public class ExecuteAutoBattleResponseDTO : TNTBaseResponse
    {
        [ProtoBuf.ProtoMemberAttribute(4)]
        public CombatEndSharedDataObject CombatEndSharedData { get; set; }
        override public object SharedDataObject { get { return CombatEndSharedData; } }
    }
}
