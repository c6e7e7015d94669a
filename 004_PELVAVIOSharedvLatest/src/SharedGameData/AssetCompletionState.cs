/*
 * Asset load progress: not started, loading or completed, numbered 0 to 2.
 */
namespace PELVAVIO.Shared.vLatest.SharedGameData
{
public enum AssetCompletionState
{
    NotStarted,
    Loading,
    Completed
}
}
