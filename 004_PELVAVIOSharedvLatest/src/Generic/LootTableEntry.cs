/*
 * A protobuf-net contract for one loot table entry, made of integer fields, a name id and a
 * uniqueness flag. It carries its own list of Requirement objects under tag 6, and its tags fix
 * the wire layout.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class LootTableEntry
    {
        [ProtoMember(1)]
        public int Weight { get; set; }

        [ProtoMember(2)]
        public string NameId { get; set; }

        [ProtoMember(3)]
        public int Amount { get; set; }

        [ProtoMember(4)]
        public int Range { get; set; }

        [ProtoMember(5)]
        public bool Unique { get; set; }

        [ProtoMember(6)]
        public List<Requirement> Requirements { get; set; }
    }
}
