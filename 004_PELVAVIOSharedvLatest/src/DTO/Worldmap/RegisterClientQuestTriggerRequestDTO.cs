/*
 * Request payload describing a quest trigger by target type and name, an operation type and an
 * integer change value.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    using global::System.Collections.Generic;   
    using global::ProtoBuf;
    using PELVAVIO.Shared.vLatest.BalancingData;
    using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;

    [ProtoContract]
    public class RegisterClientQuestTriggerRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        [ProtoMember(1)]
        public TargetType TriggerTargetType { get; set; }

        [ProtoMember(2)]
        public string TriggerTargetName { get; set; }

        [ProtoMember(3)]
        public TriggerRequirementOperationType OperationType { get; set; }

        [ProtoMember(4)]
        public int TriggerChangeValue { get; set; }


        /// <summary>
        /// Validate returns true unconditionally, so an empty TriggerTargetName or any
        /// TriggerChangeValue, including zero or negative, passes.
        /// </summary>
        public override bool Validate()
        {
           return true;
        }
    }
}
