/*
 * Records mailbox message and friend list changes in five protobuf lists. The lists are filled
 * either by observing a social environment while an action runs, or by merging in another
 * instance. They are then passed to the social environment to apply. ObserveSocialChanges hooks
 * five handlers onto the environment's events, runs the action, unhooks them and logs a summary.
 * Each handler appends one entry to one list: added and changed messages store the message's Data,
 * removed messages store the unique id, and friend events store the friend id. Unlike quest
 * changes, entries are never matched or combined, so each event becomes its own entry in arrival
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects
{
    [ProtoContract]
    public class SocialChangesSharedDataObject
    {
        /// <summary>
        /// Backing fields are declared between the properties. The wire order comes only from the
        /// ProtoMember numbers, from MessageChanges at 1 to RemovedFriendIds at 5.
        /// </summary>
        private List<MailboxMessageSharedDataObject> // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            m_messageChanges = new List<MailboxMessageSharedDataObject>();
        private List<MailboxMessageSharedDataObject> // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            m_newMessages = new List<MailboxMessageSharedDataObject>();

        /// <summary>
        /// Protobuf field numbers identify each list in serialized data. Changing a number means
        /// data serialized under the old number is no longer read into this list.
        /// </summary>
        [ProtoMember(1)]
        public List<MailboxMessageSharedDataObject> MessageChanges
        {
            get { return m_messageChanges; }
            set { m_messageChanges = value; }
        }

        private List<string> // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            m_removedMessages = new List<string>();

        [ProtoMember(2)]
        public List<MailboxMessageSharedDataObject> NewMessages
        {
            get { return m_newMessages; }
            set { m_newMessages = value; }
        }

        private List<string> // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            m_addedFriendIds = new List<string>();

        [ProtoMember(3)]
        public List<string> RemovedMessages
        {
            get { return m_removedMessages; }
            set { m_removedMessages = value; }
        }

        [ProtoMember(4)]
        public List<string> AddedFriendIds
        {
            get { return m_addedFriendIds; }
            set { m_addedFriendIds = value; }
        }

        private List<string> // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            m_removedFriendIds = new List<string>();

        [ProtoMember(5)]
        public List<string> RemovedFriendIds
        {
            get { return m_removedFriendIds; }
            set { m_removedFriendIds = value; }
        }

        /// <summary>
        /// Builds debug text with friend ids one per line, then changed and new messages with
        /// NameId, UsedAt, UniqueId and short parameters. The removed message ids are written back
        /// to back after one heading.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("[SocialChangesSharedDataObject] "); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            sb.AppendLine().Append("Added Friends:").AppendLine(); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            foreach (string friendId in AddedFriendIds)
            {
                sb.Append(friendId).AppendLine();
            }
            sb.AppendLine().Append("Removed Friends:").AppendLine(); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            foreach (string friendId in RemovedFriendIds)
            {
                sb.Append(friendId).AppendLine();
            }
            sb.AppendLine().Append("MessageChanges:"); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            foreach (var messageObject in MessageChanges)
            {
                sb.Append(" ").Append(messageObject.NameId).Append(" UsedAt: ").Append(messageObject.UsedAt).Append(" uid: ")
                    .Append(messageObject.UniqueId).Append(" parameters: ").Append(messageObject.ToShortParameterString()).AppendLine(); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            }
            sb.AppendLine().Append("New Messages:"); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            foreach (var messageObject in NewMessages)
            {
                sb.Append(" ").Append(messageObject.NameId).Append(" UsedAt: ").Append(messageObject.UsedAt).Append(" uid: ")
                    .Append(messageObject.UniqueId).Append(" parameters: ").Append(messageObject.ToShortParameterString()).AppendLine(); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            }
            sb.AppendLine().Append("Removed Messages:"); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            foreach (var message in RemovedMessages)
            {
                sb.Append("uid: ").Append(message); // **** ATTENTION: NO LOCALIZATION HERE!!! ****
            }

            return sb.ToString();
        }


        /// <summary>
        /// Returns the action's result, or true when no action is given. Each lambda is kept in a
        /// local so that the same instance can be removed afterwards. The handlers receive the
        /// logger but write nothing themselves; only the final summary is logged.
        /// </summary>
        public bool ObserveSocialChanges(Func<bool> socialModifyingActions, SocialEnvironmentSharedGameData socialEnvironment
            , ILogger logger)
        {
            bool actionResult = true;
            Action<IMailboxMessageSharedGameData> // **** ATTENTION: NO LOCALIZATION HERE!!! ****
                messageAdded = (message) => OnMessageAdded(message, logger);
            Action<string> // **** ATTENTION: NO LOCALIZATION HERE!!! ****
                messageRemoved = (uniquId) => OnMessageRemoved(uniquId, logger);
            Action<IMailboxMessageSharedGameData> // **** ATTENTION: NO LOCALIZATION HERE!!! ****
                messageChanged = (message) => OnMessageChanged(message, logger);
            Action<string> // **** ATTENTION: NO LOCALIZATION HERE!!! ****
                friendAdded = (friendId) => OnFriendAdded(friendId, logger);
            Action<string> // **** ATTENTION: NO LOCALIZATION HERE!!! ****
                friendRemoved = (friendId) => OnFriendRemoved(friendId, logger);
            // The five subscriptions are active only around the Invoke below, so only events
            // raised by that action are recorded.
            socialEnvironment.MessageAdded += messageAdded;
            socialEnvironment.MessageRemoved += messageRemoved;
            socialEnvironment.MessageChanged += messageChanged;
            socialEnvironment.FriendAdded += friendAdded;
            socialEnvironment.FriendRemoved += friendRemoved;
            if (socialModifyingActions != null)
            {
                actionResult = socialModifyingActions.Invoke();
            }
            socialEnvironment.MessageAdded -= messageAdded;
            socialEnvironment.MessageRemoved -= messageRemoved;
            socialEnvironment.MessageChanged -= messageChanged;
            socialEnvironment.FriendAdded -= friendAdded;
            socialEnvironment.FriendRemoved -= friendRemoved;
            logger.Log(ToString());

            return actionResult;
        }

        /// <summary>
        /// Friend removals and additions go to separate lists. A friend added and then removed
        /// during one observation appears in both lists.
        /// </summary>
        private void OnFriendRemoved(string friendId, ILogger logger)
        {
            RemovedFriendIds.Add(friendId);
        }

        private void OnFriendAdded(string friendId, ILogger logger)
        {
            AddedFriendIds.Add(friendId);
        }

        /// <summary>
        /// Stores the message's Data object, not the game data wrapper around it.
        /// </summary>
        private void OnMessageAdded(IMailboxMessageSharedGameData mailboxMessageSharedGameData, ILogger logger)
        {
            NewMessages.Add(mailboxMessageSharedGameData.Data);
        }

        /// <summary>
        /// A removed message is tracked only by its unique id.
        /// </summary>
        private void OnMessageRemoved(string uniqueId, ILogger logger)
        {
            RemovedMessages.Add(uniqueId);
        }

        private void OnMessageChanged(IMailboxMessageSharedGameData mailboxMessageSharedGameData, ILogger logger)
        {
            MessageChanges.Add(mailboxMessageSharedGameData.Data);
        }

        /// <summary>
        /// Appends each of the five lists onto the matching list of the other instance and returns
        /// it; this instance is left as it was. Example: this has AddedFriendIds [x] and the other
        /// has [y], which gives [y, x]. Entries are not matched across lists.
        /// </summary>
        public SocialChangesSharedDataObject MergeWithOtherChanges(SocialChangesSharedDataObject other)
        {
            other.AddedFriendIds.AddRange(AddedFriendIds);
            other.MessageChanges.AddRange(MessageChanges);
            other.NewMessages.AddRange(NewMessages);
            other.RemovedFriendIds.AddRange(RemovedFriendIds);
            other.RemovedMessages.AddRange(RemovedMessages);
            return other;
        }

        /// <summary>
        /// Passes this whole object to SyncChanges, which decides how the five lists are applied.
        /// </summary>
        public void ApplyChangesOnMessages(SocialEnvironmentSharedGameData socialEnvironment)
        {
            socialEnvironment.SyncChanges(this);
        }
    }
}
