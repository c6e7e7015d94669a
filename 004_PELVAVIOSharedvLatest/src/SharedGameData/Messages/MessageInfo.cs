namespace PELVAVIO.Shared.vLatest.SharedGameData.Messages
{
    /// <summary>
    /// The message a mailbox message asks to be answered with (see
    /// IMailboxMessageSharedGameData.ResponseMessage). No caller reads its contents yet.
    /// </summary>
    public class MessageInfo
    {
    }
}
