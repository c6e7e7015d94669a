/*
 * Balancing record for an inventory: loot tables for its default content, the level it is
 * initialized at, a starting limit, and amount caps keyed by item string.
 */
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Generic;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    [ProtoContract]
    public class InventoryBalancingData : IBalancingData
    {
        [ProtoMember(1)]
        public string NameId { get; set; }

        [ProtoMember(2)]
        public List<LootDropTable> DefaultInventoryContent { get; set; }

        [ProtoMember(3)]
        public int InitializingLevel { get; set; }

        [ProtoMember(4)]
        public int InventoryStartingLimit { get; set; }

        [ProtoMember(5)]
        public Dictionary<string, int> ItemAmountLimits { get; set; }
    }
}
