namespace PELVAVIO.Shared.vLatest.SharedGameData.Messages
{
    /// <summary>
    /// Tells a player that Sender removed them as a friend
    /// (MessageType.RemoveFriendResponseMessage).
    /// </summary>
    public class RemoveFriendResponseMessageSharedGameData : BaseMailboxMessageSharedGameData
    {
        public RemoveFriendResponseMessageSharedGameData() : base()
        {
        }
    }
}
