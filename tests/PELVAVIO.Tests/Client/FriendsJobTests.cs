/*
 * Runs the social flows through the client logic layer against a local server with several
 * signed-in players. Helpers fetch the mailbox as game data, send a friend invitation and list
 * accepted friends, each asserting or reading the server's reply. The tests follow a friend
 * request from recommendation to acceptance, compare reading a message with removing it and claim
 * a gift's loot, and show how friendship changes the hotspot the random scout marker offers. The
 * last test also checks that a borrowed-flocker message carries its flocker id to the lender.
 */
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    public class FriendsJobTests
    {
        /// <summary>
        /// Wraps each new message in game data, the form ReadMessages and RemoveMessages take.
        /// </summary>
        private static List<IMailboxMessageSharedGameData> Fetch(LogicLayerServer.Player client)
        {
            ReadMessageSharedDataObject fetched = client.Call<ReadMessageSharedDataObject>(done => client.Layer.FetchMessages(done));
            Assert.Equal(SharedDataBaseObject.NetworkError.Success, fetched.ServerError);
            return fetched.SocialChanges.NewMessages.Select(m => new BaseMailboxMessageSharedGameData().SetInstancedData(m)).ToList();
        }

        private static void Invite(LogicLayerServer.Player from, string to)
        {
            // An invitation with an empty parameter and 0 to a single recipient.
            GenericSharedDataObject sent = from.Call<GenericSharedDataObject>(done => from.Layer.SendMessages("message_friend_invitation_request", string.Empty, 0, new List<string> { to }, done));
            Assert.Equal(SharedDataBaseObject.NetworkError.Success, sent.ServerError);
        }

        private static List<string> AcceptedFriends(LogicLayerServer.Player client)
        {
            FetchFriendsSharedDataObject friends = client.Call<FetchFriendsSharedDataObject>(done => client.Layer.GetAcceptedFriends(done));
            // Returns only the social ids, in the order the server lists them.
            return friends.FriendPublicPlayerDatas.Select(p => p.SocialId).ToList();
        }

        [Fact]
        public void AFriendRequestSentToARecommendedPlayerAndAcceptedFromTheMailboxMakesBothFriends()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player a = server.SignIn("friend_a");
                LogicLayerServer.Player b = server.SignIn("friend_b");

                // b is already signed in, so it is among the players recommended to a.
                FetchFriendsSharedDataObject recommended = a.Call<FetchFriendsSharedDataObject>(done => a.Layer.GetRecommendedFriends(new List<string>(), 5, 5, done));
                Assert.Contains("friend_b", recommended.FriendPublicPlayerDatas.Select(p => p.SocialId));

                Invite(a, "friend_b");
                // b's mailbox holds exactly the one request, sent by a.
                List<IMailboxMessageSharedGameData> request = Fetch(b);
                Assert.Equal(new[] { "message_friend_invitation_request" }, request.Select(m => m.Data.NameId));
                Assert.Equal("friend_a", request[0].Data.SenderId);

                // Reading the request accepts it; a gets no message in return.
                ReadMessageSharedDataObject accepted = b.Call<ReadMessageSharedDataObject>(done => b.Layer.ReadMessages(request, done));
                Assert.Equal(SharedDataBaseObject.NetworkError.Success, accepted.ServerError);
                Assert.Empty(Fetch(a));

                // After acceptance each player lists the other as its only friend.
                Assert.Equal(new[] { "friend_b" }, AcceptedFriends(a));
                Assert.Equal(new[] { "friend_a" }, AcceptedFriends(b));
            }
        }

        [Fact]
        public void AMailboxMessageReadLeavesTheMailboxAnotherIsRemovedWithoutEffectAndAGiftsLootIsClaimed()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player a = server.SignIn("mail_a");
                LogicLayerServer.Player b = server.SignIn("mail_b");
                LogicLayerServer.Player c = server.SignIn("mail_c");
                // c gets two invitations, one from each of the others.
                Invite(a, "mail_c");
                Invite(b, "mail_c");
                List<IMailboxMessageSharedGameData> mailbox = Fetch(c);
                Assert.Equal(2, server.Record("mail_c").Player.SocialEnvironment.MailboxMessages.Count);

                // Reading a's invitation takes it out of c's stored mailbox and makes a and c
                // friends.
                c.Call<ReadMessageSharedDataObject>(done => c.Layer.ReadMessages(mailbox.Where(m => m.Data.SenderId == "mail_a").ToList(), done));
                Assert.Single(server.Record("mail_c").Player.SocialEnvironment.MailboxMessages);
                // Removing b's invitation empties the mailbox without making b a friend, so c's
                // friends stay just a.
                GenericSharedDataObject removed = c.Call<GenericSharedDataObject>(done => c.Layer.RemoveMessages(mailbox.Where(m => m.Data.SenderId == "mail_b").ToList(), done));

                Assert.Equal(SharedDataBaseObject.NetworkError.Success, removed.ServerError);
                Assert.Empty(server.Record("mail_c").Player.SocialEnvironment.MailboxMessages);
                Assert.Equal(new[] { "mail_a" }, AcceptedFriends(c));

                // Reading the gift claims its loot of social currency, and the message leaves the
                // mailbox.
                a.Call<GenericSharedDataObject>(done => a.Layer.SendMessages("message_general_gift_box", string.Empty, 0, new List<string> { "mail_c" }, done));
                ReadMessageSharedDataObject claimed = c.Call<ReadMessageSharedDataObject>(done => c.Layer.ReadMessages(Fetch(c), done));
                Assert.Equal("item_currency_social", claimed.InventoryChanges.BasicItems.Single().NameId);
                Assert.Empty(server.Record("mail_c").Player.SocialEnvironment.MailboxMessages);
            }
        }
        /// <summary>
        /// Spawns the scout targets, picks scout_random_01, spawns hotspots at it with no balancing
        /// object passed, and returns the single hotspot with the given name; it fails the test if
        /// there is not exactly one.
        /// </summary>
        private static ScoutTargetHotspotSharedDataObject ScoutRandomMarker(LogicLayerServer.Player client, string hotspot)
        {
            SpawnScoutTargetsSharedDataObject spawned = client.Call<SpawnScoutTargetsSharedDataObject>(done => client.Layer.SpawnScoutTargets(done));
            ScoutTargetSharedDataObject marker = spawned.NewScoutTargets.Single(t => t.NameId == "scout_random_01");
            SpawnScoutTargetHotspotsSharedDataObject scouted = client.Call<SpawnScoutTargetHotspotsSharedDataObject>(done => client.Layer.SpawnScoutTargetHotspots(
                new ScoutTargetSharedGameData((ScoutTargetBalancingData)null, marker), done));
            Assert.Equal(SpawnScoutTargetHotspotsError.None, scouted.Error);
            return scouted.NewScoutTargetHotspot.Single(h => h.NameId == hotspot);
        }

        [Fact]
        public void TheRandomMarkerMeetsAStrangerWithoutFriendsAndOffersAFriendAsCoopPartnerWhoIsToldOfTheBorrowedFlocker()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player a = server.SignIn("meet_a");
                LogicLayerServer.Player b = server.SignIn("meet_b");

                // With no friends, a's random marker yields a social encounter aimed at b.
                Assert.Equal(new[] { "meet_b" }, ScoutRandomMarker(a, "hotspot_social_encounter_01").TargetIds);

                // Once b accepts, b's random marker offers a coop hotspot with a as the partner.
                Invite(a, "meet_b");
                b.Call<ReadMessageSharedDataObject>(done => b.Layer.ReadMessages(Fetch(b), done));
                Assert.Equal(new[] { "meet_a" }, ScoutRandomMarker(b, "hotspot_coop_01").TargetIds);

                // The flocker id travels as the message parameter and reaches a as Parameter1.
                GenericSharedDataObject borrowed = b.Call<GenericSharedDataObject>(done => b.Layer.SendMessages("message_general_friend_borrowed", "flocker_red", 1, new List<string> { "meet_a" }, done));
                Assert.Equal(SharedDataBaseObject.NetworkError.Success, borrowed.ServerError);
                Assert.Equal("flocker_red", Fetch(a).Single(m => m.Data.NameId == "message_general_friend_borrowed").Data.Parameter1);
            }
        }
    }
}
