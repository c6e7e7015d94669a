// Stands in for the game server: HTTP on the loopback address, the client's DTOs in 002's model, each handed to 003's rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using Chimera.Library.Components.DotNet.Services;
using Chimera.Library.Components.DotNet.Services.Serializer;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.Models;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Authentication;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.Logic.InventoryService;
using PELVAVIO.Shared.vLatest.Logic.LootService;
using PELVAVIO.Shared.vLatest.Logic.QuestService;
using PELVAVIO.Shared.vLatest.Logic.RequirementService;
using PELVAVIO.Shared.vLatest.Logic.ShopService;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using TNTServerLogic.vLatest;

namespace GameServer
{
    /// <summary>
    /// Serves the client's requests on http://127.0.0.1:port/. A path may carry the client's
    /// "api/&lt;version&gt;" prefix or not. Each request body is the request DTO written with 002's
    /// model (as its base TNTBaseRequest, the subtype marking the DTO), and each answer is the
    /// response DTO written the same way (as TNTBaseResponse), with the shared data object 003's
    /// rule gave in its one payload property and OperationResult from that object's error. A body
    /// that cannot be read or that fails the DTO's own Validate is answered MissingArgument. Every
    /// request but login needs the "accessToken" header to hold the token the player's last login
    /// issued; otherwise the answer is 401 with OperationResult TokenExpired. The request
    /// signature headers the client adds are not checked: the signing secret lives in the client,
    /// which the stand-in does not reference. HTTP status: 200 for success, 422 for a rule's
    /// refusal (SemanticError, DataNotFound), 400 for MissingArgument, 501 for an endpoint 003 has no
    /// rule for, 500 when a rule failed or never answered. Requests are served one at a time.
    /// </summary>
    public partial class GameServerHost : IDisposable
    {
        public readonly ILogger Logger;
        public readonly ITimingService Timing = new ServerTimingService();
        public readonly IBalancingDataService Balancing;
        public readonly GlobalGamePlayValues Values;
        public readonly IInventoryService Inventory;
        public readonly IRequirementService Requirements;
        public readonly ILootService Loot;
        public readonly IQuestService Quests;
        public readonly IShopService Shop;
        public readonly ServerLogic Logic;
        public readonly BinarySerializerProtoBufPrecompiledImpl Serializer = new BinarySerializerProtoBufPrecompiledImpl(new Serialization());
        public readonly GameWorld World = new GameWorld();
        /// <summary>The chat server the login's chat account is on (its Port set before Start; 0: a free one).</summary>
        public readonly ChatServer Chat = new ChatServer();
        /// <summary>The chat's rooms are room@ChatConferenceHost; the global one is GlobalChatRoom.</summary>
        public const string ChatConferenceHost = "conference.127.0.0.1";
        public const string GlobalChatRoom = "global";

        private readonly Dictionary<string, Endpoint> m_endpoints = new Dictionary<string, Endpoint>();
        private readonly object m_lock = new object();
        private readonly HttpListener m_listener = new HttpListener();

        private class Endpoint
        {
            public bool Anonymous;
            public Func<byte[], TNTBaseRequest> Read;
            public Func<TNTBaseResponse> NewResponse;
            public Action<InMemoryServerContext, TNTBaseRequest, Action<object>> Handle;
        }

        /// <summary>
        /// Joins 004's services as the client's DIContainerLogic does (inventory, requirement,
        /// loot, quest, shop) on the given balancing, with the global values taken from it, and
        /// puts 003's ServerLogic on top.
        /// </summary>
        public GameServerHost(int port, BalancingDataService balancing, ILogger logger)
        {
            Port = port;
            Logger = logger;
            Balancing = balancing;
            Serializer.LogError = message => logger.Error(GetType(), message);
            Values = new GlobalGamePlayValues().AddAndParseAllValues(balancing.GetBalancingDataProvider<GlobalBalancingData>().GetBalancingDataList());
            Inventory = new InventoryServiceSharedImpl().InitializeInventoryService(Timing, balancing.GetBalancingDataProvider<IInventoryItemBalancingData>(),
                balancing.GetBalancingDataProvider<BasicItemBalancingData>(), balancing.GetBalancingDataProvider<ContainerItemBalancingData>(),
                balancing.GetBalancingDataProvider<FlockerBalancingData>(), balancing.GetBalancingDataProvider<QuestItemBalancingData>(),
                balancing.GetBalancingDataProvider<FlockerPartItemBalancingData>(), balancing.GetBalancingDataProvider<NonStackableItemBalancingData>(),
                balancing.GetBalancingDataProvider<GenericLevelProgressionBalancingData>(), balancing.GetBalancingDataProvider<TimerBalancingData>(),
                balancing.GetBalancingDataProvider<NpcItemBalancingData>(), logger.Log, logger.Error);
            Requirements = new RequirementService().InitializeRequirementOperations(Inventory, logger, Timing, Values, balancing);
            Loot = new LootServiceImpl().InitializeLootService(new Random(), balancing.GetBalancingDataProvider<LootBalancingData>(), balancing.GetBalancingDataProvider<IInventoryItemBalancingData>(),
                balancing.GetBalancingDataProvider<GenericLevelProgressionBalancingData>(), Inventory, Requirements, logger.Log, logger.Error);
            Quests = new QuestService().InitializeQuestService(Requirements, Loot, balancing.GetBalancingDataProvider<QuestLogBalancingData>(),
                balancing.GetBalancingDataProvider<QuestBalancingData>(), balancing.GetBalancingDataProvider<TaskBalancingData>());
            Shop = new ShopService().InitializeShopOfferService(balancing.GetBalancingDataProvider<ShopBalancingData>(), balancing.GetBalancingDataProvider<OfferBalancingData>(),
                Loot, Inventory, Requirements, logger);
            Logic = new ServerLogic(logger, Loot, Inventory, Requirements, Shop, Timing, Quests, Values, balancing);
            RegisterEndpoints();
        }

        public int Port { get; private set; }

        public string Url
        {
            get { return "http://127.0.0.1:" + Port + "/"; }
        }

        public void Start()
        {
            m_listener.Prefixes.Add(Url);
            m_listener.Start();
            Chat.Start();
            Task.Run(Listen);
        }

        public void Dispose()
        {
            if (m_listener.IsListening)
            {
                m_listener.Stop();
            }
            m_listener.Close();
            Chat.Dispose();
        }

        private async Task Listen()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext http;
                try
                {
                    http = await m_listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (!m_listener.IsListening)
                {
                    return;
                }
                _ = Task.Run(() => Serve(http));
            }
        }

        private void Serve(HttpListenerContext http)
        {
            int status;
            byte[] body;
            try
            {
                body = Answer(http.Request, out status);
            }
            catch (Exception e)
            {
                Logger.Error(GetType(), http.Request.HttpMethod + " " + http.Request.Url.AbsolutePath + " failed: " + e);
                status = 500;
                body = new byte[0];
            }
            Logger.ForceLog(GetType(), http.Request.HttpMethod + " " + http.Request.Url.AbsolutePath + " -> " + status);
            using (HttpListenerResponse response = http.Response)
            {
                response.StatusCode = status;
                // Each answer closes its connection: HttpListener here lost answers now and then on a
                // reused one (the client saw the response end early).
                response.KeepAlive = false;
                response.ContentType = "application/x-protobuf";
                // The client takes its time from this header: the server's clock (moved by --now).
                response.Headers.Set(HttpResponseHeader.Date, Timing.GetPresentTime().ToString("R"));
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
        }

        private byte[] Answer(HttpListenerRequest request, out int status)
        {
            string route = Route(request.Url.AbsolutePath);
            Endpoint endpoint;
            if (!m_endpoints.TryGetValue(request.HttpMethod.ToUpperInvariant() + " " + route, out endpoint))
            {
                status = route == "/" ? 200 : 404;
                return new byte[0];
            }

            byte[] data;
            using (var buffer = new MemoryStream())
            {
                Stream input = request.Headers["Content-Encoding"] == "gzip" ? new GZipStream(request.InputStream, CompressionMode.Decompress) : request.InputStream;
                input.CopyTo(buffer);
                data = buffer.ToArray();
            }

            TNTBaseResponse response = endpoint.NewResponse();
            lock (m_lock)
            {
                PlayerRecord record = null;
                TNTBaseRequest dto;
                if (!endpoint.Anonymous && !World.PlayersByToken.TryGetValue(request.Headers["accessToken"] ?? string.Empty, out record))
                {
                    response.OperationResult = RESTResultEnum.TokenExpired;
                }
                else if (endpoint.Handle == null)
                {
                    response.OperationResult = RESTResultEnum.DataNotFound;
                    Logger.Warn(GetType(), route + ": the server rules have no method for this endpoint");
                }
                else if ((dto = endpoint.Read(data)) == null || !dto.Validate())
                {
                    response.OperationResult = RESTResultEnum.MissingArgument;
                }
                else
                {
                    var context = new InMemoryServerContext(this, record ?? new PlayerRecord());
                    try
                    {
                        response = Run(endpoint, context, dto, response);
                        context.Record.Player = context.Player;
                    }
                    catch (Exception e)
                    {
                        Logger.Error(GetType(), route + ": the server rules failed: " + e);
                        response.OperationResult = RESTResultEnum.Unknown;
                    }
                    SaveState();
                }
            }
            status = endpoint.Handle == null && response.OperationResult == RESTResultEnum.DataNotFound ? 501 : StatusOf(response.OperationResult);
            return Serializer.SerializeToBytes<object>(response);
        }

        /// <summary>
        /// Runs the rule and takes its first answer: a whole response as it is, or a shared data
        /// object put into the response's payload property.
        /// </summary>
        private TNTBaseResponse Run(Endpoint endpoint, InMemoryServerContext context, TNTBaseRequest dto, TNTBaseResponse response)
        {
            bool answered = false;
            object answer = null;
            endpoint.Handle(context, dto, data =>
            {
                if (!answered)
                {
                    answered = true;
                    answer = data;
                }
            });
            if (!answered)
            {
                Logger.Error(GetType(), dto.GetType().Name + ": the server rules gave no answer");
                response.OperationResult = RESTResultEnum.Unknown;
                return response;
            }
            if (answer is TNTBaseResponse)
            {
                return (TNTBaseResponse)answer;
            }
            response.OperationResult = RESTResultEnum.Success;
            if (answer != null)
            {
                PropertyInfo payload = response.GetType().GetProperties().FirstOrDefault(p => p.CanWrite && p.PropertyType.IsInstanceOfType(answer));
                if (payload == null)
                {
                    throw new InvalidOperationException(response.GetType().Name + " has no place for " + answer.GetType().Name);
                }
                payload.SetValue(response, answer);
                response.OperationResult = ResultOf(answer as SharedDataBaseObject);
            }
            return response;
        }

        private RESTResultEnum ResultOf(SharedDataBaseObject data)
        {
            try
            {
                return data != null ? data.ServerLogicErrorToRestResult() : RESTResultEnum.Success;
            }
            catch (InvalidOperationException e)
            {
                Logger.Error(GetType(), e.Message);
                return RESTResultEnum.Unknown;
            }
        }

        private static int StatusOf(RESTResultEnum result)
        {
            switch (result)
            {
                case RESTResultEnum.Success:
                    return 200;
                case RESTResultEnum.SemanticError:
                case RESTResultEnum.DataNotFound:
                    return 422;
                case RESTResultEnum.MissingArgument:
                    return 400;
                case RESTResultEnum.TokenExpired:
                    return 401;
                case RESTResultEnum.TooManyRequests:
                    return 429;
                default:
                    return 500;
            }
        }

        /// <summary>
        /// "/api/v2/login", "api/v2/login" and "/login" all give "/login".
        /// </summary>
        private static string Route(string absolutePath)
        {
            string path = absolutePath.TrimStart('/');
            if (path.StartsWith("api/"))
            {
                int slash = path.IndexOf('/', 4);
                path = slash < 0 ? string.Empty : path.Substring(slash + 1);
            }
            return "/" + path.TrimEnd('/');
        }

        private void On<TReq, TRes>(HttpMethods method, string path, Action<InMemoryServerContext, TReq, Action<object>> handle)
            where TReq : TNTBaseRequest, new()
            where TRes : TNTBaseResponse, new()
        {
            m_endpoints.Add(method.ToString().ToUpperInvariant() + " " + path, new Endpoint
            {
                Anonymous = typeof(TReq) == typeof(LoginRequestDTO),
                Read = data => data.Length == 0 ? new TReq() : Serializer.DeserializeFromBytes<TReq>(data),
                NewResponse = () => new TRes(),
                Handle = handle == null ? null : (Action<InMemoryServerContext, TNTBaseRequest, Action<object>>)((c, q, done) => handle(c, (TReq)q, done))
            });
        }

        /// <summary>
        /// An endpoint the client calls and 003 has no rule for: answered with an error.
        /// </summary>
        private void Missing<TReq, TRes>(HttpMethods method, string path)
            where TReq : TNTBaseRequest, new()
            where TRes : TNTBaseResponse, new()
        {
            On<TReq, TRes>(method, path, null);
        }

        /// <summary>
        /// First login of an id makes a new player with 003's CreateNewPlayer; a later one runs
        /// UpdateAndRepairExistingPlayer on the one kept. Each login issues a new token and ends the
        /// old one. The sign-in token the login carries cannot be checked against the sign-in
        /// service from here; it only has to be there. The answer names the chat server (Chat)
        /// and its global room.
        /// </summary>
        private void Login(LoginRequestDTO request, Action<object> done)
        {
            var response = new LoginResponseDTO();
            if (string.IsNullOrEmpty(request.CytavikId) || string.IsNullOrEmpty(request.CytavikAccessToken))
            {
                response.OperationResult = RESTResultEnum.MissingArgument;
                response.Error = "The login names no player or carries no sign-in token";
                done(response);
                return;
            }

            PlayerRecord record;
            bool known = World.Players.TryGetValue(request.CytavikId, out record);
            var context = new InMemoryServerContext(this, known ? record : new PlayerRecord { SocialId = request.CytavikId });
            if (known)
            {
                Logic.ServerLogicPlayer.UpdateAndRepairExistingPlayer(context, request.TimeZoneInfo, player => { });
                World.PlayersByToken.Remove(record.Token);
            }
            else
            {
                Logic.ServerLogicPlayer.CreateNewPlayer(context, request.CytavikId, request.TimeZoneInfo, player => { });
                record = context.Record;
                World.Players[record.SocialId] = record;
            }
            record.Player = context.Player;
            record.Token = Guid.NewGuid().ToString("N");
            World.PlayersByToken[record.Token] = record;

            response.OperationResult = RESTResultEnum.Success;
            response.UserToken = record.Token;
            response.ServerVersion = typeof(GameServerHost).Assembly.GetName().Version.ToString();
            response.FetchPlayerSharedData = new FetchPlayerSharedDataObject { PlayerSharedDataObject = record.Player.Data };
            // The chat (Chat, on this machine): the player enters under its social id.
            response.JabberId = record.SocialId;
            response.JabberPassword = record.Token;
            response.JabberHost = "127.0.0.1";
            response.JabberPort = Chat.Port;
            response.JabberConferenceHost = ChatConferenceHost;
            response.JabberDomain = "127.0.0.1";
            response.GlobalChatRoomName = GlobalChatRoom;
            done(response);
        }

        /// <summary>
        /// The public data of the known players among the ids, each with its level.
        /// </summary>
        public List<PublicPlayerSharedDataObject> PublicPlayers(IEnumerable<string> socialIds)
        {
            var players = new List<PublicPlayerSharedDataObject>();
            foreach (string socialId in socialIds ?? new List<string>())
            {
                PlayerRecord record;
                if (socialId != null && World.Players.TryGetValue(socialId, out record))
                {
                    PublicPlayerSharedDataObject player = record.Player.PublicPlayer;
                    player.Level = record.Player.GetLevel(Inventory);
                    players.Add(player);
                }
            }
            return players;
        }
    }
}
