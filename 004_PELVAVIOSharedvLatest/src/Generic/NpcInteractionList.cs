/*
 * A protobuf-net message that holds the NpcInteractionSetup entries which
 * NpcInteractionSerializerHelper reads from one ';'-separated list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class NpcInteractionList
    {
        [ProtoMember(1)]
        public List<NpcInteractionSetup> InteractionSetups { get; set; }
    }
}
