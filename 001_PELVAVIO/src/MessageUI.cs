using System.Collections.Generic;
using System.Linq;
using TMPro;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mailbox screen: fills the three category tabs, records shown messages as read, and keeps the
/// unread badge in sync.
/// </summary>
public class MessageUI : MonoBehaviour
{
    [SerializeField]
    protected GameObject m_tabMessageCountContainer;

    [SerializeField]
    protected TextMeshProUGUI m_tabMessageCount;

    [SerializeField]
    private MessageCategory m_defaultMessageCategory;

    [SerializeField]
    private MessageCategory m_clanMessageCategory;

    [SerializeField]
    private MessageCategory m_friendMessageCategory;

    public ScrollRect m_ScrollRect;

    private int m_readMessages;

    public virtual void SetData()
    {
        List<IMailboxMessageSharedGameData> messages = DIContainer.Player.SocialEnvironment.MailboxMessages;

        List<IMailboxMessageSharedGameData> clanMessages = new List<IMailboxMessageSharedGameData>();
        List<IMailboxMessageSharedGameData> friendMessages = new List<IMailboxMessageSharedGameData>();
        List<IMailboxMessageSharedGameData> defaultMessages = new List<IMailboxMessageSharedGameData>();

        string readMessages = DIContainer.PersistantKeyValueStorage.GetString("ReadMessages", string.Empty);

        // Iterates from the end, so each tab lists messages in reverse storage order.
        for(int i = messages.Count - 1; i >= 0; i--)
        {
            if (!messages[i].IsShowable(DIContainer.Player, DIContainer.TimingService))
            {
                continue;
            }
            switch (messages[i].BalancingData.MessageSortingCategory)
            {
                case MessageSortingCategory.FriendInvitation:
                {
                    friendMessages.Add(messages[i]);
                    break;
                }
                case MessageSortingCategory.GeneralMessage:
                {
                    defaultMessages.Add(messages[i]);
                    break;
                }
                case MessageSortingCategory.ClanInvitation:
                {
                    clanMessages.Add(messages[i]);
                    break;
                }
                case MessageSortingCategory.Hidden:
                case MessageSortingCategory.WasMaxInvalidDoNotUse:
                {
                    // This continue leaves the loop iteration, so invalid categories are not
                    // recorded as read, unlike unknown ones after the logged error.
                    continue;
                }
                default:
                {
                    DIContainer.Logger.Error(GetType(), "Unknown MessageSortingCategory: " + messages[i].BalancingData.MessageSortingCategory);
                    break;
                }
            }
            // Ids are appended on every call without a duplicate check, so the stored string keeps
            // growing.
            readMessages = readMessages + messages[i].Data.UniqueId + ";";
        }

        // Opening the mailbox resets the unread set; the count below is then rebuilt from what is
        // still not in the read list.
        DIContainer.PersistantKeyValueStorage.SetString("UnreadMessages", string.Empty);
        DIContainer.PersistantKeyValueStorage.SetString("ReadMessages", readMessages);
        // The empty callback ignores the save result.
        DIContainer.PersistantKeyValueStorage.Save((bool b) => { });//no error output if save failed

        if (defaultMessages.Count == 0 && friendMessages.Count == 0 && clanMessages.Count == 0)
        {
            // The Animator on this object must define both the "SetNoMessages" and "SetMessages"
            // triggers.
            GetComponent<Animator>().SetTrigger("SetNoMessages");
        }
        else
        {
            GetComponent<Animator>().SetTrigger("SetMessages");
        }

        m_defaultMessageCategory.Init(this, defaultMessages);
        m_friendMessageCategory.Init(this, friendMessages);
        m_clanMessageCategory.Init(this, clanMessages);

        // Must run after the read list is saved, or everything just shown would still count as
        // unread.
        SetTabMessageCount();
        UpdatePlayerProfileDisplay();
        Canvas.ForceUpdateCanvases();
    }

    public virtual void UpdatePlayerProfileDisplay()
    {
        PlayerIcon playerIcon = MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerIcon>();
        if(playerIcon == null)
        {
            return;
        }

        playerIcon.UpdateUnreadMessageAmount();
    }

    /// <summary>
    /// Counts showable messages not yet read, excluding clan application messages, and writes their
    /// ids to the unread list.
    /// </summary>
    public virtual void SetTabMessageCount()
    {
        List<IMailboxMessageSharedGameData> messages = DIContainer.Player.SocialEnvironment.MailboxMessages;
        string unreadMessages = DIContainer.PersistantKeyValueStorage.GetString("UnreadMessages", string.Empty);
        string readMessages = DIContainer.PersistantKeyValueStorage.GetString("ReadMessages", string.Empty);

        int amount = 0;

        foreach (var message in messages)
        {
            if (!message.IsShowable(DIContainer.Player, DIContainer.TimingService))
            {
                continue;
            }
            // Substring matching: an id that is contained in a longer stored id also counts as
            // read.
            if (readMessages.Contains(message.Data.UniqueId))
            {
                continue;
            }
            if (
                message.BalancingData.MessageType == MessageType.ClanJoinRequestMessage 
                || message.BalancingData.MessageType == MessageType.ClanJoinResponseMessage 
                || message.BalancingData.MessageType == MessageType.ClanJoinResponseMessage 
                || message.BalancingData.MessageType == MessageType.ClanApplicationRetracted
                )
            {
                continue;
            }

            if (!unreadMessages.Contains(message.Data.UniqueId))
            {
                unreadMessages = unreadMessages + message.Data.UniqueId + ";";
            }
            amount++;
        }

        DIContainer.PersistantKeyValueStorage.SetString("UnreadMessages", unreadMessages);
        DIContainer.PersistantKeyValueStorage.Save((bool b) => { });//no error output if save failed

        // The badge is hidden at zero; both UI references are optional.
        if (amount <= 0)
        {
            if (m_tabMessageCountContainer != null)
            {
                m_tabMessageCountContainer.SetActive(false);
            }
        }
        else
        {
            if (m_tabMessageCountContainer != null)
            {
                m_tabMessageCountContainer.SetActive(true);
            }
            if (m_tabMessageCount != null)
            {
                m_tabMessageCount.text = amount.ToString();
            }
        }
    }

    /// <summary>
    /// Hides only the badge; the stored read and unread lists are left as they are.
    /// </summary>
    public virtual void SetViewed()
    {
        if (m_tabMessageCountContainer != null && m_tabMessageCountContainer.activeInHierarchy)
        {
             m_tabMessageCountContainer.SetActive(false);
        }
    }

    /// <summary>
    /// Removes the given ids from the read list so they count as unread on the next count.
    /// </summary>
    public virtual void ClearMessageStates(List<string> messages)
    {
        string readMessages = DIContainer.PersistantKeyValueStorage.GetString("ReadMessages", string.Empty);

        foreach (string message in messages)
        {
            // Only removes exact "id;" entries; a plain substring replace can also strip the tail
            // of a longer id that ends with this one.
            readMessages = readMessages.Replace(message + ";", string.Empty);
        }

        DIContainer.PersistantKeyValueStorage.SetString("ReadMessages", readMessages);

        DIContainer.PersistantKeyValueStorage.Save((bool b) => { });//no error output if save failed
    }
}
