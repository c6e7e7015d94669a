/// <summary>
/// Channels a player chat message can come from. Global and Clan share their numbers with
/// ChatChannel; Race messages carry an icon key instead of an avatar.
/// </summary>
public enum PlayerChatChannel
{
    Global,
    Clan,
    Race
}
