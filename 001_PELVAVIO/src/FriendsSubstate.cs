/// <summary>
/// Selects the friends sub-view: Friends, Recommonded, or InviteNew.
/// </summary>
public enum FriendsSubstate
{
    Friends,
    Recommonded,
    InviteNew
}
