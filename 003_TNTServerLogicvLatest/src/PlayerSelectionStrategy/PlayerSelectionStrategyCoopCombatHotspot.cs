/*
 * Fills two coop partner slots for the player, using friends where it can and strangers otherwise.
 * EvaluateSelectionStrategy keeps accepted friends that are not ignored and have no running coop
 * cooldown, then requests their public data. EvaluateFromFriends runs in that request's callback,
 * rebuilds each friend with an inventory and keeps those CheckFriendMatchingRequirement accepts by
 * level and, if configured, team power. One qualifying friend is drawn at random for the first
 * slot; the second slot gets another friend by a configured chance, or a stranger. Every path ends
 * by passing exactly two results to ResultCallback, and each stranger result carries the
 * configured matchmaking function name.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;

namespace TNTServerLogic.vLatest.PlayerSelectionStrategy
{
    /// <summary>
    /// Evaluates the "coop_hotspot" by sampling friends from the list of accepted friends of the player.
    /// Prefers friends which have not been played with in a while.
    /// If no viable friend is found, it suggests random strangers.
    /// </summary>
    public class PlayerSelectionStrategyCoopCombatHotspot : IPlayerSelectionStrategy
    {
        /// <summary>
        /// Does only the synchronous part; when any candidate remains, the answer arrives later
        /// from the friend data callback, so callers must read it from ResultCallback rather than
        /// expect it on return.
        /// </summary>
        public void EvaluateSelectionStrategy(EvaluateSelectionStrategyParams evaluateSelectionStrategyParams)
        {
            string matchmakingFunc = "";
            // An out argument is always overwritten by the call, so the "default" fallback has to
            // be assigned after a failed lookup.
            if (!evaluateSelectionStrategyParams.GlobalBalancing.TryGetString("matchmaking_func_coop_combat", out matchmakingFunc))
            {
                matchmakingFunc = "default";
            }

            if (!string.IsNullOrEmpty(evaluateSelectionStrategyParams.Context.Player.SocialEnvironment.Data.LastSelectedCoopFriend))
            {
                // Adding here changes the caller's IdsToIgnore list, so the last selected coop
                // friend stays in it after this call and is skipped in the loop below.
                evaluateSelectionStrategyParams.IdsToIgnore.Add(evaluateSelectionStrategyParams.Context.Player.SocialEnvironment.Data.LastSelectedCoopFriend);
            }
            List<SelectionStrategyResult> selectionStrategyResults = new List<SelectionStrategyResult>();

            List<string> candidatesWithoutTimer = new List<string>();

            foreach (var item in evaluateSelectionStrategyParams.Context.Player.SocialEnvironment.Data.AcceptedFriendIds)
            {
                if (evaluateSelectionStrategyParams.IdsToIgnore.Contains(item)) continue;

                TimerSharedGameData tgd = null;
                // A friend is skipped only while a "timer_coop_cooldown" timer keyed by that
                // friend's id exists in the player's inventory and is not finished; a missing or
                // finished timer keeps them.
                if (evaluateSelectionStrategyParams.InventoryService.TryGetTimerGameData(evaluateSelectionStrategyParams.Context.Player.Inventory, "timer_coop_cooldown", item, out tgd) && !tgd.IsFinished(evaluateSelectionStrategyParams.Context.Player.Inventory)) continue;

                candidatesWithoutTimer.Add(item);
            }

            int maxCandidates = candidatesWithoutTimer.Count;
            // With no candidate the remote fetch is skipped and two stranger results fill both
            // slots.
            if (maxCandidates == 0)
            {
                //nobody to play with, so give everybody ("strangers") -> something like auto matchmake
                selectionStrategyResults.Add(new SelectionStrategyResult() { IsStranger = true, Parameter = matchmakingFunc });
                selectionStrategyResults.Add(new SelectionStrategyResult() { IsStranger = true, Parameter = matchmakingFunc });
                evaluateSelectionStrategyParams.ResultCallback(selectionStrategyResults);
                return;
            }

            //fetch the data of the chosen ones, to check if they are ready -> matching their rank to your rank

            evaluateSelectionStrategyParams.Context.GetFriendPublicDatasCallbackRequest(candidatesWithoutTimer, (FetchFriendError error, System.String errortext, List<PublicPlayerSharedDataObject> publicPlayers) => {
                // Evaluation resumes here with the fetched public data of the candidates, carrying
                // the shared result list and matchmaking name along; only the player list from the
                // callback is used.
                EvaluateFromFriends(  publicPlayers, 
                                    evaluateSelectionStrategyParams, 
                                    selectionStrategyResults, 
                                    matchmakingFunc);
            });
        }

        //need to check if player can be used as a suitable friend
        private void EvaluateFromFriends(List<PublicPlayerSharedDataObject> publicPlayers,
                                         EvaluateSelectionStrategyParams parameters,
                                         List<SelectionStrategyResult> selectionStrategyResults,
                                         string matchmakingFunc)
        {
            List<string> idsWhichAreOkToPlayWith = new List<string>();

            List<FriendSharedGameData> friendGamedatas = new List<FriendSharedGameData>();
            // Each fetched player becomes a FriendSharedGameData backed by an inventory built and
            // filled from its public inventory, so the requirement check can ask it for level and
            // team power the same way it asks the player.
            foreach (PublicPlayerSharedDataObject item in publicPlayers)
            {
                var inv = new InventorySharedGameData(item.PublicInventory, parameters.InventoryBalancingDataProvider)
                            .SetInventoryService(parameters.InventoryService);
                inv.FillDictionary(item.PublicInventory);
                FriendSharedGameData newFriendSharedGameData = new FriendSharedGameData(item);
                newFriendSharedGameData.SetInventory(inv);
                friendGamedatas.Add(newFriendSharedGameData);
            }

            foreach (FriendSharedGameData friendGamedata in friendGamedatas)
            {
                //check some requirements:
                //the friend should be similar rank than you
                if (CheckFriendMatchingRequirement(friendGamedata, parameters.Context.Player, parameters.InventoryService, parameters.GlobalBalancing, parameters.CombatValueProgressionDataProvider))
                {
                    idsWhichAreOkToPlayWith.Add(friendGamedata.Data.SocialId);
                }
            }

            if (idsWhichAreOkToPlayWith.Count == 0)
            {
                //nobody to play with, so give everybody ("strangers") -> something like auto matchmake
                selectionStrategyResults.Add(new SelectionStrategyResult() { IsStranger = true, Parameter = matchmakingFunc });
                selectionStrategyResults.Add(new SelectionStrategyResult() { IsStranger = true, Parameter = matchmakingFunc });
                parameters.ResultCallback(selectionStrategyResults);
                return;
            }

            // Random.Next(n) returns 0 to n-1, so each qualifying friend is equally likely; with
            // three ids the index is 0, 1 or 2.
            string chosenId = idsWhichAreOkToPlayWith[parameters.Random.Next(idsWhichAreOkToPlayWith.Count)];
            selectionStrategyResults.Add(new SelectionStrategyResult() { IsStranger = false, Parameter = chosenId });
            // Removing the pick keeps the second slot from choosing the same friend, and the count
            // left drives the chance below.
            idsWhichAreOkToPlayWith.Remove(chosenId);

            //nobody to play with, so give everybody ("strangers") -> something like auto matchmake
            if (idsWhichAreOkToPlayWith.Count == 0)
            {
                // Exactly one friend qualified, so the second slot is a stranger.
                selectionStrategyResults.Add(new SelectionStrategyResult() { IsStranger = true, Parameter = matchmakingFunc });
                parameters.ResultCallback(selectionStrategyResults);
                return;
            }

            //Chance to use a friend instead a stranger (depending on friends left)

            //get max friends
            int maxFriends = 10;
            if (!parameters.GlobalBalancing.TryGetInt("max_friends", out maxFriends))
            {
                maxFriends = 10;
            }

            //get current friends
            int currentFriends = maxFriends - idsWhichAreOkToPlayWith.Count;

            //get percentage from parameter string
            List<int> coopPercentageForFriendsPerDiffOfMax = new List<int>();
            // currentFriends is maxFriends minus the friends still available and indexes the
            // percentage list; with max 10 and 3 left the index is 7, and a list value of 40 there
            // gives 0.4.
            float percentage = 0f;
            if (parameters.GlobalBalancing.TryGetIntList("coop_percentage_for_friends_per_diff_of_max", out coopPercentageForFriendsPerDiffOfMax))
            {
                // A missing list, or an index at or past its end, leaves the chance at 0, which
                // forces a stranger.
                if (coopPercentageForFriendsPerDiffOfMax.Count > currentFriends)
                {
                    percentage = ((float)(coopPercentageForFriendsPerDiffOfMax[currentFriends])) / 100f;
                }
            }

            // NextDouble lies in [0, 1), so a chance of 0 never picks a friend and 1 always does.
            if (parameters.Random.NextDouble() < percentage)
            {
                // The second friend is drawn uniformly from those left after the first pick.
                string otherChosenId = idsWhichAreOkToPlayWith[parameters.Random.Next(idsWhichAreOkToPlayWith.Count)];
                selectionStrategyResults.Add(new SelectionStrategyResult() { IsStranger = false, Parameter = otherChosenId });
            }
            else
            {
                selectionStrategyResults.Add(new SelectionStrategyResult() { IsStranger = true, Parameter = matchmakingFunc });
            }

            parameters.ResultCallback(selectionStrategyResults);
        }

        /// <summary>
        /// Accepts a friend when player level minus friend level lies in the inclusive range from
        /// the lower to the upper bound, and, only when "matchmake_teampower_diff" is configured,
        /// when the absolute team power difference is also strictly below that value.
        /// </summary>
        private bool CheckFriendMatchingRequirement(FriendSharedGameData friend,
                                                    PlayerSharedGameData player,
                                                    IInventoryService inventoryService,
                                                    GlobalGamePlayValues globalBalancing,
                                                    Chimera.Library.Components.Interfaces.IBalancingDataProvider<PELVAVIO.Shared.vLatest.BalancingData.CombatValueProgressionBalancingData> combatValueProgressionBalancingDataProvider
            )
        {
            int playerLevel = player.GetLevel(inventoryService);
            int friendLevel = friend.GetLevel(inventoryService);

            // Defaults of 1 and -1 apply when the keys are absent (TryGetInt resets the out value
            // on a miss).
            int upperLevelDiff = 1;
            if (!globalBalancing.TryGetInt("matchmake_upper_rank_diff", out upperLevelDiff))
            {
                upperLevelDiff = 1;
            }

            int lowerLevelDiff = -1;
            if (!globalBalancing.TryGetInt("matchmake_lower_rank_diff", out lowerLevelDiff))
            {
                lowerLevelDiff = -1;
            }

            // Positive means the player is higher; with the defaults, player 5 against friend 6
            // gives -1 and passes, while friend 7 gives -2 and fails.
            int levelDiff = playerLevel - friendLevel;

            if (levelDiff < lowerLevelDiff)
            {
                return false;
            }

            if (levelDiff > upperLevelDiff)
            {
                return false;
            }

            int maxTeamPowerDiff = 1;
            if (!globalBalancing.TryGetInt("matchmake_teampower_diff", out maxTeamPowerDiff))
            {
                // Without a team power limit the level range alone decides.
                return true;
            }
            else
            {
                int playerTeamPower = player.GetTeamPower(combatValueProgressionBalancingDataProvider, globalBalancing);
                int friendTeamPower = friend.GetTeamPower(combatValueProgressionBalancingDataProvider, globalBalancing);

                // With a limit of 100, powers 950 and 1040 differ by 90 and pass, while a
                // difference of exactly 100 fails.
                int diffTeamPower = playerTeamPower - friendTeamPower;

                //team power difference is int and positive just smaller than n
                return Math.Abs(diffTeamPower) < maxTeamPowerDiff;
            }
        }
    }
}
