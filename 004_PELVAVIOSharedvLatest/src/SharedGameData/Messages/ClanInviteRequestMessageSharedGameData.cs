namespace PELVAVIO.Shared.vLatest.SharedGameData.Messages
{
    /// <summary>
    /// A clan invitation (MessageType.ClanInviteRequestMessage); Sender invites the receiver into
    /// ConnectedClan.
    /// </summary>
    public class ClanInviteRequestMessageSharedGameData : BaseMailboxMessageSharedGameData
    {
        public ClanInviteRequestMessageSharedGameData() : base()
        {
        }
    }
}
