using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat
{
    [ProtoContract]
    public class CombatEndSharedDataObject
    {
        [ProtoMember(1)]
        public InventoryChangesSharedDataObject InventoryChanges { get; set; }

        [ProtoMember(2)]
        public QuestChangesSharedDataObject QuestChanges { get; set; }

        [ProtoMember(3)]
        public SocialChangesSharedDataObject SocialChanges { get; set; }

        [ProtoMember(4)]
        public List<LootDropResult> RawDrops { get; set; }

        [ProtoMember(5)]
        public CombatEndError Error { get; set; }

        [ProtoMember(6)]
        public string ErrorText { get; set; }

        [ProtoMember(7)]
        public bool Victory { get; set; }

        [ProtoMember(8)]
        public int HotspotIdToRemove { get; set; }

        [ProtoMember(9)]
        public List<LootDropResult> BonusClanEgg { get; set; }
    }
}
