/*
 * Turns incoming chat traffic into ChatUIElement entries and keeps the last few global and clan
 * messages in persistent storage across sessions. Init must run first: it hooks ReceiveMessage to
 * the chat client, restores saved messages and enables Update. A plain message waits in
 * m_messageQueue until its sender's profile is in m_cachedPlayers. Update periodically requests
 * missing profiles through GetPlayerChatData, and ReceiveSenderData fills the cache and drains the
 * queue via HandleQueue. Messages prefixed "[gamenotification]" are deserialized and queued, and
 * Update localizes them through ParseGameNotification. SaveMessages writes the saved queues to
 * key-value storage, and ParseSavedMessages reads them back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Chimera.UI;

using PELVAVIO.Shared.vLatest.BalancingData;
using static PELVAVIO.Shared.vLatest.Misc.Chat.HighLevelXmppChat;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

using UnityEngine;
using Bellanor.UI;

public class ChatHandler : MonoBehaviour
{
    /// <summary>
    /// Entry for the local player, matched by name in ReceiveSenderData, so that
    /// UpdateSavedMessages can rename it after a profile change.
    /// </summary>
    private PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject m_playerCache;
    /// <summary>
    /// Sender profiles keyed by SenderChatID. HandleQueue looks them up by Message.From, so the two
    /// must match before a message can leave the queue.
    /// </summary>
    private Dictionary<string, PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject> m_cachedPlayers = new Dictionary<string, PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject>();
    
    private List<string> m_listOfPlayersToFetch = new List<string>();

    private ChatUIElement m_chatUI;
    private int m_cacheLimit = 100;

    /// <summary>
    /// Chat messages in arrival order. Only the head is ever shown, so a message from an uncached
    /// sender holds back every later one until its sender is resolved or the message is dropped.
    /// </summary>
    private Queue<Message> m_messageQueue = new Queue<Message>();
    private Queue<MailboxMessageSharedDataObject> m_gameNotificationQueue = new Queue<MailboxMessageSharedDataObject>();

    /// <summary>
    /// Recent messages kept per channel for persistence. Each enqueue elsewhere trims them to
    /// m_savedMessageLimit.
    /// </summary>
    private Queue<ChatMessageStructure> m_savedGlobalMessages = new Queue<ChatMessageStructure>();
    private Queue<ChatMessageStructure> m_savedClanMessages = new Queue<ChatMessageStructure>();

    /// <summary>
    /// Default cap. Init overwrites it with the balancing value chat_message_limit_save.
    /// </summary>
    private int m_savedMessageLimit = 5;

    /// <summary>
    /// Seconds between sender-data requests while the head message is stuck.
    /// </summary>
    private float m_chatTimeout = 5.0f;
    private float m_chatTimeoutCur;

    /// <summary>
    /// Retry budget. With 2, the head message is dropped when the timeout expires for the third
    /// time, after three profile requests.
    /// </summary>
    private int m_retryChances = 2;
    private int m_retryChancesCur;

    private ChatFilter m_chatFilter;

    private bool m_initialized;

    private void Start()
    {
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<ChatHandler>(this);
    }
    
    public void Init()
    {
        m_chatUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ChatUIElement>();
        
        // Removing the handler before adding it keeps a repeated Init from subscribing
        // ReceiveMessage twice, which would show each message twice.
        DIContainerWeb.Chat.OnMessage -= this.ReceiveMessage;
        DIContainerWeb.Chat.OnMessage += this.ReceiveMessage;
        
        // Runs before the limit is read from balancing, and the restored messages are not trimmed
        // to that limit here.
        ParseSavedMessages();

        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("chat_message_limit_save", out m_savedMessageLimit))
        {
            DebugLog.Error("ChatHandler: Unable to get the chat_saved_message_limit from balancing!");
        }

        m_chatTimeoutCur = m_chatTimeout;
        m_retryChancesCur = m_retryChances;

        m_chatFilter = new ChatFilter();
        m_initialized = true;
    }

    public void Update()
    {
        if (!m_initialized)
        {
            return;
        }

        // Game notifications queued by HandleGameNotification become UI entries here, inside
        // Update.
        while (m_gameNotificationQueue.Count != 0)
        {
            ParseGameNotification(m_gameNotificationQueue.Dequeue());
        }

        lock (m_messageQueue)
        {
            // An empty queue returns early, so the timeout only counts down while a message is
            // waiting.
            if (m_messageQueue.Count == 0)
            {
                return;
            }

            m_chatTimeoutCur -= Time.deltaTime;
            // After ReceiveMessage meets an unknown sender it sets the timer to 1 s. Requests then
            // go out at roughly 1 s, 6 s and 11 s while the retry count falls 2, 1, 0, -1, and the
            // head message is dropped at the third request.
            if (m_chatTimeoutCur <= 0.0f)
            {
                m_chatTimeoutCur = m_chatTimeout;
                m_retryChancesCur--;

                List<string> playerIDs = new List<string>();
                // Collects every distinct sender still in the queue, not just the head, so one
                // call fetches all of them.
                foreach (Message message in m_messageQueue)
                {
                    if (!playerIDs.Contains(message.From))
                    {
                        playerIDs.Add(message.From);    
                    }
                }

                if (playerIDs.Count > 0)
                {
                    DIContainerWeb.LogicLayer.GetPlayerChatData(playerIDs, ReceiveSenderData);
                }
                // Only the head message is dropped. The budget and timer are reset so the next
                // message gets the full retries.
                if (m_retryChancesCur < 0)
                {
                    m_messageQueue.Dequeue();
                    DebugLog.Error("Killing the stuck message!");
                    m_retryChancesCur = m_retryChances;
                    m_chatTimeoutCur = m_chatTimeout;
                }
            }
        }
    }

    /// <summary>
    /// Builds a global-channel entry from a mailbox notification. Balancing supplies the avatar,
    /// the sender id and the text key, and Parameter1 fills the text's placeholders.
    /// </summary>
    public void ParseGameNotification(MailboxMessageSharedDataObject message)
    {
        ChatMessageStructure chatMessage = new ChatMessageStructure();

        MailboxMessageBalancingData mailbox = DIContainerBalancing.MessageBalancingDataProvider.GetBalancingData(message.NameId);
        // An unknown notification type is logged and discarded without being shown or saved.
        if (mailbox == null)
        {
            DebugLog.Error(GetType(), "Unable to load global message type: " + message.NameId);
            return;
        }

        chatMessage.avatar = mailbox.AssetId;
        chatMessage.senderId = mailbox.NameId;
        chatMessage.channel = ChatChannel.Global;
        
        string messageText = "";
        //no parameters = original message
        if (message.Parameter1 == String.Empty)
        {
            messageText = DIContainer.GetLocaService().Tr(mailbox.LocaId);
        }
        else
        {
            string[] parameters = null;
            // Spaces are stripped before splitting on ';', so "flocker_a; common_region_b" yields
            // two parameters. Spaces inside a parameter are removed as well.
            parameters = message.Parameter1.Replace(" ", String.Empty).Split(';');
            //Replacements for flocker and region
            for (int i = 0; i < parameters.Length; i++)
            {
                // A flocker id becomes its localized name and also sets the avatar and star rank.
                // When there are several, the last one wins. Ids missing from balancing stay as
                // raw text.
                if (parameters[i].StartsWith("flocker_"))
                {
                    FlockerBalancingData flockerBalancing = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingData(parameters[i]);
                    if (flockerBalancing == null)
                    {
                        continue;
                    }

                    parameters[i] = DIContainer.GetLocaService().Tr(flockerBalancing.LocaBaseId + "_name");
                    chatMessage.avatar = flockerBalancing.NameId;
                    chatMessage.rank = flockerBalancing.RarityStars;
                }
                else if (parameters[i].StartsWith("common_region") || parameters[i].StartsWith("common_dungeon"))
                {
                    parameters[i] = DIContainer.GetLocaService().Tr(parameters[i]);
                }
            }

            Dictionary<string,string> placeholderReplacements = new Dictionary<string, string>();

            // Parameters map by position to {string1}, {string2} and so on. In the example above,
            // {string1} is the flocker's name and {string2} is the translated region.
            for (int i = 0; i < parameters.Length; i++)
            {
                placeholderReplacements.Add("{string" + (i + 1) + "}", parameters[i]);
            }

            messageText = DIContainer.GetLocaService().Tr(mailbox.LocaId, placeholderReplacements);
        }
        chatMessage.message = messageText;

        // Enqueuing and then trimming keeps at most m_savedMessageLimit entries by discarding the
        // oldest.
        m_savedGlobalMessages.Enqueue(chatMessage);
        if (m_savedGlobalMessages.Count > m_savedMessageLimit)
        {
            m_savedGlobalMessages.Dequeue();
        }

        // Without a UI the entry is only saved.
        if (m_chatUI)
        {
            m_chatUI.AddMessageToChatUI(chatMessage);
        }

        SaveMessages();
    }

    /// <summary>
    /// Entry point for every chat client message. Empty bodies are ignored and game notifications
    /// are diverted. Any other message is queued, then shown at once if its sender is cached, or
    /// later once Update has fetched the profile.
    /// </summary>
    public void ReceiveMessage(Message msg)
    {
        if (msg.Body == String.Empty)
        {
            return;
        }
        
        if (msg.Body.StartsWith("[gamenotification]"))
        {
            HandleGameNotification(msg);
            return;
        }

        lock (m_messageQueue)
        {
            m_messageQueue.Enqueue(msg);
        }
		
        if (!HasSenderInCache(msg.From))
        {
            m_retryChancesCur = m_retryChances;
            // Shortens the first wait to 1 s and restores the full retry budget, so the unknown
            // sender is fetched soon.
            m_chatTimeoutCur = 1.0f;
            return;
        }

        lock (m_messageQueue)
        {
            HandleQueue();
        }
    }

    /// <summary>
    /// Coroutine for a mailbox notification without parameters. It saves the entry, then waits
    /// frame by frame until m_chatUI is assigned before adding it. It leaves the channel unset and
    /// does not call SaveMessages.
    /// </summary>
    public IEnumerator ReceiveGlobalMessage(MailboxMessageSharedDataObject message)
    {
        if (message == null)
        {
            yield break;
        }

        ChatMessageStructure chatMessage = new ChatMessageStructure();
        
        
        MailboxMessageBalancingData mailboxMessageBalancing = DIContainerBalancing.MessageBalancingDataProvider.GetBalancingData(message.NameId);
        if (mailboxMessageBalancing == null)
        {
            DebugLog.Error(GetType(), "Unable to load global message type: " + message.NameId);
            yield break;
        }

        chatMessage.avatar = mailboxMessageBalancing.AssetId;
        chatMessage.senderId = mailboxMessageBalancing.NameId;
        chatMessage.message = DIContainer.GetLocaService().Tr(mailboxMessageBalancing.LocaId);

        m_savedGlobalMessages.Enqueue(chatMessage);
        if (m_savedGlobalMessages.Count > m_savedMessageLimit)
        {
            m_savedGlobalMessages.Dequeue();
        }

        while (m_chatUI == null)
        {
            yield return null;
        }

        m_chatUI.AddMessageToChatUI(chatMessage);
    }
    
    /// <summary>
    /// Shows queued messages from the head for as long as their senders are cached. It stops at the
    /// first unknown sender, which keeps the messages in order.
    /// </summary>
    private void HandleQueue()
    {
        bool recheck = false;
        if (m_messageQueue.Count == 0)
        {
            return;
        }

        if (!HasSenderInCache(m_messageQueue.Peek().From))
        {
            return;
        }
        Message msg = m_messageQueue.Peek();

        ChatMessageStructure chatMessage = new ChatMessageStructure();
        PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject sender = m_cachedPlayers[msg.From];

        // fromPlayer marks the local player's own messages, which SaveMessages later refreshes
        // with current profile data.
        chatMessage.fromPlayer = sender.SenderId == DIContainer.Player.SocialEnvironment.Data.SocialId;
        chatMessage.senderId = sender.SenderId;
        chatMessage.message = m_chatFilter.FilterText(msg.Body);
        chatMessage.rank = sender.Rank;
        chatMessage.senderName = sender.SenderName;
        chatMessage.country = sender.Country;
        chatMessage.avatar = sender.ImageURL;
        
        // The channel is inferred from the sender address, with "clan" checked first. An address
        // with neither keeps the structure's default channel.
        if (msg.From.Contains("clan"))
        {
            chatMessage.channel = ChatChannel.Clan;
        }
        else if (msg.From.Contains("global"))
        {
            chatMessage.channel = ChatChannel.Global;
        }
        else
        {
            DebugLog.Error(GetType(), "Cannot route this message. From: " + msg.From);
        }

        if (m_chatUI == null)
        {
            m_chatUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ChatUIElement>();
            DebugLog.Error("ChatUI null");
        }

        m_chatUI.AddMessageToChatUI(chatMessage);
        
        //SAVEMENAGEMENT
        if (chatMessage.channel == ChatChannel.Clan)
        {
            m_savedClanMessages.Enqueue(chatMessage);
            if (m_savedClanMessages.Count > m_savedMessageLimit)
            {
                m_savedClanMessages.Dequeue();
            }
        }
        else if (chatMessage.channel == ChatChannel.Global)
        {
            m_savedGlobalMessages.Enqueue(chatMessage);
            if (m_savedGlobalMessages.Count > m_savedMessageLimit)
            {
                m_savedGlobalMessages.Dequeue();
            }
        }

        // A successful delivery resets the retry budget and the timer for the next head message.
        m_retryChancesCur = m_retryChances;
        m_chatTimeoutCur = m_chatTimeout;

        recheck = true;
        
        if(recheck)
        {
            // Dequeuing and then recursing handles the next message. SaveMessages therefore runs
            // once per delivered message as the calls unwind.
            m_messageQueue.Dequeue();
            HandleQueue();
        }

        SaveMessages();
    }

    /// <summary>
    /// Uses AddChatMessage rather than AddMessageToChatUI. ParseSavedMessages calls it to replay
    /// restored messages.
    /// </summary>
    public void SendMessageToUI(ChatMessageStructure message)
    {
        if (m_chatUI == null)
        {
            m_chatUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ChatUIElement>();
            DebugLog.Error("ChatUI null");
        }
        m_chatUI.AddChatMessage(message);
    }

    public void ReceiveSenderData(PlayerChatInfoSharedDataObject cache)
    {
        // A false result from GetServerErrors counts as a failed fetch. The queue is left as it is
        // and Update retries later.
        if (!DIContainerWeb.GetServerErrors(cache.ServerError))
        {
            DIContainer.Logger.Error(GetType(), "ServerError while fetching chat data: " + cache.ServerError);
            return;
        }
        
        if (m_chatUI == null)
        {
            m_chatUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ChatUIElement>();
            DebugLog.Error("ChatUI null");
        }
        
        foreach (PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject playerEntry in cache.PlayerChatInfoEntries)
        {
            // The local player's entry is recognised by display name, not by id.
            if (playerEntry.SenderName == DIContainer.Player.SocialEnvironment.Data.SocialPlayerName)
            {
                m_playerCache = playerEntry;
            }
            // Only the first entry per SenderChatID is kept, so later data for an id already in
            // the cache is ignored.
            if (!m_cachedPlayers.ContainsKey(playerEntry.SenderChatID))
            {
                m_cachedPlayers.Add(playerEntry.SenderChatID, playerEntry);
            }
        }
        // Drains whatever messages the new cache entries unblock.
        HandleQueue();
    }

    private bool HasSenderInCache(string senderID)
    {
        if (m_cachedPlayers.ContainsKey(senderID))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes one record per message, separated by '/'. Each record has 8 comma-separated fields:
    /// own flag (1/0), senderId, senderName, message (escaped), country, avatar, rank and channel as an int.
    /// Global messages are written before clan messages.
    /// </summary>
    public void SaveMessages()
    {
        // Storage is cleared and saved first, then rewritten below with the full text.
        DIContainer.PersistantKeyValueStorage.SetString("Messages", String.Empty);
        DIContainer.PersistantKeyValueStorage.Save(result =>
        {
        });

        string messageSaveString = "";
        
        foreach (ChatMessageStructure chatMessage in m_savedGlobalMessages)
        {
            // Own messages are refreshed from the current profile before they are written. The
            // queued entries themselves change, because they are modified in place.
            if (chatMessage.fromPlayer)
            {
                chatMessage.senderName = DIContainer.Player.SocialEnvironment.Data.SocialPlayerName;
                chatMessage.country = DIContainer.Player.SocialEnvironment.Data.CountyFlagAssetId;
                chatMessage.avatar = DIContainer.Player.SocialEnvironment.Data.InternalAvatarName;
                chatMessage.rank = DIContainer.Player.GetLevel(DIContainerLogic.InventoryService);
            }
            // The text is escaped, so a ',' or '/' typed in it does not split the record; the other
            // fields are not, so a name containing one produces a record ParseSavedMessages rejects.
            messageSaveString += (chatMessage.fromPlayer ? "1" : "0") +","+ chatMessage.senderId +","+ chatMessage.senderName +","+ Uri.EscapeDataString(chatMessage.message) +","+ chatMessage.country +","+ chatMessage.avatar +","+ chatMessage.rank +","+ (int)chatMessage.channel + "/";
        }

        // Clan entries are refreshed the same way, except for the country.
        foreach (ChatMessageStructure chatMessage in m_savedClanMessages)
        {
            if (chatMessage.fromPlayer)
            {
                chatMessage.avatar = DIContainer.Player.SocialEnvironment.Data.InternalAvatarName;
                chatMessage.rank = DIContainer.Player.GetLevel(DIContainerLogic.InventoryService);
                chatMessage.senderName = DIContainer.Player.SocialEnvironment.Data.SocialPlayerName;
            }
            messageSaveString += (chatMessage.fromPlayer ? "1" : "0") + "," + chatMessage.senderId + "," + chatMessage.senderName + "," + Uri.EscapeDataString(chatMessage.message) + "," + chatMessage.country + "," + chatMessage.avatar + "," + chatMessage.rank  + "," + (int)chatMessage.channel + "/";
        }
        
        DIContainer.PersistantKeyValueStorage.SetString("Messages", messageSaveString);

        DIContainer.PersistantKeyValueStorage.Save(success =>
        {
        });
    }

    /// <summary>
    /// Restores the messages written by SaveMessages, shows each one through SendMessageToUI and
    /// refills the two saved queues.
    /// </summary>
    public void ParseSavedMessages()
    {
        string savedMessages = DIContainer.PersistantKeyValueStorage.GetString("Messages", String.Empty);
        
        string[] messages = savedMessages.Split('/');
        foreach (string message in messages)
        { 
            // The trailing '/' leaves an empty last piece, which is skipped.
            if(string.IsNullOrEmpty(message)) continue;
            string[] parts = message.Split(',');
            
            // A record with any other field count is logged and skipped, and the remaining records
            // still load.
            if (parts.Length != 8)
            {
                DebugLog.Error(GetType(), "There was an issue with the message loading");
                continue;
            }

            ChatMessageStructure chatMessage = new ChatMessageStructure();
            
            int boolean = 0;
            // A field that fails to parse stays 0, which reads as not the player's own message,
            // rank 0 and channel value 0.
            Int32.TryParse(parts[0], out boolean);
            chatMessage.fromPlayer = Convert.ToBoolean(boolean);

            chatMessage.senderId = parts[1];
            chatMessage.senderName = parts[2];
            chatMessage.message = Uri.UnescapeDataString(parts[3]);
            chatMessage.country = parts[4];
            chatMessage.avatar = parts[5];

            int rank = 0;
            Int32.TryParse(parts[6], out rank);
            chatMessage.rank = rank;
            
            int chatchannel = 0;
            Int32.TryParse(parts[7], out chatchannel);
            chatMessage.channel = (ChatChannel) chatchannel;
            
            SendMessageToUI(chatMessage);

            // Any channel other than Global goes to the clan queue, including an unknown value.
            if (chatMessage.channel == ChatChannel.Global)
            {
                m_savedGlobalMessages.Enqueue(chatMessage);
            }
            else
            {
                m_savedClanMessages.Enqueue(chatMessage);
            }
        }
        // Saving right away removes skipped malformed records from storage.
        SaveMessages();
    }

    /// <summary>
    /// Applies a changed name or avatar. It updates the cached own entry so new messages use it,
    /// and refreshes the player's own clan messages. SaveMessages runs once per clan message and
    /// also refreshes the player's own global messages.
    /// </summary>
    public void UpdateSavedMessages()
    {
        if (m_playerCache != null)
        {
            m_playerCache.SenderName = DIContainer.Player.SocialEnvironment.Data.SocialPlayerName;
            m_playerCache.ImageURL = DIContainer.Player.SocialEnvironment.Data.InternalAvatarName;
        }
        foreach (ChatMessageStructure chatMessage in m_savedClanMessages)
        {
            if (chatMessage.fromPlayer)
            {
                chatMessage.avatar = DIContainer.Player.SocialEnvironment.Data.InternalAvatarName;
                chatMessage.rank = DIContainer.Player.GetLevel(DIContainerLogic.InventoryService);
                chatMessage.senderName = DIContainer.Player.SocialEnvironment.Data.SocialPlayerName;
            }
            SaveMessages();
        }
    }
    
    public void ClearClanMessages()
    {
        m_savedClanMessages.Clear();
        // Requires m_chatUI to be set already, because unlike the other paths it is not looked up
        // here.
        m_chatUI.ClearClanMessages();
        SaveMessages();
    }
    
    /// <summary>
    /// Strips the prefix and deserializes the rest. A null result is dropped; otherwise the
    /// notification waits in m_gameNotificationQueue for Update.
    /// </summary>
    private void HandleGameNotification(Message msg)
    {
        string gnJson = msg.Body.Substring("[gamenotification]".Length);
        MailboxMessageSharedDataObject gn = DIContainer.GetPlayerPrefsSerializer().Deserialize<MailboxMessageSharedDataObject>(gnJson);

        if (gn == null)
        {
            return;
        }
        m_gameNotificationQueue.Enqueue(gn);
    }
}
