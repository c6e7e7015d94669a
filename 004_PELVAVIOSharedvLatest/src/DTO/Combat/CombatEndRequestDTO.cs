/*
 * End-of-combat request that sends a CombatStartSharedDataObject, the same type the wave setup
 * response delivers, as its only protobuf field.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Combat
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
    using PELVAVIO.Shared.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class CombatEndRequestDTO : TNTBaseRequest
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public CombatStartSharedDataObject CombatStartData { get; set; }

        /// <summary>
        /// Only tests CombatStartData against null; its contents are not inspected here.
        /// </summary>
        override public bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create().CheckObjectForNull(CombatStartData)
                                                                                 .Perform();
        }
    }
}
