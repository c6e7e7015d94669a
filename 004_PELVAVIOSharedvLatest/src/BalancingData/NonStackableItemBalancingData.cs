/*
 * Describes one non-stackable inventory item as a protobuf-serializable record that satisfies
 * IInventoryItemBalancingData. It has six tagged members: a key, an item type, asset and
 * localization base keys, a sort priority and a public flag, each a plain get/set over a private
 * field.
 */
using ProtoBuf;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;

// ReSharper disable RedundantUsingDirective

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    ///<summary>
    /// Contains all the static data needed to setup a Non Stackable Item.
    ///</summary>
    [ProtoContract]
    public class NonStackableItemBalancingData : PELVAVIO.Shared.vLatest.Logic.Interfaces.IInventoryItemBalancingData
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
        /// Defaults to the enum's zero value until assigned or read from serialized data.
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
        /// Defaults to 0; the class defines no ordering rule of its own.
        /// </summary>
        private int SortPriority_ = default(int);

        [ProtoMember(5)]
        public int SortPriority
        {
            get { return SortPriority_; }
            set { SortPriority_ = value; }
        }

        /// <summary>
        /// Defaults to false, so an instance is not public unless the flag is set.
        /// </summary>
        private bool IsPublic_ = default(bool);

        [ProtoMember(6)]
        public bool IsPublic
        {
            get { return IsPublic_; }
            set { IsPublic_ = value; }
        }
        #endregion
    }
}
