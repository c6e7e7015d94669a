/*
 * Declares analytics tracking calls for game events such as flocker gains, quests, combat, shop
 * visits, currency changes, load times and errors. It also declares helpers that gather player,
 * inventory, currency and flocker stats into string dictionaries. Every Track method returns void,
 * so tracking reports nothing back to its caller; only the four Get...ForTracking helpers return a
 * value. Most calls receive the PlayerSharedGameData that goes with the event.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;

namespace PELVAVIO.Shared.vLatest.Misc
{
public interface IAnalyticsHelper
{
    /// <summary>
    /// addreason, like removeTrackingInfo and addTrackingInfo below, carries extra string key-value
    /// pairs describing the event.
    /// </summary>
    void TrackFlockerGainedAnalytics(PlayerSharedGameData player, FlockerSharedGameData flocker, Dictionary<string, string> addreason);
    void TrackQuestCompletedAnalytics(QuestSharedGameData quest, PlayerSharedGameData player);
    void TrackAdventureFinishedAnalytics(AdventureMissionSharedDataObject adventure, PlayerSharedGameData player);
    void TrackDailyLoginAnalytics(DailyLoginSharedDataObject login, PlayerSharedGameData player);
    void TrackGachaUsedAnalytics(List<FlockerSharedDataObject> flockerList, OfferBalancingData offer, PlayerSharedGameData player);
    void TrackFusionAnalytics(FlockerSharedDataObject source, FlockerSharedDataObject target, float xp, PlayerSharedGameData player);
    void TrackEvolutionAnalytics(string flockerName, string evolvedFlockerName, string result, PlayerSharedGameData player);
    void TrackSocialInteraction(string action, PlayerSharedGameData player);
    void TrackArenaResultAnalytics(string position, string bracket, string league, PlayerSharedGameData player);
    void TrackEventResultAnalytics(string eventName, string position, string bracket, PlayerSharedGameData player);
    void TrackShopLeftAnalytics(string shopType, string previous, int offersBought, PlayerSharedGameData player);
    void TrackOfferBoughtAnalytics(OfferBalancingData offer, PlayerSharedGameData player);
    void TrackSpecialOfferAnalytics(OfferBalancingData offer, string result, PlayerSharedGameData player);
    void TrackFlockerSpendAnalytics(FlockerSharedDataObject flocker, PlayerSharedGameData player, Dictionary<string, string> removeTrackingInfo);
    void TrackFlockerTeam(PlayerSharedGameData player);
    void TrackAchievementCompletedAnalytics(QuestSharedGameData quest, PlayerSharedGameData player);
    void TrackScoutLevelUpAnalytics(bool bought, PlayerSharedGameData player);
    void TrackScoutUsedAnalytics(PlayerSharedGameData player, string markerType, string markerID, string region);
    void TrackPlayerLevelUpAnalytics(PlayerSharedGameData player);
    void TrackBattleEndAnalytics(PlayerSharedGameData player, CombatStartSharedDataObject combatStart, string battleOutcome, bool autoBattle, FriendSharedGameData partner);
    void TrackTutorialStepForAnalytics(string ftueItem, PlayerSharedGameData player);
    void TrackCurrencyChange(string currencyID, int delta, int current, Dictionary<string, string> addTrackingInfo, PlayerSharedGameData player);
    void TrackLoadingTimes(PlayerSharedGameData player, float externalLoadTime, float internalLoadTime, float totalLoadTime);
    /// <summary>
    /// This call, TrackStartupError and TrackClientRtt take no player, so they do not need player
    /// data at hand.
    /// </summary>
    void TrackAppRatingResult(string result, string triggers);
    void TrackStartupError(string error);
    void TrackServerError(string error, PlayerSharedGameData player);
    /// <summary>
    /// Round-trip times come in as four ints plus a reachability string; the interface fixes no
    /// unit for them.
    /// </summary>
    void TrackClientRtt(int min, int avg, int max, int median, string reachability);
    
    /// <summary>
    /// Each of these four helpers takes a dictionary and returns one, so the result of one can feed
    /// the next to build a single set of tracking fields. GetFlockerStatsForTracking also takes the
    /// flockers to report on.
    /// </summary>
    Dictionary<string, string> GetPlayerStatusForTracking(PlayerSharedGameData player, Dictionary<string, string> dic);
    Dictionary<string, string> GetInventoryStatsForTracking(PlayerSharedGameData player, Dictionary<string, string> dic);
    Dictionary<string, string> GetCurrencyStatsForTracking(PlayerSharedGameData player, Dictionary<string, string> dic);
    Dictionary<string, string> GetFlockerStatsForTracking(PlayerSharedGameData player, Dictionary<string, string> dic, List<FlockerSharedDataObject> flockers);
   
}
}
