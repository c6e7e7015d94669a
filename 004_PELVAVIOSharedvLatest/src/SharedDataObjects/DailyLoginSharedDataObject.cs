/*
 * Protobuf contract for daily login rewards: a loot list, long start, end and last-claim values, a
 * separate last claim for video ads, a progression int and a list of special loot days.
 */
using System.Collections.Generic;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    [ProtoContract]
    public class DailyLoginSharedDataObject
    {
        
        [ProtoMember(1)]
        public string NameId { get; set; }
        /// <summary>
        /// This list has no initializer, so it stays null until it is set.
        /// </summary>
        [ProtoMember(2)]
        public List<LootDropResult> DailyLoot { get; set;}
        [ProtoMember(3)]
        public long StartDate { get; set;}
        [ProtoMember(4)]
        public long EndDate { get; set;}
        [ProtoMember(5)]
        public long LastClaimDate { get; set;}

        [ProtoMember(6)]
        public long LastClaimDateVideoAd { get; set; }

        [ProtoMember(7)]
        public int Progression { get; set;}
        [ProtoMember(8)]
        public List<int> SpecialLootDays { get; set;}
    }

}
