/// <summary>
/// Names the town screens; Undefined is set to 999, apart from the others at 0 to 7.
/// </summary>
public enum TownStates
{
    Town,
    Gacha,
    TeamManager,
    Scouting,
    Clan,
    Collection,
    RadioStation,
    Merchant,
    Undefined = 999
}
