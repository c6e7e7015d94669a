namespace PELVAVIO.Shared.vLatest.SharedGameData.Messages
{
    /// <summary>
    /// A gift box a friend sent (MessageType.FriendSendGiftBoxMessage); claiming it grants Loot.
    /// </summary>
    public class FriendSendGiftBoxMessageSharedGameData : BaseMailboxMessageSharedGameData
    {
        public FriendSendGiftBoxMessageSharedGameData() : base()
        {
        }
    }
}
