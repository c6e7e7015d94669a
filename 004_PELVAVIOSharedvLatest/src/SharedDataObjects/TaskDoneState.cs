/*
 * Task progress, from Progressing at zero through skipped, completed and collected.
 */
namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
public enum TaskDoneState
{
    Progressing,
    Skipped,
    Completed,
    CompletedAndCollected,
}
}
