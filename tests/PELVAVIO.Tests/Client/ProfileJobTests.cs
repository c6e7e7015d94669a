/*
 * Tests of the player-profile jobs. Most tests open a LogicLayerServer, sign in a named player and
 * drive the client's logic layer through Player.Call. They then check the answer object against
 * the server's stored record or inventory, read before and after the call. The clan invite test
 * works differently: it swaps the private static logic layer in DIContainerWeb for a DispatchProxy
 * that records method names and never answers. It restores that layer and DIContainer.Player in a
 * finally block, so other tests in the EngineHost collection see their earlier values.
 */
using System.Linq;
using System.Reflection;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    [Collection("EngineHost")]
    public class ProfileJobTests
    {
        /// <summary>
        /// Reads the player's hard currency from the server inventory by item name, so costs are
        /// asserted as before-and-after differences.
        /// </summary>
        private static int Hard(LogicLayerServer server, string player)
        {
            return server.Value(player, "item_currency_hard");
        }

        [Fact]
        public void ARenamePaysTheBalancingsCostAndTheNameComesBackOnTheNextLogin()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("profile_player");
                // Snapshot before the rename: a balance of 20 hard must read 15 afterwards.
                int hard = Hard(server, "profile_player");

                SetPlayerNameSharedDataObject renamed = client.Call<SetPlayerNameSharedDataObject>(done => client.Layer.SetSocialPlayerName("Redbeak", done));

                Assert.Equal(SharedDataBaseObject.NetworkError.Success, renamed.ServerError);
                Assert.Equal(SetPlayerNameError.None, renamed.Error);
                // The rename's price from balancing is 5 hard currency, taken from the server-side
                // inventory.
                Assert.Equal(hard - 5, Hard(server, "profile_player"));
                // A second sign-in of the same id is a fresh login, so the name it reports comes
                // from what the server stored, not from the client's earlier answer.
                LogicLayerServer.Player again = server.SignIn("profile_player");
                Assert.Equal("Redbeak", again.Login.FetchPlayerSharedData.PlayerSharedDataObject.SocialEnvironment.SocialPlayerName);
            }
        }

        [Fact]
        public void AfterAResumeTheTokenIsRefreshedFirstAndTheQueuedAgeStillReachesTheServer()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("profile_resumed");
                // The resume comes before the request, so the request has to get through whatever
                // the resume starts.
                client.Layer.AppResumed();

                GenericSharedDataObject aged = client.Call<GenericSharedDataObject>(done => client.Layer.SetPlayerAge(30, done));

                Assert.Equal(SharedDataBaseObject.NetworkError.Success, aged.ServerError);
                // Read from the server's record, proving the age reached the server and not only
                // the client's copy.
                Assert.Equal(30, server.Record("profile_resumed").Player.Data.PlayerInputAge);
            }
        }

        [Fact]
        public void OnlyTheFirstCampaignSpawnIsANewChapterSoTheRatingPromptIsNotTriggeredAtEveryStart()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("profile_campaign");
                SpawnCampaignSharedDataObject first = client.Call<SpawnCampaignSharedDataObject>(done => client.Layer.SpawnCampaign(done));
                // A second spawn for the same player, who now holds the chapter item.
                SpawnCampaignSharedDataObject next = client.Call<SpawnCampaignSharedDataObject>(done => client.Layer.SpawnCampaign(done));

                // The campaign start adds item_campaign_chapter at 0, the first chapter; it is held from then on.
                Assert.True(first.NewCampaign);
                Assert.False(next.NewCampaign);
                // A repeated spawn also brings no new scout targets.
                Assert.Empty(next.NewScoutTargets);
            }
        }

        [Fact]
        public void AnEmptyNameIsRefusedAndCostsNothing()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("profile_empty");
                int hard = Hard(server, "profile_empty");
                // Name snapshot taken from the server record so the refusal can be shown to leave
                // it untouched.
                string name = server.Record("profile_empty").Player.SocialEnvironment.Data.SocialPlayerName;

                SetPlayerNameSharedDataObject refused = client.Call<SetPlayerNameSharedDataObject>(done => client.Layer.SetSocialPlayerName("", done));

                // The request's own check (Validate) refuses it on the server (400): no name comes back.
                Assert.True(refused == null || refused.PlayerName == null);
                // Neither the balance nor the stored name moves when the request is refused.
                Assert.Equal(hard, Hard(server, "profile_empty"));
                Assert.Equal(name, server.Record("profile_empty").Player.SocialEnvironment.Data.SocialPlayerName);
            }
        }

        [Fact]
        public void ANameTheServerRefusesIsASemanticErrorOfTheRenameAnswer()
        {
            // Needs no server: only the answer object's mapping from InvalidName to the REST
            // result is checked.
            Assert.Equal(RESTResultEnum.SemanticError, new SetPlayerNameSharedDataObject { Error = SetPlayerNameError.InvalidName }.ServerLogicErrorToRestResult());
        }

        // A player's info screen: a second tap on the clan invite before the server answers sends no second invite.
        [Fact]
        public void ASecondClanInviteTapBeforeTheAnswerSendsNoSecondInvite()
        {
            EngineHost.Reset();
            // m_logicLayer is private and static, so it is reached by reflection; its old value is
            // kept for the finally block.
            FieldInfo layerField = typeof(DIContainerWeb).GetField("m_logicLayer", BindingFlags.Static | BindingFlags.NonPublic);
            object previousLayer = layerField.GetValue(null);
            PlayerSharedGameData previousPlayer = DIContainer.Player;
            // DispatchProxy.Create hands back the interface type; the cast through object reaches
            // the Unanswered instance and its Sent list.
            var layer = (Unanswered)(object)DispatchProxy.Create<ILogicLayer, Unanswered>();
            layerField.SetValue(null, layer);
            // The local player is given a social environment whose current clan id is "clan_1".
            DIContainer.Player = new PlayerSharedGameData().SetInstancedData(new PlayerSharedDataObject())
                .SetSocialEnvironment(new SocialEnvironmentSharedGameData(null, new SocialEnvironmentSharedDataObject { CurrentClanId = "clan_1" }));
            try
            {
                var info = new GameObject("PlayerInfo").AddComponent<Animator>().gameObject.AddComponent<PlayerInfoMainUI>();
                // The private m_friend field is set to the player the invite is meant for,
                // identified by SocialId "friend_1".
                typeof(PlayerInfoMainUI).GetField("m_friend", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(info, new FriendSharedGameData(new PublicPlayerSharedDataObject { SocialId = "friend_1" }));
                // One frame runs before the taps, so the component's own start-up has happened
                // first.
                EngineHost.RunFrame(0.1f);

                info.SendClanInvitation();
                // The proxy never calls back, so the first invite is still unanswered when the
                // second tap comes.
                info.SendClanInvitation();

                // The invite reaches the logic layer as a SendMessages call; exactly one such call
                // must be recorded.
                Assert.Equal(1, layer.Sent.Count(name => name == "SendMessages"));
            }
            finally
            {
                // Restored even on failure, because the container is static and shared with later
                // tests.
                layerField.SetValue(null, previousLayer);
                DIContainer.Player = previousPlayer;
            }
        }

        /// <summary>An ILogicLayer that notes each request's name and never answers.</summary>
        public class Unanswered : DispatchProxy
        {
            public readonly System.Collections.Generic.List<string> Sent = new System.Collections.Generic.List<string>();

            /// <summary>
            /// Records the name of each called method and returns null, so no callback passed in
            /// args is ever invoked.
            /// </summary>
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                Sent.Add(targetMethod.Name);
                return null;
            }
        }
    }
}
