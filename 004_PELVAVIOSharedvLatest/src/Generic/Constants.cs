/*
 * Declares shared enums and callback delegate types for items, loot, NPCs, friends, clans,
 * leagues, mailbox messages, perks, offers, inventory and events. Several delegates come in
 * request and callback pairs: the request delegate takes its inputs plus a callback delegate,
 * which it answers through. Most callbacks take an error enum and an error text alongside their
 * results. Nearly all enum values are implicit, so member order fixes each member's number; the
 * two mailbox enums are also marked for protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;

namespace PELVAVIO.Shared.vLatest.Generic
{
#region ItemSources
	/// <summary>
	/// Sources of equipment; Loot is 0 and the default, while NoValue is 3.
	/// </summary>
	public enum EquipmentSource
	{
		Loot,
		Gacha,
		PremiumGacha,
		NoValue,
		BoostedCombatLoot,
		ForcedShinyGold,
		ForcedShinyXp,
		BufferMessage,
		Dataconfig,
		FallbackPlayer,
		newHatchable,
		Reward,
		Town,

	}
#endregion


#region InventoryContainers

	/// <summary>
	/// Inventory container kinds; Chest is 0 and the default.
	/// </summary>
	public enum ContainerType
	{
		Chest,
		Egg,
		ItemStack,
		CoinStack,
        NPC,
        EventCollectible,
        Coachchest,
	}
#endregion

#region ConditionalLootTables

	/// <summary>
	/// How a loot table picks its content; Weighted is 0.
	/// </summary>
	public enum LootTableType    
	{
		Weighted,
		Inventory,
		Percent,
		LevelBasedContainers
	}

#endregion

#region AdditionalServerData

	public enum ExternalAssetType 
	{
		Normal, 
		Bundle,
		WWW,
	}

#endregion

#region Discounts

	/// <summary>
	/// Discount kinds; None is 0, so an unset field holds None.
	/// </summary>
	public enum DiscountType 
	{
		None,
		Discount,
		BonusItem,
        DoubleValue,
		Charity,
	}

#endregion

    /// <summary>
    /// Moments that can open a dialog; StartCombat is 0 and the default.
    /// </summary>
    public enum DialogTrigger {
        StartCombat,
        EndCombat,
        SpawnCampaign,
        EndSpawnCampaign,
        FinishCampaign,
        SpawnHotspot,
        FinishHotspot,
        SpawnQuest,
        FinishQuest,
        TalkToNpc,
        EnterTown,
        MapScene,
        Quest_Chapter_FullyUnlocked,
        Quest_Step_Finished,
        MapHotspotStoryLock,
        MapMarkerFirstTouched,
    }

    /// <summary>
    /// Actions an NPC interaction performs, from animation and sound to opening screens.
    /// </summary>
    public enum NpcInteractionType 
    {
        ToggleAnimationBool, 
        SetAnimationTrigger, 
        ShowBubble, 
        PlaySound, 
        InstantiatePrefab, 
        OpenShop, 
        OpenPlayerDetails, 
        SendLootMessage,
        OpenSpecialOffer,
        OpenDialog,
    }

    public enum NpcType {
        Talk, 
        Merchant, 
        Friend,
        InviteableFriend
    }

    /// <summary>
    /// How a conditional loot table drop is shown; Hidden is 0.
    /// </summary>
    public enum ConditionalLootTableUserFeedbackType {
        Hidden, 
        ToastInfo, 
        ToastItem, 
        NewMarker,
        Popup,
    }

    /// <summary>
    /// What a conditional loot table entry carries: an item or a timer.
    /// </summary>
    public enum ConditionalLootTableContentType
    {
        Item,
        Timer,
    }

    /// <summary>
    /// How a conditional loot table change applies: add, remove or set.
    /// </summary>
    public enum ConditionalLootTableModificationType
    {
        Add,
        Remove,
        Set,
    }

    public enum ConditionalLootTableDropTrigger {
        StartWithExistingPlayer,
        StartWithNewPlayer,
        UpdateSpecialOfferEnvironment,
    }

#region Friends


    /// <summary>
    /// Outcome of friend fetches; None is 0, the value of an unset field.
    /// GetRecommendedClansCallback also reports with this enum.
    /// </summary>
    public enum FetchFriendError
    {
        None,
        InvalidFriends,
        InvalidAction,
        Timeout,
        Exception,
    }

    /// <summary>
    /// Result callback carrying an error, its text and the fetched public player data.
    /// </summary>
    public delegate void GetFriendPublicDatasCallback(FetchFriendError error, string errorText, List<PublicPlayerSharedDataObject> friendDataObjects);
    /// <summary>
    /// Takes social ids and, as declared, a GetRecommendedFriendsCallback for its reply.
    /// </summary>
    public delegate void GetFriendPublicDatasCallbackRequest(List<string> friendSocialIdList, GetRecommendedFriendsCallback recommendedFriendsCallback);

    public delegate void GetRecommendedFriendsCallback(FetchFriendError error, string errorText, List<string> recommendedFriendIds);
    /// <summary>
    /// Asks for an amount of recommendations tied to a matchmaking action id, and replies through
    /// the passed callback.
    /// </summary>
    public delegate void GetRecommendedFriendsCallbackRequest(int amount, string matchmakingActionId , GetRecommendedFriendsCallback recommendedFriendsCallback);

#endregion
 


#region Clans

    /// <summary>
    /// Outcome of clan fetches; None is 0.
    /// </summary>
    public enum FetchClanRequestError
    {
        None,
        ClanNotFound,
        Exception,
    }


    public delegate void FetchSpecificClansCallback(FetchClanRequestError error, string errorText, List<ClanSharedDataObject> clans);
    /// <summary>
    /// Takes clan ids; its callback parameter is named submitScoreCallback but is typed
    /// FetchSpecificClansCallback.
    /// </summary>
    public delegate void FetchSpecificClansRequest(List<string> clanIds, FetchSpecificClansCallback submitScoreCallback);

    public delegate void FetchSpecificPublicClansCallback(FetchClanRequestError error, string errorText, List<PublicClanSharedDataObject> publicClanDataObject);

    public enum ClanJoinType
    {
        Anyone, Invitation, Request, Nobody,
    }

    /// <summary>
    /// Clan titles run from Member at 0 to Leader at 3, so comparing them as numbers follows that
    /// order.
    /// </summary>
    public enum ClanTitle
    {
        Member, Officer, CoLeader, Leader
    }

    /// <summary>
    /// Delivers ranking entries; the list parameter is named publicClanDataObject.
    /// </summary>
    public delegate void FetchRankedClansCallback(FetchClanRequestError error, string errorText, List<ClanRankEntry> publicClanDataObject);
    /// <summary>
    /// Reports with FetchFriendError rather than FetchClanRequestError, and returns clan ids as
    /// ints rather than as strings.
    /// </summary>
    public delegate void GetRecommendedClansCallback(FetchFriendError error, string errorText, List<int> recommendedClanIds);
    
    /// <summary>
    /// rank and lastRank are unsigned, so neither can be negative.
    /// </summary>
    public delegate void GetClanRank(FetchClanRequestError error, string errorText, uint rank, uint lastRank);

    public enum ClanRankingFetchMethod { TopRanked, YourRank, }
    public enum ClanRankingQuerryMethod { Down, Up, EqualSpread}

    /// <summary>
    /// Text match rules for clan search; all three ignore case.
    /// </summary>
    public enum ClanSearchFilterRule { StartsWithIgnoreCase, ContainsIgnoreCase, EqualsIgnoreCase}
#endregion



#region LeaguesAndPvP


    /// <summary>
    /// Player and clan leaderboard scores arrive together in one callback.
    /// </summary>
    public delegate void FetchClanAndPlayerScoresCallback(LeagueRequestError error, string errorText, LeaderboardScores leaderboardScores, LeaderboardScores clanLeaderboardScores);
    public delegate void FetchScoresCallback(LeagueRequestError error, string errorText, LeaderboardScores leaderboardScores);
    /// <summary>
    /// Requests scores by level name and social ids, and is answered through FetchScoresCallback.
    /// </summary>
    public delegate void FetchScoresRequestCallback(string levelName, List<string> socialIds, FetchScoresCallback fetchScoresCallback);

    /// <summary>
    /// The mapped group ids come before the error in the parameter list.
    /// </summary>
    public delegate void FetchClanAndPlayerCompetitorsCallback(string mappedGroupId, string mappedClanGroupId, LeagueRequestError error, string errorText, List<string> groupMembers, List<string> clans);
    /// <summary>
    /// Carries group, clan group, league setup and league identifiers, plus the player's social id,
    /// rank, league level and a maximum amount.
    /// </summary>
    public delegate void FetchClanAndPlayerCompetitorsRequestCallback(string groupId, string clanGroupId, string leagueSetupId, string leagueIdentifier, string socialId, int rank, int leagueLevel, int maxAmount, FetchClanAndPlayerCompetitorsCallback competitorsCallback);

    public delegate void FetchCompetitorsCallback(string mappedGroupId, LeagueRequestError error, string errorText, List<string> groupMembers);
    /// <summary>
    /// Player-only form of the clan-and-player competitors request.
    /// </summary>
    public delegate void FetchCompetitorsRequestCallback(string groupId, string leagueSetupId, string leagueIdentifier, string socialId, int rank, int leagueLevel, int maxAmount, FetchCompetitorsCallback competitorsCallback);


    /// <summary>
    /// Opponents arrive as lists of social ids keyed by string.
    /// </summary>
    public delegate void GetMatchmakingOpponentsCallback(GetPvPOpponentError error, string errorText, Dictionary<string, List<string>> socialIds);
    /// <summary>
    /// Takes string keys mapped to ints and replies through GetMatchmakingOpponentsCallback.
    /// </summary>
    public delegate void GetMatchmakingOpponentsServerRequest(Dictionary<string, int> matchmakeActionIds, GetMatchmakingOpponentsCallback opponentsCallback);


    /// <summary>
    /// Matchmaking outcome; NotEnoughCurrency is 4, after Exception.
    /// </summary>
    public enum GetPvPOpponentError
    {
        None,
        UnableToFindMatch,
        InvalidLeagueSetup,
        Exception,
        NotEnoughCurrency,
    }

    public enum LeagueJoinRequestError
    {
        None,
        InvalidLeagueSetup,
        AlreadyJoined,
        NoLeagueToJoin,
        LeagueResultPending,
        MinimumThresholdOfLastLeagueNotReached,
        NoTrophiesInLastLeague,
    }


    public enum FetchCompetitorsError
    {
        None,
        UnableToFetchCompetitors,
        InvalidGroupId,
    }


    /// <summary>
    /// How a league level changed; None is 0, and there are three demotion causes.
    /// </summary>
    public enum LeagueLevelChangeType
    {
        None, Promotion, DemotionByMissedLeagues, DemotionByNoParticipation, DemotionByInsufficientRank,
    }


    public enum LeagueRequestError
    {
        None, UnableToFetchCompetitors, InvalidGroupId, UnableToFetchScores, InvalidLeaderboardId, InvalidLeagueSetup, Pending, QueuedForPreviousLeague, NotJoinedLeague, Exception
    }



    public enum LeagueSetupRequestError
    {
        None, NoValidSettingFound, Exception
    }


    #endregion


    /// <summary>
    /// Marked for protobuf-net, which writes enums as their numbers. Members are implicit, from
    /// BaseMailboxMessage at 0 to ClanApplicationRetracted at 28, so new members belong at the end.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public enum MessageType
    {
        BaseMailboxMessage,
        FlockerInventoryBufferMessage,
        InviteFriendRequestMessage,
        InviteFriendResponseMessage,
        RemoveFriendResponseMessage,
        NotificationMessage,
        FriendSendGiftBoxMessage,
        DailyFriendshipEssenceMessage,
        FriendUsedFlockerMessage,
        FriendCompletedDungeonMessage,
        FriendCompletedStoryMilestoneMessage,
        FriendReceived5StarFlockerMessage,
        FriendPvPTop3Message,
        FriendEndlessTowerTop3Message,
        FriendEventTop3Message,
        FriendActivityMessage,
        ClanInviteRequestMessage,
        ClanJoinRequestMessage,
        ClanJoinResponseMessage,
        ClanPlayerKickedResponseMessage,
        ChatMessage,
        FriendsAwesomeRequest,
        GenericGiftResponse,
        GenericReward,
        GenericInfo,
        GenericGift,
        FriendRequestGiveGiftBox,
        ClanRankChanged,
        ClanApplicationRetracted,
    }

    [ProtoBuf.ProtoContract]
    public enum MessageSortingCategory
    {
        /// <summary>
        /// Values here are explicit, so members can be reordered, but their numbers must stay as
        /// they are.
        /// </summary>
        Hidden = 0, GeneralMessage = 1, FriendInvitation = 2, ClanInvitation = 3, ClanJoinMessage = 4, ClanPlayerKickedMessage = 5,
        /// <summary>
        /// Keeps value 6 occupied between ClanPlayerKickedMessage and ClaimReject.
        /// </summary>
        WasMaxInvalidDoNotUse = 6,
        ClaimReject = 7, ClaimSnackable = 8, ClaimAll = 9, Read = 10,
    }

    public enum ParticipantType
    {
        Pig, Prop, Rubble,
    }

	/// <summary>
	/// Perk effects. The blank lines only group the members; numbering runs straight through, so
	/// VisualOnly is 20 and LootSource is 23.
	/// </summary>
	public enum PerkType {
        ItemMultiplier,
		
		ScoutBoost,
		DamageBoost,
		HealthBoost,
		IncreaseChance,
		PowerUp,
		FlockerXpBonus,

        RegionCombatBonus,

        ShinyBoostCombat,
        SoftCurrencyBoostCombat, 
        CrystalFlockerBoostCombat, 
        GachaTicketBoostCombat, 
        EnergyBerryBoostCombat, 
        HardCurrencyBoostCombat, 
        SocialGachaVoucherBoostCombat, 
        PremiumGachaVoucherBoostCombat, 
        PvPTicketsBoostCombat, 
        EvoMaterialsBoostCombat, 
        DungeonKeysBoostCombat,
	    ShinyFlockerBoostCombat,

        VisualOnly,

        PlayerRankPerk,
        SpecialCombat,
        LootSource,
    }
	/// <summary>
	/// Whom a perk applies to: one of five region colors, all flockers or all pigs.
	/// </summary>
	public enum PerkApplicationType {
		ColorBonusRed, 
		ColorBonusYellow, 
		ColorBonusWhite, 
		ColorBonusBlack, 
		ColorBonusBlue, 
		AllFlockers, 
		AllPigs

	}

    public enum OfferType
    {
        Shop,
        ShopExternal,
        Gacha, 
        Misc,
    }

    /// <summary>
    /// Inventory item categories, from None at 0 through CampaignProgress at 12.
    /// </summary>
    public enum InventoryItemType
    {
        None,
        Currency,
        Flocker,
        Quest,
        Container,
        Unlock, 
		FlockerParts,
        Levelable, 
        LevelableNonStacking,
        UnlockNpc,
        PowerUp,
		PointsNonStacking,
		CampaignProgress,
}



#region Clan

    public enum EventObjectiveArchetype
    {
        KillEvent,
        ForceTeamEvent,
        DungeonEvent,
        BossEvent,
        CampaignEvent,
    }

    /// <summary>
    /// How an event is scored: by player or clan rankings, by collection, or group against group.
    /// </summary>
    public enum EventScoreArchetype
    {
        PlayerRankings,
        ClanRankings,
        Collection,
        GroupVsGroup,
        PLAYER_CLAN_COLLECTION,
    }

    /// <summary>
    /// What an event spawns, from EventScoutTarget at 0 to EventChest at 10.
    /// </summary>
    public enum EventSpawnObjectType
    {
        EventScoutTarget, //normal event island
        IslandCollectibles,

        TownCollectibles, //town
        BattleCollectibles, //battle

        EventDungeon, //dungeon entrance
        EventTeam, //forcing new team
        EventKillPig, //killing a pig
        EventKillPigWithTag, //killing a pig with tag
        EventCombatTable,

        EventNpc, //Talking to a npc
        EventChest,
    }
#endregion

#region Deligates
    /// <summary>
    /// Mailbox fetch result carrying a SocialChangeError, the messages, and server broadcast
    /// messages to check.
    /// </summary>
    public delegate void FetchMessageCallback(SocialChangeError error, string errorText, List<IMailboxMessageSharedGameData> messages, List<ServerBroadcastMessageSharedDataObject> serverBroadcastMessagesToCheck);


    /// <summary>
    /// Voucher consumption result: a server context, a success flag, voucher ids, reference prices,
    /// a provider, consumed products and payment history, plus a maincallback that receives a
    /// BuyShopOfferSharedDataObject.
    /// </summary>
    public delegate void ConsumeVoucherCallback(IServerContext context, bool success, List<string> voucherID, List<float> voucherReferencePrices, string provider, List<string> consumedVoucherProducts, List<PaymentHistoryElementDataObject> paymentHistoryList, Action<BuyShopOfferSharedDataObject> maincallback);

#endregion
}
