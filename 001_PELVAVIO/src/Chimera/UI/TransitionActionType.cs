/*
 * Refresh, add and remove transitions each have a finished and a started value; the finished
 * values come first.
 */
namespace Chimera.UI
{
    public enum TransitionActionType
    {
        RefreshFinished,
        AddFinished,
        RemoveFinished,

        RefreshStarted,
        AddStarted,
        RemoveStarted
    }
}
