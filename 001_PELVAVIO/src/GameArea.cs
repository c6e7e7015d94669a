/// <summary>
/// Says which part of the game is active: none, the map, or a battle.
/// </summary>
public enum GameArea
{
    None,
    Map,
    Battle
}
