// Stands in for the game server: the program that starts it, with its settings and balancing.
using System;
using System.IO;
using System.Threading;
using Chimera.Library.Components.DotNet.Services;
using Chimera.Library.Components.DotNet.Services.Serializer;
using Chimera.Library.Components.Interfaces;
using Chimera.Library.Components.Models;
using PELVAVIO.Shared.Models;
using PELVAVIO.Shared.vLatest.Logic;

namespace GameServer
{
    /// <summary>
    /// Settings, each from the command line or else the environment:
    ///   --port N        / GAMESERVER_PORT       port on 127.0.0.1 (default 5000)
    ///   --chat-port N   / GAMESERVER_CHAT_PORT  port on 127.0.0.1 of the chat server (ChatServer) the
    ///                                           login sends the client to (default: a free one)
    ///   --content DIR   / GAMESERVER_CONTENT    folder of *.bytes balancing containers (default:
    ///                                           the nearest 001_PELVAVIO/Content/SerializedBalancingData
    ///                                           above the working directory)
    ///   --verbose       / GAMESERVER_VERBOSE=1  also log the rules' info and debug lines
    ///   --now TIME      / GAMESERVER_NOW        the server's clock starts at this UTC time (e.g.
    ///                                           2090-12-31T23:58:00) and runs on from there
    ///   --state FILE    / GAMESERVER_STATE      keep the players in FILE: read at the start, written
    ///                                           after each request (default: in memory only)
    /// Runs until Ctrl+C.
    /// </summary>
    public static class Program
    {
        public const string ContentSubfolder = "001_PELVAVIO/Content/SerializedBalancingData";

        public static int Main(string[] args)
        {
            var logger = new ConsoleLogger { Verbose = Setting(args, "--verbose", "GAMESERVER_VERBOSE") != null };
            int port;
            if (!int.TryParse(Setting(args, "--port", "GAMESERVER_PORT") ?? "5000", out port))
            {
                Console.Error.WriteLine("The port must be a number");
                return 1;
            }
            int chatPort;
            if (!int.TryParse(Setting(args, "--chat-port", "GAMESERVER_CHAT_PORT") ?? "0", out chatPort))
            {
                Console.Error.WriteLine("The chat port must be a number");
                return 1;
            }
            string content = Setting(args, "--content", "GAMESERVER_CONTENT") ?? FindContentFolder(Directory.GetCurrentDirectory());

            using (var host = new GameServerHost(port, LoadBalancing(content, logger), logger))
            {
                string now = Setting(args, "--now", "GAMESERVER_NOW");
                if (now != null)
                {
                    ((ServerTimingService)host.Timing).Offset = DateTime.SpecifyKind(DateTime.Parse(now, System.Globalization.CultureInfo.InvariantCulture), DateTimeKind.Utc) - DateTime.UtcNow;
                }
                host.StateFile = Setting(args, "--state", "GAMESERVER_STATE");
                host.LoadState();
                host.Chat.Port = chatPort;
                host.Start();
                Console.WriteLine("Game server stand-in listening on " + host.Url + ", its chat server on 127.0.0.1:" + host.Chat.Port + " (Ctrl+C stops it)");
                using (var stop = new ManualResetEventSlim())
                {
                    Console.CancelKeyPress += (sender, e) =>
                    {
                        e.Cancel = true;
                        stop.Set();
                    };
                    stop.Wait();
                }
            }
            return 0;
        }

        /// <summary>
        /// Every *.bytes file in the folder is one SerializedBalancingDataContainer, read with 002's
        /// model like the lists inside it. A missing or empty folder gives empty balancing.
        /// </summary>
        public static BalancingDataService LoadBalancing(string folder, ILogger logger)
        {
            var balancing = new BalancingDataService();
            string[] files = folder != null && Directory.Exists(folder) ? Directory.GetFiles(folder, "*.bytes") : new string[0];
            if (files.Length == 0)
            {
                Console.WriteLine("No balancing found" + (folder != null ? " in " + folder : " (no " + ContentSubfolder + " above the working directory)")
                                  + ": starting with empty balancing");
                return balancing;
            }

            var serializer = new BinarySerializerProtoBufPrecompiledImpl(new Serialization()) { LogError = message => logger.Error(typeof(Program), message) };
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                SerializedBalancingDataContainer container = serializer.DeserializeFromBytes<SerializedBalancingDataContainer>(File.ReadAllBytes(file));
                if (container == null || container.AllBalancingData == null)
                {
                    logger.Error(typeof(Program), "Not a balancing container: " + file);
                    continue;
                }
                balancing.SetBalancingDataFromContainer(container, serializer);
                Console.WriteLine("Balancing " + Path.GetFileName(file) + ": " + container.AllBalancingData.Count + " types");
            }
            return balancing.AddInventoryItems();
        }

        public static string FindContentFolder(string directory)
        {
            for (DirectoryInfo dir = new DirectoryInfo(directory); dir != null; dir = dir.Parent)
            {
                string candidate = Path.Combine(dir.FullName, ContentSubfolder);
                if (Directory.Exists(candidate))
                {
                    return candidate;
                }
            }
            return null;
        }

        private static string Setting(string[] args, string option, string variable)
        {
            int index = Array.IndexOf(args, option);
            if (index >= 0)
            {
                return index + 1 < args.Length && !args[index + 1].StartsWith("--") ? args[index + 1] : string.Empty;
            }
            string value = Environment.GetEnvironmentVariable(variable);
            return string.IsNullOrEmpty(value) ? null : value;
        }
    }
}
