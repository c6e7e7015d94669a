/*
 * Balancing record for one shop offer: contents as loot drop tables, requirements to buy and to
 * show it, slot and sort priority, level, display ids, timing with cooldown and duration, a
 * per-period amount and a discount. Compare gives the order in which offers are ranked against
 * each other.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class OfferBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public OfferType OfferType { get; set; }

        [ProtoMember(3)]
        public List<LootDropTable> OfferContents { get; set; }

        [ProtoMember(4)]
        public List<Requirement> BuyRequirements { get; set; }

        [ProtoMember(5)]
        public List<Requirement> ShowRequirements { get; set; }

        [ProtoMember(6)]
        public int SortPriority { get; set; }

        [ProtoMember(7)]
        public int SlotId { get; set; }

        [ProtoMember(8)]
        public RelativeLevelType LevelType { get; set; }

        [ProtoMember(9)]
        public int Level { get; set; }

        [ProtoMember(10)]
        public string Category { get; set; }

        [ProtoMember(11)]
        public string AssetId { get; set; }

        [ProtoMember(12)]
        public string LocaId { get; set; }

        [ProtoMember(13)]
        public string AttentionMarker { get; set; }

        [ProtoMember(14)]
        public string OriginalOffer { get; set; }

        [ProtoMember(15)]
        public TimingType TimingType { get; set; }

        [ProtoMember(16)]
        public int Cooldown { get; set; }

        [ProtoMember(17)]
        public int Duration { get; set; }

        [ProtoMember(18)]
        public string ButtonLocaId { get; set; }

        [ProtoMember(19)]
        public bool ShowPossession { get; set; }

        [ProtoMember(20)]
        public string CommentLocaId { get; set; }

        [ProtoMember(21)]
        public EquipmentSource EquipmentSourceType { get; set; }

        [ProtoMember(22)]
        public int PerPeriodAmount { get; set; }

        [ProtoMember(23)]
        public float Discount { get; set; }

        /// <summary>
        /// Shop order: by SlotId, then by SortPriority (both ascending).
        /// </summary>
        public int Compare(OfferBalancingData other)
        {
            // Example: offer A (slot 2, priority 5) against B (slot 2, priority 3): slots compare
            // to 0, so the result falls to 5.CompareTo(3), which is positive, and A ranks after B.
            // A null other throws NullReferenceException here.
            int result = SlotId.CompareTo(other.SlotId);
            if (result != 0)
            {
                return result;
            }
            // Equal slot and equal priority return 0, so an unstable sort such as List.Sort may
            // leave such offers in any order.
            return SortPriority.CompareTo(other.SortPriority);
        }
    }
}
