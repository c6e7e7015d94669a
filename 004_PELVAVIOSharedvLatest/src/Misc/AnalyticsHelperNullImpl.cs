/*
 * Implements IAnalyticsHelper with empty bodies, so code that reports gameplay, shop, combat,
 * currency and error events can call it and nothing is sent or recorded. Each Track method returns
 * at once and reads none of its arguments. The four Get...ForTracking methods each return a new
 * empty dictionary and leave the passed dictionary untouched, so a caller that merges their result
 * gains no entries.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Shared.vLatest.Misc
{
    /// <summary>
    /// This class doesn't do anything.
    /// </summary>
    public class AnalyticsHelperNullImpl : IAnalyticsHelper
    {
        /// <summary>
        /// None of the arguments are read, so null player, flocker or reason values cause no error
        /// here.
        /// </summary>
        public void TrackFlockerGainedAnalytics(PlayerSharedGameData player, FlockerSharedGameData flocker, Dictionary<string, string> addreason)
        {

        }

        public void TrackQuestCompletedAnalytics(QuestSharedGameData quest, PlayerSharedGameData player)
        {

        }

        public void TrackAdventureFinishedAnalytics(AdventureMissionSharedDataObject adventure, PlayerSharedGameData player)
        {

        }

        public void TrackDailyLoginAnalytics(DailyLoginSharedDataObject login, PlayerSharedGameData player)
        {

        }

        public void TrackGachaUsedAnalytics(List<FlockerSharedDataObject> flockerList, OfferBalancingData offer, PlayerSharedGameData player)
        {

        }

        public void TrackSpecialOfferAnalytics(OfferBalancingData offer, string result, PlayerSharedGameData player)
        {

        }

        public void TrackFusionAnalytics(FlockerSharedDataObject source, FlockerSharedDataObject target, float xp, PlayerSharedGameData player)
        {

        }

        public void TrackFlockerTeam(PlayerSharedGameData player)
        {

        }

        public void TrackEvolutionAnalytics(string flockerName, string evolvedFlockerName, string result, PlayerSharedGameData player)
        {

        }

        public void TrackSocialInteraction(string action, PlayerSharedGameData player)
        {

        }

        public void TrackArenaResultAnalytics(string position, string bracket, string league, PlayerSharedGameData player)
        {

        }

        public void TrackEventResultAnalytics(string eventName, string position, string bracket, PlayerSharedGameData player)
        {

        }

        public void TrackShopLeftAnalytics(string shopType, string previous, int offersBought, PlayerSharedGameData player)
        {

        }

        /// <summary>
        /// The offer and player are ignored; no purchase data is kept.
        /// </summary>
        public void TrackOfferBoughtAnalytics(OfferBalancingData offer, PlayerSharedGameData player)
        {
        }

        public void TrackFlockerSpendAnalytics(FlockerSharedDataObject flocker, PlayerSharedGameData player, Dictionary<string, string> removeTrackingInfo)
        {
        }

        public void TrackAchievementCompletedAnalytics(QuestSharedGameData quest, PlayerSharedGameData player)
        {
        }

        public void TrackScoutLevelUpAnalytics(bool bought, PlayerSharedGameData player)
        {
        }

        public void TrackScoutUsedAnalytics(PlayerSharedGameData player, string markerType, string markerID, string region)
        {
        }

        public void TrackPlayerLevelUpAnalytics(PlayerSharedGameData player)
        {
        }

        public void TrackBattleEndAnalytics(PlayerSharedGameData player,CombatStartSharedDataObject combatStart,  string battleOutcome, bool autoBattle, FriendSharedGameData partner)
        {
        }

        public void TrackTutorialStepForAnalytics(string ftueItem, PlayerSharedGameData player)
        {
        }

        /// <summary>
        /// The delta, the current balance and the tracking info are all discarded; this
        /// implementation keeps no currency history.
        /// </summary>
        public void TrackCurrencyChange(string currencyID, int delta, int current, Dictionary<string, string> addTrackingInfo, PlayerSharedGameData player)
        {
        }

        /// <summary>
        /// The load time values are neither checked nor stored, so negative or zero values pass
        /// without effect.
        /// </summary>
        public void TrackLoadingTimes(PlayerSharedGameData player, float externalLoadTime, float internalLoadTime, float totalLoadTime)
        {
        }

        public void TrackAppRatingResult(string result, string triggers)
        {
        }

        public void TrackStartupError(string error)
        {
        }

        public void TrackServerError(string error, PlayerSharedGameData player)
        {
        }

        /// <summary>
        /// The round-trip figures are accepted in any order or range, since none of them is read.
        /// </summary>
        public void TrackClientRtt(int min, int avg, int max, int median, string reachability)
        {
        }

        /// <summary>
        /// The passed dic is neither returned nor modified. A fresh empty dictionary comes back on
        /// every call, so callers may change it freely.
        /// </summary>
        public Dictionary<string, string> GetPlayerStatusForTracking(PlayerSharedGameData player, Dictionary<string, string> dic)
        {
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Works like GetPlayerStatusForTracking: the player and dic are ignored and a new empty
        /// dictionary is returned.
        /// </summary>
        public Dictionary<string, string> GetInventoryStatsForTracking(PlayerSharedGameData player, Dictionary<string, string> dic)
        {
            return new Dictionary<string, string>();
        }

        public Dictionary<string, string> GetCurrencyStatsForTracking(PlayerSharedGameData player, Dictionary<string, string> dic)
        {
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// The flockers list is never enumerated, so a null list is accepted; the result is always
        /// a new empty dictionary.
        /// </summary>
        public Dictionary<string, string> GetFlockerStatsForTracking(PlayerSharedGameData player, Dictionary<string, string> dic, List<FlockerSharedDataObject> flockers)
        {
            return new Dictionary<string, string>();
        }
    }
}
