/*
 * Holds the fixed setup of one league as a protobuf-serializable record: a key, loot tables, two
 * timer strings, localization and asset base keys, and two rank thresholds. Each property wraps a
 * private field and carries a ProtoMember tag, and protobuf identifies fields on the wire by those
 * numbers, not by names. Changing or reusing a tag therefore breaks reading data written earlier.
 * The one method converts a string form of the loot tables through a shared helper and returns the
 * result without storing it.
 */
using System.Collections.Generic;
using ProtoBuf;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;

// ReSharper disable RedundantUsingDirective

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    ///<summary>
    /// Contains all the static data needed to setup an League.
    ///</summary>
    [ProtoContract]
    public class LeagueBalancingData : IBalancingData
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
        /// Starts null rather than empty, so code that enumerates this list must guard against null
        /// when nothing was assigned or deserialized.
        /// </summary>
        private List<PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable> LeagueLootTablesPerRank_ = default(List<PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable>);

        [ProtoMember(2)]
        public List<PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable> LeagueLootTablesPerRank
        {
            get { return LeagueLootTablesPerRank_; }
            set { LeagueLootTablesPerRank_ = value; }
        }

        /// <summary>
        /// Both timers are kept as raw strings; nothing here parses or checks their format on
        /// assignment.
        /// </summary>
        private string LeagueRunTimer_ = default(string);

        [ProtoMember(3)]
        public string LeagueRunTimer
        {
            get { return LeagueRunTimer_; }
            set { LeagueRunTimer_ = value; }
        }

        private string LeagueLiveTimer_ = default(string);

        [ProtoMember(4)]
        public string LeagueLiveTimer
        {
            get { return LeagueLiveTimer_; }
            set { LeagueLiveTimer_ = value; }
        }

        private string LocaBaseId_ = default(string);

        [ProtoMember(5)]
        public string LocaBaseId
        {
            get { return LocaBaseId_; }
            set { LocaBaseId_ = value; }
        }

        private string AssetBaseId_ = default(string);

        [ProtoMember(6)]
        public string AssetBaseId
        {
            get { return AssetBaseId_; }
            set { AssetBaseId_ = value; }
        }

        /// <summary>
        /// Both rank thresholds are plain ints with no range check and default to 0.
        /// </summary>
        private int RankNeededForPromotion_ = default(int);

        [ProtoMember(7)]
        public int RankNeededForPromotion
        {
            get { return RankNeededForPromotion_; }
            set { RankNeededForPromotion_ = value; }
        }

        private int RankNeededForStay_ = default(int);

        [ProtoMember(8)]
        public int RankNeededForStay
        {
            get { return RankNeededForStay_; }
            set { RankNeededForStay_ = value; }
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Hands the string straight to the helper and returns its list; LeagueLootTablesPerRank is
        /// left unchanged, so a caller that wants it stored must assign the result.
        /// </summary>
        public List<PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable> DeserializeLeagueLootTablesPerRankFromString(string serialized)
        {
            return PELVAVIO.Shared.vLatest.Generic.LootDropSerializerHelper.DeserializeKeyedLootTableEntriesFromString(serialized);
        }
        #endregion
    }
}
