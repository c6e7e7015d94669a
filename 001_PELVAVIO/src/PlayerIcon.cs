using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using TMPro;
using UnityEngine;

/// <summary>
/// The player's avatar on the map HUD with the badge of unread mailbox messages. It follows the
/// mailbox of the current player; on a profile switch the events are detached before the player is
/// replaced and attached again by Reset.
/// </summary>
public class PlayerIcon : MonoBehaviour
{
    public AvatarDisplay m_avatar;

    [SerializeField]
    private GameObject m_unreadMessageRoot;
    [SerializeField]
    private TextMeshProUGUI m_unreadMessageAmount;

    private SocialEnvironmentSharedGameData m_attachedTo;

    private void Awake()
    {
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<PlayerIcon>(this);
    }

    private void Start()
    {
        AttachEvents();
        UpdatePlayerIcon();
    }

    private void OnDestroy()
    {
        DetachEvents();
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<PlayerIcon>();
        }
    }

    public void UpdatePlayerIcon()
    {
        if (DIContainer.Player == null)
        {
            return;
        }
        if (m_avatar != null)
        {
            m_avatar.SetPlayerData(true, false, false);
        }
        UpdateUnreadMessageAmount();
    }

    /// <summary>
    /// Counts the showable messages whose id is not in the read list, the same rule the mailbox tab
    /// uses; the badge is hidden at zero.
    /// </summary>
    public void UpdateUnreadMessageAmount()
    {
        if (DIContainer.Player == null)
        {
            return;
        }
        string readMessages = DIContainer.PersistantKeyValueStorage.GetString("ReadMessages", string.Empty);
        int amount = 0;
        foreach (IMailboxMessageSharedGameData message in DIContainer.Player.SocialEnvironment.MailboxMessages)
        {
            if (!message.IsShowable(DIContainer.Player, DIContainer.TimingService))
            {
                continue;
            }
            if (readMessages.Contains(message.Data.UniqueId))
            {
                continue;
            }
            amount++;
        }

        if (m_unreadMessageRoot != null)
        {
            m_unreadMessageRoot.SetActive(amount > 0);
        }
        if (m_unreadMessageAmount != null)
        {
            m_unreadMessageAmount.text = amount.ToString();
        }
    }

    /// <summary>
    /// Attaches to the current player's mailbox; does nothing while no player exists.
    /// </summary>
    private void AttachEvents()
    {
        DetachEvents();
        if (DIContainer.Player == null || DIContainer.Player.SocialEnvironment == null)
        {
            return;
        }
        m_attachedTo = DIContainer.Player.SocialEnvironment;
        m_attachedTo.MessageAdded += OnMessageAdded;
        m_attachedTo.MessageChanged += OnMessageChanged;
        m_attachedTo.MessageRemoved += OnMessageRemoved;
    }

    public void DetachEvents()
    {
        if (m_attachedTo == null)
        {
            return;
        }
        m_attachedTo.MessageAdded -= OnMessageAdded;
        m_attachedTo.MessageChanged -= OnMessageChanged;
        m_attachedTo.MessageRemoved -= OnMessageRemoved;
        m_attachedTo = null;
    }

    /// <summary>
    /// Called after a profile switch: follows the new player and redraws the icon.
    /// </summary>
    public void Reset()
    {
        AttachEvents();
        UpdatePlayerIcon();
    }

    private void OnMessageAdded(IMailboxMessageSharedGameData message)
    {
        UpdateUnreadMessageAmount();
    }

    private void OnMessageChanged(IMailboxMessageSharedGameData message)
    {
        UpdateUnreadMessageAmount();
    }

    private void OnMessageRemoved(string messageId)
    {
        UpdateUnreadMessageAmount();
    }
}
