/*
 * Holds the season-wide league setup as a protobuf-serializable record: the keys of the leagues to
 * use next, a start timestamp, a matchmaking player cap, base league and season timer strings,
 * matchmaking strategy names with their parameters, and level settings for competitors. Every
 * property is a plain get/set over a private field with a fixed ProtoMember tag from 1 to 13, and
 * the wire format depends on those numbers staying stable. No member validates its value or
 * relates one member to another. The class has no conversion helpers, unlike LeagueBalancingData.
 */
using System.Collections.Generic;
using ProtoBuf;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;

// ReSharper disable RedundantUsingDirective

namespace PELVAVIO.Shared.vLatest.BalancingData
{
    ///<summary>
    /// Contains all the static data needed to setup an League Setup.
    ///</summary>
    [ProtoContract]
    public class LeagueSetupBalancingData : IBalancingData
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
        /// League keys held as strings; the list starts null and nothing here checks for duplicates
        /// or empty entries.
        /// </summary>
        private List<string> NextUsedLeagues_ = default(List<string>);

        [ProtoMember(2)]
        public List<string> NextUsedLeagues
        {
            get { return NextUsedLeagues_; }
            set { NextUsedLeagues_ = value; }
        }

        /// <summary>
        /// A long with no unit fixed by this class; the default of 0 is indistinguishable from an
        /// explicit zero.
        /// </summary>
        private long SetupStartTimeStamp_ = default(long);

        [ProtoMember(3)]
        public long SetupStartTimeStamp
        {
            get { return SetupStartTimeStamp_; }
            set { SetupStartTimeStamp_ = value; }
        }

        /// <summary>
        /// Unsigned, so a negative cap cannot be stored; the default is 0.
        /// </summary>
        private uint MaximumMatchmakingPlayers_ = default(uint);

        [ProtoMember(4)]
        public uint MaximumMatchmakingPlayers
        {
            get { return MaximumMatchmakingPlayers_; }
            set { MaximumMatchmakingPlayers_ = value; }
        }

        /// <summary>
        /// Timer values stay as unparsed strings, like the timers in LeagueBalancingData.
        /// </summary>
        private string LeagueBaseRunTimer_ = default(string);

        [ProtoMember(5)]
        public string LeagueBaseRunTimer
        {
            get { return LeagueBaseRunTimer_; }
            set { LeagueBaseRunTimer_ = value; }
        }

        private string LeagueBaseLiveTimer_ = default(string);

        [ProtoMember(6)]
        public string LeagueBaseLiveTimer
        {
            get { return LeagueBaseLiveTimer_; }
            set { LeagueBaseLiveTimer_ = value; }
        }

        private string SeasonRunTimer_ = default(string);

        [ProtoMember(7)]
        public string SeasonRunTimer
        {
            get { return SeasonRunTimer_; }
            set { SeasonRunTimer_ = value; }
        }

        /// <summary>
        /// The strategy is named by a string and its parameters are a list of strings; nothing here
        /// checks that the parameter count fits the strategy.
        /// </summary>
        private string MatchmakingStrategyOpponents_ = default(string);

        [ProtoMember(8)]
        public string MatchmakingStrategyOpponents
        {
            get { return MatchmakingStrategyOpponents_; }
            set { MatchmakingStrategyOpponents_ = value; }
        }

        private List<string> MatchmakingStrategyOpponentsParameters_ = default(List<string>);

        [ProtoMember(9)]
        public List<string> MatchmakingStrategyOpponentsParameters
        {
            get { return MatchmakingStrategyOpponentsParameters_; }
            set { MatchmakingStrategyOpponentsParameters_ = value; }
        }

        /// <summary>
        /// Unlike the opponents' parameter list, the competitors' parameter is a single string.
        /// </summary>
        private string MatchmakingStratgyCompetitors_ = default(string);

        [ProtoMember(10)]
        public string MatchmakingStratgyCompetitors
        {
            get { return MatchmakingStratgyCompetitors_; }
            set { MatchmakingStratgyCompetitors_ = value; }
        }

        private string MatchmakingStratgyCompetitorsParameter_ = default(string);

        [ProtoMember(11)]
        public string MatchmakingStratgyCompetitorsParameter
        {
            get { return MatchmakingStratgyCompetitorsParameter_; }
            set { MatchmakingStratgyCompetitorsParameter_ = value; }
        }

        /// <summary>
        /// The only member initialized to a non-null value, so a new instance holds an empty
        /// dictionary instead of null; the setter still accepts null, after which readers must
        /// guard against it.
        /// </summary>
        private Dictionary<int, int> m_competitorsLevelBrackets = new Dictionary<int, int>();
        [ProtoMember(12)]
        public Dictionary<int, int> CompetitorsLevelBrackets
        {
            get
            {
                return m_competitorsLevelBrackets;
            }
            set
            {
                m_competitorsLevelBrackets = value;
            }
        }

        /// <summary>
        /// An int with no range check and a default of 0.
        /// </summary>
        private int CompetitorsLevelMaxRandomAdjustment_ = default(int);

        [ProtoMember(13)]
        public int CompetitorsLevelMaxRandomAdjustment
        {
            get { return CompetitorsLevelMaxRandomAdjustment_; }
            set { CompetitorsLevelMaxRandomAdjustment_ = value; }
        }
        #endregion
    }
}
