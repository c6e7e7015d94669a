/*
 * A protobuf-net wrapper that sends a list of Collectible entries as one message.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class CollectibleContainer
    {
        [ProtoMember(1)]
        public List<Collectible> Collectibles { get; set; }
    }
}
