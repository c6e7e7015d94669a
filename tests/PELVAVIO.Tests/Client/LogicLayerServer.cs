using System;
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
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Tests.Shared;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    /// <summary>
    /// The client's logic layer against the game-server stand-in, joined as the program joins them:
    /// the server on a free loopback port with the balancing shipped in 001_PELVAVIO/Content, and an
    /// OnlineLogicLayer built as DIContainerWeb builds it (web client, bodies in 002's model),
    /// signed in as a player of its own. Call a logic-layer method with Call, which pumps the layer
    /// and its web client (as CronJobInvoker's frequent job does) until the callback comes.
    /// </summary>
    public sealed class LogicLayerServer : IDisposable
    {
        public readonly GameServerHost Server;
        public readonly ErrorLog ServerLog;
        private readonly ILogger m_clientLogger;

        public LogicLayerServer()
        {
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            int free = ((IPEndPoint)port.LocalEndpoint).Port;
            port.Stop();

            ILogger logger = ErrorLog.Create(out ServerLog);
            string content = GameServer.Program.FindContentFolder(AppContext.BaseDirectory);
            Server = new GameServerHost(free, GameServer.Program.LoadBalancing(content, logger), logger);
            Server.Start();
            m_clientLogger = ErrorLog.Create(out ErrorLog _);
        }

        /// <summary>
        /// A client signed in to the server as the player with this sign-in id (made the first time).
        /// </summary>
        public Player SignIn(string cytavikId)
        {
            var serializer = new BinarySerializerProtoBufPrecompiledImpl(new PELVAVIO.Shared.Models.Serialization());
            var webClient = new ChWebServiceClient(new ChHttpClientWebRequestFactory(), serializer, serializer,
                new ChDtoSimpleQueue(), new ChResponsePublisher(m_clientLogger), new ChHeaderUpdaterNullImpl(),
                new ToServer(), m_clientLogger, TimeSpan.FromSeconds(8), TimeSpan.FromSeconds(10), true);
            // OnlineLogicLayer is internal to the client; DIContainerWeb news it up with these arguments.
            var layer = (ILogicLayer)Activator.CreateInstance(typeof(DIContainerWeb).Assembly.GetType("Assets.Scripts.Logic.OnlineLogicLayer"),
                m_clientLogger, Server.Url, webClient, new GoogleInternetConnectionChecker(new ChHttpClientWebRequestFactory()), "1.0.0", "1.0.0");
            var player = new Player(layer, webClient);
            player.Login = player.Call<ILoginResult>(done => layer.Login(cytavikId, "test", null, 0f, () => "signed-in", "default", done));
            Assert.True(player.Login.Success, "login failed");
            return player;
        }

        public PlayerRecord Record(string cytavikId)
        {
            return Server.World.Players[cytavikId];
        }

        /// <summary>The value of a basic item (a currency) in the player's inventory on the server, 0 without it.</summary>
        public int Value(string cytavikId, string item)
        {
            var found = Record(cytavikId).Player.Inventory.Data.BasicItems.Find(i => i.NameId == item);
            return found == null ? 0 : found.Value;
        }

        public void Dispose()
        {
            Server.Dispose();
        }

        /// <summary>One signed-in client.</summary>
        public sealed class Player
        {
            public readonly ILogicLayer Layer;
            private readonly IChWebServiceClient m_webClient;
            public ILoginResult Login;

            public Player(ILogicLayer layer, IChWebServiceClient webClient)
            {
                Layer = layer;
                m_webClient = webClient;
            }

            /// <summary>
            /// Starts a logic-layer call (given the callback to hand on) and pumps until the callback
            /// comes (at most 20 s); returns what it was called with.
            /// </summary>
            public T Call<T>(Action<Action<T>> call)
            {
                bool called = false;
                T result = default(T);
                call(answer =>
                {
                    result = answer;
                    called = true;
                });
                Stopwatch watch = Stopwatch.StartNew();
                while (!called)
                {
                    Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), "no answer from the logic layer");
                    m_webClient.Update(0.016f);
                    Layer.Update();
                    Thread.Sleep(5);
                }
                return result;
            }
        }

        // Joins the base URL (the stand-in's, which the layer is given) and the path, as the client's
        // URL builder does, without the CHIMERA_SERVER_URL setting taking its place.
        private class ToServer : IChWebServiceUrlBuilder
        {
            public string BuildUrl(string baseUrl, string servicePath)
            {
                return baseUrl.TrimEnd('/') + "/" + servicePath.TrimStart('/');
            }
        }
    }
}
