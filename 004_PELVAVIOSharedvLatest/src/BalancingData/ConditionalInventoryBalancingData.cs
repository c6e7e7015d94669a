/*
 * Describes a conditional inventory row under tags 1 to 8: drop requirements, keyed loot drop
 * tables as content, an initializing level, and enum values for the drop trigger, modification
 * type, content types and user feedback type.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class ConditionalInventoryBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public List<Requirement> DropRequirements { get; set; }

        [ProtoMember(3)]
        public List<KeyedLootDropTable> Content { get; set; }

        [ProtoMember(4)]
        public int InitializingLevel { get; set; }

        [ProtoMember(5)]
        public ConditionalLootTableDropTrigger Trigger { get; set; }

        [ProtoMember(6)]
        public ConditionalLootTableModificationType ModificationType { get; set; }

        /// <summary>
        /// This is a list, so one row can name several content types, unlike the single-valued
        /// enums around it.
        /// </summary>
        [ProtoMember(7)]
        public List<ConditionalLootTableContentType> ContentTypes { get; set; }

        [ProtoMember(8)]
        public ConditionalLootTableUserFeedbackType UserFeedbackType { get; set; }
    }
}
