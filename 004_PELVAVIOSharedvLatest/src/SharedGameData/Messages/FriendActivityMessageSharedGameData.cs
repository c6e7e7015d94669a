namespace PELVAVIO.Shared.vLatest.SharedGameData.Messages
{
    /// <summary>
    /// Reports something a friend did (MessageType.FriendActivityMessage); Data.Parameter1 names
    /// what it was about.
    /// </summary>
    public class FriendActivityMessageSharedGameData : BaseMailboxMessageSharedGameData
    {
        public FriendActivityMessageSharedGameData() : base()
        {
        }
    }
}
