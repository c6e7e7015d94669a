/// <summary>
/// Plain data for one chat message: sender details, text, avatar id, rank and channel.
/// </summary>
public class ChatMessageStructure{
    public bool fromPlayer;
    public string senderId;
    public string senderName;
    public string message;
    public string country;
    public string avatar;
    public int rank;
    public ChatChannel channel;
}
