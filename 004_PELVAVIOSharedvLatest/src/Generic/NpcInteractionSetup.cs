/*
 * A protobuf-net contract for one interaction: an NpcInteractionType and a string parameter, which
 * is empty when NpcInteractionSerializerHelper found no colon.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class NpcInteractionSetup
    {
        [ProtoMember(1)]
        public NpcInteractionType InteractionType { get; set; }

        [ProtoMember(2)]
        public string InteractionParameter { get; set; }
    }
}
