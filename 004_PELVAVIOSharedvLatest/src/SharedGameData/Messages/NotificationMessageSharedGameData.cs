namespace PELVAVIO.Shared.vLatest.SharedGameData.Messages
{
    /// <summary>
    /// A plain notification (MessageType.NotificationMessage) with no sender-specific content.
    /// </summary>
    public class NotificationMessageSharedGameData : BaseMailboxMessageSharedGameData
    {
        public NotificationMessageSharedGameData() : base()
        {
        }
    }
}
