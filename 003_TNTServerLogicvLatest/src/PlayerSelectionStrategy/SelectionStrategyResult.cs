/*
 * One selection slot: a stranger with its matchmaking name, or a friend id.
 */
namespace TNTServerLogic.vLatest.PlayerSelectionStrategy
{
    public class SelectionStrategyResult
    {
        public bool IsStranger;
        public string Parameter;
        public bool IsResolved;
    }
}
