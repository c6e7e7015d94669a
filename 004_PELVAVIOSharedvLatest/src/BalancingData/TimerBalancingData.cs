/*
 * Balancing row for a timer: its type, an integer duration and a flag marking it unique.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class TimerBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public TimerType TimerType { get; set; }

        [ProtoMember(3)]
        public int Duration { get; set; }

        [ProtoMember(4)]
        public bool Unique { get; set; }
    }
}
