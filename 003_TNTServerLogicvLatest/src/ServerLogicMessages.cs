/*
 * Builds, adds, reads, removes and sends a player's mailbox messages, and fetches friend data for
 * the player in context. Almost every player mutation runs inside
 * context.Player.ObservePlayerChanges, which fills the result object's InventoryChanges,
 * QuestChanges and SocialChanges lists before the caller's callback gets that object. Reading and
 * fetching follow the same path: each message goes through TryReadMessage or TryAddMessage,
 * failures are only logged, the quest log is refreshed once at the end, and a clan id found along
 * the way starts an asynchronous JoinMemberToClan whose completion, OnJoinClanFinished, invokes
 * the callback. Sending stamps timers in the sender's own inventory that the matching response
 * later clears in TryAddMessage on the receiving side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chimera.Library.Components.DotNet.Interfaces;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using Requirement = PELVAVIO.Shared.vLatest.Generic.Requirement;

namespace TNTServerLogic.vLatest
{
    /// <summary>
    /// Stateless apart from its injected services, so every call works only on the player and
    /// context passed to it.
    /// </summary>
    public class ServerLogicMessages
    {
        /// <summary>
        /// Reaches the sibling logic parts used here: ServerLogicQuests, ServerLogicInventory,
        /// ServerLogicRequirements and ServerLogicPlayer.
        /// </summary>
        private readonly ServerLogic m_serverLogic;
        private readonly ILogger m_logger;
        private readonly ITimingService m_timingService;
        private readonly ILootService m_lootService;
        private readonly IInventoryService m_inventoryService;
        private readonly IRequirementService m_requirementService;
        private readonly GlobalGamePlayValues m_globalGamePlayValues;
        /// <summary>
        /// Used to shuffle recommended non-social friends and to build response message ids via
        /// Next(int.MaxValue), which gives a value from 0 to int.MaxValue - 1.
        /// </summary>
        private readonly Random m_random;
        /// <summary>
        /// Looks up message balancing by message name id; the message type and reward found there
        /// drive every switch in this class.
        /// </summary>
        private readonly IBalancingDataProvider<MailboxMessageBalancingData> m_messageBalancingDataProvider;
        private readonly IBalancingDataProvider<SocialEnvironmentBalancingData> m_socialEnvironmentBalancingDataProvider;
        private readonly IBalancingDataProvider<FlockerBalancingData> m_flockerBalancingDataProvider;
        
        /// <summary>
        /// The balancing providers are resolved once here, so later lookups need no further call on
        /// the balancing service.
        /// </summary>
        public ServerLogicMessages(ServerLogic serverLogic, ILogger logger, ITimingService timingService, ILootService lootService, IInventoryService inventoryService, IRequirementService requirementService, GlobalGamePlayValues globalGamePlayValues, Random random, IBalancingDataService balancing)
        {
            m_serverLogic = serverLogic;
            m_logger = logger;
            m_timingService = timingService;
            m_lootService = lootService;
            m_inventoryService = inventoryService;
            m_requirementService = requirementService;
            m_globalGamePlayValues = globalGamePlayValues;
            m_random = random;
            m_messageBalancingDataProvider = balancing.GetBalancingDataProvider<MailboxMessageBalancingData>();
            m_socialEnvironmentBalancingDataProvider = balancing.GetBalancingDataProvider<SocialEnvironmentBalancingData>();
            m_flockerBalancingDataProvider = balancing.GetBalancingDataProvider<FlockerBalancingData>();
        }

        /// <summary>
        /// Only an InviteFriendRequestMessage produces a reply, built from the fixed
        /// "message_friend_invitation_response" balancing with the current player as sender. Apart
        /// from its type, requestMessage is not read.
        /// </summary>
        public IMailboxMessageSharedGameData GenerateResponseMessage(IServerContext context, IMailboxMessageSharedGameData requestMessage, string uniqueId)
        {
            var player = context.Player;

            switch (requestMessage.BalancingData.MessageType)
            {
                // These types, and the three listed further down, have no reply and leave the
                // switch, so the method returns null.
                case MessageType.BaseMailboxMessage:
                case MessageType.FlockerInventoryBufferMessage:
                    break;
                case MessageType.InviteFriendRequestMessage:
                    return player.SocialEnvironment.GenerateMessage(player.SocialEnvironment, GenerateGenericMessage(context, uniqueId, "message_friend_invitation_response", player.SocialEnvironment.Data.SocialId));
                case MessageType.InviteFriendResponseMessage:
                case MessageType.RemoveFriendResponseMessage:
                case MessageType.FriendSendGiftBoxMessage:
                    break;
                // Any message type not listed above throws, so a caller must handle the exception
                // or send only the listed types.
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return null;
        }

        /// <summary>
        /// Wraps an existing data object into game data without changing it. Only
        /// BaseMailboxMessage yields null; every other type goes to
        /// SocialEnvironment.GenerateMessage with the instance as given.
        /// </summary>
        public IMailboxMessageSharedGameData GenerateMailboxMessageSharedGameDataFromInstance(IServerContext context, MailboxMessageSharedDataObject instance)
        {
            var balancing = m_messageBalancingDataProvider.GetBalancingData(instance.NameId);
            var player = context.Player;
            switch (balancing.MessageType)
            {
                case MessageType.BaseMailboxMessage:
                    break;
                default:
                    return player.SocialEnvironment.GenerateMessage(player.SocialEnvironment, instance);
            }
            return null;
        }

        /// <summary>
        /// Creates a new message for the balancing id and wraps it. What parameter1 and parameter2
        /// mean depends on the type: for FriendUsedFlockerMessage parameter1 is the flocker name
        /// and parameter2 its level, for the flocker buffer message parameter2 is the level, and
        /// for clan messages parameter1 becomes Parameter1, which ReadMessages later uses as the
        /// clan id.
        /// </summary>
        public IMailboxMessageSharedGameData GenerateNewMessageSharedGameData(IServerContext context, string messageBalancingId, string parameter1, int parameter2, string uniqueId)
        {
            var mailboxMessageBalancing = m_messageBalancingDataProvider.GetBalancingData(messageBalancingId);
            if (mailboxMessageBalancing == null) m_logger.Error("mailboxMessageBalancing is Null");
            var player = context.Player;
            switch (mailboxMessageBalancing.MessageType)
            {
                case MessageType.BaseMailboxMessage:
                    break;
                case MessageType.FlockerInventoryBufferMessage:
                    // No flocker object is passed, so the buffer message built here carries only
                    // the level and an empty Parameter1.
                    return player.SocialEnvironment.GenerateMessage(player.SocialEnvironment, GenerateFlockerInventoryBufferMessage(context, parameter2, null, uniqueId));
                case MessageType.InviteFriendRequestMessage:
                case MessageType.InviteFriendResponseMessage:
                case MessageType.RemoveFriendResponseMessage:
                    // The three friend invite and removal types share the generic builder without
                    // extra parameters, so their Parameter1 is "" and Parameter2 is 0.
                    return player.SocialEnvironment.GenerateMessage(player.SocialEnvironment, GenerateGenericMessage(context, uniqueId, messageBalancingId, player.SocialEnvironment.Data.SocialId));
                case MessageType.ClanInviteRequestMessage:
                case MessageType.ClanJoinRequestMessage:                    
                    // Clan messages carry no loot, unlike the generic builder, which generates
                    // reward loot at creation.
                    return player.SocialEnvironment.GenerateMessage(player.SocialEnvironment, GenerateClanMessage(context, uniqueId, messageBalancingId, parameter1, player.SocialEnvironment.Data.SocialId));
                case MessageType.FriendActivityMessage:
                case MessageType.FriendsAwesomeRequest:
                case MessageType.GenericGiftResponse:
                case MessageType.GenericReward:
                case MessageType.NotificationMessage:
                case MessageType.GenericInfo:
                case MessageType.GenericGift:
                    // Only this group forwards both caller parameters into the generic message.
                    return player.SocialEnvironment.GenerateMessage(player.SocialEnvironment, GenerateGenericMessage(context, uniqueId, messageBalancingId, player.SocialEnvironment.Data.SocialId, parameter1, parameter2));
                case MessageType.FriendRequestGiveGiftBox:
                case MessageType.DailyFriendshipEssenceMessage:
                    // The sender id is left empty here instead of the player's social id, and the
                    // unique id is the one the caller supplies.
                    return player.SocialEnvironment.GenerateMessage(player.SocialEnvironment, GenerateGenericMessage(context, uniqueId, messageBalancingId, string.Empty));
                case MessageType.FriendSendGiftBoxMessage:
                    // GenerateFriendSendGiftBoxMessage returns null while the player's
                    // "timer_gift_send" timer keyed by their own social id is still running, and
                    // that null is handed on to GenerateMessage.
                    return player.SocialEnvironment.GenerateMessage(player.SocialEnvironment, GenerateFriendSendGiftBoxMessage(context, uniqueId, messageBalancingId, player.SocialEnvironment.Data.SocialId));
                case MessageType.FriendUsedFlockerMessage:
                    // The uniqueId argument is not used for this type; the message always gets an
                    // empty unique id.
                    return player.SocialEnvironment.GenerateMessage(player.SocialEnvironment, GenerateFlockerBorrowedMessage(context, parameter2, parameter1, string.Empty));
                case MessageType.ClanPlayerKickedResponseMessage:
                    return player.SocialEnvironment.GenerateMessage(player.SocialEnvironment, GenerateClanPlayerKickedMessage(context, uniqueId, parameter1, messageBalancingId, player.SocialEnvironment.Data.SocialId));
                case MessageType.ChatMessage:
                    return player.SocialEnvironment.GenerateMessage(player.SocialEnvironment, GenerateChatMessage(context, uniqueId, parameter1, messageBalancingId, player.SocialEnvironment.Data.SocialId));
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return null;
        }

        /// <summary>
        /// Reads each message in list order within one observation block, so all resulting
        /// inventory, quest and social changes end up in result. A message that fails is logged
        /// with its requirement errors and the loop moves on. When several clan invites succeed,
        /// the last one's Parameter1 wins, because clanIdToJoin is overwritten each time.
        /// </summary>
        public void ReadMessages(IServerContext context, List<IMailboxMessageSharedGameData> messages, Action<ReadMessageSharedDataObject> callback)
        {
            var inputPlayer = context.Player;
            var result = new ReadMessageSharedDataObject();
            var clanIdToJoin = string.Empty;
            inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                foreach (var socialMessage in messages)
                {
                    var errors = new List<Requirement>();
                    // TryReadMessage replaces the errors list through its out parameter, so the
                    // log below shows its reasons.
                    if (TryReadMessage(context, socialMessage, out errors))
                    {
                        if (socialMessage.BalancingData.MessageType == MessageType.ClanInviteRequestMessage)
                        {
                            clanIdToJoin = socialMessage.Data.Parameter1;
                        }
                    }
                    else
                    {
                        m_logger.Log(GetType(), "Read message failed for: " + socialMessage.BalancingData.NameId + " uid: " + socialMessage.Data.UniqueId + " with reason:");
                        foreach (var error in errors)
                        {
                            m_logger.Log(GetType(), "Reason: " + error);
                        }
                    }
                }
                // Runs once after all messages and inside the observed block, so quest changes
                // caused by the reads are captured in result.
                m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
                return true;
            }, m_logger);

            // The clan join runs after the observed block, and the callback is deferred to
            // OnJoinClanFinished; otherwise it is called right away. Here the join type is
            // Request, while the fetch path uses Invitation.
            if (!string.IsNullOrEmpty(clanIdToJoin))
            {
                context.JoinMemberToClan(clanIdToJoin, ClanJoinType.Request, inputPlayer.SocialEnvironment.Data.SocialId, (error, errorText) => OnJoinClanFinished(context, error, errorText, clanIdToJoin, result, callback));
            }
            else
            {
                callback(result);
            }
        }

        /// <summary>
        /// Calls the callback exactly once whatever the outcome. On error it marks the result with
        /// RequestError and a text combining both error values, and clears JoinedClanId. On success
        /// it records the clan as the player's current clan.
        /// </summary>
        private void OnJoinClanFinished(IServerContext context, JoinClanRequestError error, string errorText, string clanIdToJoin, ReadMessageSharedDataObject result, Action<ReadMessageSharedDataObject> callback)
        {
            if (error != JoinClanRequestError.None)
            {
                result.Error = GenericSharedError.RequestError;
                result.ErrorText = $"OnJoinClanFinished: {error}, {errorText}";
                result.JoinedClanId = string.Empty;
                m_logger.Error(GetType(), result.ErrorText);
            }
            else if (!string.IsNullOrEmpty(clanIdToJoin))
            {
                // This assignment runs outside any ObservePlayerChanges block; the caller learns
                // of the join through JoinedClanId.
                context.Player.SocialEnvironment.Data.CurrentClanId = clanIdToJoin;
                result.JoinedClanId = clanIdToJoin;
            }
            callback(result);
        }

        /// <summary>
        /// Removes the given messages with no requirement or timeout check, then refreshes quests
        /// inside the same observed block and answers synchronously.
        /// </summary>
        public void RemoveMessages(IServerContext context, List<IMailboxMessageSharedGameData> messages, Action<GenericSharedDataObject> callback)
        {
            var result = new GenericSharedDataObject();

            var inputPlayer = context.Player;

            inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                foreach (var socialMessage in messages)
                {
                    inputPlayer.SocialEnvironment.RemoveMessage(socialMessage);
                }
                m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
                return true;
            }, m_logger);

            callback(result);
        }

        /// <summary>
        /// The result object is created here and passed through the fetch callback, so the same
        /// instance collects the changes and the clan join outcome.
        /// </summary>
        public void FetchMessages(IServerContext context, Action<ReadMessageSharedDataObject> callback, bool triggeredForced)
        {
            var result = new ReadMessageSharedDataObject
            {
                
            };

            // Only the fetched message lists are forwarded to the next step; the error value and
            // text are not passed on.
            context.FetchMessagesCallbackRequest((error, text, messages, broadcastMessages) => ContinueProcessingFetchedMessages(context, triggeredForced, messages, broadcastMessages, callback, result));
        }

        /// <summary>
        /// First merges unseen broadcast messages into the fetched list, then purges timed-out
        /// mailbox messages, adds the new ones, optionally stamps the fetch timer and refreshes
        /// quests, all in one observed block. A successfully added ClanJoinResponseMessage supplies
        /// the clan to join.
        /// </summary>
        private void ContinueProcessingFetchedMessages(IServerContext context, bool triggeredForced, List<IMailboxMessageSharedGameData> newFetchedMessages, List<ServerBroadcastMessageSharedDataObject> serverBroadcastMessagesToCheck, Action<ReadMessageSharedDataObject> callback, ReadMessageSharedDataObject result)
        {
            var inputPlayer = context.Player;
            var clanToJoinId = string.Empty;
            // This is the same list instance, so the broadcast handling below appends to the
            // fetched list itself.
            var combinedMessages = newFetchedMessages;
            if (serverBroadcastMessagesToCheck != null)
            {
                // Broadcast handling runs before the observed block, so its edits to
                // ReadServerMessagesIds are not inside ObservePlayerChanges.
                HandleServerBroadcastMessages(context, serverBroadcastMessagesToCheck, inputPlayer, combinedMessages);
            }

            inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                // The mailbox is copied first so that RemoveMessage below does not change the
                // collection being enumerated.
                var existingMessages = new List<IMailboxMessageSharedGameData>();
                foreach (var msg in inputPlayer.SocialEnvironment.MailboxMessages)
                {
                    existingMessages.Add(msg);
                }

                foreach (var message in existingMessages)
                {
                    // Expired messages are removed before the new ones are added, so an incoming
                    // message never competes with stale mailbox entries.
                    if (message.IsTimeOutFinished(inputPlayer, m_timingService))
                    {
                        inputPlayer.SocialEnvironment.RemoveMessage(message);
                    }
                }

                foreach (var socialMessage in combinedMessages)
                {
                    var errors = new List<Requirement>();
                    // When several join responses are added, the last one's Parameter1 is the clan
                    // joined.
                    if (TryAddMessage(context, socialMessage, out errors))
                    {
                        if (socialMessage.BalancingData.MessageType == MessageType.ClanJoinResponseMessage)
                        {
                            clanToJoinId = socialMessage.Data.Parameter1;
                        }
                    }
                    else
                    {
                        m_logger.Log(GetType(), "Add message failed for: " + socialMessage.BalancingData.NameId + " uid: " + socialMessage.Data.UniqueId + " with reason:");
                        foreach (var error in errors)
                        {
                            m_logger.Log(GetType(), "Reason: " + error);
                        }
                    }
                }

                // Only a forced fetch restarts the fetch-messages timer at the current time, with
                // an empty key.
                if (triggeredForced)
                {
                    m_inventoryService.AddOrUpdateTimer(inputPlayer.Inventory, ServerLogicManagedFrequentUpdate.TIMER_FETCH_MESSAGES_ID, m_timingService.GetCurrentTimestamp(), string.Empty);
                }
                m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
                return true;
            }, m_logger);

            if (!string.IsNullOrEmpty(clanToJoinId))
            {
                // Same completion path as ReadMessages, but with ClanJoinType.Invitation.
                context.JoinMemberToClan(clanToJoinId, ClanJoinType.Invitation, inputPlayer.SocialEnvironment.Data.SocialId, (error, s) => OnJoinClanFinished(context, error, s, clanToJoinId, result, callback));
            }
            else
            {
                callback(result);
            }
        }

        /// <summary>
        /// Keeps ReadServerMessagesIds equal to the ids of broadcasts already turned into messages
        /// that the server still lists. Example: stored ids [3, 7] and broadcasts 7 and 9. Id 7 is
        /// skipped as already handled, 9 becomes a message and is recorded, and 3, no longer
        /// broadcast, is pruned, leaving [7, 9].
        /// </summary>
        private void HandleServerBroadcastMessages(IServerContext context, List<ServerBroadcastMessageSharedDataObject> serverBroadcastMessagesToCheck, PlayerSharedGameData inputPlayer, List<IMailboxMessageSharedGameData> combinedMessages)
        {
            var mayBeRemovedMessages = new List<int>();
            // Older social data may hold no list; it is created here so that Contains and Add
            // below can run.
            if (inputPlayer.SocialEnvironment.Data.ReadServerMessagesIds == null)
            {
                inputPlayer.SocialEnvironment.Data.ReadServerMessagesIds = new List<int>();
            }
            foreach (var messageId in inputPlayer.SocialEnvironment.Data.ReadServerMessagesIds)
            {
                // Starts as a copy of every stored id; each id the server still broadcasts is
                // taken off this list in the loop, and whatever remains is pruned at the end.
                mayBeRemovedMessages.Add(messageId);
            }

            foreach (var broadcastMessage in serverBroadcastMessagesToCheck)
            {
                // Removal happens before the read check, so a still-broadcast id is kept even when
                // it is skipped next.
                mayBeRemovedMessages.Remove(broadcastMessage.MessageUniqueId);
                if (inputPlayer.SocialEnvironment.Data.ReadServerMessagesIds.Contains(broadcastMessage.MessageUniqueId))
                {
                    continue;
                }

                // The unique id is "broadcast-" plus the id zero-padded to five digits, for
                // example 42 gives "broadcast-00042"; ids over 99999 keep all their digits. The
                // sender is empty and the content comes from the broadcast's associated balancing
                // id.
                var messageDataInstance = GenerateGenericMessage(context, "broadcast-" + broadcastMessage.MessageUniqueId.ToString("00000") , broadcastMessage.AssociatedMessageBalancingId, string.Empty);
                var messageData = context.Player.SocialEnvironment.GenerateMessage(context.Player.SocialEnvironment, messageDataInstance);
                if (messageData == null)
                {
                    m_logger.Error("messageData is null for " + broadcastMessage.AssociatedMessageBalancingId + " with unique id: " + broadcastMessage.MessageUniqueId);
                }
                // The generated message is added only when it is not null; a null one is just
                // logged. The id is recorded as read in the same step, so each broadcast is
                // attempted only once.
                if (messageData != null) combinedMessages.Add(messageData);
                inputPlayer.SocialEnvironment.Data.ReadServerMessagesIds.Add(broadcastMessage.MessageUniqueId);
            }

            // Pruning runs after the loop so that ids added in this pass are never removed.
            foreach (var messageId in mayBeRemovedMessages)
            {
                inputPlayer.SocialEnvironment.Data.ReadServerMessagesIds.Remove(messageId);
            }
        }
  
        /// <summary>
        /// Removes each id from the accepted friends locally, with no message to the other player,
        /// and refreshes quests in the same observed block.
        /// </summary>
        public void RemoveAcceptedFriends(IServerContext context, List<string> removedAcceptedFriendIds, Action<GenericSharedDataObject> callback)
        {
            var result = new GenericSharedDataObject();

            var inputPlayer = context.Player;

            inputPlayer.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                foreach (var removedAcceptedFriendId in removedAcceptedFriendIds)
                {
                    inputPlayer.SocialEnvironment.RemoveFriend(removedAcceptedFriendId);
                }
                m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
                return true;
            }, m_logger);

            callback(result);
        }
      
        /// <summary>
        /// The friend public data is supplied by the caller and passed through unchanged.
        /// </summary>
        public void GetAcceptedFriends(IServerContext context, List<PublicPlayerSharedDataObject> friendPublicPlayers, Action<FetchFriendsSharedDataObject> callback, bool triggeredForced)
        {
            ReturnAcceptedFriends(context, triggeredForced, friendPublicPlayers, callback);
        }

        /// <summary>
        /// Builds a recommendation list with social-network friends first, in their given order,
        /// then shuffled matchmade players. Example: matchmake 8, max 10, 7 non-social and 9
        /// social. Social takes min(10, min(9, max(5, 10 - 7))) = 5; since 5 &lt; 8, non-social
        /// adds min(7, 10 - 5) = 5, giving 10.
        /// </summary>
        public List<string> MergeSocialAndMatchedFriends(int matchmakedFriendsAmount, int maxSummedAmount, List<string> recommendedNotSocialNetworkFriends, List<string> recommendedSocialNetworkFriends)
        {
            // The shuffle sorts by a random key; ToList creates a new list, so the caller's list
            // keeps its order.
            recommendedNotSocialNetworkFriends = recommendedNotSocialNetworkFriends.OrderBy(f => m_random.NextDouble()).ToList();
            var recommendedPublicPlayers = new List<string>();
            // max(5, ...) reserves up to five social slots even when the non-social players alone
            // could fill maxSummedAmount, and the outer min keeps the social part within
            // maxSummedAmount.
            recommendedPublicPlayers.AddRange(recommendedSocialNetworkFriends.GetRange(0, Math.Min(maxSummedAmount, Math.Min(recommendedSocialNetworkFriends.Count, Math.Max(5, maxSummedAmount - recommendedNotSocialNetworkFriends.Count)))));
            // The second batch is added only while the list is shorter than
            // matchmakedFriendsAmount, but it then fills up to maxSummedAmount, not to
            // matchmakedFriendsAmount.
            if (recommendedPublicPlayers.Count < matchmakedFriendsAmount && recommendedNotSocialNetworkFriends.Count > 0)
            {
                recommendedPublicPlayers.AddRange(recommendedNotSocialNetworkFriends.GetRange(0, Math.Min(recommendedNotSocialNetworkFriends.Count, maxSummedAmount - recommendedPublicPlayers.Count)));
            }

            return recommendedPublicPlayers;
        }

        /// <summary>
        /// Ids starting with "fallback_player" are built locally and taken out of the caller's
        /// list, which is modified in place. Only the remaining ids are requested from the server,
        /// and fallback players come first in the combined answer.
        /// </summary>
        public void GetSpecificFriends(IServerContext context, List<string> specificPublicPlayers, Action<FetchFriendsSharedDataObject> callback)
        {
            var fallbackPlayers = new List<PublicPlayerSharedDataObject>();

            // Walking backwards keeps RemoveAt from shifting indices that are still to be visited.
            for (var i = specificPublicPlayers.Count - 1; i >= 0; i--)
            {
                string specificFriend = specificPublicPlayers[i];
                if (!specificFriend.StartsWith("fallback_player")) continue;
                var fallbackFriend = m_serverLogic.ServerLogicPlayer.CreateFallbackPlayerForExplicitPlayer(context.Player, 0, specificFriend);
                fallbackPlayers.Add(fallbackFriend.PublicPlayer);
                specificPublicPlayers.RemoveAt(i);
            }

            context.GetFriendPublicDatasCallbackRequest(specificPublicPlayers, (error, text, objects) => ReturnFriends(fallbackPlayers.Concat(objects).ToList(), callback));
        }

        /// <summary>
        /// Passes the given friend list through and answers synchronously after one observed block
        /// that refreshes quests and, when forced, restarts the accepted-friends timer.
        /// </summary>
        private void ReturnAcceptedFriends(IServerContext context, bool triggeredForced, List<PublicPlayerSharedDataObject> friendPublicPlayers, Action<FetchFriendsSharedDataObject> callback)
        {
            var result = new FetchFriendsSharedDataObject();
            result.FriendPublicPlayerDatas = friendPublicPlayers;

            context.Player.ObservePlayerChanges(result.InventoryChanges, result.QuestChanges, result.SocialChanges, () =>
            {
                m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
                if (triggeredForced)
                {
                    m_inventoryService.AddOrUpdateTimer(context.Player.Inventory, ServerLogicManagedFrequentUpdate.TIMER_UPDATE_ACCEPTED_FRIENDS_ID, m_timingService.GetCurrentTimestamp(), string.Empty);
                }
                return true;
            }, m_logger);
            callback(result);
        }

        /// <summary>
        /// The callback runs when the public data request completes; the request's error and text
        /// are not passed on.
        /// </summary>
        public void GetRecommendedFriends(IServerContext context, List<string> recommendedPublicPlayers, Action<FetchFriendsSharedDataObject> callback)
        {
            context.GetFriendPublicDatasCallbackRequest(recommendedPublicPlayers, (error, text, objects) => ReturnFriends(objects, callback));
        }

        /// <summary>
        /// No change lists are filled, so the callback gets only the friend data.
        /// </summary>
        private void ReturnFriends(List<PublicPlayerSharedDataObject> friendPublicPlayers, Action<FetchFriendsSharedDataObject> callback)
        {
            var result = new FetchFriendsSharedDataObject();
            result.FriendPublicPlayerDatas = friendPublicPlayers;
            callback(result);
        }

        /// <summary>
        /// Adds an incoming message to the player's state. Friendship XP is granted first, then the
        /// add rules and timeout are checked, then type-specific effects run. Because of this
        /// order, XP from the sender is granted even when the message is then rejected.
        /// </summary>
        public bool TryAddMessage(IServerContext context, IMailboxMessageSharedGameData message, out List<Requirement> failed)
        {
            failed = new List<Requirement>();
            var player = context.Player;
            // FriendshipXPOnReceive keeps the friendship item's level and value as they were
            // before this message's XP is added; a sender without an item shows level 1 and value
            // 0.
            if(message.BalancingData.FriendshipXPToAdd > 0)
            {
                message.Data.FriendshipXPOnReceive = new LootDropResult();
                var senderId = message.Data.SenderId;
                var item = default(NonStackableItemSharedGameData);
                if (m_inventoryService.TryGetNonStackableItem(player.Inventory, "item_levelable_friendship", senderId, out item))
                {
                    message.Data.FriendshipXPOnReceive = new LootDropResult() { Level = item.Data.Level, NameId = "item_levelable_friendship", Value = item.ItemValue };
                }
                else
                {
                    message.Data.FriendshipXPOnReceive = new LootDropResult() { Level = 1, NameId = "item_levelable_friendship", Value = 0 };
                }
                // The XP goes to the friendship item keyed by the sender's id.
                m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_levelable_friendship", message.BalancingData.FriendshipXPToAdd, new Dictionary<string, string>(), EquipmentSource.NoValue, message.Data.SenderId);
            }

            // On refusal, failed holds the reasons reported by IsAddMessageAllowed.
            if (!message.IsAddMessageAllowed(player, out failed))
            {
                return false;
            }

            // An expired message is refused, and failed keeps what IsAddMessageAllowed set.
            if (message.IsTimeOutFinished(player, m_timingService))
            {
                return false;
            }

            // ReceivedAt is stamped only for messages that pass both checks.
            message.Data.ReceivedAt = m_timingService.GetCurrentTimestamp();
            switch (message.BalancingData.MessageType)
            {
                // An accepted invitation adds the sender as a friend and clears the
                // pending-invitation timer keyed by the sender. AdjustInviteFriendRequestMessage
                // set that timer keyed by the receiver, and here the receiver is the one replying.
                // The message itself is not stored.
                case MessageType.InviteFriendResponseMessage:
                    player.SocialEnvironment.AddNewFriend(message.Data.SenderId);
                    m_inventoryService.RemoveTimer(player.Inventory, "timer_pending_friend_invitation", message.Data.SenderId);
                    break;
                // The friend is dropped, and the notice is still stored in the mailbox.
                case MessageType.RemoveFriendResponseMessage:
                    player.SocialEnvironment.RemoveFriend(message.Data.SenderId);
                    AddGenericMessage(context, message, true);
                    break;
                // Clears the pending clan-join timer keyed by the sender and stores nothing;
                // ContinueProcessingFetchedMessages then joins the clan named in Parameter1.
                case MessageType.ClanJoinResponseMessage:
                    m_inventoryService.RemoveTimer(player.Inventory, "timer_pending_clan_join", message.Data.SenderId);
                    break;

                case MessageType.BaseMailboxMessage:
                case MessageType.InviteFriendRequestMessage:                    
                case MessageType.FriendActivityMessage:
                case MessageType.FriendsAwesomeRequest:
                case MessageType.FriendSendGiftBoxMessage:
                case MessageType.FriendUsedFlockerMessage:
                case MessageType.FlockerInventoryBufferMessage:                
                case MessageType.DailyFriendshipEssenceMessage:
                case MessageType.ClanInviteRequestMessage:
                case MessageType.ClanJoinRequestMessage:
                case MessageType.FriendRequestGiveGiftBox:
                case MessageType.GenericGift:
                case MessageType.ClanPlayerKickedResponseMessage:
                    AddGenericMessage(context, message, true);
                    break;
                
                // Chat messages go through the same add requirements but are not persisted.
                case MessageType.ChatMessage:
                    AddGenericMessage(context, message, false);
                    break;
                // Types missing from this switch, such as GenericReward, NotificationMessage,
                // GenericInfo and GenericGiftResponse, throw here even though
                // GenerateNewMessageSharedGameData can build them.
                default:
                    throw new ArgumentOutOfRangeException();
            }           

            return true;
        }

        /// <summary>
        /// Sends one message to many receivers. It applies XP and type-specific bookkeeping to the
        /// sender's own state, collecting it into one result object over several observation
        /// blocks, then fires the send request. The callback runs right after the request is
        /// started, without waiting for delivery; delivery errors only reach
        /// SendResponseMessageCallback, which logs them.
        /// </summary>
        public void SendMessages(IServerContext context, List<string> receivers, IMailboxMessageSharedGameData message, Action<GenericSharedDataObject> callback)
        {
            var player = context.Player;
            var genericSharedDataObject = new GenericSharedDataObject();

            if (message.BalancingData.FriendshipXPToAdd > 0)
            {
                player.ObservePlayerChanges(genericSharedDataObject.InventoryChanges, genericSharedDataObject.QuestChanges, genericSharedDataObject.SocialChanges, () =>
                {
                    foreach (var receiver in receivers)
                    {
                        var playerId = receiver;
                        // One AddItem per receiver, keyed by that receiver's id, so a receiver
                        // listed twice earns the XP twice.
                        m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_levelable_friendship", message.BalancingData.FriendshipXPToAdd, new Dictionary<string, string>(), EquipmentSource.NoValue, playerId);
                    }
                    return true;
                }, m_logger);
            }

            // Types not listed need no sender-side changes, and there is no default throw here,
            // unlike the other switches.
            switch (message.BalancingData.MessageType)
            {
                case MessageType.FriendSendGiftBoxMessage:
                    AdjustFriendSendGiftBoxMessage(context, receivers, message, player, genericSharedDataObject);
                    break;
                case MessageType.InviteFriendRequestMessage:
                    AdjustInviteFriendRequestMessage(receivers, message, player, genericSharedDataObject);
                    break;
                case MessageType.ClanInviteRequestMessage:
                    AdjustClanInviteRequestMessage(receivers, message, player, genericSharedDataObject);
                    break;
                case MessageType.ClanJoinRequestMessage:
                    AdjustClanJoinRequestMessage(receivers, message, player, genericSharedDataObject);
                    break;
                case MessageType.RemoveFriendResponseMessage:
                    AdjustRemoveFriendResponseMessage(receivers, message, player, genericSharedDataObject);
                    break;
                case MessageType.InviteFriendResponseMessage:
                case MessageType.FriendRequestGiveGiftBox:
                    break;
            }

            context.SendMessageCallbackRequest(receivers, message.Data, SendResponseMessageCallback);
            callback(genericSharedDataObject);
        }

        /// <summary>
        /// For each receiver, starts a pending clan invitation timer keyed by the receiver, lasting
        /// LifeTimeInSec from the message balancing.
        /// </summary>
        private void AdjustClanInviteRequestMessage(List<string> receivers, IMailboxMessageSharedGameData message, PlayerSharedGameData inputPlayer,
            GenericSharedDataObject genericSharedDataObject)
        {
            inputPlayer.ObservePlayerChanges(genericSharedDataObject.InventoryChanges, genericSharedDataObject.QuestChanges, genericSharedDataObject.SocialChanges, () =>
            {
                foreach (var receiver in receivers)
                {
                    var timerSharedGameData = m_inventoryService.AddOrUpdateTimer(inputPlayer.Inventory, "timer_pending_clan_invitation", m_timingService.GetCurrentTimestamp(), receiver);
                    m_inventoryService.UpdateTimerDuration(inputPlayer.Inventory, "timer_pending_clan_invitation", message.BalancingData.LifeTimeInSec, receiver);
                }
                return true;
            }, m_logger);
        }

        /// <summary>
        /// Only one timer is set, keyed by the message's Parameter1 rather than by the receivers.
        /// TryAddMessage clears "timer_pending_clan_join" using the response's sender id.
        /// </summary>
        private void AdjustClanJoinRequestMessage(List<string> receivers, IMailboxMessageSharedGameData message, PlayerSharedGameData inputPlayer,
            GenericSharedDataObject genericSharedDataObject)
        {
            inputPlayer.ObservePlayerChanges(genericSharedDataObject.InventoryChanges, genericSharedDataObject.QuestChanges, genericSharedDataObject.SocialChanges, () =>
            {
                var timerSharedGameData = m_inventoryService.AddOrUpdateTimer(inputPlayer.Inventory, "timer_pending_clan_join", m_timingService.GetCurrentTimestamp(), message.Data.Parameter1);
                m_inventoryService.UpdateTimerDuration(inputPlayer.Inventory, "timer_pending_clan_join", message.BalancingData.LifeTimeInSec, message.Data.Parameter1);
                return true;
            }, m_logger);
        }

        /// <summary>
        /// All receivers share one message object, so Loot[0].Value ends as the friendship level of
        /// the last receiver found, or 1 when no receiver has a friendship item. Each receiver also
        /// grants the sender social currency in the amount of that friendship level.
        /// </summary>
        private void AdjustFriendSendGiftBoxMessage(IServerContext context, List<string> receivers, IMailboxMessageSharedGameData message, PlayerSharedGameData inputPlayer,
            GenericSharedDataObject genericSharedDataObject)
        {
            inputPlayer.ObservePlayerChanges(genericSharedDataObject.InventoryChanges, genericSharedDataObject.QuestChanges, genericSharedDataObject.SocialChanges, () =>
            {
                message.Loot[0].Value = 1;
                foreach (var receiver in receivers)
                {
                    var receiverId = receiver;
                    var nonStackableItemSharedGameData = default(NonStackableItemSharedGameData);
                    if (m_inventoryService.TryGetNonStackableItem(inputPlayer.Inventory, "item_levelable_friendship", receiverId, out nonStackableItemSharedGameData))
                        message.Loot[0].Value = nonStackableItemSharedGameData.Data.Level;

                    m_serverLogic.ServerLogicInventory.AddItem(context, 1, "item_currency_social", nonStackableItemSharedGameData.Data.Level, "gift_message", EquipmentSource.NoValue, string.Empty);
                }

                // Starts "timer_gift_send" per receiver; GenerateFriendSendGiftBoxMessage reads
                // this timer and builds no gift while it is unfinished.
                foreach (var receiver in receivers)
                {
                    var receiverId = receiver;
                    var timerSharedGameData = m_inventoryService.AddOrUpdateTimer(inputPlayer.Inventory, "timer_gift_send", m_timingService.GetCurrentTimestamp(), receiverId);
                }
                return true;
            }, m_logger);
        }

        /// <summary>
        /// Works like the clan invite timers: per receiver, a pending friend invitation timer
        /// lasting LifeTimeInSec. An InviteFriendResponseMessage reaching the sender clears it in
        /// TryAddMessage.
        /// </summary>
        private void AdjustInviteFriendRequestMessage(List<string> receivers, IMailboxMessageSharedGameData message, PlayerSharedGameData inputPlayer,
            GenericSharedDataObject genericSharedDataObject)
        {
            inputPlayer.ObservePlayerChanges(genericSharedDataObject.InventoryChanges, genericSharedDataObject.QuestChanges, genericSharedDataObject.SocialChanges, () =>
            {
                foreach (var receiver in receivers)
                {
                    var timerSharedGameData = m_inventoryService.AddOrUpdateTimer(inputPlayer.Inventory, "timer_pending_friend_invitation", m_timingService.GetCurrentTimestamp(), receiver);
                    m_inventoryService.UpdateTimerDuration(inputPlayer.Inventory, "timer_pending_friend_invitation", message.BalancingData.LifeTimeInSec, receiver);
                }
                return true;
            }, m_logger);
        }

        /// <summary>
        /// Removes the friends from the sender's own list at once; the receivers drop the sender
        /// when the removal message is added on their side.
        /// </summary>
        private void AdjustRemoveFriendResponseMessage(List<string> receivers, IMailboxMessageSharedGameData message, PlayerSharedGameData inputPlayer,
            GenericSharedDataObject genericSharedDataObject)
        {
            inputPlayer.ObservePlayerChanges(genericSharedDataObject.InventoryChanges, genericSharedDataObject.QuestChanges, genericSharedDataObject.SocialChanges, () =>
            {
                foreach (var receiver in receivers)
                {
                    inputPlayer.SocialEnvironment.RemoveFriend(receiver);
                }
                return true;
            }, m_logger);
        }

        /// <summary>
        /// Uses a message in a fixed order: reject an already used one, check the read rules, run
        /// the type-specific read (requirement check, requirement execution, reward), and only on
        /// success stamp UsedAt, register the change and remove the message. A failure at any step
        /// leaves the message in the mailbox unchanged.
        /// </summary>
        public bool TryReadMessage(IServerContext context, IMailboxMessageSharedGameData message, out List<Requirement> failed)
        {
            var success = true;
            failed = new List<Requirement>();
            var player = context.Player;

            if (message.IsUsed(m_timingService))
            {
                // An already used message is reported as a generic requirement named "AlreadyUsed"
                // with value 1.
                failed.Add(new Requirement { NameId = "AlreadyUsed", RequirementType = RequirementType.Generic, Value = 1 });
                return false;
            }

            // On refusal, failed is replaced by the reasons from IsReadMessageAllowed.
            if (!message.IsReadMessageAllowed(player, out failed))
            {
                m_logger.Error("[ServerLogicMessages] TryReadMessage: Read Messages is not allowed, player: " + context.Player.Data.SocialEnvironment.SocialId);
                return false;
            }

            switch (message.BalancingData.MessageType)
            {
                case MessageType.BaseMailboxMessage:
                    break;
                case MessageType.ClanInviteRequestMessage:
                    success = ReadClanInviteRequestMessage(context, message, out failed);
                    break;
                case MessageType.ClanJoinRequestMessage:
                    success = ReadClanJoinRequestMessage(context, message, out failed);
                    break;
                case MessageType.InviteFriendRequestMessage:                    
                    success = ReadInviteFriendRequestMessage(context, message, out failed);                    
                    break;
                // These types have nothing to do on read, but they are still stamped as used and
                // removed below.
                case MessageType.InviteFriendResponseMessage:
                case MessageType.RemoveFriendResponseMessage:
                case MessageType.ClanJoinResponseMessage:
                    //No-Op
                    break;
                case MessageType.FlockerInventoryBufferMessage:
                    success = ReadFlockerInventoryBufferMessage(context, message, out failed);
                    break;
                case MessageType.FriendActivityMessage:
                case MessageType.FriendsAwesomeRequest:
                case MessageType.FriendSendGiftBoxMessage:
                case MessageType.FriendUsedFlockerMessage:
                case MessageType.FriendRequestGiveGiftBox:
                case MessageType.GenericGift:
                    success = ReadGenericMessage(context, message, out failed);
                    break;
                case MessageType.ChatMessage:
                    success = ReadGenericMessage(context, message, out failed);
                    break;
                
                case MessageType.DailyFriendshipEssenceMessage:
                    success = ReadDailyFriendshipEssenceMessage(context,message,out failed);
                    break;
                case MessageType.ClanPlayerKickedResponseMessage:
                    success = ReadGenericMessage(context, message, out failed);
                    break;
                // Types without a case here, such as GenericReward, throw instead of being read.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            if (!success) return false;
            if (message.Data == null) m_logger.Error("message Data is null");
            // The used timestamp is set and registered as a social change before the message is
            // removed by unique id.
            message.Data.UsedAt = m_timingService.GetCurrentTimestamp();
            player.SocialEnvironment.RegisterMessageChanged(message);
            player.SocialEnvironment.RemoveMessage(message.Data.UniqueId);
            return true;
        }

        /// <summary>
        /// Runs the balancing's AddMessageRequirements, tagged "MessageAdd" with the message name,
        /// before storing. persist chooses between the saved mailbox and the non-persisting store,
        /// which only chat uses.
        /// </summary>
        private void AddGenericMessage(IServerContext context, IMailboxMessageSharedGameData message, bool persist)
        {
            var player = context.Player;
            m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, message.BalancingData.AddMessageRequirements, new Dictionary<string, string>() { { "MessageAdd", message.BalancingData.NameId } });
            if (persist)
            {
                player.SocialEnvironment.AddNewMessage(message);
            }
            else
            {
                player.SocialEnvironment.AddNewMessageNonPersisting(message);
            }
        }

        /// <summary>
        /// Loot is generated and executed when the message is created, from the balancing's
        /// MessageReward, and is delivered when the message is read.
        /// </summary>
        private MailboxMessageSharedDataObject GenerateClanPlayerKickedMessage(IServerContext context, string uniqueId, string parameter1, string messageId, string socialId)
        {
            var messageBalancingData = m_messageBalancingDataProvider.GetBalancingData(messageId);
            var result = new MailboxMessageSharedDataObject
            {
                NameId = messageId,
                SenderId = socialId,
                Parameter1 = parameter1,
                UniqueId = uniqueId,
                SentAt = m_timingService.GetCurrentTimestamp(),
                Loot = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, messageBalancingData.MessageReward, 1, context)
            };
            return result;
        }

        /// <summary>
        /// Builds a chat message with the text or payload in Parameter1 and no loot.
        /// </summary>
        private MailboxMessageSharedDataObject GenerateChatMessage(IServerContext context, string uniqueId, string parameter1, string messageId, string socialId)
        {
            var messageBalancingData = m_messageBalancingDataProvider.GetBalancingData(messageId);
            var result = new MailboxMessageSharedDataObject
            {
                NameId = messageId,
                SenderId = socialId,
                Parameter1 = parameter1,
                UniqueId = uniqueId,
                SentAt = m_timingService.GetCurrentTimestamp()
            };
            return result;
        }

        /// <summary>
        /// The shared builder for most message types: param1 and param2 default to "" and 0, and
        /// the balancing's MessageReward is generated once now. That loot travels in the message
        /// and is paid out to the reader by ReadGenericMessage.
        /// </summary>
        private MailboxMessageSharedDataObject GenerateGenericMessage(IServerContext context, string uniqueId, string messageId, string socialId, string param1 = "", int param2 = 0)
        {
            var messageBalancingData = m_messageBalancingDataProvider.GetBalancingData(messageId);
            var result = new MailboxMessageSharedDataObject
            {
                NameId = messageId,
                SenderId = socialId,
                Parameter1 = param1,
                Parameter2 = param2,
                UniqueId = uniqueId,
                SentAt = m_timingService.GetCurrentTimestamp(),
                Loot = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, messageBalancingData.MessageReward, 1, context)
            };
            return result;
        }

        /// <summary>
        /// Checks and then executes ReadMessageRequirements, tagged "MessageUse", and pays out the
        /// stored loot. A message with null or empty loot still reads successfully.
        /// </summary>
        private bool ReadGenericMessage(IServerContext context, IMailboxMessageSharedGameData message, out List<Requirement> failed)
        {
            var player = context.Player;
            if (!m_requirementService.CheckGenericRequirements(player, message.BalancingData.ReadMessageRequirements, out failed))
            {
                return false;
            }
            m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, message.BalancingData.ReadMessageRequirements, new Dictionary<string, string>() { { "MessageUse", message.BalancingData.NameId } });

            if (message.Data.Loot != null && message.Data.Loot.Count > 0)
                m_serverLogic.ServerLogicInventory.RewardLoot(context, message.Data.Loot, new Dictionary<string, string>(), EquipmentSource.NoValue, string.Empty);
            return true;
        }

        //////////////////////////
        //Flocker Buffer Messages

        public MailboxMessageSharedDataObject GenerateFlockerInventoryBufferMessage(IServerContext context, int level, FlockerSharedDataObject flocker, string uniqueId)
        {
            // Holds a flocker that did not fit into the inventory, under the fixed name
            // "message_local_inventory_full". Parameter1 is the flocker's name, or empty when no
            // flocker is given, and the flocker object itself rides along so it can be restored on
            // read.
            var player = context.Player;
            var result = new MailboxMessageSharedDataObject
            {
               NameId = "message_local_inventory_full",
                Parameter1 = flocker != null ? flocker.NameId : string.Empty,
                Parameter2 = level,
                SenderId = player.SocialEnvironment.Data.SocialId,
                UniqueId = uniqueId,
                Flocker = flocker,
                SentAt = m_timingService.GetCurrentTimestamp()
            };
            return result;
        }

        /// <summary>
        /// The inventory check runs first. Example: limit 20 and 20 flockers means 20 &lt;= 20, so
        /// the read fails with an empty failed list, and the message stays in the mailbox to be
        /// tried again later.
        /// </summary>
        private bool ReadFlockerInventoryBufferMessage(IServerContext context, IMailboxMessageSharedGameData message, out List<Requirement> failed)
        {
            var player = context.Player;
            if (player.Inventory.GetCurrentInventoryLimit() <= player.Inventory.Data.Flockers.Count)
            {
                failed = new List<Requirement>();
                return false;
            }
            if (!m_requirementService.CheckGenericRequirements(player, message.BalancingData.ReadMessageRequirements, out failed))
            {
                return false;
            }
            m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, message.BalancingData.ReadMessageRequirements, new Dictionary<string, string>() { { "MessageUse", message.BalancingData.NameId } });

            // Adds the stored flocker with a tag dictionary carrying the message name, flocker
            // name and level, using EquipmentSource.BufferMessage.
            var flockerItemSharedGameData =  m_serverLogic.ServerLogicInventory.AddItem(context, 1, message.Data.Flocker.NameId, 1,
                new Dictionary<string, string>() { {"MessageUse", message.BalancingData.NameId}, {"FlockerToAdd", message.Data.Flocker.NameId},{"Level",message.Data.Flocker.Level.ToString()} }, EquipmentSource.BufferMessage, string.Empty);
            (flockerItemSharedGameData as FlockerSharedGameData).Data.IsShinyExp = message.Data.Flocker.IsShinyExp;
            (flockerItemSharedGameData as FlockerSharedGameData).Data.IsShinyGold = message.Data.Flocker.IsShinyGold;
            // Raised after the shiny flags are copied onto the new flocker, so the change event
            // reports the flocker with its final flags.
            context.Player.Inventory.RaiseInventoryChanged(flockerItemSharedGameData.ItemBalancing.ItemType, flockerItemSharedGameData, 1);
            return true;
        }

        /// <summary>
        /// Accepting an invitation sends a "message_friend_invitation_response" back to the inviter
        /// and adds the inviter as a friend locally. If that balancing's type is
        /// InviteFriendResponseMessage, the inviter's TryAddMessage adds the friend and clears the
        /// pending timer.
        /// </summary>
        private bool ReadInviteFriendRequestMessage(IServerContext context, IMailboxMessageSharedGameData message, out List<Requirement> failed)
        {
            var player = context.Player;
            if (!m_requirementService.CheckGenericRequirements(player, message.BalancingData.ReadMessageRequirements, out failed))
            {
                return false;
            }
            m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, message.BalancingData.ReadMessageRequirements, new Dictionary<string, string>() { { "MessageUse", message.BalancingData.NameId } });
            // The response id is a random non-negative integer as a decimal string; nothing here
            // checks that it is unique.
            context.SendMessageCallbackRequest(new List<string> { message.Data.SenderId }, GenerateGenericMessage(context, m_random.Next(int.MaxValue).ToString(),  "message_friend_invitation_response", player.SocialEnvironment.Data.SocialId), SendResponseMessageCallback);
            player.SocialEnvironment.AddNewFriend(message.Data.SenderId);
            return true;
        }

        /// <summary>
        /// Only logs failed sends; nothing is retried or reported to the player.
        /// </summary>
        private void SendResponseMessageCallback(SocialChangeError error, string errorText)
        {
            if (error != SocialChangeError.None)
            {
                m_logger.Error(GetType(), "Send Response Message failed with error: " + error + " desc " + errorText);
            }
        }

        //////////////////////////
        //Clan Messages

        private MailboxMessageSharedDataObject GenerateClanMessage(IServerContext context, string uniqueId, string messageBalancingId, string parameter1, string player)
        {
            var result = new MailboxMessageSharedDataObject
            {
                NameId = messageBalancingId,
                Parameter1 = parameter1,
                UniqueId = uniqueId,
                SenderId = player,
                SentAt = m_timingService.GetCurrentTimestamp()
            };

            return result;
        }

        /// <summary>
        /// Answers a join request by sending "message_clan_join_response" to the requester,
        /// carrying the same Parameter1. On the requester's side an added ClanJoinResponseMessage
        /// starts the join using that Parameter1.
        /// </summary>
        private bool ReadClanJoinRequestMessage(IServerContext context, IMailboxMessageSharedGameData message, out List<Requirement> failed)
        {
            var player = context.Player;
            if (!m_requirementService.CheckGenericRequirements(player, message.BalancingData.ReadMessageRequirements, out failed))
            {
                return false;
            }
            m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, message.BalancingData.ReadMessageRequirements, new Dictionary<string, string>() { { "MessageUse", message.BalancingData.NameId } });
            context.SendMessageCallbackRequest(new List<string> { message.Data.SenderId }, GenerateClanMessage(context, m_random.Next(int.MaxValue).ToString(), "message_clan_join_response", message.Data.Parameter1, player.SocialEnvironment.Data.SocialId), SendResponseMessageCallback);
            return true;
        }

        /// <summary>
        /// Clears the reader's pending clan invitation timer keyed by the inviter; ReadMessages
        /// then joins the clan in the message's Parameter1.
        /// </summary>
        private bool ReadClanInviteRequestMessage(IServerContext context, IMailboxMessageSharedGameData message, out List<Requirement> failed)
        {
            var player = context.Player;
            if (!m_requirementService.CheckGenericRequirements(player, message.BalancingData.ReadMessageRequirements, out failed))
            {
                return false;
            }
            m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, message.BalancingData.ReadMessageRequirements, new Dictionary<string, string>() { { "MessageUse", message.BalancingData.NameId } });
            m_inventoryService.RemoveTimer(player.Inventory, "timer_pending_clan_invitation", message.Data.SenderId);
            return true;
        }

        /// <summary>
        /// The first loot entry's value becomes the sum of friendship levels over all accepted
        /// friends, where a friend without a friendship item counts as 1. Example: levels 3 and 2
        /// and one friend without an item give 6. With no accepted friends the value is 0.
        /// </summary>
        public MailboxMessageSharedDataObject GenerateDailyFriendshipEssenceMessage(IServerContext context, string uniqueId, string messageId)
        {            
            var player = context.Player;
            var messageBalancingData = m_messageBalancingDataProvider.GetBalancingData(messageId);
            var result = new MailboxMessageSharedDataObject
            {
                NameId = messageId,                
                UniqueId = uniqueId,
                SentAt = m_timingService.GetCurrentTimestamp(),
                Loot = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, messageBalancingData.MessageReward, 1, player)
            };

            var levelSum = 0;
            var friendshipLevelUpItem = "item_levelable_friendship";
            NonStackableItemSharedGameData nonStackableItemSharedGameData = default(NonStackableItemSharedGameData);
            foreach (var friendId in player.SocialEnvironment.Data.AcceptedFriendIds)
            {
                if (m_inventoryService.TryGetNonStackableItem(player.Inventory, friendshipLevelUpItem, friendId, out nonStackableItemSharedGameData))
                {
                    levelSum += nonStackableItemSharedGameData.Data.Level;
                }
                else
                {
                    levelSum++;
                }
            }

            // With no reward configured there is no entry to set; the message is still returned,
            // and the missing loot is logged.
            if (result.Loot.Count > 0) result.Loot[0].Value = levelSum;
            else m_logger.Error("DailyFriendshipEssenceMessage balancing does not have loot");

            return result;
        }

        /// <summary>
        /// Works like ReadGenericMessage, except that the stored loot is passed to RewardLoot
        /// without the null or empty check.
        /// </summary>
        public bool ReadDailyFriendshipEssenceMessage(IServerContext context, IMailboxMessageSharedGameData message, out List<Requirement> failed)
        {
            var player = context.Player;
            if (!m_requirementService.CheckGenericRequirements(player, message.BalancingData.ReadMessageRequirements, out failed))
            {
                return false;
            }

            m_serverLogic.ServerLogicRequirements.ExecuteRequirements(context, message.BalancingData.ReadMessageRequirements, new Dictionary<string, string>() { { "MessageUse", message.BalancingData.NameId } });

            m_serverLogic.ServerLogicInventory.RewardLoot(context, message.Data.Loot, new Dictionary<string, string>(), EquipmentSource.NoValue, string.Empty);
            return true;
        }

        /// <summary>
        /// Tells the owner that a friend used one of their flockers, under the fixed name
        /// "message_general_friend_borrowed", with the flocker name in Parameter1 and its level in
        /// Parameter2.
        /// </summary>
        private MailboxMessageSharedDataObject GenerateFlockerBorrowedMessage(IServerContext context, int level, string flockerName, string uniqueId)
        {
            var player = context.Player;

            var result = new MailboxMessageSharedDataObject
            {
                NameId = "message_general_friend_borrowed",
                Parameter1 = flockerName,
                Parameter2 = level,
                SenderId = player.SocialEnvironment.Data.SocialId,
                UniqueId = uniqueId,
                SentAt = m_timingService.GetCurrentTimestamp()
            };

            return result;
        }

        /// <summary>
        /// Returns null while the player's "timer_gift_send" timer for socialId is unfinished; when
        /// there is no timer or it has finished, the gift is built. Loot is generated from the
        /// balancing reward, and its first entry's value is then set to the friendship level for
        /// socialId when such an item exists.
        /// </summary>
        public MailboxMessageSharedDataObject GenerateFriendSendGiftBoxMessage(IServerContext context, string uniqueId, string messageId, string socialId)
        {
            var player = context.Player;
            var messageBalancingData = m_messageBalancingDataProvider.GetBalancingData(messageId);

            var timer = default(TimerSharedGameData);
            if (m_inventoryService.TryGetTimerGameData(player.Inventory, "timer_gift_send", socialId, out timer))
            {
                if (!timer.IsFinished(player.Inventory))
                {
                    return null;
                }
            }
            var result = new MailboxMessageSharedDataObject
            {
                NameId = messageId,                
                SenderId = socialId,
                UniqueId = uniqueId,
                SentAt = m_timingService.GetCurrentTimestamp(),
                Loot = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(context, messageBalancingData.MessageReward, 1, player)
            };

            var item = default(NonStackableItemSharedGameData);
            if (m_inventoryService.TryGetNonStackableItem(player.Inventory, "item_levelable_friendship", socialId, out item))
                result.Loot[0].Value = item.Data.Level;
            return result;
        }
    }
}
