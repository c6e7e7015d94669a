/*
 * Answers a social encounter with Amount stranger results carrying the configured matchmaking
 * name, but only while the player still has room for more accepted friends.
 */
using System.Collections.Generic;

namespace TNTServerLogic.vLatest.PlayerSelectionStrategy
{
    /// <summary>
    /// Evaluates the "social_encounter" by returning "random stranger".
    /// </summary>
    public class PlayerSelectionStrategySocialEncounterHotspot : IPlayerSelectionStrategy
    {
        public void EvaluateSelectionStrategy(EvaluateSelectionStrategyParams parameters)
        {
            string matchmakingFunc = "";
            if (!parameters.GlobalBalancing.TryGetString("matchmaking_func_social_encounter", out matchmakingFunc))
            {
                matchmakingFunc = "default";
            }

            int maxFriends = 10;
            // Unlike the coop strategy, a missing "max_friends" yields an empty result rather than
            // a default of 10; with max 10, ten accepted friends give no results and nine give
            // Amount strangers.
            if (!parameters.GlobalBalancing.TryGetInt("max_friends", out maxFriends) ||
                parameters.Context.Player.SocialEnvironment.Data.AcceptedFriendIds.Count >= maxFriends)
            {
                parameters.ResultCallback(new List<SelectionStrategyResult>());
                return;
            }

            List<SelectionStrategyResult> selectionStrategyResults = new List<SelectionStrategyResult>();

            for (int i = 0; i < parameters.Amount; i++)
            {
                selectionStrategyResults.Add(new SelectionStrategyResult() { IsStranger = true, Parameter = matchmakingFunc });
            }

            parameters.ResultCallback(selectionStrategyResults);
        }
    }
}
