/// <summary>
/// Names the top-level game states, from loading through map, town and combat to restart.
/// </summary>
public enum GameState
{
    Loading,
    Initialization,
    Map,
    Town,
    Combat,
	CombatPvP,
    Restart,
}
