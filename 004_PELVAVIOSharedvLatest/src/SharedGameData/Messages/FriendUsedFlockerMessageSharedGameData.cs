namespace PELVAVIO.Shared.vLatest.SharedGameData.Messages
{
    /// <summary>
    /// A friend fought with the receiver's flocker as coop partner (MessageType.FriendUsedFlockerMessage);
    /// Parameter1 is the flocker's name, Parameter2 its level.
    /// </summary>
    public class FriendUsedFlockerMessageSharedGameData : BaseMailboxMessageSharedGameData
    {
        public FriendUsedFlockerMessageSharedGameData() : base()
        {
        }
    }
}
