/*
 * Answers a PvP hotspot with Amount stranger results, all carrying the
 * "matchmaking_func_pvp_combat" balancing value or "default" when it is missing, and passes them
 * to ResultCallback before returning.
 */
using System.Collections.Generic;

namespace TNTServerLogic.vLatest.PlayerSelectionStrategy
{
    /// <summary>
    /// Evaluates the "pvp_hotspot" by returning "random stranger".
    /// </summary>
    public class PlayerSelectionStrategyPvPHotspot : IPlayerSelectionStrategy
    {
        public void EvaluateSelectionStrategy(EvaluateSelectionStrategyParams parameters)
        {
            string matchmakingFunc = "";
            if (!parameters.GlobalBalancing.TryGetString("matchmaking_func_pvp_combat", out matchmakingFunc))
            {
                matchmakingFunc = "default";
            }

            List<SelectionStrategyResult> selectionStrategyResults = new List<SelectionStrategyResult>();
            // An Amount of zero or less yields an empty list; no friend is ever chosen here.
            for (int i = 0; i < parameters.Amount; i++)
            {
                selectionStrategyResults.Add(new SelectionStrategyResult() { IsStranger = true, Parameter = matchmakingFunc });
            }
            parameters.ResultCallback(selectionStrategyResults);
        }
    }
}
