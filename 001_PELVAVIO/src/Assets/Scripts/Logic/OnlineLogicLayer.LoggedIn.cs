/*
 * Defines part of the online logic layer's state machine: the logged-in state, plus the states
 * that log in, run a managed frequent update, mark mailbox messages as read and register a client
 * quest trigger. The logged-in state handles each request call by building and returning a new
 * request state that carries the call's arguments and callback. The request states shown here
 * follow one sequence in Start: build a request DTO from the stored fields, stop if the owner's
 * ValidateDto rejects it, hand the DTO and callback to the owner, then queue the same DTO on the
 * owner's web service client. Responses come back through the matching On...ResponseDTO override.
 * For login, that override sets the owner's next state and the shared access-token fields itself.
 * For the frequent update and read-messages states, it passes the result to the owner's
 * ForwardResponseAndSetStateToLoggedIn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chimera.Library.Components.DotNet;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine;
using Shared = PELVAVIO.Shared.vLatest;
using SharedLogic = PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;

namespace Assets.Scripts.Logic
{
    partial class OnlineLogicLayer
    {
        private partial class LoggedInState : BaseState
        {
            /// <summary>
            /// Replaces the Cytavik access token by moving to a state built for that purpose. Like
            /// every override in this class, it only constructs and returns the next state from
            /// m_owner and the arguments; nothing is validated or sent here.
            /// </summary>
            public override BaseState UpdateCytavikAccessToken(string accessToken)
            {
                return new UpdateCytavikAccessTokenState(m_owner, accessToken);
            }

            /// <summary>
            /// Returns a state that fetches the player's own clan data; it carries only the owner
            /// and the callback, so no clan id is passed from here.
            /// </summary>
            public override BaseState FetchPlayerClanData(Action<Shared.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject> callback)
            {
                return new FetchPlayerClanDataState(m_owner, callback);
            }

            /// <summary>
            /// All six clan settings (name, description, join type, minimum join level, banner and
            /// callback) go into the new state in the same order they arrive.
            /// </summary>
            public override BaseState CreateNewClan(string clanName, string clanDesc, Shared.Generic.ClanJoinType joinType, int joinLevelRequirement, Shared.Generic.ClanBanner banner, Action<Shared.SharedDataObjects.ServerRequests.Clan.CreateClanSharedDataObject> callback)
            {
                return new CreateNewClanState(m_owner, clanName, clanDesc, joinType, joinLevelRequirement, banner, callback);
            }

            public override BaseState EditClanData(string newClanDesc, Shared.Generic.ClanBanner newClanBanner, Shared.Generic.ClanJoinType newClanJoinType, int newClanJoinLevel, Action<Shared.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject> callback)
            {
                // The arguments reach the state in a different order from this method's signature:
                // join type and join level come before the banner. Any change to either parameter
                // list must keep this mapping in step.
                return new EditClanDataState(m_owner, newClanDesc, newClanJoinType, newClanJoinLevel, newClanBanner, callback);
            }

            public override BaseState LeaveCurrentClan(Action<Shared.SharedDataObjects.ServerRequests.Clan.LeaveClanSharedDataObject> callback)
            {
                return new LeaveCurrentClanState(m_owner, callback);
            }

            /// <summary>
            /// The join type is passed in alongside the clan id, so the state receives the join
            /// rule as the caller knows it.
            /// </summary>
            public override BaseState JoinClan(string clanId, Shared.Generic.ClanJoinType joinType, Action<Shared.SharedDataObjects.ServerRequests.Clan.JoinClanSharedDataObject> callback)
            {
                return new JoinClanState(m_owner, clanId, joinType, callback);
            }

            /// <summary>
            /// The clan id list is handed to the state as the same list object the caller passed
            /// in.
            /// </summary>
            public override BaseState FetchSpecificClans(List<string> clanIds, Action<Shared.SharedDataObjects.ServerRequests.FetchSpecificClansSharedDataObject> callback)
            {
                return new FetchSpecificClansState(m_owner, clanIds, callback);
            }

            public override BaseState FetchSpecificPublicClans(List<string> clanIds, Action<Shared.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject> callback)
            {
                return new FetchSpecificPublicClansState(m_owner, clanIds, callback);
            }

            /// <summary>
            /// Uses the same result type as FetchSpecificPublicClans, so one handler can process
            /// recommended clans and explicitly requested public clans.
            /// </summary>
            public override BaseState GetRecommendedClans(Action<Shared.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject> callback)
            {
                return new GetRecommendedClansState(m_owner, callback);
            }

            public override BaseState ActivateClanPerk(string clanId, string perkItemId, Action<Shared.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkSharedDataObject> callback)
            {
                return new ActivateClanPerkState(m_owner, clanId, perkItemId, callback);
            }

            /// <summary>
            /// Searches public clans using a filter rule together with a free-text filter string.
            /// Both are forwarded unchanged to the new state.
            /// </summary>
            public override BaseState FetchSpecificPublicClansFiltered(Shared.Generic.ClanSearchFilterRule searchFilterRule, string filter,
                Action<Shared.SharedDataObjects.ServerRequests.FetchSpecificPublicClansSharedDataObject> callback)
            {
                return new FetchSpecificPublicClansFilteredState(m_owner, searchFilterRule, filter, callback);
            }

            public override BaseState SetPlayerAvatar(Shared.SharedDataObjects.AvatarSource source, string internalSprite, string externalSprite, string frameSprite,
                                                        Action<Shared.SharedDataObjects.ServerRequests.SetPlayerAvatarSharedDataObject> callback)
            {
                return new SetPlayerAvatarState(m_owner, source, internalSprite, externalSprite, frameSprite, callback);
            }

            /// <summary>
            /// Kicking a member and changing a member's role both report through the edit-clan
            /// result type, the same one EditClanData uses.
            /// </summary>
            public override BaseState KickMemberFromClan(string memberIdToKick, Action<Shared.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject> callback)
            {
                return new KickMemberFromClanState(m_owner, memberIdToKick, callback);
            }

            public override BaseState ChangeClanMemberRole(string memberSocialId, Shared.Generic.ClanTitle newMemberRole, Action<Shared.SharedDataObjects.ServerRequests.Clan.EditClanSharedDataObject> callback)
            {
                return new ChangeClanMemberRoleState(m_owner, memberSocialId, newMemberRole, callback);
            }

            public override BaseState FetchRankedClans(Shared.Generic.ClanRankingFetchMethod fetchMethod, int fetchAmount, Action<Shared.SharedDataObjects.ServerRequests.FetchRankedPublicClansSharedDataObject> callback)
            {
                return new FetchRankedClansState(m_owner, fetchMethod, fetchAmount, callback);
            }

            /// <summary>
            /// The isFlocker flag goes to the state with the reward's name id; the result comes
            /// back as the generic shared data object.
            /// </summary>
            public override BaseState ClaimCollectionReward(string nameId, bool isFlocker, Action<GenericSharedDataObject> callback)
            {
                return new ClaimCollectionRewardState(m_owner, nameId, isFlocker, callback);
            }

            public override BaseState FinishTutorial(string tutorialId, Action<GenericSharedDataObject> callback)
            {
                return new FinishTutorialState(m_owner, tutorialId, callback);
            }

            public override BaseState JoinEvent(string eventSetupBalancingData, Action<Shared.SharedDataObjects.ServerRequests.Clan.JoinEventSharedDataObject> callback)
            {
                return new JoinEventState(m_owner, eventSetupBalancingData, callback);
            }

            public override BaseState FinishEvent(string eventSetupBalancingData, Action<Shared.SharedDataObjects.ServerRequests.Clan.FinishEventSharedDataObject> callback)
            {
                return new FinishEventState(m_owner, eventSetupBalancingData, callback);
            }

            /// <summary>
            /// Starts an adventure at a scouted hotspot with the given flocker ids. The flocker
            /// list is handed over as the caller's own list object.
            /// </summary>
            public override BaseState StartAdventure(Shared.SharedDataObjects.Map.ScoutTargetHotspotSharedDataObject hotspot, List<int> flockers, Action<Shared.SharedDataObjects.ServerRequests.StartAdventureSharedDataObject> callback)
            {
                return new StartAdventureState(m_owner, hotspot, flockers, callback);
            }

            /// <summary>
            /// Finishes the adventure identified by uid; useHardCurrency is forwarded as given.
            /// </summary>
            public override BaseState FinishAdventure(int uid, bool useHardCurrency, Action<Shared.SharedDataObjects.ServerRequests.FinishAdventureSharedDataObject> callback)
            {
                return new FinishAdventureState(m_owner, uid, useHardCurrency, callback);
            }

            public override BaseState FetchEventCompetitors(List<string> ownCompetitorIds, List<string> otherCompetitorIds, string eventSetupBalancingData, Action<Shared.SharedDataObjects.ServerRequests.League.FetchEventCompetitorsSharedDataObject> callback)
            {
                return new FetchEventCompetitorsState(m_owner, ownCompetitorIds, otherCompetitorIds, eventSetupBalancingData, callback);
            }

            public override BaseState BuyExternalOfferFromShop(List<string> voucherIDs, List<float> voucherReferencePrices, string provider, Action<BuyShopOfferSharedDataObject> callback)
            {
                return new BuyExternalOfferFromShopState(m_owner, voucherIDs, voucherReferencePrices, provider, callback);
            }

            /// <summary>
            /// Bundles every input of the managed frequent update (jobs that skip their timer, news
            /// refresh flag, event and league identifiers and the three competitor lists) into one
            /// ManagedFrequentUpdateState, which sends them as one request.
            /// </summary>
            public override BaseState ExecuteManagedFrequentUpdate(List<Shared.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob> ignoreTimerFrequentUpdateJobs, bool refreshNews,
                string eventSetupBalancing, List<string> ownCompetitors, List<string> otherCompetiors, string leagueSetupId, string leagueIdentifier, List<string> leagueCompetitors,
                Action<Shared.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject> callback)
            {
                return new ManagedFrequentUpdateState(m_owner, ignoreTimerFrequentUpdateJobs, refreshNews, eventSetupBalancing, ownCompetitors, otherCompetiors, leagueSetupId, leagueIdentifier, leagueCompetitors, callback);
            }

            public override BaseState InstantBuyCurrency(string currencyType, int currencyAmount, Action<GenericSharedDataObject> callback)
            {
                return new InstantBuyCurrencyState(m_owner, currencyType, currencyAmount, callback);
            }

            public override BaseState JoinCurrentLeague(Action<Shared.SharedDataObjects.ServerRequests.JoinLeagueSharedDataObject> callback)
            {
                return new JoinCurrentLeagueState(m_owner, callback);
            }

            /// <summary>
            /// CleanupEventTasks and FetchEventTasksFromRunningEvent report through the same result
            /// type, so one callback shape serves both.
            /// </summary>
            public override BaseState CleanupEventTasks(Action<Shared.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject> callback)
            {
                return new CleanupEventTasksState(m_owner, callback);
            }

            public override BaseState FetchEventTasksFromRunningEvent(Action<Shared.SharedDataObjects.ServerRequests.Event.FetchEventTasksFromRunningEventSharedDataObject> callback)
            {
                return new FetchEventTasksFromRunningEventState(m_owner, callback);
            }

            public override BaseState UpdateClanEventTasks(Action<Shared.SharedDataObjects.ServerRequests.Clan.FetchClanSharedDataObject> callback)
            {
                return new UpdateClanEventTasksState(m_owner, callback);
            }

            public override BaseState CollectEventItem(Shared.Generic.EventSpawnObjectType collectableType, Action<Shared.SharedDataObjects.ServerRequests.League.CollectEventItemSharedDataObject> callback)
            {
                return new CollectEventItemState(m_owner, collectableType, callback);
            }

            public override BaseState SpawnEventItems(Action<Shared.SharedDataObjects.ServerRequests.League.SpawnEventItemsSharedDataObject> callback)
            {
                return new SpawnEventItemsState(m_owner, callback);
            }

            public override BaseState FetchServerTime(Action<Shared.SharedDataObjects.ServerRequests.FetchServerTimeSharedDataObject> callback)
            {
                return new FetchServerTimeState(m_owner, callback);
            }

            public override BaseState SetSelectedFlockerTeam(List<int> flockerList, Action<GenericSharedDataObject> callback)
            {
                return new SetSelectedFlockerTeamState(m_owner, flockerList, callback);
            }
            
            public override BaseState CollectCoinDoublerVideoReward(int coinAmount, Action<GenericSharedDataObject> callback)
            {
                return new CollectCoinDoublerVideoRewardState(m_owner, coinAmount, callback);
            }

            public override BaseState EvolveFlockerInstantly(int evolvableFlockerUniqueId, int branchIndex, bool byPremium, List<int> selectedFlockerIds, Action<Shared.SharedDataObjects.ServerRequests.EvolveFlockerResultSharedDataObject> callback)
            {
                return new EvolveFlockerInstantlyState(m_owner, evolvableFlockerUniqueId, branchIndex, byPremium, selectedFlockerIds, callback);
            }

            /// <summary>
            /// The method name and the state name differ; the state receives the shop name id, slot
            /// id and count in that order.
            /// </summary>
            public override BaseState BuyOfferWithCountFromShopWithSpecificSlot(string shopNameId, int slotId, int count, Action<BuyShopOfferSharedDataObject> callback)
            {
                return new BuyOfferWithSpecificSlotAndCountState(m_owner, shopNameId, slotId, count, callback);
            }

            /// <summary>
            /// The age is forwarded as given; this method adds no range check.
            /// </summary>
            public override BaseState SetPlayerAge(int age, Action<Shared.SharedDataObjects.ServerRequests.GenericSharedDataObject> callback)
            {
                return new SetPlayerAgeState(m_owner, age, callback);
            }
        }

        private class LoginState : BaseState
        {
            /// <summary>
            /// Identity and session inputs for the login request are captured when the state is
            /// created. The Cytavik access token is the exception: it is read when Start runs.
            /// </summary>
            private readonly string m_cytavikId;
            private readonly string m_cytavikAppEnv;
            private readonly string m_facebookId;
            /// <summary>
            /// Sent to the server as the DTO's TimeZoneInfo field.
            /// </summary>
            private readonly float m_timeZoneOffset;
            private readonly string m_abGroupName;
            /// <summary>
            /// Receives the login outcome from the timeout path, the response path, and the
            /// validation-failure lambda given to ValidateDto.
            /// </summary>
            private readonly Action<SharedLogic.ILoginResult> m_callback;

            /// <summary>
            /// Only stores the arguments; no request is built or sent until Start runs.
            /// </summary>
            public LoginState(OnlineLogicLayer owner, string cytavikId, string cytavikAppEnv, string facebookId, float timeZoneOffset, string abGroupName, Action<SharedLogic.ILoginResult> callback) :
                base(owner)
            {
                m_cytavikId = cytavikId;
                m_cytavikAppEnv = cytavikAppEnv;
                m_facebookId = facebookId;
                m_timeZoneOffset = timeZoneOffset;
                m_abGroupName = abGroupName;
                m_callback = callback;
            }

            // Sets Client Version every time Login is called (in case the game has been updated to a new version)
            // Creates and sends a LoginRequestDTO to the server, saves it in the WebServiceLayer's message queue
            public override void Start()
            {
                // The Cytavik access token is fetched at start time rather than stored with the
                // state, so a token updated between creating this state and starting it is still
                // used.
                var cytavikAccessToken = m_owner.m_cytavikAccessTokenRetriever();
                // Every field of the login request comes from this state's stored values except
                // the access token, which was read just above.
                var loginRequestDTO = new Shared.DTO.Authentication.LoginRequestDTO()
                {
                    CytavikId = m_cytavikId,
                    CytavikAccessToken = cytavikAccessToken,
                    CurrentCytavikAppEnv = m_cytavikAppEnv,
                    FacebookId = m_facebookId,
                    TimeZoneInfo = m_timeZoneOffset,
                    ABGroupName = m_abGroupName
                };

                // check, requestDTO is valid
                if (!m_owner.ValidateDto(loginRequestDTO, new Action<Shared.SharedDataObjects.ServerRequests.GenericSharedDataObject>(_ =>
                {
                    // ValidateDto takes a callback of the generic shared data type, but login
                    // reports an ILoginResult. This lambda ignores the generic object it is given
                    // and reports a failed LoginResult to the login callback.
                    m_callback(new SharedLogic.LoginResult { Success = false });
                })))
                    return;

                // The DTO and the login callback go to the owner before the DTO is queued on the
                // web service client. Both calls use the same DTO instance.
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(loginRequestDTO, m_callback);
                // Every request state in this file uses this exact call: server URL, headers from
                // AddEssentialHeaders(null), 1, false and the request DTO.
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, loginRequestDTO);
            }

            // Saves the user token which comes from the LoginResponseDTO forwarded by the WebServiceLayer
            public override void OnLoginResponseDTO(Shared.DTO.Authentication.LoginRequestDTO req, Shared.DTO.Authentication.LoginResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // On timeout the response object is not read at all. The owner moves to
                // DisconnectedState, the stored access token is cleared and its refresh time is
                // reset. The callback runs last, so code inside the callback already sees the
                // disconnected state and the empty token.
                if (timeout)
                {
                    // looks like that something went wrong with the call
                    m_owner.m_logger.Error(GetType(), "OnLoginResponseDTO timeout");
                    m_owner.ChangeState(new DisconnectedState(m_owner));
                    m_owner.m_chimeraAccessToken = null;
                    // DateTime.MinValue stands for "no valid refresh" here; the success path sets
                    // the real time instead.
                    m_owner.m_lastChimeraAccessTokenRefreshTime = DateTime.MinValue;
                    m_callback(new SharedLogic.LoginResult { Success = false });
                    return;
                }
                // The log records only whether a user token is present, never the token itself,
                // together with the error text, result enum and HTTP status code.
                m_owner.m_logger.Log(GetType(), "OnLoginResponseDTO received, user token present: " + !string.IsNullOrEmpty(res.UserToken) + ", Error: " + res.Error + ", ErrorEnum: " + res.OperationResult + ", status code: " + statusCode);
                // Success depends only on a non-empty user token; Error and OperationResult do not
                // affect it. For example, a response with token "abc" and OperationResult
                // ForcedUpdate gives Success true and ForceUpdate true. A response with an empty
                // token gives Success false whatever the result enum says.
                var success = !string.IsNullOrEmpty(res.UserToken);
                if (success)
                {
                    // The state change to logged-in idle comes first, then the token and its
                    // refresh time (current UTC) are stored. Both are in place before the callback
                    // below runs.
                    m_owner.ChangeToLoggedInIdleState();
                    m_owner.m_chimeraAccessToken = res.UserToken;
                    m_owner.m_lastChimeraAccessTokenRefreshTime = DateTime.UtcNow;
                }
                else
                {
                    // A reply without a user token is handled like a timeout: disconnect, clear
                    // the token and reset its refresh time to DateTime.MinValue.
                    m_owner.ChangeState(new DisconnectedState(m_owner));
                    m_owner.m_chimeraAccessToken = null;
                    m_owner.m_lastChimeraAccessTokenRefreshTime = DateTime.MinValue;
                }
                // The result is built on both branches. Chat connection details, server version,
                // global chat room name and player shared data are copied from the response even
                // when Success is false. ForceUpdate is true only when the result enum equals
                // ForcedUpdate.
                m_callback(new SharedLogic.LoginResult
                {
                    Success = success,
                    ForceUpdate = res.OperationResult == Shared.DTO.RESTResultEnum.ForcedUpdate,
                    ChatUsername = res.JabberId,
                    ChatPassword = res.JabberPassword,
                    ChatHost = res.JabberHost,
                    ChatConfHost = res.JabberConferenceHost,
                    ChatDomain = res.JabberDomain,
                    ServerVersion = res.ServerVersion,
                    GlobalChatRoomName = res.GlobalChatRoomName,
                    ChatPort = res.JabberPort,
                    FetchPlayerSharedData = res.FetchPlayerSharedData
                });
            }
        }

        /// <summary>
        /// Holds the inputs of one combined periodic update request and passes its result back
        /// through the shared forward-and-return-to-logged-in path.
        /// </summary>
        private class ManagedFrequentUpdateState : BaseState
        {
            /// <summary>
            /// Frequent update jobs the server is asked to run whatever their timer says; sent as
            /// IgnoreTimerFrequentUpdateJobs.
            /// </summary>
            private readonly List<Shared.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob> m_ignoreTimerFrequentUpdateJobs;
            private readonly Action<Shared.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject> m_callback;
            private readonly bool m_refreshNews;
            private readonly string m_eventSetupBalancing;
            /// <summary>
            /// Own and other event competitor ids, sent separately from the league competitor list
            /// below.
            /// </summary>
            private readonly List<string> m_ownCompetitors;
            private readonly List<string> m_otherCompetiors;
            private readonly string m_leagueSetupId;
            private readonly string m_leagueIdentifier;
            private readonly List<string> m_leagueCompetitors;

            /// <summary>
            /// Only stores the arguments; the request is built in Start.
            /// </summary>
            public ManagedFrequentUpdateState(OnlineLogicLayer owner, List<Shared.SharedDataObjects.ServerRequests.FrequentUpdate.FrequentUpdateJob> ignoreTimerFrequentUpdateJobs, bool refreshNews,
                string eventSetupBalancing, List<string> ownCompetitors, List<string> otherCompetiors, string leagueSetupId, string leagueIdentifier, List<string> leagueCompetitors,
                Action<Shared.SharedDataObjects.ServerRequests.FrequentUpdate.ManagedFrequentUpdateSharedDataObject> callback) :
                base(owner)
            {
                m_ignoreTimerFrequentUpdateJobs = ignoreTimerFrequentUpdateJobs;
                m_callback = callback;
                m_refreshNews = refreshNews;
                m_eventSetupBalancing = eventSetupBalancing;
                m_ownCompetitors = ownCompetitors;
                m_otherCompetiors = otherCompetiors;
                m_leagueSetupId = leagueSetupId;
                m_leagueIdentifier = leagueIdentifier;
                m_leagueCompetitors = leagueCompetitors;
            }

            public override void Start()
            {
                // Each DTO property is filled from the field of the same meaning; the spelling
                // OtherCompetiors is kept to match the DTO.
                var request = new Shared.DTO.Worldmap.ManagedFrequentUpdateRequestDTO
                {
                    IgnoreTimerFrequentUpdateJobs = m_ignoreTimerFrequentUpdateJobs,
                    EventSetupBalancing = m_eventSetupBalancing,
                    LeagueCompetitors = m_leagueCompetitors,
                    LeagueIdentifier = m_leagueIdentifier,
                    LeagueSetupId = m_leagueSetupId,
                    OtherCompetiors = m_otherCompetiors,
                    OwnCompetitors = m_ownCompetitors,
                    RefreshNews = m_refreshNews
                };

                // check, requestDTO is valid
                if (!m_owner.ValidateDto(request, m_callback))
                    return;

                // Same sequence as login: validate first, then hand the DTO and callback to the
                // owner, then queue the same DTO for sending.
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(request, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, request);
            }

            public override void OnManagedFrequentUpdateResponseDTO(Shared.DTO.Worldmap.ManagedFrequentUpdateRequestDTO req, Shared.DTO.Worldmap.ManagedFrequentUpdateResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // The lambda selects ManagedFrequentUpdateSharedData from the response as the
                // value for the stored callback. Timeout and status code are passed along so the
                // owner's helper can handle failed replies.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.ManagedFrequentUpdateSharedData);
            }
        }

        /// <summary>
        /// Sends a read-messages request built from mailbox message game data and reports the
        /// result through the shared forwarding helper.
        /// </summary>
        private class ReadMessagesState : BaseState
        {
            private readonly Action<Shared.SharedDataObjects.ServerRequests.ReadMessageSharedDataObject> m_callback;
            /// <summary>
            /// Mailbox messages whose Data payloads make up the request.
            /// </summary>
            private readonly List<Shared.SharedGameData.Messages.IMailboxMessageSharedGameData> m_messages;

            public ReadMessagesState(OnlineLogicLayer owner, List<Shared.SharedGameData.Messages.IMailboxMessageSharedGameData> messages, Action<Shared.SharedDataObjects.ServerRequests.ReadMessageSharedDataObject> callback) :
                base(owner)
            {
                m_callback = callback;
                m_messages = messages;
            }

            public override void Start()
            {
                // Projects each message to its Data object, keeping the input order. Three
                // messages give a three-item Messages list, and an empty input list gives an empty
                // one.
                var msg = m_messages.Select(messageSharedGameData => messageSharedGameData.Data).ToList();
                var requestDTO = new Shared.DTO.Messaging.ReadMessagesRequestDTO { Messages = msg };

                // check, requestDTO is valid
                if (!m_owner.ValidateDto(requestDTO, m_callback))
                    return;

                // Same validate, register and enqueue sequence as the other request states.
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(requestDTO, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, requestDTO);
            }

            public override void OnReadMessagesResponseDTO(Shared.DTO.Messaging.ReadMessagesRequestDTO req, Shared.DTO.Messaging.ReadMessagesResponseDTO res, bool timeout, int statusCode, Action<object> callback)
            {
                // Picks ReadMessageSharedData from the response for the stored callback; the
                // helper also receives the timeout flag and status code.
                m_owner.ForwardResponseAndSetStateToLoggedIn(m_callback, timeout, statusCode, res, r => r.ReadMessageSharedData);
            }
        }

        private partial class RegisterClientQuestTriggerState : BaseState
        {
            /// <summary>
            /// Describes one quest trigger change: the target's type and name, the operation to
            /// apply and the amount of change.
            /// </summary>
            private readonly Action<Shared.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject> m_callback;
            private readonly Shared.BalancingData.TargetType m_triggerTargetType;
            private readonly string m_triggerTargetName;
            private readonly SharedLogic.TriggerRequirementOperationType m_operationType;
            private readonly int m_triggerChangeValue;

            /// <summary>
            /// Stores the trigger description and callback; nothing is sent until Start.
            /// </summary>
            public RegisterClientQuestTriggerState(OnlineLogicLayer owner, Shared.BalancingData.TargetType triggerTargetType, string triggerTargetName, SharedLogic.TriggerRequirementOperationType operationType, int triggerChangeValue, Action<Shared.SharedDataObjects.ServerRequests.Quests.RegisterClientQuestTriggerSharedDataObject> callback) :
                base(owner)
            {
                m_triggerTargetType = triggerTargetType;
                m_triggerTargetName = triggerTargetName;
                m_operationType = operationType;
                m_triggerChangeValue = triggerChangeValue;
                m_callback = callback;
            }

            /// <summary>
            /// Copies the four trigger fields one-to-one into the request DTO, then validates,
            /// registers and enqueues it in the same order as the other states.
            /// </summary>
            public override void Start()
            {
                var requestDTO = new Shared.DTO.Worldmap.RegisterClientQuestTriggerRequestDTO
                {
                    OperationType = m_operationType,
                    TriggerChangeValue = m_triggerChangeValue,
                    TriggerTargetName = m_triggerTargetName,
                    TriggerTargetType = m_triggerTargetType
                };

                // check, requestDTO is valid
                if (!m_owner.ValidateDto(requestDTO, m_callback))
                    return;

                // The callback given here is the one tied to this request's DTO.
                m_owner.SetClientVersionAndEnqueueRequestDTOWithCallback(requestDTO, m_callback);
                m_owner.m_webServiceClient.Enqueue(m_owner.m_serverUrl, m_owner.AddEssentialHeaders(null), 1, false, requestDTO);
            }
        }
    }
}
