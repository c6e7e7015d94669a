namespace PELVAVIO.Shared.vLatest.SharedGameData.Messages
{
    /// <summary>
    /// Tells a player they were removed from a clan (MessageType.ClanPlayerKickedResponseMessage).
    /// </summary>
    public class ClanPlayerKickedResponseMessageSharedGameData : BaseMailboxMessageSharedGameData
    {
        public ClanPlayerKickedResponseMessageSharedGameData() : base()
        {
        }
    }
}
