/*
 * A protobuf-net wrapper that sends a list of LootDropResult entries as one message.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class LootDropContainer
    {
        [ProtoMember(1)]
        public List<LootDropResult> Content { get; set; }
    }
}
