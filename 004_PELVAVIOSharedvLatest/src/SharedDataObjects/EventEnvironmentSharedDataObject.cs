/*
 * Protobuf contract of four strings: the event setup a player joined, the event's own and other
 * group ids, and the event id that the current event quests belong to.
 */
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    [ProtoContract]
    public class EventEnvironmentSharedDataObject
    {
        [ProtoMember(1)]
        public string JoinedEventSetupNameId {
            get; set;
        }
        [ProtoMember(2)]
        public string EventOwnGroupId {
            get; set;
        }
        [ProtoMember(3)]
        public string EventOtherGroupId {
            get; set;
        }
        [ProtoMember(4)]
        public string CurrentEventQuestsAssociatedEventId {
            get; set;
        }
    }
    
}
