/// <summary>
/// Tracks the phase of an adventure screen: team selection, in progress, completed.
/// </summary>
enum AdventureUIState
{
    TeamSelection,
    InProgress,
    Completed
}
