/*
 * Starts a GameServerHost on a free loopback port for each test instance and talks to it through a
 * ChWebServiceClient, so requests go through real serialization and HTTP routing. Send registers a
 * listener, enqueues the request and then pumps the client until an answer arrives or 30 seconds
 * pass. The login Fact chains two calls: the token from the login response is sent as the
 * accessToken header on the calendar request. The adventure Fact does not use HTTP and calls the
 * map logic directly on a ServerWorld. xUnit builds a new instance for each test, so each test
 * gets its own host, and Dispose disposes it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Chimera.Library.Components.DotNet.Services.Serializer;
using Chimera.Library.Components.DotNet.Types;
using Chimera.Library.Components.Interfaces;
using ChimeraWS.Shared.WebService.DTO;
using ChimeraWS.Shared.WebService.DTO.IChDtos;
using GameServer;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Authentication;
using PELVAVIO.Shared.vLatest.DTO.Messaging;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Tests.Shared;
using Xunit;

namespace PELVAVIO.Tests.Server
{
    /// <summary>
    /// The game-server stand-in on a free loopback port, on ServerWorld's balancing, spoken to
    /// through the client's web client (bodies in 002's model, paths with the api prefix).
    /// </summary>
    public partial class GameServerTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly ChWebServiceClient m_client;

        public GameServerTests()
        {
            // Binding to port 0 lets the operating system choose an unused port. The listener is
            // stopped straight away so that the host can bind the same port number.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            int free = ((IPEndPoint)port.LocalEndpoint).Port;
            port.Stop();

            ErrorLog log;
            // The same logger is handed to the host and to the client's response publisher.
            ILogger logger = ErrorLog.Create(out log);
            // The calendar values that the first Fact asserts are expected to come from
            // ServerWorld's default balancing, which the host is given here.
            m_server = new GameServerHost(free, new ServerWorld().Balancing, logger);
            m_server.Start();

            // The same serializer instance is passed for both serializer parameters that the
            // client takes.
            var serializer = new BinarySerializerProtoBufPrecompiledImpl(new PELVAVIO.Shared.Models.Serialization());
            m_client = new ChWebServiceClient(new ChHttpClientWebRequestFactory(), serializer, serializer, new ChDtoSimpleQueue(), new ChResponsePublisher(logger),
                new ChHeaderUpdaterNullImpl(), new ToServer(), logger, TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(20), false);
            // Send only passes a bare request object, so the client has to find the path, HTTP
            // method and response type through these registrations.
            m_client.RegisterResponseTypeAndService<LoginRequestDTO, LoginResponseDTO>("api/v1/login", HttpMethods.Post);
            m_client.RegisterResponseTypeAndService<GetDailyLoginCalendarRequestDTO, GetDailyLoginCalendarResponseDTO>("api/v1/login_calendar", HttpMethods.Get);
        }

        public void Dispose()
        {
            m_server.Dispose();
        }

        [Fact]
        public void LoginIssuesATokenThatOpensTheDailyLoginCalendar()
        {
            int status;
            // The token is null, so Send attaches no header dictionary to the login request.
            LoginResponseDTO login = Send<LoginResponseDTO>(new LoginRequestDTO { CytavikId = "player_a", CytavikAccessToken = "signed-in" }, null, out status);
            Assert.Equal(200, status);
            Assert.False(string.IsNullOrEmpty(login.UserToken));
            Assert.Equal("player_a", login.FetchPlayerSharedData.PlayerSharedDataObject.SharedAccountId);

            // The calendar request carries the token that login issued, which shows that the
            // server accepts its own tokens.
            GetDailyLoginCalendarResponseDTO calendar = Send<GetDailyLoginCalendarResponseDTO>(new GetDailyLoginCalendarRequestDTO(), login.UserToken, out status);
            Assert.Equal(200, status);
            Assert.Equal(RESTResultEnum.Success, calendar.OperationResult);
            Assert.Equal("calendar_start", calendar.UpdateDailyLoginCalenderSharedData.DailyLoginCalender.NameId);
            Assert.Equal(2, calendar.UpdateDailyLoginCalenderSharedData.DailyLoginCalender.DailyLoot.Count);
        }

        [Fact]
        public void RequestWithATokenTheServerDidNotIssueIsRefused()
        {
            int status;
            GetDailyLoginCalendarResponseDTO calendar = Send<GetDailyLoginCalendarResponseDTO>(new GetDailyLoginCalendarRequestDTO(), "not-issued", out status);
            Assert.Equal(401, status);
            Assert.Equal(RESTResultEnum.TokenExpired, calendar.OperationResult);
            Assert.Null(calendar.UpdateDailyLoginCalenderSharedData);
        }

        // No storyprogression_NN balancing for the player's level: the adventure is refused, not a crash (500).
        [Fact]
        public void AnAdventureWithoutProgressionBalancingForThePlayersLevelIsRefused()
        {
            // The only adventure mission balancing is adventure_forest. The hotspot's dropped loot
            // names that same mission, so the lookup gets past the mission and stops at the
            // progression data.
            var world = new ServerWorld(b => b.SetBalancingDataList(new List<AdventureMissionBalancingData> { new AdventureMissionBalancingData { NameId = "adventure_forest" } }));
            var hotspot = new ScoutTargetHotspotSharedDataObject { DroppedLoot = new List<LootDropResult> { new LootDropResult { NameId = "adventure_forest" } } };
            StartAdventureSharedDataObject started = null;

            // The callback has to run before StartAdventure returns; otherwise started stays null
            // and the assertion below throws instead of failing cleanly.
            world.Logic.ServerLogicMap.StartAdventure(world.Context, hotspot, new List<int>(), r => started = r);

            Assert.Equal(StartAdventureError.AdventureNotFound, started.Error);
        }

        private TRes Send<TRes>(object request, string token, out int status)
        {
            var answer = new Answer<TRes>();
            // The listener is registered before the request is enqueued, so the answer is caught
            // on whichever Update delivers it.
            m_client.ResponseBroadcaster.Register(answer);
            // The accessToken header is only built when a token is given.
            m_client.Enqueue(m_server.Url, token == null ? null : new Dictionary<string, string> { { "accessToken", token } }, 1, false, request);
            Stopwatch watch = Stopwatch.StartNew();
            // Each pass calls Update with a zero time step to move the queue along, then sleeps 5
            // ms so the loop does not spin. The wait is capped at 30 seconds.
            while (!answer.Arrived && watch.Elapsed < TimeSpan.FromSeconds(30))
            {
                m_client.Update(0f);
                Thread.Sleep(5);
            }
            // If nothing arrives, the test fails with a message rather than returning a default
            // response.
            Assert.True(answer.Arrived, "no answer from the server");
            status = answer.Status;
            return answer.Response;
        }

        private class Answer<T> : IChResponseListener<T>
        {
            /// <summary>
            /// Arrived is volatile so the polling loop sees a fresh value on every pass. Status and
            /// Response are written before Arrived, so once the loop sees true, both are already
            /// set.
            /// </summary>
            public volatile bool Arrived;
            public int Status;
            public T Response;

            /// <summary>
            /// The timeout flag and the round-trip time are ignored; only the status and the body
            /// are kept.
            /// </summary>
            public void Consume(int status, bool timeout, int roundTripTime, T response)
            {
                Status = status;
                Response = response;
                Arrived = true;
            }
        }

        private class ToServer : IChWebServiceUrlBuilder
        {
            public string BuildUrl(string baseUrl, string servicePath)
            {
                // Trimming both sides gives exactly one slash at the join. For example, "base/"
                // and "/api/v1/login" become "base/api/v1/login".
                return baseUrl.TrimEnd('/') + "/" + servicePath.TrimStart('/');
            }
        }
    }
}
