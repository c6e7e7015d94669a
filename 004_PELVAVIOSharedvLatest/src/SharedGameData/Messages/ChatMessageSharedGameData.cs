namespace PELVAVIO.Shared.vLatest.SharedGameData.Messages
{
    /// <summary>
    /// A message from the chat (MessageType.ChatMessage).
    /// </summary>
    public class ChatMessageSharedGameData : BaseMailboxMessageSharedGameData
    {
        public ChatMessageSharedGameData() : base()
        {
        }
    }
}
