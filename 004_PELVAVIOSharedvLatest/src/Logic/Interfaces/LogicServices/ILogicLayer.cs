/*
 * Declares the client-facing game operations as one contract. Each request method returns nothing
 * and hands its outcome to a callback typed for that operation, so a caller continues its work
 * inside the callback rather than after the call. Login yields an ILoginResult holding a success
 * flag, a forced-update flag, chat connection details and the fetched player data. Some calls pair
 * up: the result object of StartCombat is the argument EndCombat expects. Leagues and events each
 * have join, fetch and finish calls. Separately, subscribers to ForcedUpdateDetected can react
 * without sending any request of their own.
 */
#region

using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;

#endregion

namespace PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices
{
    /// <summary>
    /// Implementers must keep the callback contract: a request's result arrives only through its
    /// Action parameter. A caller that reads state right after the call therefore cannot assume the
    /// request has finished.
    /// </summary>
    public interface ILogicLayer
    {
        /// <summary>
        /// Carries no arguments, so a handler learns only that a forced update was seen. On the
        /// login path, ILoginResult carries its own ForceUpdate flag and ServerVersion.
        /// </summary>
        event Action ForcedUpdateDetected;

        void AppResumed();
        /// <summary>
        /// The access token is passed as a function rather than a string, so it can be read
        /// whenever it is needed instead of being fixed when Login is called. The outcome arrives
        /// in the callback's ILoginResult, including ForceUpdate and the player snapshot.
        /// </summary>
        void Login(string cytavikId, string cytavikAppEnv, string facebookId, float timeZoneOffset, Func<string> cytavikAccessTokenRetriever, string abGroupName, Action<ILoginResult> callback);
        /// <summary>
        /// Like AppResumed, this returns nothing and takes no callback, so any work it does is not
        /// reported back to the caller.
        /// </summary>
        void Update();
        void OnHatchAccessTokenUpdated(string accessToken);
        void RollSessionSlotsForCurrentPlayer(int timesToRoll, int regionIndex);
        void Register(string cytavikId, string email, string culture, Action<bool> callback);
        /// <summary>
        /// The tracking dictionary maps string keys to string values and travels alongside the loot
        /// table and its level. The outcome is reported only as a generic result object.
        /// </summary>
        void AddLootTable(LootDropTable lootTable, Dictionary<string, string> trackingDictionary, int lootTableLevel,Action<GenericSharedDataObject> callback);
        /// <summary>
        /// Bundles several refresh concerns into one request: jobs whose timers are ignored,
        /// whether news is refreshed, event competitors split into own and other lists, and the
        /// league setup id, identifier and competitors. All results arrive together in one
        /// ManagedFrequentUpdateSharedDataObject.
        /// </summary>
        void ExecuteManagedFrequentUpdate(List<FrequentUpdateJob> ignoreTimerFrequentUpdateJobs, bool refreshNews, string eventSetupBalancing, List<string> ownCompetitors, List<string> otherCompetiors, string leagueSetupId, string leagueIdentifier, List<string> leagueCompetitors, Action<ManagedFrequentUpdateSharedDataObject> callback);
        void FetchServerTime(Action<FetchServerTimeSharedDataObject> callback);
        void SetExternalSocialId(string socialId, Action<SetExternalSocialIdSharedDataObject> callback);
        void SetSocialPlayerName(string playerName, Action<SetPlayerNameSharedDataObject> callback);
        void SetPlayerAvatar(AvatarSource source, string internalSprite, string externalSprite, string frameSprite, Action<SetPlayerAvatarSharedDataObject> callback);
        void SetPlayerAge(int age, Action<GenericSharedDataObject> callback);
        /// <summary>
        /// combatTemplate is optional and defaults to an empty string; it comes after the callback
        /// because C# requires optional parameters to be last. The CombatStartSharedDataObject
        /// passed to the callback is what EndCombat later takes.
        /// </summary>
        void StartCombat(string missionBalancingId, int hotspotUID, int difficultyLevel, List<int> flockerUniqueIdList, string coopPartnerId, string combatMapName, Action<CombatStartSharedDataObject> callback, string combatTemplate = "");
        /// <summary>
        /// Requires the object that StartCombat produced, so through this contract a combat cannot
        /// be ended without first being started.
        /// </summary>
        void EndCombat(CombatStartSharedDataObject combatStartSharedDataObject, Action<CombatEndSharedDataObject> callback);
        void IncreaseInventoryLimit(Action<InventoryIncreaseSharedDataObject> callback);
        void CollectCoinDoublerVideoReward(int coinAmount, Action<GenericSharedDataObject> callback);
        /// <summary>
        /// Takes both the quest and the task inside it, the same pair that ClaimTaskReward takes.
        /// </summary>
        void SkipTaskInstant(QuestSharedGameData containedQuest, TaskSharedGameData task, Action<SkipTaskSharedDataObject> callback);
        void SpawnQuestForced(string questNameId, Action<GenericSharedDataObject> callback);
        void SpawnScoutTargets(Action<SpawnScoutTargetsSharedDataObject> callback);
        void SpawnCampaign(Action<SpawnCampaignSharedDataObject> callback);
        void SpawnScoutTargetHotspots(ScoutTargetSharedGameData scoutTarget, Action<SpawnScoutTargetHotspotsSharedDataObject> callback);
        void ResolveCollectibleHotspot(ScoutTargetSharedGameData scoutTarget, ScoutTargetHotspotSharedGameData resolvedHotspot, Action<ResolveCollectibleSharedDataObject> callback);
        void UpdateScouts(Action<UpdateScoutsSharedDataObject> callback);
        /// <summary>
        /// Takes a source flocker, a target flocker and a list of selected ids; SellFlocker and the
        /// evolve calls take the same kind of id list.
        /// </summary>
        void FuseFlockers(FlockerSharedGameData sourceFlocker, FlockerSharedGameData targetFlocker, List<int> selectedFlockerIds, Action<FuseFlockerResultSharedDataObject> callback);
        void TalkWithNpcFlocker(NpcItemSharedGameData npcItem, Action<GenericSharedDataObject> callback);
        void ReviveFlockers(Action<ReviveFlockersResultSharedDataObject> callback);
        void SellFlocker(FlockerSharedGameData soldFlocker, List<int> selectedFlockerIds, Action<SellFlockerResultSharedDataObject> callback);
        void UpdateSpecialOfferEnvironment(bool refreshNews, Action<GenericSharedDataObject> callback);
        void BuyOfferFromShop(string offerNameId, Action<BuyShopOfferSharedDataObject> callback);
        /// <summary>
        /// Voucher ids and their reference prices arrive as two separate lists together with the
        /// provider name. The result type is the same BuyShopOfferSharedDataObject used by the
        /// other buy calls.
        /// </summary>
        void BuyExternalOfferFromShop(List<string> voucherID, List<float> voucherReferencePrices, string provider, Action<BuyShopOfferSharedDataObject> callback);
        void BuyOfferFromShopWithSpecificSlot(string shopNameId, int slotId, Action<BuyShopOfferSharedDataObject> callback);
        /// <summary>
        /// Differs from BuyOfferFromShopWithSpecificSlot only by the count parameter; all four buy
        /// calls report through BuyShopOfferSharedDataObject.
        /// </summary>
        void BuyOfferWithCountFromShopWithSpecificSlot(string shopNameId, int slotId, int count, Action<BuyShopOfferSharedDataObject> callback);
        void InstantBuyCurrency(string currencyType, int currencyAmount, Action<GenericSharedDataObject> callback);
        void UpgradeScoutLevel(Action<UpgradeScoutLevelSharedDataObject> callback);
        /// <summary>
        /// Takes the flocker and a branch index. EvolveFlocker and AbortFlockerEvolveQuest below
        /// name no flocker at all, while EvolveFlockerInstantly takes the flocker's unique id and
        /// branch index directly.
        /// </summary>
        void StartEvolveFlockerQuest(FlockerSharedGameData evolvableFlocker, int branchIndex, Action<StartEvolveFlockerQuestSharedDataObject> callback);
        void EvolveFlocker(bool byPremium, List<int> selectedFlockerIds, Action<EvolveFlockerResultSharedDataObject> callback);
        void EvolveFlockerInstantly(int evolvableFlockerUniqueId, int branchIndex, bool byPremium, List<int> selectedFlockerIds, Action<EvolveFlockerResultSharedDataObject> callback);
        void AbortFlockerEvolveQuest(Action<EvolveFlockerResultSharedDataObject> callback);
        /// <summary>
        /// Describes a client-side trigger by its target type, target name, an operation type and a
        /// change value.
        /// </summary>
        void RegisterClientQuestTrigger(TargetType triggerTargetType, string triggerTargetName, TriggerRequirementOperationType operationType, int triggerChangeValue, Action<RegisterClientQuestTriggerSharedDataObject> callback);
        void ClaimTaskReward(QuestSharedGameData containedQuest, TaskSharedGameData task, Action<ClaimTaskRewardSharedDataObject> callback);
        void ConfirmAndRewardQuest(QuestSharedGameData quest, Action<ConfirmAndRewardQuestSharedDataObject> callback);
        /// <summary>
        /// ReadMessages, FetchMessages and FetchDummyMessages share the ReadMessageSharedDataObject
        /// result, while removing and sending report only a generic result.
        /// </summary>
        void ReadMessages(List<IMailboxMessageSharedGameData> messages, Action<ReadMessageSharedDataObject> callback);
        void FetchMessages(Action<ReadMessageSharedDataObject> callback);
        void FetchDummyMessages(Action<ReadMessageSharedDataObject> callback);
        void RemoveMessages(List<IMailboxMessageSharedGameData> messages, Action<GenericSharedDataObject> callback);
        /// <summary>
        /// Sends one message balancing id with one string and one int parameter, addressed to the
        /// receivers list.
        /// </summary>
        void SendMessages(string messageBalancingId, string parameter1, int parameter2, List<string> receivers, Action<GenericSharedDataObject> callback);
        void GetAcceptedFriends(Action<FetchFriendsSharedDataObject> callback);
        void GetSpecificFriends(List<string> socialIds, Action<FetchFriendsSharedDataObject> callback);
        /// <summary>
        /// Takes the social network friend ids plus two amounts: one for matchmade friends and one
        /// for the summed maximum.
        /// </summary>
        void GetRecommendedFriends(List<string> socialNetworkFriendsIds, int matchmakedFriendsAmount, int maxSummedAmount, Action<FetchFriendsSharedDataObject> callback);
        void RemoveAcceptedFriends(List<string> removedAcceptedFriendIds, Action<GenericSharedDataObject> callback);
        void SpawnGoldmine(string goldmineName, Action<GenericSharedDataObject> callback);
        void CollectGoldmine(string goldmineName, Action<GenericSharedDataObject> callback);
        /// <summary>
        /// Takes the same mission, hotspot, difficulty, flocker list, partner and map arguments as
        /// StartCombat, but no template. It reports straight through a CombatEndSharedDataObject,
        /// with no separate start object to pass back.
        /// </summary>
        void ExecuteAutoBattle(string missionBalancingId, int hotspotID, int difficultyLevel, List<int> uniqueFlockerIdList, string coopPartner, string combatMapName, Action<CombatEndSharedDataObject> callback);
        void GetDailyLoginCalendar(Action<UpdateDailyLoginCalenderSharedDataObject> callback);
        void ClaimDailyLoginReward(Action<UpdateDailyLoginCalenderSharedDataObject> callback);

        /// <summary>
        /// The hotspot is passed as a shared data object here, whereas the scout calls above take
        /// ScoutTargetHotspotSharedGameData. FinishAdventure later identifies the adventure only by
        /// an int uid.
        /// </summary>
        void StartAdventure(ScoutTargetHotspotSharedDataObject hotspot, List<int> flockers, Action<StartAdventureSharedDataObject> callback);
        void FinishAdventure(int uid, bool useHardCurrency, Action<FinishAdventureSharedDataObject> callback);
        
        //Leagues
        void GetCurrentLeagueSetup(Action<FinishLeagueSharedDataObject> callback);
        /// <summary>
        /// Takes the competitor ids together with the league identifier and setup id, the same
        /// three league values that ExecuteManagedFrequentUpdate carries.
        /// </summary>
        void GetCompetitorsRequestDTO(List<string> competitorIds, string leagueIdentifier, string leagueSetupId, Action<FetchCompetitorsRequestSharedDataObject> callback);
        void FinishCurrentLeague(Action<FinishLeagueSharedDataObject> callback);
        void JoinCurrentLeague(Action<JoinLeagueSharedDataObject> callback);
        /// <summary>
        /// The callback is a plain Action, so completion is signalled without any result object.
        /// </summary>
        void SubmitMatchmakingParameters(Action callback);
        void GetLeaguePvPOpponents(bool isFree, Action<GetLeaguePvPOpponentsSharedDataObject> callback);

        //Tickets
        void ClaimDailyTickets(Action<GenericSharedDataObject> callback);

        /// <summary>
        /// The event setup travels as a string here and in FinishEvent and FetchEventCompetitors,
        /// like the eventSetupBalancing string of ExecuteManagedFrequentUpdate.
        /// </summary>
        void JoinEvent(string eventSetupBalancingData, Action<JoinEventSharedDataObject> callback);
        void FetchEventTasksFromRunningEvent(Action<FetchEventTasksFromRunningEventSharedDataObject> callback);
        void CleanupEventTasks(Action<FetchEventTasksFromRunningEventSharedDataObject> callback);
        void FinishEvent(string eventSetupBalancingData, Action<FinishEventSharedDataObject> callback);
        /// <summary>
        /// Splits competitors into own and other id lists, as ExecuteManagedFrequentUpdate does.
        /// </summary>
        void FetchEventCompetitors(List<string> ownCompetitorIds, List<string> otherCompetitorIds, string eventSetupBalancingData, Action<FetchEventCompetitorsSharedDataObject> callback);
        void SpawnEventItems(Action<SpawnEventItemsSharedDataObject> callback);
        void CollectEventItem(EventSpawnObjectType collectableType, Action<CollectEventItemSharedDataObject> callback);

        void GetPlayerChatData(List<string> senderIds, Action<PlayerChatInfoSharedDataObject> callback);
        void LevelUpFlockerCheat(IInventoryItemSharedGameData item, Action<GenericSharedDataObject> callback);
        void SetSelectedFlockerTeam(List<int> flockerList, Action<GenericSharedDataObject> callback);

        // Collections
        void ClaimCollectionReward(string nameId, bool isFlocker, Action<GenericSharedDataObject> callback);

        //Clans
        void UpdateClanEventTasks(Action<FetchClanSharedDataObject> callback);
        void FetchPlayerClanData(Action<FetchClanSharedDataObject> callback);
        /// <summary>
        /// Creating a clan takes a name, description, join type, join level requirement and banner.
        /// EditClanData takes the same settings minus the name, so this contract offers no way to
        /// change a clan's name.
        /// </summary>
        void CreateNewClan(string clanName, string clanDesc, ClanJoinType joinType, int joinLevelRequirement, ClanBanner banner, Action<CreateClanSharedDataObject> callback);
        void EditClanData(string newClanDesc, ClanBanner newClanBanner, ClanJoinType newClanJoinType, int newClanJoinLevel, Action<EditClanSharedDataObject> callback);
        void JoinClan(string clanId, ClanJoinType joinType, Action<JoinClanSharedDataObject> callback);
        void LeaveCurrentClan(Action<LeaveClanSharedDataObject> callback);
        void FetchSpecificClans(List<string> clanIds, Action<FetchSpecificClansSharedDataObject> callback);
        /// <summary>
        /// FetchSpecificClans and this public variant take the same id list but report through
        /// different result types. The filtered variant below selects by a search rule and a filter
        /// string instead of ids.
        /// </summary>
        void FetchSpecificPublicClans(List<string> clanIds, Action<FetchSpecificPublicClansSharedDataObject> callback);
        void FetchSpecificPublicClansFiltered(ClanSearchFilterRule searchFilterRule, string filter, Action<FetchSpecificPublicClansSharedDataObject> callback);
        void FetchRankedClans(ClanRankingFetchMethod fetchMethod, int fetchAmount, Action<FetchRankedPublicClansSharedDataObject> callback);
        void GetRecommendedClans(Action<FetchSpecificPublicClansSharedDataObject> callback);

        /// <summary>
        /// Kicking, role changes and editing all report through EditClanSharedDataObject.
        /// </summary>
        void KickMemberFromClan(string memberIdToKick, Action<EditClanSharedDataObject> callback);
        void ChangeClanMemberRole(string memberSocialId, ClanTitle newMemberRole, Action<EditClanSharedDataObject> callback);
        /// <summary>
        /// Unlike the other clan calls, this one names the clan explicitly by clanId, along with
        /// the perk item id.
        /// </summary>
        void ActivateClanPerk(string clanId, string perkItemId, Action<ActivateClanPerkSharedDataObject> callback);

        // Tutorial
        void FinishTutorial(string tutorialId, Action<GenericSharedDataObject> callback);
    }

    /// <summary>
    /// Every property has a setter, so the login result is a mutable carrier that is filled in and
    /// handed to Login's callback.
    /// </summary>
    public interface ILoginResult
    {
        bool Success { get; set; }
        bool ForceUpdate { get; set; }
        /// <summary>
        /// The chat fields together describe one chat connection: credentials, host and port, a
        /// separate conference host, resource, domain and the global room name.
        /// </summary>
        string ChatUsername { get; set; }
        string ChatPassword { get; set; }
        string ChatHost { get; set; }
        int ChatPort { get; set; }
        string ChatConfHost { get; set; }
        string ChatResource { get; set; }
        string ChatDomain { get; set; }  
        string GlobalChatRoomName { get; set; }      
        string ServerVersion { get; set; }
        /// <summary>
        /// Holds the player data fetched as part of login.
        /// </summary>
        FetchPlayerSharedDataObject FetchPlayerSharedData { get; set; }
    }
}
