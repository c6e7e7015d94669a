/*
 * A protobuf-net contract for one dropped result, which can nest further LootDropResult entries in
 * Content, so a result can form a tree.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class LootDropResult
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public int Value { get; set; }

        [ProtoMember(3)]
        public int Level { get; set; }

        /// <summary>
        /// These are nested results, and each level serializes recursively under tag 4.
        /// </summary>
        [ProtoMember(4)]
        public List<LootDropResult> Content { get; set; }

        [ProtoMember(5)]
        public EquipmentSource OverrideEquipmentSource { get; set; }
    }
}
