/// <summary>
/// Names the six kinds of combat a battle can start as, from story to dungeon.
/// </summary>
public enum CombatStartState
{
    Story,
    Random,
    WorldPvP,
    Coop,
    LeaguePvP,
    Dungeon
}
