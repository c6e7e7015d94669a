/*
 * Tests the arena and league requests end to end through LogicLayerServer, each test with its own
 * server and players. Results are read from the server's record: basic items with server.Value,
 * league points with Points. The arena test runs the full path from daily tickets through
 * opponents, a ticket purchase and a won combat to joining the league and reading its board.
 * Finishing a league is reached by writing the join into the record, putting the player on the
 * schedule's leaderboard and moving the server clock past the league's end, since no request in
 * these tests gets there otherwise.
 */
using System;
using System.Collections.Generic;
using GameServer;
using System.Linq;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    public class LeagueJobTests
    {
        /// <summary>
        /// Sums every non-stackable item named item_points_pvpscore, each widened to long before
        /// summing; 0 when there is none.
        /// </summary>
        private static long Points(LogicLayerServer server, string player)
        {
            return server.Record(player).Player.Inventory.Data.NonStackableItems.Where(i => i.NameId == "item_points_pvpscore").Sum(i => (long)i.Value);
        }

        [Fact]
        public void AWonArenaBattleRaisesTheLeaguePointsAndThePlayerJoinsTheLeague()
        {
            using (var server = new LogicLayerServer())
            {
                // The opponent is signed in first so its record exists and it can be offered as an
                // opponent.
                server.SignIn("arena_opponent");
                LogicLayerServer.Player client = server.SignIn("arena_player");
                // The social id, not the sign-in id, is what the opponent lists and leaderboards
                // hold.
                string opponentId = server.Record("arena_opponent").Player.SocialEnvironment.Data.SocialId;

                // Claiming daily tickets gives the single free arena ticket checked on the next
                // line.
                client.Call<GenericSharedDataObject>(done => client.Layer.ClaimDailyTickets(done));
                Assert.Equal(1, server.Value("arena_player", "item_currency_arena_ticket_free"));

                GetLeaguePvPOpponentsSharedDataObject opponents = client.Call<GetLeaguePvPOpponentsSharedDataObject>(done => client.Layer.GetLeaguePvPOpponents(true, done));
                Assert.Equal(GetPvPOpponentError.None, opponents.Error);
                // Opponents maps to lists of ids; SelectMany flattens them so the opponent may be
                // under any key.
                Assert.Contains(opponentId, opponents.Opponents.SelectMany(o => o.Value));

                // Buying the free ticket offer uses up the claimed ticket, taking it from 1 to 0.
                BuyShopOfferSharedDataObject ticket = client.Call<BuyShopOfferSharedDataObject>(done => client.Layer.BuyOfferFromShop("offer_arena_ticket_free", done));
                Assert.Equal(BuyShopOfferError.None, ticket.Error);
                Assert.Equal(0, server.Value("arena_player", "item_currency_arena_ticket_free"));

                CombatStartSharedDataObject start = client.Call<CombatStartSharedDataObject>(done => client.Layer.StartCombat("hotspot_arena", 0, 0, server.Record("arena_player").Player.SelectedFlockerList, string.Empty, "Battleground_Pigs", done));
                Assert.Equal(CombatStartError.None, start.Error);
                // A won arena battle reports no defeated pig: the opponent's team fell, the arena's pigs stand.
                CombatEndSharedDataObject end = client.Call<CombatEndSharedDataObject>(done => client.Layer.EndCombat(start, done));
                Assert.Equal(SharedDataBaseObject.NetworkError.Success, end.ServerError);
                // The won battle is what pays the 10 league points; they exist before the league
                // is joined.
                Assert.Equal(10, Points(server, "arena_player"));

                // Joining after the battle places the player in league_bronze of
                // league_schedule_01.
                JoinLeagueSharedDataObject joined = client.Call<JoinLeagueSharedDataObject>(done => client.Layer.JoinCurrentLeague(done));
                Assert.Equal(LeagueJoinRequestError.None, joined.Error);
                Assert.Equal("league_schedule_01", joined.JoinedScheduleId);
                Assert.Equal("league_bronze", joined.JoinedLeagueId);

                // GetCurrentLeagueSetup answers with a FinishLeagueSharedDataObject that carries
                // the current join.
                FinishLeagueSharedDataObject setup = client.Call<FinishLeagueSharedDataObject>(done => client.Layer.GetCurrentLeagueSetup(done));
                Assert.Equal(SharedDataBaseObject.NetworkError.Success, setup.ServerError);
                Assert.Equal("league_schedule_01", setup.JoinedScheduleId);
                Assert.Equal("league_bronze", setup.JoinedLeagueNameId);

                // No ids are passed in the list; the first board entry must still be this player
                // with the 10 points from the battle.
                FetchCompetitorsRequestSharedDataObject competitors = client.Call<FetchCompetitorsRequestSharedDataObject>(done => client.Layer.GetCompetitorsRequestDTO(new List<string>(), "league_schedule_01", "league_setup_01", done));
                LeaderBoardScore first = competitors.GroupMembers.LeaderBoardEntries.First();
                Assert.Equal(server.Record("arena_player").Player.SocialEnvironment.Data.SocialId, first.UniqueId);
                Assert.Equal(10, first.Points);
            }
        }

        [Fact]
        public void AnArenaBattleIsRefusedWithoutTickets()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("ticketless_player");

                // Without ClaimDailyTickets the player has no free ticket, so the buy is refused;
                // any error other than None passes.
                BuyShopOfferSharedDataObject ticket = client.Call<BuyShopOfferSharedDataObject>(done => client.Layer.BuyOfferFromShop("offer_arena_ticket_free", done));

                Assert.NotEqual(BuyShopOfferError.None, ticket.Error);
                Assert.Equal(0, server.Value("ticketless_player", "item_currency_arena_ticket_free"));
                Assert.Equal(0, Points(server, "ticketless_player"));
            }
        }

        [Fact]
        public void SubmittingMatchmakingParametersAnswersTheCaller()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("matchmaking_player");

                // SubmitMatchmakingParameters takes a plain callback, so it is wrapped to call
                // done with true; the test passes once the layer calls back within Call's time
                // limit.
                Assert.True(client.Call<bool>(done => client.Layer.SubmitMatchmakingParameters(() => done(true))));
            }
        }

        [Fact]
        public void TheLeagueSummaryOfAJoinedScheduleTheBalancingNoLongerHoldsIsStillWritten()
        {
            using (var server = new LogicLayerServer())
            {
                server.SignIn("league_gone");
                var player = server.Record("league_gone").Player;
                var league = player.SocialEnvironment.LeagueEnvironment;
                // The schedule id is one the balancing does not hold, yet the summary must still
                // be built.
                league.Data.JoinedScheduleId = "league_schedule_gone";
                var balancing = server.Server.Balancing;

                // LogObject builds a text summary from the league data, the server clock and the
                // balancing providers; both the stale join and the current schedule must appear in
                // it.
                string summary = league.LogObject(server.Server.Timing, balancing.GetBalancingDataProvider<LeagueScheduleBalancingData>(),
                    balancing.GetBalancingDataProvider<LeagueSetupBalancingData>(), balancing.GetBalancingDataProvider<LeagueBalancingData>(), server.Server.Inventory, player.Inventory);

                Assert.Contains("Already Joined an League Schedule: league_schedule_gone", summary);
                Assert.Contains("There is a League of interest: league_schedule_01", summary);
            }
        }

        [Fact]
        public void AFinishedLeagueRanksThePlayerPaysTheRankAndPromotes()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("league_over");
                // The record says the player joined the running league and stood on its board; the server's clock is
                // then moved a minute past that league's end (league_schedule_02 follows it).
                var player = server.Record("league_over").Player;
                var league = player.SocialEnvironment.LeagueEnvironment.Data;
                // The chained assignment sets the joined and the past joined schedule to the same
                // id.
                league.JoinedScheduleId = league.PastJoinedScheduleId = "league_schedule_01";
                league.JoinedLeagueNameId = "league_bronze";
                league.JoinedLeagueGroupId = "group_league_01";
                // The league leaderboard is keyed by the schedule id itself, unlike the event
                // board's prefixed key.
                server.Server.World.Leaderboard("league_schedule_01")[player.SocialEnvironment.Data.SocialId] = 10;
                ((ServerTimingService)server.Server.Timing).Offset = new DateTime(2091, 1, 1, 0, 1, 0, DateTimeKind.Utc) - DateTime.UtcNow;
                // Hard currency is read after the clock move and before finishing, so the reward
                // is checked as a difference of 30.
                int hard = server.Value("league_over", "item_currency_hard");

                FinishLeagueSharedDataObject finished = client.Call<FinishLeagueSharedDataObject>(done => client.Layer.FinishCurrentLeague(done));

                Assert.Equal(LeagueRequestError.None, finished.Error);
                Assert.Equal(LeagueLevelChangeType.Promotion, finished.LeagueLevelChange.LevelChangeType);
                // The promotion shows in the record as item_unlock_league at 2.
                Assert.Equal(2, server.Value("league_over", "item_unlock_league"));
                Assert.Equal(hard + 30, server.Value("league_over", "item_currency_hard"));
                Assert.False(player.SocialEnvironment.LeagueEnvironment.HasJoinedLeague());
            }
        }
    }
}
