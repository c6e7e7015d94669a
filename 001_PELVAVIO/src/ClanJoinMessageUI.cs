/*
 * Keeps the join request entries of the clan member screen in step with the mailbox and tracks
 * which of those requests the player has seen. GetJoinRequests filters the player's mailbox down
 * to showable clan join requests. SetData compares that set with the entries it already built,
 * keyed by message unique id. SetTabMessageCount and MarkMessagesAsViewed both read the
 * semicolon-separated "ReadMessages" string in persistent storage, and MarkMessagesAsViewed also
 * adds to it. SetData ends by recounting the badge, so the badge follows every rebuild, including
 * the one a ClanJoinRequest entry starts after the server answered.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using UnityEngine;

/// <summary>
/// The join request list of the clan member screen: one entry per showable clan join request in the
/// mailbox, with its own unread badge.
/// </summary>
public class ClanJoinMessageUI : MessageUI
{
    [SerializeField]
    private Transform m_messageRoot;

    /// <summary>
    /// Built entries, keyed by the message's unique id. It outlives each SetData call, so an entry
    /// is reused while its request stays in the mailbox instead of being created again.
    /// </summary>
    private Dictionary<string, BaseMessageListElement> m_messageElements = new Dictionary<string, BaseMessageListElement>();

    /// <summary>
    /// The rebuild and both read-list methods use this one filter, so they agree on which requests
    /// exist; the order follows the mailbox.
    /// </summary>
    private List<IMailboxMessageSharedGameData> GetJoinRequests()
    {
        List<IMailboxMessageSharedGameData> requests = new List<IMailboxMessageSharedGameData>();
        foreach (IMailboxMessageSharedGameData message in DIContainer.Player.SocialEnvironment.MailboxMessages)
        {
            if (message.BalancingData.MessageType != MessageType.ClanJoinRequestMessage)
            {
                continue;
            }
            // Showability is judged against the player and the timing service, so a request can
            // drop out between two calls even when the mailbox is unchanged.
            if (!message.IsShowable(DIContainer.Player, DIContainer.TimingService))
            {
                continue;
            }
            requests.Add(message);
        }
        return requests;
    }

    /// <summary>
    /// Entries of handled or expired requests are destroyed; the others are refreshed and new ones
    /// are instantiated from the message's prefab.
    /// </summary>
    public override void SetData()
    {
        List<IMailboxMessageSharedGameData> requests = GetJoinRequests();
        // Keyed by unique id: if two messages share an id, the later one wins and only one entry
        // is built for that id.
        Dictionary<string, IMailboxMessageSharedGameData> requestsById = new Dictionary<string, IMailboxMessageSharedGameData>();
        foreach (IMailboxMessageSharedGameData request in requests)
        {
            requestsById[request.Data.UniqueId] = request;
        }

        // Stale keys are collected first and removed after the loop, because removing from
        // m_messageElements while enumerating it would throw.
        List<string> removed = new List<string>();
        foreach (KeyValuePair<string, BaseMessageListElement> element in m_messageElements)
        {
            if (requestsById.ContainsKey(element.Key))
            {
                continue;
            }
            removed.Add(element.Key);
            // The null check covers an entry whose object was already destroyed elsewhere; its key
            // is still dropped.
            if (element.Value != null)
            {
                Destroy(element.Value.gameObject);
            }
        }
        foreach (string id in removed)
        {
            m_messageElements.Remove(id);
        }

        foreach (KeyValuePair<string, IMailboxMessageSharedGameData> request in requestsById)
        {
            BaseMessageListElement element;
            // Only ids without an entry load a prefab; an existing entry just receives the current
            // message data below.
            if (!m_messageElements.TryGetValue(request.Key, out element))
            {
                GameObject prefab = DIContainer.GetAssetProvider("AssetProviderSocial").GetObject(request.Value.MessagePrefab) as GameObject;
                // A missing prefab, or one without a BaseMessageListElement, is logged and skipped
                // without adding a key, so the next SetData tries it again.
                if (prefab == null)
                {
                    DebugLog.Error(GetType(), "Unable to load the message prefab " + request.Value.MessagePrefab);
                    continue;
                }
                GameObject instance = Instantiate(prefab) as GameObject;
                instance.transform.SetParent(m_messageRoot, false);
                instance.transform.localPosition = Vector3.zero;
                // New entries go to the end of m_messageRoot, and existing ones keep their place.
                instance.transform.SetAsLastSibling();
                element = instance.GetComponent<BaseMessageListElement>();
                if (element == null)
                {
                    DebugLog.Error(GetType(), "The message prefab " + request.Value.MessagePrefab + " has no BaseMessageListElement");
                    Destroy(instance);
                    continue;
                }
                m_messageElements.Add(request.Key, element);
            }
            // Passing this as the parent lets the entry call SetData again after an accept or
            // reject.
            element.SetMessage(request.Value, this);
        }

        SetTabMessageCount();
    }

    /// <summary>
    /// Counts the join requests that are not in the read list yet.
    /// </summary>
    public override void SetTabMessageCount()
    {
        // ReadMessages holds ids, each followed by ';', for example "a1;b2;". An id counts as read
        // when the string contains it.
        string readMessages = DIContainer.PersistantKeyValueStorage.GetString("ReadMessages", string.Empty);
        int amount = 0;
        foreach (IMailboxMessageSharedGameData request in GetJoinRequests())
        {
            if (readMessages.Contains(request.Data.UniqueId))
            {
                continue;
            }
            amount++;
        }

        // With zero unread the container is hidden and the label keeps its old number, which is
        // then not visible.
        if (m_tabMessageCountContainer != null)
        {
            m_tabMessageCountContainer.SetActive(amount > 0);
        }
        if (m_tabMessageCount != null && amount > 0)
        {
            m_tabMessageCount.text = amount.ToString();
        }
    }

    /// <summary>
    /// Adds every shown join request to the read list, so the badge and the clan attention marker
    /// no longer count them.
    /// </summary>
    public void MarkMessagesAsViewed()
    {
        // Example: stored "a1;" and shown requests a1 and b2 give "a1;b2;". Ids already present
        // are not appended a second time.
        string readMessages = DIContainer.PersistantKeyValueStorage.GetString("ReadMessages", string.Empty);
        foreach (IMailboxMessageSharedGameData request in GetJoinRequests())
        {
            if (readMessages.Contains(request.Data.UniqueId))
            {
                continue;
            }
            readMessages = readMessages + request.Data.UniqueId + ";";
        }
        DIContainer.PersistantKeyValueStorage.SetString("ReadMessages", readMessages);
        DIContainer.PersistantKeyValueStorage.Save((bool b) => { });

        SetViewed();
    }
}
