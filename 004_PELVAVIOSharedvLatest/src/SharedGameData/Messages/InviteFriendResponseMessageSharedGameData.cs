namespace PELVAVIO.Shared.vLatest.SharedGameData.Messages
{
    /// <summary>
    /// The answer to a friend invitation (MessageType.InviteFriendResponseMessage).
    /// </summary>
    public class InviteFriendResponseMessageSharedGameData : BaseMailboxMessageSharedGameData
    {
        public InviteFriendResponseMessageSharedGameData() : base()
        {
        }
    }
}
