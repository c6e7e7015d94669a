/*
 * A player's relation to an event, from NoEvent at zero to Teasing at four.
 */
namespace PELVAVIO.Shared.vLatest.SharedGameData
{
public enum EventState
{
    NoEvent,
    JoinedRunning,
    JoinedFinished,
    Running,
    Teasing,
}
}
