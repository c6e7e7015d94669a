/*
 * Identifies a timer by name id and unique id, sent as a two-field protobuf message.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects
{
    [ProtoContract]
    public class TimerReference
    {
        [ProtoMember(1)]
        public string NameId { get; set; }
        [ProtoMember(2)]
        public string UniqueId { get; set; }
    }
}
