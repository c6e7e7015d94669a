namespace PELVAVIO.Shared.vLatest.SharedGameData.Messages
{
    /// <summary>
    /// The answer to a clan join request (MessageType.ClanJoinResponseMessage).
    /// </summary>
    public class ClanJoinResponseMessageSharedGameData : BaseMailboxMessageSharedGameData
    {
        public ClanJoinResponseMessageSharedGameData() : base()
        {
        }
    }
}
