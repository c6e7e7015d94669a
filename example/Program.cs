// The client example: plays the engine's part for 001's scripts, and no more. It makes the shipped assets
// reachable (Content; blank placeholders for the art the start's screens ask for: Art), builds the boot
// scene and every scene the client loads by name in code (Scenes), and runs frames through the engine
// stand-in until GameStateNavigation reaches the world map or the time limit passes, printing the client's
// log as it goes.
//
// The game server is the one CHIMERA_SERVER_URL names (start stubs/GameServer first); the assets are the
// files of 001_PELVAVIO/Content (or RCS_ASSETS_DIR).
//
//     dotnet run --project example -- [--seconds N] [--data DIR] [--boot island|combat] [--edit wavemap] [--tap Script.Method[#N][=value] ...]
//
// --seconds N: the time limit (default 120). --data DIR: the folder of the client's saved state (PlayerPrefs);
// by default a fresh folder under the system's temporary folder, so each run starts as a first start.
// --tap (repeatable): the player's taps, delivered in order once the world map is reached (Taps); --pause SECONDS
// among them: the app sent to the background for that long and back (Taps.Pause); --drag Script[#N]>Script[#M]
// among them: the player's finger dragged from one script's object onto another's (Taps.Drag).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using ChimeraWS.Shared.WebService.DTO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PELVAVIO.Example
{
	internal static class Program
	{
		private static readonly Stopwatch s_clock = new Stopwatch();

		private static int Main(string[] args)
		{
			double seconds = 120;
			string dataPath = null;
			List<string> taps = new List<string>();
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--seconds" && i + 1 < args.Length)
				{
					seconds = double.Parse(args[++i], CultureInfo.InvariantCulture);
				}
				else if (args[i] == "--data" && i + 1 < args.Length)
				{
					dataPath = args[++i];
				}
				else if (args[i] == "--tap" && i + 1 < args.Length)
				{
					taps.Add(args[++i]);
				}
				else if (args[i] == "--pause" && i + 1 < args.Length)
				{
					taps.Add(Taps.PausePrefix + args[++i]);
				}
				else if (args[i] == "--wait" && i + 1 < args.Length)
				{
					taps.Add(Taps.WaitPrefix + args[++i]);
				}
				else if (args[i] == "--drag" && i + 1 < args.Length)
				{
					taps.Add(Taps.DragPrefix + args[++i]);
				}
				else if ((args[i] == "--boot" && i + 1 < args.Length && Scenes.UseStarter(args[++i]))
				         || (args[i] == "--edit" && i + 1 < args.Length && Scenes.UseTool(args[++i])))
				{
				}
				else
				{
					Console.Error.WriteLine("usage: PELVAVIO.Example [--seconds N] [--data DIR] [--boot island|combat] [--edit wavemap] [--tap Script.Method[#N][=value] ...] [--pause SECONDS] [--wait SECONDS] [--drag Script[#N]>Script[#M]]");
					return 2;
				}
			}

			if (string.IsNullOrEmpty(ChWebServiceSettings.ServerUrl))
			{
				Console.Error.WriteLine("example: set " + ChWebServiceSettings.ServerUrlVariable +
				                        " to the game server stand-in, e.g. http://127.0.0.1:5000 (dotnet run --project stubs/GameServer -- --port 5000)");
				return 2;
			}

			if (dataPath == null)
			{
				dataPath = Path.Combine(Path.GetTempPath(), "PELVAVIO.Example");
				if (Directory.Exists(dataPath))
				{
					Directory.Delete(dataPath, true);
				}
			}
			Directory.CreateDirectory(dataPath);

			Console.Out.WriteLine("[example] game server: " + ChWebServiceSettings.ServerUrl);
			Console.Out.WriteLine("[example] content: " + (Content.Directory ?? "(none)"));
			Console.Out.WriteLine("[example] saved state: " + dataPath);

			s_clock.Start();
			EngineHost.PersistentDataPath = dataPath;
			Rcs.Session.DeviceDirectory = dataPath;
			EngineHost.LogSink = Print;
			List<string> balancing = Content.Register();
			foreach (string asset in balancing)
			{
				Console.Out.WriteLine("[example] balancing asset: " + asset);
			}
			Console.Out.WriteLine("[example] blank item sprites: " + Art.Register(Content.Directory, balancing));
			EngineHost.SceneBuilder = Scenes.Build;

			if (Scenes.Editing)
			{
				return Scenes.RunTool(dataPath, taps);
			}
			SceneManager.LoadScene(Scenes.Boot);
			return Run(seconds, taps);
		}

		private static GameState s_lastState = (GameState)(-1);
		private static string s_lastLoadingText;
		private static int s_frame;

		// Seconds since the start.
		internal static double Now
		{
			get { return s_clock.Elapsed.TotalSeconds; }
		}

		// Frames at up to 60 per second until the world map is reached or the time is up; then the taps.
		private static int Run(double seconds, List<string> taps)
		{
			while (s_clock.Elapsed.TotalSeconds < seconds && !EngineHost.QuitRequested)
			{
				Frame();
				GameState lastState = s_lastState;

				if (lastState == Scenes.StartState)
				{
					Stamp((lastState == GameState.Map ? "world map" : "game state " + lastState) + " reached after " + s_frame + " frames");
					if (taps.Count > 0)
					{
						int result = Taps.Play(taps);
						EngineHost.Shutdown();
						return result;
					}
					// A few more frames, so what the map starts is seen working, then the engine stops.
					for (int i = 0; i < 30; i++)
					{
						EngineHost.RunFrame();
						Thread.Sleep(16);
					}
					EngineHost.Shutdown();
					return 0;
				}
			}

			Stamp("time limit (" + seconds + " s) passed before the world map; game state: " + s_lastState);
			EngineHost.Shutdown();
			return 1;
		}

		// One frame, at up to 60 per second, printing the game state and the loading bar's text as they change.
		internal static void Frame()
		{
			double frameStart = s_clock.Elapsed.TotalSeconds;
			EngineHost.RunFrame();
			s_frame++;

			GameStateNavigation navigation = Scenes.Navigation;
			if (navigation != null && navigation.CurrentGameState != s_lastState)
			{
				s_lastState = navigation.CurrentGameState;
				Stamp("game state: " + s_lastState);
			}
			string loadingText = LoadingText();
			if (loadingText != null && loadingText != s_lastLoadingText)
			{
				s_lastLoadingText = loadingText;
				Stamp("loading bar: " + loadingText);
			}

			int wait = (int)((frameStart + 1.0 / 60.0 - s_clock.Elapsed.TotalSeconds) * 1000);
			if (wait > 0)
			{
				Thread.Sleep(wait);
			}
		}

		// What the loading bar shows (its progress label, or the error it shows), or null.
		private static string LoadingText()
		{
			LoadingBar bar = DIContainer.LoadingBar;
			if (bar == null)
			{
				return null;
			}
			foreach (string field in new[] { "m_ErrorWithActionLabel", "m_ErrorLabel", "m_InfoLabel" })
			{
				TMPro.TextMeshProUGUI label = Host.Get(bar, field) as TMPro.TextMeshProUGUI;
				if (label != null && label.gameObject.activeInHierarchy && !string.IsNullOrEmpty(label.text))
				{
					return label.text;
				}
			}
			return null;
		}

		private static void Print(LogType type, string message)
		{
			string line = Prefix() + (type == LogType.Log ? string.Empty : type + ": ") + message;
			if (type == LogType.Log)
			{
				Console.Out.WriteLine(line);
			}
			else
			{
				Console.Error.WriteLine(line);
			}
		}

		internal static void Stamp(string message)
		{
			Console.Out.WriteLine(Prefix() + "[example] " + message);
		}

		private static string Prefix()
		{
			return "[" + s_clock.Elapsed.TotalSeconds.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(7) + "s] ";
		}
	}
}
