/*
 * Schedules one league run by naming a league setup entry and giving start, end and expiration
 * timestamps as longs, serialized by protobuf under tags 1 to 5; this class enforces no ordering
 * between the timestamps.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
    using Chimera.Library.Components.Interfaces;
    using ProtoBuf;

    [ProtoContract]
    public class LeagueScheduleBalancingData : IBalancingData
    {
        public LeagueScheduleBalancingData()
        {
        }

        [ProtoMember(1)]
        public string NameId { get; set; }
        [ProtoMember(2)]
        public string LeagueSetupBalancingNameId { get; set; }
        [ProtoMember(3)]
        public long LeagueStartTimeStamp { get; set; }
        [ProtoMember(4)]
        public long LeagueEndTimeStamp { get; set; }
        [ProtoMember(5)]
        public long LeagueExpirationTimeStamp { get; set; }


    }


}
