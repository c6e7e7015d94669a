/*
 * A player's relation to a league, from NoLeague at zero through Running at three.
 */
namespace PELVAVIO.Shared.vLatest.SharedGameData.League
{
public enum LeagueState
{
    NoLeague,
    JoinedRunning,
    JoinedFinished,
    Running
}
}
