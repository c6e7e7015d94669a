namespace PELVAVIO.Shared.vLatest.SharedGameData.Messages
{
    /// <summary>
    /// A friend invitation (MessageType.InviteFriendRequestMessage); Sender is the inviting player.
    /// </summary>
    public class InviteFriendRequestMessageSharedGameData : BaseMailboxMessageSharedGameData
    {
        public InviteFriendRequestMessageSharedGameData() : base()
        {
        }
    }
}
