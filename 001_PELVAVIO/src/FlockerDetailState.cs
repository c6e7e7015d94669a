/// <summary>
/// Selects the mode of a flocker detail screen, from Combat through FriendDetails.
/// </summary>
public enum FlockerDetailState
{
    Combat,
    Details,
    Evolution,
    Reward,
    FriendDetails
}
