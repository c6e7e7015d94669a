/*
 * Tests clan features end to end. Most tests sign players into an in-process LogicLayerServer and
 * drive requests through each player's logic layer: founding, joining, fetching, kicking, name
 * clashes and clan event tasks. One test has two players talk in the clan room over
 * HighLevelXmppChat. Others work on engine objects alone: the chat handler's save-and-parse round
 * trip and the members screen clearing the silent request flag. Chat connection, room entry and
 * message delivery are awaited with Wait, which polls a condition until it holds or ten seconds
 * pass.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Bellanor.UI;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.Misc.Chat;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Tests.Shared;
using UnityEngine;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    [Collection("EngineHost")]
    public class ClanJobTests
    {
        private static CreateClanSharedDataObject Create(LogicLayerServer.Player client, string name)
        {
            // Every clan here is created with the same description, join type Anyone, the value 1
            // and an empty banner, so only the name differs between calls.
            return client.Call<CreateClanSharedDataObject>(done => client.Layer.CreateNewClan(name, "Birds", ClanJoinType.Anyone, 1, new ClanBanner(), done));
        }

        // The player's chat with the account its login gave, in the clan's room (the server stand-in's chat
        // server, through stubs/Matrix), once the chat server holds it there.
        private static HighLevelXmppChat EnterRoom(LogicLayerServer server, LogicLayerServer.Player client, string room, List<HighLevelXmppChat.Message> received)
        {
            // The out ErrorLog is discarded; only the logger goes to the chat.
            var chat = new HighLevelXmppChat(ErrorLog.Create(out ErrorLog _), false);
            bool connected = false;
            // Both handlers are attached before connecting, so neither the connection event nor an
            // early message is missed.
            chat.Connected += () => connected = true;
            // Messages are added under a lock on the list, and every reader locks it too, because
            // the handler may run off the test thread.
            chat.OnMessage += message => { lock (received) { received.Add(message); } };
            ILoginResult login = client.Login;
            // Every connection setting comes from the login result, so the chat account is the one
            // the server made for this player.
            chat.StartConnecting(login.ChatUsername, login.ChatPassword, login.ChatHost, login.ChatConfHost, login.ChatResource, login.ChatDomain, login.ChatPort);
            Wait(() => connected);
            // The room is joined only once connected. Joining is not taken as done until the
            // server's own room list shows the player.
            chat.ConnectToChatRoom(room, false);
            // The server keys rooms by full address, the room name followed by '@' and the
            // conference host. For example, room "owls" on host "conf" becomes "owls@conf".
            Wait(() => server.Server.Chat.InRoom(room + "@" + login.ChatConfHost, login.ChatUsername));
            return chat;
        }

        private static void Wait(Func<bool> done)
        {
            // Each failed check is followed by a 5 ms sleep. After 10 seconds the assertion fails
            // with "timed out" instead of hanging the run.
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), "timed out");
                Thread.Sleep(5);
            }
        }

        [Fact]
        public void OnePlayerFoundsAClanAnotherJoinsItAndTheyTalkInItsRoom()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player founder = server.SignIn("clan_founder");
                LogicLayerServer.Player member = server.SignIn("clan_member");

                CreateClanSharedDataObject created = Create(founder, "Owls");
                Assert.Equal(CreateClanRequestError.None, created.Error);
                // The member joins by the unique id from the founder's create answer.
                JoinClanSharedDataObject joined = member.Call<JoinClanSharedDataObject>(done => member.Layer.JoinClan(created.ClanData.UniqueId, ClanJoinType.Anyone, done));
                Assert.Equal(JoinClanRequestError.None, joined.Error);

                FetchClanSharedDataObject fetched = founder.Call<FetchClanSharedDataObject>(done => founder.Layer.FetchPlayerClanData(done));
                // Social ids are sorted before comparing, so the order of members in the answer
                // does not matter.
                Assert.Equal(new[] { "clan_founder", "clan_member" }, fetched.ClanData.ClanMembers.Select(m => m.SocialId).OrderBy(id => id));
                // The member's own server record must also carry the clan id, not only the clan's
                // member list.
                Assert.Equal(created.ClanData.UniqueId, server.Record("clan_member").Player.SocialEnvironment.Data.CurrentClanId);

                // A message the founder sends to the clan's room reaches the member, who learns its
                // sender from the server's chat data.
                var founderHeard = new List<HighLevelXmppChat.Message>();
                var memberHeard = new List<HighLevelXmppChat.Message>();
                // The founder enters the room named in its fetch and the member the one named in
                // its join answer. These must be the same room for the message to arrive.
                HighLevelXmppChat founderChat = EnterRoom(server, founder, fetched.ClanData.ChatRoomName, founderHeard);
                EnterRoom(server, member, joined.ClanData.ChatRoomName, memberHeard);
                founderChat.SendToChatRoom(fetched.ClanData.ChatRoomName, "Hello owls");
                // Reads memberHeard under the same lock the message handler takes.
                Wait(() => { lock (memberHeard) { return memberHeard.Any(m => m.Body == "Hello owls"); } });
                // From is the sender's chat address, which the member then turns into a player
                // with GetPlayerChatData.
                string sender = memberHeard.First(m => m.Body == "Hello owls").From;

                PlayerChatInfoSharedDataObject chatData = member.Call<PlayerChatInfoSharedDataObject>(done => member.Layer.GetPlayerChatData(new List<string> { sender }, done));
                // Assert.Single fails unless exactly one entry comes back for the one address
                // asked about.
                PlayerChatInfoSharedDataObject.PlayerChatInfoEntrySharedDataObject entry = Assert.Single(chatData.PlayerChatInfoEntries);
                Assert.Equal("clan_founder", entry.SenderId);
                Assert.Equal(sender, entry.SenderChatID);
                Assert.Equal(server.Record("clan_founder").Player.SocialEnvironment.Data.SocialPlayerName, entry.SenderName);
            }
        }

        [Fact]
        public void AClanChatMessageWithACommaIsReadBackFromTheSavedChat()
        {
            EngineHost.Reset();
            GameObject chat = EngineHost.CreateAsset("Chat");
            GameObject line = EngineHost.CreateAsset("Line");
            line.AddComponent<ChatMessage>();
            line.AddComponent<Animator>();
            var ui = chat.AddComponent<ChatUIElement>();
            ui.m_clanMessageRoot = chat;
            // The chat UI's line prefab and the handler's UI are private fields, so reflection
            // wires them.
            typeof(ChatUIElement).GetField("m_chatMessagePrefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ui, line);
            var handler = chat.AddComponent<ChatHandler>();
            typeof(ChatHandler).GetField("m_chatUI", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(handler, ui);
            // The test holds the same queue object throughout: it fills it, saves, empties it, and
            // parses back into it.
            var saved = (Queue<ChatMessageStructure>)typeof(ChatHandler).GetField("m_savedClanMessages", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(handler);
            // The comma is the point of the test; the round trip must keep "Hello, owls" whole.
            saved.Enqueue(new ChatMessageStructure { senderId = "owl", senderName = "Owl", message = "Hello, owls", channel = ChatChannel.Clan });
            handler.SaveMessages();
            saved.Clear();

            handler.ParseSavedMessages();

            // Exactly one message with the full text shows the comma neither split the message nor
            // was lost.
            Assert.Equal("Hello, owls", Assert.Single(saved).message);
        }

        [Fact]
        public void AMemberListAnswerAfterTheClanIsLeftLeavesTheServerFreeForTheNextRequest()
        {
            EngineHost.Reset();
            new GameObject("MonoBehaviourRegistry").AddComponent<MonoBehaviourRegistry>();
            new GameObject("UIRoot").AddComponent<UIRoot>();
            PlayerSharedGameData previousPlayer = DIContainer.Player;
            // A player with an empty social environment is set globally for the screen; the
            // previous player is restored in finally.
            DIContainer.Player = new PlayerSharedGameData().SetInstancedData(new PlayerSharedDataObject())
                .SetSocialEnvironment(new SocialEnvironmentSharedGameData(new SocialEnvironmentBalancingData(), new SocialEnvironmentSharedDataObject()));
            // The flag starts set, as if the member list request were still running. Handling the
            // answer must clear it.
            DIContainerWeb.IsRequestRunningOnServerSilent = true;
            try
            {
                var members = EngineHost.CreateAsset("Members").AddComponent<ClanMembersUI>();
                // SetMemberDataResponse is private. An empty FetchFriendsSharedDataObject is
                // passed as the late answer.
                typeof(ClanMembersUI).GetMethod("SetMemberDataResponse", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(members, new object[] { new FetchFriendsSharedDataObject() });

                Assert.False(DIContainerWeb.IsRequestRunningOnServerSilent);
            }
            finally
            {
                // The flag is static, so it is reset even if the assertion fails.
                DIContainerWeb.IsRequestRunningOnServerSilent = false;
                DIContainer.Player = previousPlayer;
            }
        }

        [Fact]
        public void AClanNamedAsAnExistingOneIsRefusedAndNotFounded()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player first = server.SignIn("clan_first");
                LogicLayerServer.Player second = server.SignIn("clan_second");
                Assert.Equal(CreateClanRequestError.None, Create(first, "Owls").Error);

                // The name differs from the first clan's only in case, and the test expects it to
                // count as the same name.
                CreateClanSharedDataObject refused = Create(second, "owls");

                Assert.Equal(CreateClanRequestError.SameNameExists, refused.Error);
                Assert.Null(refused.ClanData);
                // The world must still hold only the first clan, and the second player must have
                // no clan id.
                Assert.Single(server.Server.World.Clans);
                Assert.True(string.IsNullOrEmpty(server.Record("clan_second").Player.SocialEnvironment.Data.CurrentClanId));
            }
        }

        [Fact]
        public void AnInvalidClanNameIsASemanticErrorOfTheCreateAnswer()
        {
            // Pins the mapping of InvalidClanName to the REST result SemanticError.
            Assert.Equal(RESTResultEnum.SemanticError, new CreateClanSharedDataObject { Error = CreateClanRequestError.InvalidClanName }.ServerLogicErrorToRestResult());
        }

        [Fact]
        public void AClanWithoutDescriptionIsFoundedAndAKickedMemberIsOutOfItAtItsNextFetch()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player leader = server.SignIn("clan_leader");
                LogicLayerServer.Player kicked = server.SignIn("clan_kicked");
                // The empty description is the case under test, and creation must still succeed.
                CreateClanSharedDataObject created = leader.Call<CreateClanSharedDataObject>(done => leader.Layer.CreateNewClan("Owls", string.Empty, ClanJoinType.Anyone, 1, new ClanBanner(), done));
                Assert.Equal(CreateClanRequestError.None, created.Error);
                kicked.Call<JoinClanSharedDataObject>(done => kicked.Layer.JoinClan(created.ClanData.UniqueId, ClanJoinType.Anyone, done));

                // The leader kicks by social id, and the kicked player then fetches its own clan
                // data.
                EditClanSharedDataObject kick = leader.Call<EditClanSharedDataObject>(done => leader.Layer.KickMemberFromClan("clan_kicked", done));
                Assert.Equal(EditClanRequestError.None, kick.Error);
                FetchClanSharedDataObject fetched = kicked.Call<FetchClanSharedDataObject>(done => kicked.Layer.FetchPlayerClanData(done));

                // The kicked player sees NoClan, and its server record holds no clan id.
                Assert.Equal(ClanRequestError.NoClan, fetched.Error);
                Assert.True(string.IsNullOrEmpty(server.Record("clan_kicked").Player.SocialEnvironment.Data.CurrentClanId));
            }
        }

        [Fact]
        public void InTheClanEventAContributionResolvesTheClanTaskWhichCountsForTheClan()
        {
            using (var server = new LogicLayerServer())
            {
                // The clan-ranked event_setup_clan_01 runs from 2091 to 2099.
                ((GameServer.ServerTimingService)server.Server.Timing).Offset = new DateTime(2091, 6, 1, 0, 0, 0, DateTimeKind.Utc) - DateTime.UtcNow;
                LogicLayerServer.Player founder = server.SignIn("clan_tasker");
                Create(founder, "Owls");
                // Event tasks are fetched before joining the event; the answer is not read.
                founder.Call<FetchEventTasksFromRunningEventSharedDataObject>(done => founder.Layer.FetchEventTasksFromRunningEvent(done));
                founder.Call<JoinEventSharedDataObject>(done => founder.Layer.JoinEvent("event_setup_clan_01", done));

                // Buying one offer from slot 0 of shop_clan is the contribution that resolves the
                // clan task.
                founder.Call<BuyShopOfferSharedDataObject>(done => founder.Layer.BuyOfferWithCountFromShopWithSpecificSlot("shop_clan", 0, 1, done));
                FetchClanSharedDataObject updated = founder.Call<FetchClanSharedDataObject>(done => founder.Layer.UpdateClanEventTasks(done));

                Assert.Equal(ClanRequestError.None, updated.Error);
                // Finished tasks and points are both keyed by the event setup id.
                ClanEventTaskState task = Assert.Single(updated.ClanData.FinishedClanTask["event_setup_clan_01"]);
                Assert.Equal("quest_clan_event_01", task.EventTaskId);
                Assert.Equal(1, task.CompletionCount);
                // One completion of quest_clan_event_01 earns the clan 10 event points.
                Assert.Equal(10, updated.ClanData.ClanEventPoints["event_setup_clan_01"]);
            }
        }

        [Fact]
        public void AClanEventWithoutClanQuestsScoresNoClanTask()
        {
            using (var server = new LogicLayerServer())
            {
                ((GameServer.ServerTimingService)server.Server.Timing).Offset = new DateTime(2091, 6, 1, 0, 0, 0, DateTimeKind.Utc) - DateTime.UtcNow;
                LogicLayerServer.Player founder = server.SignIn("clan_no_quests");
                Create(founder, "Owls");
                founder.Call<JoinEventSharedDataObject>(done => founder.Layer.JoinEvent("event_setup_clan_01", done));
                // The event setup names its event balancing. That entry is looked up on the live
                // server and its ClanQuests set to null before the update.
                string balancing = server.Server.Balancing.GetBalancingDataProvider<EventSetupBalancingData>().GetBalancingData("event_setup_clan_01").EventBalancingNameId;
                server.Server.Balancing.GetBalancingDataProvider<EventBalancingData>().GetBalancingData(balancing).ClanQuests = null;

                FetchClanSharedDataObject updated = founder.Call<FetchClanSharedDataObject>(done => founder.Layer.UpdateClanEventTasks(done));

                Assert.Equal(ClanRequestError.None, updated.Error);
                // With no clan quests, the event gets no entry in FinishedClanTask at all, not
                // even an empty list.
                Assert.False(updated.ClanData.FinishedClanTask.ContainsKey("event_setup_clan_01"));
            }
        }
    }
}
