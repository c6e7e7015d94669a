/*
 * Holds a player's social state: the persisted SocialEnvironmentSharedDataObject plus runtime
 * views built from it, namely a friend dictionary keyed by social id, a mailbox message list and
 * nested event and league environments. Instances are built either fresh from balancing data or
 * from a stored instance. The mailbox list is filled separately through FillMessages, which also
 * installs the message balancing provider that GenerateMessage needs. SyncChanges applies a server
 * change set, keeping the runtime lists and the persisted id and message lists in step and raising
 * events for UI listeners, and a helper splits open town NPC slots between accepted and
 * recommended friends.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.League;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.League;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.Clan;

namespace PELVAVIO.Shared.vLatest.SharedGameData
{
    public class SocialEnvironmentSharedGameData
    {
        #region basedata
        public SocialEnvironmentBalancingData BalancingData { get; private set; }
        public SocialEnvironmentSharedDataObject Data { get; set; }
        public LeagueEnvironmentSharedGameData LeagueEnvironment { get; set; }
        public EventEnvironmentSharedGameData EventEnvironment { get; set; }
        public ClanSharedGameData CurrentClan { get; set; }

        /// <summary>
        /// Read by GenerateMessage, so it must be set through SetMessageBalancingProvider or
        /// FillMessages first, or message generation throws a NullReferenceException.
        /// </summary>
        protected IBalancingDataProvider<MailboxMessageBalancingData> m_messageBalancingDataProvider;

        /// <summary>
        /// Runtime friend views keyed by SocialId; UpdateFriends rebuilds it from scratch, while
        /// SyncChanges only removes entries and never adds any.
        /// </summary>
        public Dictionary<string, FriendSharedGameData> Friends = new Dictionary<string, FriendSharedGameData>();
        /// <summary>
        /// Runtime message views; AddNewMessage and RemoveMessage keep it in step with
        /// Data.Messages, while FillMessages replaces it without touching Data.Messages.
        /// </summary>
        public List<IMailboxMessageSharedGameData> MailboxMessages = new List<IMailboxMessageSharedGameData>();
        /// <summary>
        /// Counted against the open NPC slots in
        /// GetRecommendedFriendsAmountToFetchForTownFriendNpcs.
        /// </summary>
        public List<FriendSharedGameData> TownNpcFriends = new List<FriendSharedGameData>();
        public int LastMaxUniqueId = 0;

        public Dictionary<string, int> ExternalSocialFriendIds = new Dictionary<string, int>();
        public DateTime LastTownFriendsFetchTime = DateTime.MinValue;
        public AcceptedRecommendedFriendsPair NeededFriendsToLoad = null;

        #region events
        /// <summary>
        /// Used in townscreen to add new items from chat to mailboxscreen
        /// </summary>
        public event Action<IMailboxMessageSharedGameData> MessageAdded;
        /// <summary>
        /// Used in mailboxscreen to update the views of the items in case there is a change in the messages
        /// </summary>
        public event Action<IMailboxMessageSharedGameData> MessageChanged;
        /// <summary>
        /// Used in mailboxscreen to remove items from chat which are removed there
        /// </summary>
        public event Action<string> MessageRemoved;
        /// <summary>
        /// Used in townscreen to update the npc views in case of a new friend or to remove npc in case of a removed friend
        /// </summary>
        public event Action<string> FriendAdded;
        /// <summary>
        /// Used in townscreen to update the npc views in case of a new friend or to remove npc in case of a removed friend
        /// </summary>
        public event Action<string> FriendRemoved;
        #endregion

        #endregion
        /// <summary>
        /// Replaces the persisted data and builds new event and league environments from its
        /// sub-objects, so earlier environment objects are dropped; instance must not be null.
        /// </summary>
        public SocialEnvironmentSharedGameData SetInstancedData(
            SocialEnvironmentSharedDataObject instance)
        {
            Data = instance;
            EventEnvironment = new EventEnvironmentSharedGameData(Data.EventEnvironmentData);
            LeagueEnvironment = new LeagueEnvironmentSharedGameData(Data.LeagueEnvironmentData);
            return this;
        }

        public SocialEnvironmentSharedGameData SetBalancingData(SocialEnvironmentBalancingData balancing)
        {
            BalancingData = balancing;
            return this;
        }

        public SocialEnvironmentSharedGameData SetMessageBalancingProvider(IBalancingDataProvider<MailboxMessageBalancingData> messageBalancingDataProvider)
        {
            m_messageBalancingDataProvider = messageBalancingDataProvider;
            return this;
        }

        /// <summary>
        /// BalancingData must already be set, since the new record copies its NameId; every list
        /// starts empty.
        /// </summary>
        public SocialEnvironmentSharedGameData CreateNewInstance()
        {
            SetInstancedData(new SocialEnvironmentSharedDataObject
            {
                NameId = BalancingData.NameId,
                AcceptedFriendIds = new List<string>(),
                Messages = new List<MailboxMessageSharedDataObject>(),
                InvitedFriendIds = new List<string>(),
                SocialId = "",
                EventEnvironmentData = new EventEnvironmentSharedDataObject(),
                LeagueEnvironmentData = new LeagueEnvironmentSharedDataObject(),
                SelectedAvatarFrame = ""
            });
            return this;
        }

        public SocialEnvironmentSharedGameData CreateNewInstance(
            string nameId,
            IBalancingDataProvider<SocialEnvironmentBalancingData> balancingDataProvider)
        {
            return SetBalancingData(
                    balancingDataProvider.GetBalancingData(nameId))
                .CreateNewInstance();
        }

        /// <summary>
        /// Instance data is set before balancing so the balancing lookup can read instance.NameId.
        /// </summary>
        public SocialEnvironmentSharedGameData CreateFromInstance(
            SocialEnvironmentSharedDataObject instance,
            IBalancingDataProvider<SocialEnvironmentBalancingData> balancingDataProvider)
        {
            return SetInstancedData(instance)
                .SetBalancingData(balancingDataProvider.GetBalancingData(instance.NameId));
        }

        #region Base
        /// <summary>
        /// Assigns only these two fields; unlike SetInstancedData it does not build
        /// EventEnvironment or LeagueEnvironment, so both stay null.
        /// </summary>
        public SocialEnvironmentSharedGameData(
            SocialEnvironmentBalancingData balancing,
            SocialEnvironmentSharedDataObject data)
        {
            BalancingData = balancing;
            Data = data;
        }

        public SocialEnvironmentSharedGameData(
            string nameId,
            IBalancingDataProvider<SocialEnvironmentBalancingData> balancingDataProvider)
        {
            CreateNewInstance(nameId, balancingDataProvider);
        }

        public SocialEnvironmentSharedGameData(
            SocialEnvironmentSharedDataObject instance,
            IBalancingDataProvider<SocialEnvironmentBalancingData> balancingDataProvider)
        {
            CreateFromInstance(instance, balancingDataProvider);
        }

        /// <summary>
        /// Rebuilds Friends on each call, so friends absent from the list are dropped. Because the
        /// dictionary is emptied first, the TryGetValue branch only hits when the same SocialId
        /// appears twice in the list, and the later entry's data then overwrites the earlier
        /// friend's Data.
        /// </summary>
        public virtual void UpdateFriends(List<PublicPlayerSharedDataObject> publicPlayers)
        {
            Friends = new Dictionary<string, FriendSharedGameData>();
            FriendSharedGameData friend;
            foreach (var publicPlayer in publicPlayers)
            {
                friend = null;
                if (Friends.TryGetValue(publicPlayer.SocialId, out friend))
                {
                    friend.Data = publicPlayer;
                }
                else
                {
                    Friends.Add(publicPlayer.SocialId, new FriendSharedGameData(publicPlayer));
                }
            }
        }

        #endregion
        #region Mailbox

        public void FillMessages(
            SocialEnvironmentSharedDataObject instance,
            IBalancingDataProvider<MailboxMessageBalancingData> messageBalancingDataProvider)
        {
            SetMessageBalancingProvider(messageBalancingDataProvider);
            MailboxMessages = new List<IMailboxMessageSharedGameData>();
            foreach (var message in instance.Messages)
            {
                // GenerateMessage can return null, and a null is skipped here, as in
                // SyncChanges.
                var generated = GenerateMessage(this, message);
                if (generated != null)
                    MailboxMessages.Add(generated);
            }
        }

        /// <summary>
        /// Adds to both the runtime list and the persisted Data.Messages, then notifies listeners.
        /// </summary>
        public void AddNewMessage(IMailboxMessageSharedGameData message)
        {
            MailboxMessages.Add(message);
            Data.Messages.Add(message.Data);
            if (MessageAdded != null)
                MessageAdded(message);
        }

        /// <summary>
        /// Only raises MessageAdded; the message is stored in neither list.
        /// </summary>
        public void AddNewMessageNonPersisting(IMailboxMessageSharedGameData message)
        {
            if (MessageAdded != null)
                MessageAdded(message);
        }

        /// <summary>
        /// Returns true only if the message was removed from both the runtime list and
        /// Data.Messages. MessageRemoved is raised with the unique id even when neither list held
        /// the message.
        /// </summary>
        public virtual bool RemoveMessage(IMailboxMessageSharedGameData message)
        {
            var r = MailboxMessages.Remove(message);
            r &= Data.Messages.Remove(message.Data);
            if (MessageRemoved != null)
                MessageRemoved(message.Data.UniqueId);
            return r;
        }

        /// <summary>
        /// Takes the first runtime message with a matching UniqueId; if none matches it returns
        /// false without raising MessageRemoved.
        /// </summary>
        public virtual bool RemoveMessage(string uniqueId)
        {
            var message = default(IMailboxMessageSharedGameData);
            foreach (var m in MailboxMessages)
            {
                if (m.Data.UniqueId != uniqueId)
                    continue;
                message = m;
                break;
            }
            if (message == null)
                return false;
            return RemoveMessage(message);
        }

        /// <summary>
        /// Builds the concrete class by name from the balancing MessageType, e.g. ChatMessage maps
        /// to ChatMessageSharedGameData in the Messages namespace. Returns null when no balancing
        /// exists for the NameId. Type.GetType runs with throwOnError and ignoreCase, so an unknown
        /// class name throws, while the as cast yields null for a type not implementing
        /// IMailboxMessageSharedGameData.
        /// </summary>
        public virtual IMailboxMessageSharedGameData GenerateMessage(SocialEnvironmentSharedGameData environment, MailboxMessageSharedDataObject message)
        {
            var balancing = m_messageBalancingDataProvider.GetBalancingData(message.NameId);
            if (balancing == null)
                return null;
            var result = Activator.CreateInstance(Type.GetType("PELVAVIO.Shared.vLatest.SharedGameData.Messages." + balancing.MessageType + "SharedGameData", true, true)) as IMailboxMessageSharedGameData;
            if (result == null)
                return result;
            result.SetBalancingData(balancing);
            result.SetInstancedData(message);
            return result;
        }

        #endregion

        /// <summary>
        /// Applies the change set in this order: removed friends, added friends, removed messages
        /// by unique id, changed messages, then new messages. Added friends only reach the
        /// persisted id list and FriendAdded; the Friends dictionary is not filled here.
        /// </summary>
        public void SyncChanges(SocialChangesSharedDataObject socialChangesSharedDataObject)
        {
            foreach (var reFriend in socialChangesSharedDataObject.RemovedFriendIds)
            {
                // Friends.Remove drops the runtime view and RemoveFriend drops the persisted id;
                // neither throws for an unknown id, and FriendRemoved is still raised.
                Friends.Remove(reFriend);
                RemoveFriend(reFriend);
            }
            foreach (var neFriend in socialChangesSharedDataObject.AddedFriendIds)
            {
                AddNewFriend(neFriend);
            }
            foreach (var reMessage in socialChangesSharedDataObject.RemovedMessages)
            {
                RemoveMessage(reMessage);
            }
            foreach (var chMessageData in socialChangesSharedDataObject.MessageChanges)
            {
                foreach (var chMessage in MailboxMessages)
                {
                    // Changes are matched by NameId, not UniqueId, so one change record updates
                    // the timestamps of every mailbox message sharing that NameId and raises
                    // MessageChanged for each.
                    if (chMessageData.NameId != chMessage.Data.NameId)
                        continue;
                    chMessage.Data.ReceivedAt = chMessageData.ReceivedAt;
                    chMessage.Data.SentAt = chMessageData.SentAt;
                    chMessage.Data.UsedAt = chMessageData.UsedAt;
                    if (MessageChanged != null)
                    {
                        MessageChanged(chMessage);
                    }
                }
            }
            foreach (var neMessageData in socialChangesSharedDataObject.NewMessages)
            {
                var neMessage = GenerateMessage(this, neMessageData);
                // Messages without balancing and chat messages are skipped, so chat messages never
                // enter the mailbox through this path.
                if (neMessage == null || neMessage.BalancingData.MessageType == MessageType.ChatMessage)
                    continue;
                AddNewMessage(neMessage);
            }
        }

        public void RegisterMessageChanged(IMailboxMessageSharedGameData message)
        {

        }

        /// <summary>
        /// Raises FriendRemoved even when the id was not in the accepted list.
        /// </summary>
        public void RemoveFriend(string removedFriend)
        {
            Data.AcceptedFriendIds.Remove(removedFriend);
            if (FriendRemoved != null)
            {
                FriendRemoved(removedFriend);
            }
        }

        /// <summary>
        /// Adds the id only once, but raises FriendAdded on every call, including for an id already
        /// present.
        /// </summary>
        public void AddNewFriend(string newFriend)
        {
            if (!Data.AcceptedFriendIds.Contains(newFriend))
                Data.AcceptedFriendIds.Add(newFriend);
            if (FriendAdded != null)
            {
                FriendAdded(newFriend);
            }
        }

        #region Extension

        /// <summary>
        /// Looks up by the friend's SocialId, the same key UpdateFriends uses.
        /// </summary>
        public bool IsFriend(FriendSharedGameData friendData)
        {
            return Friends.ContainsKey(friendData.Data.SocialId);
        }

        public bool IsInClan()
        {
            return !string.IsNullOrEmpty(Data.CurrentClanId);
        }

        /// <summary>
        /// True only when a clan id is set and a clan object has been assigned to CurrentClan.
        /// </summary>
        public bool IsClanLoaded()
        {
            return IsInClan() && CurrentClan != null;
        }

        /// <summary>
        /// Scans every entry and compares the stored Data.SocialId rather than the key; returns
        /// null when no friend matches.
        /// </summary>
        public FriendSharedGameData GetFriendByUID(string uid)
        {
            foreach (var f in Friends)
            {
                if (f.Value.Data.SocialId == uid)
                    return f.Value;
            }
            return null;
        }

        /// <summary>
        /// Splits the still-open town NPC slots into friends to fetch as accepted or recommended.
        /// Open slots are the configured NPC maximum minus the summed ItemValue of UnlockNpc
        /// inventory items, less the NPCs already in TownNpcFriends. Each open slot is counted as
        /// recommended when a random draw exceeds a weight chosen by how many friends are missing
        /// to the friend cap.
        /// </summary>
        public AcceptedRecommendedFriendsPair GetRecommendedFriendsAmountToFetchForTownFriendNpcs(
            PlayerSharedGameData player, GlobalGamePlayValues globalGamePlayValues, Random random)
        {
            var pair = new AcceptedRecommendedFriendsPair();

            // Calc amount to be fetched
            var npcCounter = 0;
            foreach (var item in player.Inventory.Items[InventoryItemType.UnlockNpc])
            {
                npcCounter += item.ItemValue;
            }
            var maxNpcs = 5;
            // An out parameter is always assigned by the callee, so after a failed lookup the
            // default of 5 has to be set again; the same holds for max_friends below.
            if (!globalGamePlayValues.TryGetInt("social_npc_max_amount", out maxNpcs))
            {
                maxNpcs = 5;
            }
            var maxOpenNpcs = Math.Max(0, maxNpcs - npcCounter);
            var neededNpcs = maxOpenNpcs;
            // Returns a new, unfilled pair when the existing town NPCs already cover the open
            // slots.
            if (neededNpcs <= TownNpcFriends.Count)
                return pair;

            var neededNpcForFriends = Math.Max(0, neededNpcs - TownNpcFriends.Count);

            var maxFriends = 10;
            if (!globalGamePlayValues.TryGetInt("max_friends", out maxFriends))
            {
                maxFriends = 10;
            }
            // Negative when more friends are accepted than the cap; the weight then stays 0.
            var neededMoreFriends = maxFriends - Data.AcceptedFriendIds.Count;
            var weights = new List<int>();
            var weight = 0f;
            // The list is indexed by missing friends: with max_friends 10 and 8 accepted the index
            // is 2, and a stored 40 gives weight 0.4. A missing list or an index past its end
            // leaves weight 0.
            if (globalGamePlayValues.TryGetIntList("npc_percentage_for_friends_per_diff_of_max", out weights))
            {
                if (neededMoreFriends >= 0 && weights.Count > neededMoreFriends)
                {
                    weight = weights[neededMoreFriends] / 100f;
                }
            }
            var amountMissingRecommendedFriends = 0;
            // A draw above the weight counts as recommended, so a higher weight favours accepted
            // friends. Example: 3 open slots, weight 0.4 and draws 0.7, 0.2, 0.9 give 2
            // recommended and 1 accepted.
            for (int i = 0; i < neededNpcForFriends; i++)
            {
                if (random.NextDouble() > weight)
                {
                    amountMissingRecommendedFriends++;
                }
            }
            pair.m_RecommendedFriends = amountMissingRecommendedFriends;
            pair.m_AcceptedFriends = neededNpcForFriends - amountMissingRecommendedFriends;
            return pair;
        }

        #endregion
    }

}
