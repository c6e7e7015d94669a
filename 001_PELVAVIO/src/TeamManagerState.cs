/// <summary>
/// Selects the team manager mode: team, fusion, or evolution.
/// </summary>
public enum TeamManagerState
{
    Team,
    Fusion,
    Evolution
}
