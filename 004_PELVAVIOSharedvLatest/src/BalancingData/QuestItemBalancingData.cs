/*
 * Describes a quest inventory item as a protobuf-serializable record that satisfies
 * IInventoryItemBalancingData. It has a key, an item type, asset and localization base keys, a
 * sort priority and the key of a linked quest, each a plain get/set with a fixed ProtoMember tag.
 * Unlike the other item classes in this folder, it has no public flag.
 */
using ProtoBuf;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;

// ReSharper disable RedundantUsingDirective

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    ///<summary>
    /// Contains all the static data needed to setup an Quest Item.
    ///</summary>
    [ProtoContract]
    public class QuestItemBalancingData : PELVAVIO.Shared.vLatest.Logic.Interfaces.IInventoryItemBalancingData
    {
        #region Properties
        private string NameId_ = default(string);

        [ProtoMember(1)]
        public string NameId
        {
            get { return NameId_; }
            set { NameId_ = value; }
        }

        /// <summary>
        /// Defaults to the enum's zero value until set.
        /// </summary>
        private PELVAVIO.Shared.vLatest.Generic.InventoryItemType ItemType_ = default(PELVAVIO.Shared.vLatest.Generic.InventoryItemType);

        [ProtoMember(2)]
        public PELVAVIO.Shared.vLatest.Generic.InventoryItemType ItemType
        {
            get { return ItemType_; }
            set { ItemType_ = value; }
        }

        private string AssetBaseId_ = default(string);

        [ProtoMember(3)]
        public string AssetBaseId
        {
            get { return AssetBaseId_; }
            set { AssetBaseId_ = value; }
        }

        private string LocaBaseId_ = default(string);

        [ProtoMember(4)]
        public string LocaBaseId
        {
            get { return LocaBaseId_; }
            set { LocaBaseId_ = value; }
        }

        /// <summary>
        /// Defaults to 0 and is not range-checked.
        /// </summary>
        private int SortPriority_ = default(int);

        [ProtoMember(5)]
        public int SortPriority
        {
            get { return SortPriority_; }
            set { SortPriority_ = value; }
        }

        /// <summary>
        /// Holds a quest key as a plain string and starts null, so an item whose data leaves it out
        /// has no linked quest; nothing here checks that the key names a real quest.
        /// </summary>
        private string LinkedQuestNameId_ = default(string);

        [ProtoMember(6)]
        public string LinkedQuestNameId
        {
            get { return LinkedQuestNameId_; }
            set { LinkedQuestNameId_ = value; }
        }
        #endregion
    }
}
