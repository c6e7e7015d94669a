using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using UnityEngine;

/// <summary>
/// Base of every mailbox message entry a MessageCategory or ClanJoinMessageUI instantiates. It
/// keeps the shown message and the list that owns the entry, so the entry can rebuild that list
/// after the server answered.
/// </summary>
public class BaseMessageListElement : MonoBehaviour
{
    protected IMailboxMessageSharedGameData m_data;
    protected MessageUI m_messageUI;

    public IMailboxMessageSharedGameData Data
    {
        get { return m_data; }
    }

    public virtual void SetMessage(IMailboxMessageSharedGameData data, MessageUI parent)
    {
        m_data = data;
        m_messageUI = parent;
    }
}
