// The player's taps (--tap Script.Method[#N][=value]), delivered once the world map is reached: each waits
// until the client is settled, calls on the N-th active instance (default the first) of the script (a
// MonoBehaviour type of 001, by simple name) the public handler a scene's button would call (a toggle's or
// slider's handler gets the value, converted to its parameter type), waits until the client is settled
// again and prints the game state and the UI states on the stack.
//
// Settled is read from the client's own state: no scene load pending in the engine, no request running
// (DIContainerWeb.IsRequestRunningOnServerSilent) and none queued, sent or answered and not yet handed on in
// the web client, no loading chain executing, and the UI root neither in a transition (or a switch, or a
// queued one, or between a screen's add and its end), nor loading a UI scene, nor locked in its base state
// (as the map is while it starts), nor holding back a tutorial trigger, no chat message queued in the chat
// handler, no map pickup's currency in flight, and no battle turn playing (a battle's game loop neither
// between the player's moves nor in auto battle); all of it for a little while on end, as the client's
// coroutines wait between their steps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PELVAVIO.Example
{
	internal static class Taps
	{
		// How long the client must stay settled to count as settled, and how long a tap may take to settle.
		private const double SettledFor = 1.0;
		private const double SettleLimit = 300.0;

		// Plays the taps in order: 0 when all were delivered, 1 when a script or handler was not found or the
		// client did not settle.
		public static int Play(List<string> taps)
		{
			if (!WaitSettled("the world map"))
			{
				return 1;
			}
			foreach (string tap in taps)
			{
				Dictionary<string, int> before = Inventory();
				string profileBefore = Profile();
				string error = Deliver(tap);
				if (error != null)
				{
					Program.Stamp("tap " + tap + ": " + error);
					return 1;
				}
				if (!WaitSettled("tap " + tap))
				{
					return 1;
				}
				Program.Stamp("tap " + tap + ": game state " + GameStateName() + ", screens " + Screens());
				Program.Stamp("tap " + tap + ": inventory " + InventoryChanges(before, Inventory()));
				if (Profile() != profileBefore)
				{
					Program.Stamp("tap " + tap + ": player " + Profile());
				}
				string battle = Battle();
				if (battle != null)
				{
					Program.Stamp("tap " + tap + ": battle " + battle);
				}
			}
			return 0;
		}

		// The client's inventory (DIContainer.Player): each item's total value by name.
		private static Dictionary<string, int> Inventory()
		{
			Dictionary<string, int> totals = new Dictionary<string, int>();
			if (DIContainer.Player == null || DIContainer.Player.Inventory == null)
			{
				return totals;
			}
			foreach (List<IInventoryItemSharedGameData> items in DIContainer.Player.Inventory.Items.Values)
			{
				foreach (IInventoryItemSharedGameData item in items)
				{
					int total;
					totals.TryGetValue(item.ItemBalancing.NameId, out total);
					totals[item.ItemBalancing.NameId] = total + item.ItemValue;
				}
			}
			return totals;
		}

		// A battle's state as the client holds it: the player's team's health, its flockers with a turn left and
		// each pig's health (by their numbers among the active instances, with where the main camera shows the
		// pig), or null out of a battle.
		private static string Battle()
		{
			CoreGamePlayBase core = MonoBehaviourRegistry.Instance != null ? MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>() : null;
			if (core == null || core.m_PlayerFlockerTeam == null)
			{
				return null;
			}
			List<string> flockers = new List<string>();
			int number = 0;
			foreach (Object o in Object.FindObjectsOfType(typeof(FlockerCharacterController)))
			{
				FlockerCharacterController flocker = (FlockerCharacterController)o;
				number++;
				if (flocker.TurnAvailable)
				{
					flockers.Add("#" + number + " " + flocker.BalancingData.NameId);
				}
			}
			List<string> pigs = new List<string>();
			number = 0;
			foreach (Object o in Object.FindObjectsOfType(typeof(PigCharacterController)))
			{
				PigCharacterController pig = (PigCharacterController)o;
				number++;
				pigs.Add("#" + number + " " + pig.GetBalancing().NameId + " " + pig.CurrentHealth + "/" + pig.ModifiedHealth +
				         (Camera.main == null ? "" : " at " + (Vector2)Camera.main.WorldToScreenPoint(pig.transform.position)));
			}
			return "team health " + core.m_PlayerFlockerTeam.Health + "/" + core.m_PlayerFlockerTeam.m_maxGroupHealth +
			       ", flockers to shoot " + (flockers.Count == 0 ? "none" : string.Join(", ", flockers)) +
			       ", pigs " + (pigs.Count == 0 ? "none" : string.Join(", ", pigs));
		}

		// The player's name and age as the client holds them.
		private static string Profile()
		{
			return DIContainer.Player == null ? null : "name " + DIContainer.Player.SocialEnvironment.Data.SocialPlayerName + ", age " + DIContainer.Player.Data.PlayerInputAge;
		}

		// What a tap changed in the inventory: "name +N (now M)" for each item whose total changed.
		private static string InventoryChanges(Dictionary<string, int> before, Dictionary<string, int> after)
		{
			List<string> changes = new List<string>();
			HashSet<string> names = new HashSet<string>(before.Keys);
			names.UnionWith(after.Keys);
			foreach (string name in names)
			{
				int was, now;
				before.TryGetValue(name, out was);
				after.TryGetValue(name, out now);
				if (was != now)
				{
					changes.Add(name + " " + (now - was).ToString("+0;-0", CultureInfo.InvariantCulture) + " (now " + now + ")");
				}
			}
			changes.Sort(StringComparer.Ordinal);
			return changes.Count == 0 ? "unchanged" : string.Join(", ", changes);
		}

		// A --pause among the taps: PausePrefix and the seconds.
		public const string PausePrefix = "--pause ";

		// A --wait among the taps: WaitPrefix and the seconds.
		public const string WaitPrefix = "--wait ";

		// Calls the handler the tap names (or pauses the app); the error, or null.
		private static string Deliver(string tap)
		{
			if (tap.StartsWith(PausePrefix, StringComparison.Ordinal))
			{
				double seconds;
				if (!double.TryParse(tap.Substring(PausePrefix.Length), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				{
					return "bad pause (--pause SECONDS)";
				}
				Pause(seconds);
				return null;
			}
			if (tap.StartsWith(WaitPrefix, StringComparison.Ordinal))
			{
				double seconds;
				if (!double.TryParse(tap.Substring(WaitPrefix.Length), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				{
					return "bad wait (--wait SECONDS)";
				}
				// The player looks on: frames run for that long (what a screen shows over time plays on).
				for (double end = Program.Now + seconds; Program.Now < end;)
				{
					Program.Frame();
				}
				return null;
			}
			if (tap.StartsWith(DragPrefix, StringComparison.Ordinal))
			{
				return Drag(tap.Substring(DragPrefix.Length));
			}
			string spec = tap;
			string value = null;
			int eq = spec.IndexOf('=');
			if (eq >= 0)
			{
				value = spec.Substring(eq + 1);
				spec = spec.Substring(0, eq);
			}
			int index = 1;
			int hash = spec.IndexOf('#');
			if (hash >= 0)
			{
				if (!int.TryParse(spec.Substring(hash + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out index) || index < 1)
				{
					return "bad instance number (Script.Method[#N][=value], N from 1)";
				}
				spec = spec.Substring(0, hash);
			}
			int dot = spec.IndexOf('.');
			if (dot <= 0 || dot == spec.Length - 1)
			{
				return "not of the form Script.Method[#N][=value]";
			}
			string scriptName = spec.Substring(0, dot);
			string methodName = spec.Substring(dot + 1);
			// Keyboard.Type=text: the player types text into the on-screen keyboard the client opened, and ends it.
			if (spec == "Keyboard.Type")
			{
				Program.Stamp("tap " + tap + ": typed into the open keyboard");
				return EngineHost.Type(value ?? string.Empty) ? null : "no keyboard is open";
			}

			MonoBehaviour script;
			string error = Instance(scriptName, index, out script);
			if (error != null)
			{
				return error;
			}

			MethodInfo method = Handler(script.GetType(), methodName, value != null);
			if (method == null)
			{
				return "script " + scriptName + " has no public handler " + methodName +
				       (value != null ? " taking one value" : " taking nothing");
			}
			ParameterInfo[] parameters = method.GetParameters();
			object[] arguments = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				arguments[i] = parameters[i].HasDefaultValue ? parameters[i].DefaultValue : null;
			}
			if (value != null)
			{
				Type parameterType = parameters[0].ParameterType;
				try
				{
					arguments[0] = Convert(value, parameterType);
				}
				catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException || e is InvalidCastException)
				{
					return "value " + value + " is not a " + parameterType.Name;
				}
			}

			Program.Stamp("tap " + tap + ": " + script.GetType().Name + "." + method.Name + " on " + script.name);
			try
			{
				method.Invoke(script, arguments);
			}
			catch (TargetInvocationException e)
			{
				// As the engine does with an exception thrown in a button's handler: logged, the game goes on.
				EngineHost.LogSink(LogType.Exception, e.InnerException.ToString());
			}
			return null;
		}

		// The N-th active instance (from 1) of the script; the error, or null.
		private static string Instance(string scriptName, int index, out MonoBehaviour script)
		{
			script = null;
			List<Type> types = ScriptTypes(scriptName);
			if (types.Count == 0)
			{
				return "no script " + scriptName + " in the client";
			}
			List<MonoBehaviour> instances = new List<MonoBehaviour>();
			foreach (Type type in types)
			{
				foreach (Object o in Object.FindObjectsOfType(type))
				{
					instances.Add((MonoBehaviour)o);
				}
			}
			if (instances.Count < index)
			{
				return "script " + scriptName + " has " + instances.Count + " active instance(s), not " + index;
			}
			script = instances[index - 1];
			return null;
		}

		// A --drag among the taps: DragPrefix and Script[#N]>Script[#M] (or Script[#N]>dx,dy).
		public const string DragPrefix = "--drag ";

		// The player's finger put down on the first script's object, moved onto the second's and lifted there
		// (EngineHost.Drag), each at its rect's centre as the interface camera shows it; the error, or null.
		// A script on an object of the world (no rect: a battle's character) is where the main camera shows
		// its object, and the finger is then held over frames (HeldDrag), as the battle's input reads it; the
		// second end may also be an offset in screen pixels from the first (dx,dy), the same object's twice
		// is a tap on it.
		private static string Drag(string spec)
		{
			string[] ends = spec.Split('>');
			if (ends.Length != 2)
			{
				return "not of the form Script[#N]>Script[#M]";
			}
			MonoBehaviour[] scripts = new MonoBehaviour[2];
			Vector2[] points = new Vector2[2];
			GameObject cameraObject = GameObject.FindGameObjectWithTag("UICamera");
			Camera camera = cameraObject == null ? null : cameraObject.GetComponent<Camera>();
			string[] offset = ends[1].Split(',');
			float dx, dy;
			if (offset.Length == 2 && float.TryParse(offset[0], NumberStyles.Float, CultureInfo.InvariantCulture, out dx) &&
			    float.TryParse(offset[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dy))
			{
				ends[1] = ends[0];
			}
			else
			{
				offset = null;
				dx = dy = 0f;
			}
			bool world = false;
			for (int i = 0; i < 2; i++)
			{
				string name = ends[i];
				int index = 1;
				int hash = name.IndexOf('#');
				if (hash >= 0)
				{
					if (!int.TryParse(name.Substring(hash + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out index) || index < 1)
					{
						return "bad instance number (Script[#N]>Script[#M], N from 1)";
					}
					name = name.Substring(0, hash);
				}
				string error = Instance(name, index, out scripts[i]);
				if (error != null)
				{
					return error;
				}
				Vector3[] corners = new Vector3[4];
				RectTransform rect = scripts[i].GetComponent<RectTransform>();
				if (rect == null)
				{
					if (Camera.main == null)
					{
						return name + " has no RectTransform and no main camera shows it";
					}
					world = true;
					points[i] = Camera.main.WorldToScreenPoint(scripts[i].transform.position);
					continue;
				}
				rect.GetWorldCorners(corners);
				Vector3 centre = (corners[0] + corners[2]) * 0.5f;
				points[i] = camera == null ? (Vector2)centre : (Vector2)camera.WorldToScreenPoint(centre);
			}
			points[1] += new Vector2(dx, dy);
			Program.Stamp("drag " + spec + ": " + scripts[0].name + " at " + points[0] + " onto " + (offset == null ? scripts[1].name + " at " : "") + points[1]);
			if (world)
			{
				HeldDrag(points[0], points[1]);
				return null;
			}
			EngineHost.Drag(scripts[0].gameObject, points[0], points[1], scripts[1].gameObject);
			return null;
		}

		// The finger held over frames (EngineHost.Touch): put down at from for a few frames, moved to to over
		// ten frames, held there a few frames and lifted; a tap when from and to are the same point.
		private static void HeldDrag(Vector2 from, Vector2 to)
		{
			EngineHost.Touch(from);
			for (int i = 0; i < 3; i++)
			{
				Program.Frame();
			}
			if (to != from)
			{
				for (int i = 1; i <= 10; i++)
				{
					EngineHost.Touch(Vector2.Lerp(from, to, i / 10f));
					Program.Frame();
				}
				for (int i = 0; i < 5; i++)
				{
					Program.Frame();
				}
			}
			EngineHost.Touch(null);
			Program.Frame();
		}

		// The app sent to the background and back, as the engine does on a phone: focus lost and paused on
		// every active object's scripts, no frames for that many seconds, then unpaused and focus back.
		private static void Pause(double seconds)
		{
			Program.Stamp("pause: the app in the background for " + seconds + " s");
			Broadcast("OnApplicationFocus", false);
			Broadcast("OnApplicationPause", true);
			System.Threading.Thread.Sleep(TimeSpan.FromSeconds(seconds));
			Program.Stamp("pause: the app back in the foreground");
			Broadcast("OnApplicationPause", false);
			Broadcast("OnApplicationFocus", true);
		}

		private static void Broadcast(string message, bool value)
		{
			HashSet<GameObject> objects = new HashSet<GameObject>();
			foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (objects.Add(script.gameObject))
				{
					script.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		// The MonoBehaviour types of 001 with that simple name.
		private static List<Type> ScriptTypes(string name)
		{
			List<Type> types = new List<Type>();
			foreach (Type type in typeof(MapUI).Assembly.GetTypes())
			{
				if (type.Name == name && typeof(MonoBehaviour).IsAssignableFrom(type))
				{
					types.Add(type);
				}
			}
			return types;
		}

		// The public instance method of that name taking nothing, or (with a value) one parameter; further
		// parameters with defaults (the handler's optional ones) keep them.
		private static MethodInfo Handler(Type type, string name, bool withValue)
		{
			MethodInfo best = null;
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
			{
				ParameterInfo[] parameters = method.GetParameters();
				int required = 0;
				while (required < parameters.Length && !parameters[required].HasDefaultValue)
				{
					required++;
				}
				int wanted = withValue ? 1 : 0;
				if (method.Name == name && required <= wanted && parameters.Length >= wanted &&
				    (best == null || parameters.Length < best.GetParameters().Length))
				{
					best = method;
				}
			}
			return best;
		}

		private static object Convert(string value, Type type)
		{
			if (type == typeof(string))
			{
				return value;
			}
			if (type.IsEnum)
			{
				return Enum.Parse(type, value, true);
			}
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		// Runs frames until the client has been settled for SettledFor seconds; false (said) after SettleLimit.
		private static bool WaitSettled(string after)
		{
			double start = Program.Now;
			double settledSince = -1;
			string busy = null;
			while (Program.Now - start < SettleLimit && !EngineHost.QuitRequested)
			{
				Program.Frame();
				busy = Busy();
				if (busy != null)
				{
					settledSince = -1;
				}
				else if (settledSince < 0)
				{
					settledSince = Program.Now;
				}
				else if (Program.Now - settledSince >= SettledFor)
				{
					return true;
				}
			}
			Program.Stamp("client not settled " + SettleLimit + " s after " + after + " (" + (busy ?? "quit") + "); game state " +
			              GameStateName() + ", screens " + Screens());
			return false;
		}

		// What keeps the client busy, or null when it is settled.
		private static string Busy()
		{
			if (EngineHost.SceneLoadPending)
			{
				return "scene load pending";
			}
			if (DIContainerWeb.IsRequestRunningOnServerSilent)
			{
				return "request running on the server";
			}
			string web = WebClientBusy();
			if (web != null)
			{
				return web;
			}
			foreach (LoadingChain chain in Object.FindObjectsOfType<LoadingChain>())
			{
				if (chain.IsExecuting)
				{
					return "loading chain executing";
				}
			}
			// The chat handler holds each message come from a room until it has its sender's profile (fetched
			// a second after an unknown sender's message came), and each game notification until its Update.
			foreach (ChatHandler chat in Object.FindObjectsOfType<ChatHandler>())
			{
				if (((ICollection)Host.Get(chat, "m_messageQueue")).Count > 0 || ((ICollection)Host.Get(chat, "m_gameNotificationQueue")).Count > 0)
				{
					return "chat messages queued";
				}
			}
			// A map pickup's currency is credited when its UI copy has flown to the currencies display.
			foreach (CurrencyMapItemDisplay pickup in Object.FindObjectsOfType<CurrencyMapItemDisplay>())
			{
				if ((Object)Host.Get(pickup, "m_itemAsset") != null)
				{
					return "map pickup flying";
				}
			}
			UIRoot uiRoot = MonoBehaviourRegistry.Instance != null ? MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>() : null;
			if (uiRoot != null)
			{
				if (uiRoot.IsInTransition() || uiRoot.SwitchRunning || uiRoot.m_TransitionQueue.Count > 0 || !string.IsNullOrEmpty(uiRoot.m_NextState))
				{
					return "UI transition";
				}
				if (uiRoot.IsInputLockedInBaseState && uiRoot.IsInBaseState())
				{
					return "input locked in the base state";
				}
				if (uiRoot.HasLoadingScene())
				{
					return "UI scene loading";
				}
				if (uiRoot.IsTutorialPending)
				{
					return "tutorial trigger pending";
				}
			}
			// A battle between the player's moves: the turn (or the auto battle) plays until the player
			// is asked again or the battle is over.
			CoreGamePlayBase core = MonoBehaviourRegistry.Instance != null ? MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>() : null;
			if (core != null && !(bool)Host.Get(core, "m_gameFinished") && (core.AutoBattleActive || core.State != GameLoopStates.WaitForPlayerInput))
			{
				return "battle turn running";
			}
			// A battle (or a wave) just over: its end plays (the outro, then the won or lost screen, or the
			// wave map until its next nodes are offered) before the player is asked again.
			if (core != null && (bool)Host.Get(core, "m_gameFinished"))
			{
				string top = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().CurrentState;
				if (top == "Combat" || (top == "WaveCombatMap" && !WaveNodeOffered()))
				{
					return "battle ending";
				}
			}
			// The AutoFight screen plays its fight until it opens the rewards (or returns to the map).
			if (uiRoot != null && uiRoot.CurrentState == "AutoFight")
			{
				return "auto fight playing";
			}
			return null;
		}

		// Whether the wave map offers a node to tap (its button made interactable).
		private static bool WaveNodeOffered()
		{
			foreach (WaveCombatMapNode node in Object.FindObjectsOfType<WaveCombatMapNode>())
			{
				if (((UnityEngine.UI.Button)Host.Get(node, "m_button")).interactable)
				{
					return true;
				}
			}
			return false;
		}

		// The web client's own queue: a request queued, on its way, or answered and not yet handed to its
		// listeners (read from the Chimera stand-in's fields; the client never needs them).
		private static string WebClientBusy()
		{
			FieldInfo field = typeof(DIContainerWeb).GetField("m_webServiceClient", BindingFlags.Static | BindingFlags.NonPublic);
			object client = field != null ? field.GetValue(null) : null;
			if (client == null)
			{
				return null;
			}
			if (Host.Get(client, "m_running") != null)
			{
				return "web request on its way";
			}
			ChimeraWS.Shared.WebService.DTO.IChDtos.IChDtoQueue queue = (ChimeraWS.Shared.WebService.DTO.IChDtos.IChDtoQueue)Host.Get(client, "m_queue");
			if (queue.Count > 0)
			{
				return "web request queued";
			}
			if (((ICollection)Host.Get(client, "m_finished")).Count > 0)
			{
				return "web answer not yet handed on";
			}
			return null;
		}

		private static string GameStateName()
		{
			return Scenes.Navigation != null ? Scenes.Navigation.CurrentGameState.ToString() : "(none)";
		}

		// The UI states on the stack, bottom first: the current one and, from each screen, the state it was
		// added over.
		public static string Screens()
		{
			UIRoot uiRoot = MonoBehaviourRegistry.Instance != null ? MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>() : null;
			if (uiRoot == null)
			{
				return "(no UI root)";
			}
			List<string> stack = new List<string>();
			string state = uiRoot.CurrentState;
			while (!string.IsNullOrEmpty(state) && !stack.Contains(state))
			{
				stack.Insert(0, state);
				UIChild child = uiRoot.GetUiChildForState(state);
				state = child != null ? Host.Get(child, "m_previousState") as string : null;
			}
			return stack.Count == 0 ? "(none)" : string.Join(" > ", stack);
		}
	}
}
