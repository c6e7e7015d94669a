/*
 * A protobuf-net contract with no members, so it serializes to an empty message.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.Generic
{
    [ProtoContract]
    public class FriendLevelInfo
    {
    }
}
