namespace PELVAVIO.Shared.vLatest.SharedGameData.Messages
{
    /// <summary>
    /// A request to join a clan (MessageType.ClanJoinRequestMessage); Sender asks to join
    /// ConnectedClan.
    /// </summary>
    public class ClanJoinRequestMessageSharedGameData : BaseMailboxMessageSharedGameData
    {
        public ClanJoinRequestMessageSharedGameData() : base()
        {
        }
    }
}
