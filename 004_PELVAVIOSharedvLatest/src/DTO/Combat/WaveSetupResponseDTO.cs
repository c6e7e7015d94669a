/*
 * Wave setup response returning a CombatStartSharedDataObject, the same type CombatEndRequestDTO
 * carries in its CombatStartData field; SharedDataObject exposes it untyped.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Combat
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;

    [ProtoBuf.ProtoContractAttribute]
    public class WaveSetupResponseDTO : TNTBaseResponse
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public CombatStartSharedDataObject CombatStartSharedData { get; set; }

        override public object SharedDataObject { get { return CombatStartSharedData; }}
    }
}
