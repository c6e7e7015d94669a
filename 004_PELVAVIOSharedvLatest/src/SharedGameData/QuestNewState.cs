/*
 * Quest newness from New at zero to Completed at four; Complete and Completed are separate values.
 */
namespace PELVAVIO.Shared.vLatest.SharedGameData
{
public enum QuestNewState
{
    New,
    NewSeenInLog,
    Seen,
    Complete,
    Completed
}
}
