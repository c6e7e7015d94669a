/// <summary>
/// Selects whether chat belongs to the global or the clan channel.
/// </summary>
public enum ChatChannel
{
    Global,
    Clan
}
