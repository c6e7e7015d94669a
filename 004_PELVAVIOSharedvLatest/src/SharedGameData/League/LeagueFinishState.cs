/*
 * League finish progress, with the same five states as EventFinishState.
 */
namespace PELVAVIO.Shared.vLatest.SharedGameData.League
{
public enum LeagueFinishState
{
    NotStarted,
    Pending,
    Succesful,
    Failed,
    Retry,
}
}
