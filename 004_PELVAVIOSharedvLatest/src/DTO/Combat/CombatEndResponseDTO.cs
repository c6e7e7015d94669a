/*
 * Combat end response whose tag-1 payload is a CombatEndSharedDataObject, the same type
 * ExecuteAutoBattleResponseDTO returns under tag 4, exposed untyped through SharedDataObject.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Combat
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;

    [ProtoBuf.ProtoContractAttribute]
    public class CombatEndResponseDTO : TNTBaseResponse
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public CombatEndSharedDataObject CombatEndSharedData { get; set; }
        override public object SharedDataObject { get { return CombatEndSharedData; } }
    }
}
