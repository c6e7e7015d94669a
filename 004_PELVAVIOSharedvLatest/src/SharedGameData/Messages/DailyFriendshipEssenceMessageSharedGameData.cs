namespace PELVAVIO.Shared.vLatest.SharedGameData.Messages
{
    /// <summary>
    /// The daily friendship essence reward (MessageType.DailyFriendshipEssenceMessage); claiming
    /// it grants Loot.
    /// </summary>
    public class DailyFriendshipEssenceMessageSharedGameData : BaseMailboxMessageSharedGameData
    {
        public DailyFriendshipEssenceMessageSharedGameData() : base()
        {
        }
    }
}
