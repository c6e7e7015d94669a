/*
 * Event finish progress from NotStarted at zero, with Pending, Succesful, Failed and Retry.
 */
namespace PELVAVIO.Shared.vLatest.SharedGameData
{
public enum EventFinishState
{
    NotStarted,
    Pending,
    Succesful,
    Failed,
    Retry,
}
}
