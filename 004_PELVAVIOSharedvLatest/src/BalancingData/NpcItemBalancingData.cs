/*
 * Describes an NPC inventory item as a protobuf-serializable record that satisfies
 * IInventoryItemBalancingData. Beyond the usual key, item type, asset and localization keys, sort
 * priority and public flag, it holds an NPC type, interaction setup lists, possible spawn slot
 * keys, and requirements and loot tables tied to resolving a talk. All eleven properties are plain
 * get/set members over private fields with fixed ProtoMember tags. Three methods convert the
 * string forms of the interaction lists, requirements and loot tables through separate shared
 * helpers. They return the helpers' results without assigning any property.
 */
using System.Collections.Generic;
using ProtoBuf;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;

// ReSharper disable RedundantUsingDirective

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    ///<summary>
    /// Contains all the static data needed to setup an Npc Item.
    ///</summary>
    [ProtoContract]
    public class NpcItemBalancingData : PELVAVIO.Shared.vLatest.Logic.Interfaces.IInventoryItemBalancingData
    {
        #region Properties
        private string NameId_ = default(string);

        [ProtoMember(1)]
        public string NameId
        {
            get { return NameId_; }
            set { NameId_ = value; }
        }

        private PELVAVIO.Shared.vLatest.Generic.InventoryItemType ItemType_ = default(PELVAVIO.Shared.vLatest.Generic.InventoryItemType);

        [ProtoMember(2)]
        public PELVAVIO.Shared.vLatest.Generic.InventoryItemType ItemType
        {
            get { return ItemType_; }
            set { ItemType_ = value; }
        }

        /// <summary>
        /// Defaults to the enum's zero value, as ItemType does.
        /// </summary>
        private PELVAVIO.Shared.vLatest.Generic.NpcType NpcType_ = default(PELVAVIO.Shared.vLatest.Generic.NpcType);

        [ProtoMember(3)]
        public PELVAVIO.Shared.vLatest.Generic.NpcType NpcType
        {
            get { return NpcType_; }
            set { NpcType_ = value; }
        }

        /// <summary>
        /// Starts null, as do the other list members here; enumerating code must handle null when
        /// nothing was assigned.
        /// </summary>
        private List<PELVAVIO.Shared.vLatest.Generic.NpcInteractionList> InteractionSetupLists_ = default(List<PELVAVIO.Shared.vLatest.Generic.NpcInteractionList>);

        [ProtoMember(4)]
        public List<PELVAVIO.Shared.vLatest.Generic.NpcInteractionList> InteractionSetupLists
        {
            get { return InteractionSetupLists_; }
            set { InteractionSetupLists_ = value; }
        }

        /// <summary>
        /// Slot keys kept as strings; nothing here checks them for duplicates or emptiness.
        /// </summary>
        private List<string> PossibleSpawnSlots_ = default(List<string>);

        [ProtoMember(5)]
        public List<string> PossibleSpawnSlots
        {
            get { return PossibleSpawnSlots_; }
            set { PossibleSpawnSlots_ = value; }
        }

        /// <summary>
        /// The requirements and the loot tables that follow are separate lists, and nothing here
        /// ties one list's entries to the other's.
        /// </summary>
        private List<PELVAVIO.Shared.vLatest.Generic.Requirement> ResolveTalkRequirements_ = default(List<PELVAVIO.Shared.vLatest.Generic.Requirement>);

        [ProtoMember(6)]
        public List<PELVAVIO.Shared.vLatest.Generic.Requirement> ResolveTalkRequirements
        {
            get { return ResolveTalkRequirements_; }
            set { ResolveTalkRequirements_ = value; }
        }

        private List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> ResolveTalkLootDropTables_ = default(List<PELVAVIO.Shared.vLatest.Generic.LootDropTable>);

        [ProtoMember(7)]
        public List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> ResolveTalkLootDropTables
        {
            get { return ResolveTalkLootDropTables_; }
            set { ResolveTalkLootDropTables_ = value; }
        }

        private string AssetBaseId_ = default(string);

        [ProtoMember(8)]
        public string AssetBaseId
        {
            get { return AssetBaseId_; }
            set { AssetBaseId_ = value; }
        }

        private string LocaBaseId_ = default(string);

        [ProtoMember(9)]
        public string LocaBaseId
        {
            get { return LocaBaseId_; }
            set { LocaBaseId_ = value; }
        }

        /// <summary>
        /// Defaults to 0, like the matching members of the other item classes.
        /// </summary>
        private int SortPriority_ = default(int);

        [ProtoMember(10)]
        public int SortPriority
        {
            get { return SortPriority_; }
            set { SortPriority_ = value; }
        }

        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        private bool IsPublic_ = default(bool);

        [ProtoMember(11)]
        public bool IsPublic
        {
            get { return IsPublic_; }
            set { IsPublic_ = value; }
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Calls the loot table helper and returns its list; ResolveTalkLootDropTables is not
        /// updated, so the caller must assign the result.
        /// </summary>
        public List<PELVAVIO.Shared.vLatest.Generic.LootDropTable> DeserializeResolveTalkLootDropTablesFromString(string serialized)
        {
            return PELVAVIO.Shared.vLatest.Generic.LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString(serialized);
        }

        /// <summary>
        /// Converts the requirements string through its own helper; what an empty or null string
        /// yields depends on that helper.
        /// </summary>
        public List<PELVAVIO.Shared.vLatest.Generic.Requirement> DeserializeResolveTalkRequirementsFromString(string serialized)
        {
            return PELVAVIO.Shared.vLatest.Generic.RequirementSerializerHelper.DeserializeRequirementsFromString(serialized);
        }

        /// <summary>
        /// Like the other two conversion methods, this returns the helper's list and leaves
        /// InteractionSetupLists as it was.
        /// </summary>
        public List<PELVAVIO.Shared.vLatest.Generic.NpcInteractionList> DeserializeInteractionSetupListsFromString(string serialized)
        {
            return PELVAVIO.Shared.vLatest.Generic.NpcInteractionSerializerHelper.DeserializeNpcInteractionEntriesFromString(serialized);
        }
        #endregion
    }
}
