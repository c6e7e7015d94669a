// Stands in for the game engine's player loop. This class is the stand-in's own: the host program
// (example/, tests) uses it to build scenes, run frames and send input; the client's scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		// Called while a scene loads (SceneManager.LoadScene/LoadSceneAsync): the host creates the scene's
		// objects here. Their Awake/OnEnable run when it returns, after all serialized fields are set.
		public static Action<Scene> SceneBuilder;

		// Where Debug output goes; by default the console.
		public static Action<LogType, string> LogSink = (type, message) =>
		{
			if (type == LogType.Log) Console.Out.WriteLine(message);
			else Console.Error.WriteLine(type + ": " + message);
		};

		// Folder of the PlayerPrefs file (Application.persistentDataPath).
		public static string PersistentDataPath
		{
			get { return s_persistentDataPath; }
			set
			{
				s_persistentDataPath = value;
				PlayerPrefs.Reload();
			}
		}

		private static string s_persistentDataPath = Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EngineStandIn");

		public static bool QuitRequested { get; internal set; }

		// Runs one frame whose length is the real time since the previous frame.
		public static void RunFrame()
		{
			double now = s_clock.Elapsed.TotalSeconds;
			float dt = s_lastFrameClock < 0 ? 0f : (float)(now - s_lastFrameClock);
			RunFrame(dt);
		}

		// Runs one frame of the given length (seconds of unscaled time): scene loads, Start, FixedUpdate steps,
		// Update, coroutines, Invoke, animators, LateUpdate, end-of-frame coroutines, destruction.
		public static void RunFrame(float deltaTime)
		{
			s_lastFrameClock = s_clock.Elapsed.TotalSeconds;
			deltaTime = Math.Max(0f, Math.Min(deltaTime, Time.maximumDeltaTime));
			Time.s_frameCount++;
			Time.s_unscaledDeltaTime = deltaTime;
			Time.s_deltaTime = deltaTime * Time.timeScale;
			Time.s_time += Time.s_deltaTime;

			s_phase = Phase.Start;
			ProcessSceneLoads();
			RunStarts();

			s_phase = Phase.Fixed;
			while (Time.fixedDeltaTime > 0f && Time.s_fixedTime + Time.fixedDeltaTime <= Time.s_time)
			{
				Time.s_fixedTime += Time.fixedDeltaTime;
				Time.s_inFixedStep = true;
				s_fixedStep++;
				CallOnAll(m => m.FixedUpdate);
				ResumeCoroutines(Phase.Fixed);
				Time.s_inFixedStep = false;
			}

			s_phase = Phase.Update;
			CallOnAll(m => m.Update);
			ResumeCoroutines(Phase.Update);
			RunInvokes();
			foreach (Animator a in s_animators.ToArray())
			{
				if (!a.m_destroyed && a.isActiveAndEnabled) a.Advance(Time.deltaTime);
			}

			s_phase = Phase.Late;
			CallOnAll(m => m.LateUpdate);

			s_phase = Phase.EndOfFrame;
			ResumeCoroutines(Phase.EndOfFrame);
			RunDestroyQueue();
			s_objects.RemoveAll(o => o.m_destroyed);
			s_behaviours.RemoveAll(o => o.m_destroyed);
			s_animators.RemoveAll(o => o.m_destroyed);
			s_phase = Phase.Outside;
		}

		// An object kept out of every scene, like an asset: never active, for Instantiate and Resources.Load.
		// Children parented under it before they get components stay out of the scenes too.
		public static GameObject CreateAsset(string name)
		{
			SceneData previous = s_buildingScene;
			s_buildingScene = s_assets;
			try
			{
				return new GameObject(name);
			}
			finally
			{
				s_buildingScene = previous;
			}
		}

		// What Resources.Load returns for a path.
		public static void AddResource(string path, Object asset) { s_resources[path] = asset; }

		// Sends pointer down, up and click to the first object (target or a parent) that handles them,
		// as a tap on target does.
		public static bool Click(GameObject target)
		{
			PointerEventData data = new PointerEventData(EventSystem.current) { selectedObject = target };
			Dispatch<IPointerDownHandler>(target, h => h.OnPointerDown(data));
			Dispatch<IPointerUpHandler>(target, h => h.OnPointerUp(data));
			return Dispatch<IPointerClickHandler>(target, h => h.OnPointerClick(data));
		}

		// Calls the handler of type T on the first active object, from target up its parents, with one.
		public static bool Dispatch<T>(GameObject target, Action<T> call) where T : class, IEventSystemHandler
		{
			for (Transform t = target == null ? null : target.transform; (object)t != null; t = t.m_parent)
			{
				if (!t.m_gameObject.activeInHierarchy) return false;
				bool handled = false;
				foreach (Component c in t.m_gameObject.m_components.ToArray())
				{
					if (c is T handler && (!(c is Behaviour b) || b.enabled))
					{
						Run(() => call(handler));
						handled = true;
					}
				}
				if (handled) return true;
			}
			return false;
		}

		// A finger put down on source at from, moved to to and lifted there over target, as the event system
		// delivers it: pointer down and potential drag on source, begin drag and a drag at each of the steps,
		// drop on target, end drag, pointer up; meanwhile Input holds the finger (touches[0], mousePosition).
		public static void Drag(GameObject source, Vector2 from, Vector2 to, GameObject target, int steps = 2)
		{
			PointerEventData data = new PointerEventData(EventSystem.current) { selectedObject = source, position = from, pressPosition = from };
			Input.s_pointer = from;
			try
			{
				Dispatch<IPointerDownHandler>(source, h => h.OnPointerDown(data));
				Dispatch<IInitializePotentialDragHandler>(source, h => h.OnInitializePotentialDrag(data));
				data.dragging = true;
				Dispatch<IBeginDragHandler>(source, h => h.OnBeginDrag(data));
				for (int i = 1; i <= steps; i++)
				{
					Vector2 at = Vector2.Lerp(from, to, (float)i / steps);
					data.delta = at - data.position;
					data.position = at;
					Input.s_pointer = at;
					Dispatch<IDragHandler>(source, h => h.OnDrag(data));
				}
				data.delta = Vector2.zero;
				Dispatch<IDropHandler>(target, h => h.OnDrop(data));
				Dispatch<IEndDragHandler>(source, h => h.OnEndDrag(data));
				data.dragging = false;
				Dispatch<IPointerUpHandler>(source, h => h.OnPointerUp(data));
			}
			finally
			{
				Input.s_pointer = null;
			}
		}

		// The player's finger held on the screen at a point over the frames that follow (Input's touches[0],
		// mousePosition, mouse button 0), moved by calling again, lifted with null.
		public static void Touch(Vector2? at)
		{
			Input.s_pointer = at;
		}

		// Types text into the last keyboard opened and ends its input (done), as the player's typing and
		// the keyboard's done key do; false when no keyboard is open.
		public static bool Type(string text)
		{
			TouchScreenKeyboard keyboard = TouchScreenKeyboard.s_last;
			if (keyboard == null || keyboard.done || keyboard.wasCanceled)
			{
				return false;
			}
			keyboard.Type(text);
			return true;
		}

		// OnApplicationQuit on every script, then PlayerPrefs are written.
		public static void Shutdown()
		{
			CallOnAll(m => m.OnApplicationQuit, requireStarted: false);
			PlayerPrefs.Save();
		}

		// Forgets every object, scene, coroutine and timer, and restarts time: a fresh engine.
		public static void Reset()
		{
			s_objects.Clear();
			s_behaviours.Clear();
			s_animators.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroyQueue.Clear();
			s_startQueue.Clear();
			s_pendingLoads.Clear();
			s_buildingObjects.Clear();
			s_resources.Clear();
			s_suspend = 0;
			s_buildingScene = null;
			s_scenes.Clear();
			s_ddol = new SceneData("DontDestroyOnLoad") { isLoaded = true };
			s_activeScene = NewScene("");
			Time.ResetClock();
			PlayerPrefs.Reload();
			s_lastFrameClock = -1;
			QuitRequested = false;
			EventSystem.current = null;
			TouchScreenKeyboard.s_last = null;
		}

		// ---- engine internals ----

		static EngineHost() { s_activeScene = NewScene(""); }

		internal enum Phase { Start = 1, Fixed = 2, Update = 3, Late = 4, EndOfFrame = 5, Outside = 6 }

		internal static Phase s_phase = Phase.Outside;
		internal static int s_fixedStep;
		internal static GameObject s_constructingFor;
		private static readonly Stopwatch s_clock = Stopwatch.StartNew();
		private static double s_lastFrameClock = -1;

		private static readonly List<GameObject> s_objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		private static readonly List<Animator> s_animators = new List<Animator>();
		private static readonly List<MonoBehaviour> s_startQueue = new List<MonoBehaviour>();
		private static readonly List<KeyValuePair<Object, double>> s_destroyQueue = new List<KeyValuePair<Object, double>>();
		private static readonly List<GameObject> s_buildingObjects = new List<GameObject>();
		internal static readonly Dictionary<string, Object> s_resources = new Dictionary<string, Object>();
		private static int s_suspend;

		internal static double RealTime { get { return s_clock.Elapsed.TotalSeconds; } }

		internal static void Log(LogType type, string message)
		{
			Action<LogType, string> sink = LogSink;
			if (sink != null) sink(type, message);
		}

		// Runs a script callback; an exception is logged and the frame goes on, as in the engine.
		internal static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
			}
		}

		// ---- objects and components ----

		internal static void RegisterGameObject(GameObject go)
		{
			go.m_scene = CurrentScene();
			s_objects.Add(go);
			if (s_suspend > 0)
			{
				go.m_building = true;
				s_buildingObjects.Add(go);
			}
		}

		internal static Component CreateComponent(GameObject go, Type type)
		{
			GameObject previous = s_constructingFor;
			s_constructingFor = go;
			try
			{
				Component c = (Component)Activator.CreateInstance(type, true);
				c.m_gameObject = go;
				Cloner.InitSerializedDefaults(c);
				return c;
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException ?? e;
			}
			finally
			{
				s_constructingFor = previous;
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is Animator a) s_animators.Add(a);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			s_behaviours.Add(mb);
			GameObject go = c.m_gameObject;
			if (!go.m_building && go.activeInHierarchy) EnableBehaviour(mb);
		}

		// A GameObject created with a plain Transform gets a RectTransform in its place.
		internal static void ReplaceTransform(GameObject go)
		{
			Transform old = go.m_transform;
			RectTransform rt = (RectTransform)CreateComponent(go, typeof(RectTransform));
			rt.m_localPosition = old.m_localPosition;
			rt.m_localRotation = old.m_localRotation;
			rt.m_localScale = old.m_localScale;
			rt.m_parent = old.m_parent;
			if ((object)old.m_parent != null) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rt;
			foreach (Transform child in old.m_children)
			{
				child.m_parent = rt;
				rt.m_children.Add(child);
			}
			go.m_components[go.m_components.IndexOf(old)] = rt;
			go.m_transform = rt;
			old.m_destroyed = true;
		}

		// target and all below it, parents before children, in sibling order.
		internal static List<GameObject> Subtree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			Stack<Transform> stack = new Stack<Transform>();
			stack.Push(root.m_transform);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				list.Add(t.m_gameObject);
				for (int i = t.m_children.Count - 1; i >= 0; i--) stack.Push(t.m_children[i]);
			}
			return list;
		}

		internal static IEnumerable<GameObject> LoadedGameObjects()
		{
			foreach (GameObject go in s_objects.ToArray())
			{
				if (go.m_destroyed) continue;
				SceneData s = SceneOf(go);
				if (s != null && s.isLoaded) yield return go;
			}
		}

		internal static IEnumerable<Object> FindLoadedObjects(Type type)
		{
			foreach (GameObject go in LoadedGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go))
				{
					yield return go;
					continue;
				}
				foreach (Component c in go.m_components.ToArray())
				{
					if (!c.m_destroyed && type.IsInstanceOfType(c)) yield return c;
				}
			}
		}

		// ---- lifecycle ----

		// Scripts created meanwhile get Awake/OnEnable only when the outermost build ends.
		internal static void BeginBuild() { s_suspend++; }

		internal static void EndBuild()
		{
			if (--s_suspend > 0) return;
			List<GameObject> built = new List<GameObject>(s_buildingObjects);
			s_buildingObjects.Clear();
			foreach (GameObject go in built) go.m_building = false;
			foreach (GameObject go in built)
			{
				if (!go.m_destroyed && go.activeInHierarchy) EnableObject(go);
			}
		}

		// Called after activeSelf or the parent of go changed; before = its activeInHierarchy till then.
		internal static void HierarchyActivityChanged(GameObject go, bool before)
		{
			if (go.m_building) return;
			bool after = go.activeInHierarchy;
			if (before == after) return;
			foreach (GameObject g in Subtree(go))
			{
				if (g.m_building) continue;
				if (after)
				{
					if (g.activeInHierarchy) EnableObject(g);
				}
				else
				{
					DisableObject(g);
				}
			}
		}

		// An animator starts over from its default states when its object becomes active.
		private static void EnableObject(GameObject go)
		{
			foreach (Component c in go.m_components)
			{
				if (c is Animator a && a.m_enabled) a.Rebind();
			}
			foreach (Component c in go.m_components.ToArray())
			{
				if (!go.activeInHierarchy || go.m_destroyed) return;
				if (c is MonoBehaviour mb && !mb.m_destroyed) EnableBehaviour(mb);
			}
		}

		// Awake once, then OnEnable if enabled.
		private static void EnableBehaviour(MonoBehaviour mb)
		{
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				Call(mb, Messages.Of(mb.GetType()).Awake);
				if (mb.m_destroyed || !mb.m_gameObject.activeInHierarchy) return;
			}
			if (mb.m_enabled && !mb.m_enableCalled)
			{
				mb.m_enableCalled = true;
				Call(mb, Messages.Of(mb.GetType()).OnEnable);
				if (!mb.m_started && !mb.m_startQueued)
				{
					mb.m_startQueued = true;
					s_startQueue.Add(mb);
				}
			}
		}

		private static void DisableObject(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				StopCoroutines(mb, co => true);
				if (mb.m_enableCalled)
				{
					mb.m_enableCalled = false;
					Call(mb, Messages.Of(mb.GetType()).OnDisable);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b is Animator a && a.m_enabled && a.isActiveAndEnabled) a.Rebind();
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.m_gameObject == null || mb.m_gameObject.m_building || !mb.m_gameObject.activeInHierarchy) return;
			if (mb.m_enabled) EnableBehaviour(mb);
			else if (mb.m_enableCalled)
			{
				mb.m_enableCalled = false;
				Call(mb, Messages.Of(mb.GetType()).OnDisable);
			}
		}

		private static void RunStarts()
		{
			while (s_startQueue.Count > 0)
			{
				MonoBehaviour[] batch = s_startQueue.ToArray();
				s_startQueue.Clear();
				foreach (MonoBehaviour mb in batch)
				{
					mb.m_startQueued = false;
					if (mb.m_destroyed || mb.m_started || !mb.isActiveAndEnabled) continue;
					mb.m_started = true;
					Call(mb, Messages.Of(mb.GetType()).Start);
				}
			}
		}

		private static void CallOnAll(Func<Messages, MethodInfo> message, bool requireStarted = true)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (mb.m_destroyed || (requireStarted && !mb.m_started) || !mb.isActiveAndEnabled) continue;
				MethodInfo m = message(Messages.Of(mb.GetType()));
				if (m != null) Call(mb, m);
			}
		}

		private static void Call(Object target, MethodInfo m)
		{
			if (m == null) return;
			Run(() =>
			{
				object result = m.Invoke(target, null);
				if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, null);
			});
		}

		// Calls a method by name (no parameter, or one taking value); found tells whether it exists.
		internal static object CallByName(Object target, string methodName, object value, out bool found)
		{
			MethodInfo m = Messages.Find(target.GetType(), methodName, true);
			found = m != null;
			if (m == null) return null;
			object result = null;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			Run(() => result = m.Invoke(target, args));
			return result;
		}

		internal static bool SendMessageTo(Object target, string methodName, object value = null)
		{
			object result = CallByName(target, methodName, value, out bool found);
			if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, null);
			return found;
		}

		// ---- destruction ----

		internal static void QueueDestroy(Object obj, float delay)
		{
			s_destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.s_time + delay));
		}

		private static void RunDestroyQueue()
		{
			List<KeyValuePair<Object, double>> due = s_destroyQueue.FindAll(e => e.Value <= Time.s_time);
			s_destroyQueue.RemoveAll(e => e.Value <= Time.s_time);
			foreach (KeyValuePair<Object, double> e in due)
			{
				if (!e.Key.m_destroyed) DestroyNow(e.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component c) DestroyComponent(c);
			else
			{
				if (obj is ScriptableObject)
				{
					SendMessageTo(obj, "OnDisable");
					SendMessageTo(obj, "OnDestroy");
				}
				obj.m_destroyed = true;
			}
		}

		private static void DestroyGameObject(GameObject go)
		{
			if (go.m_destroyed) return;
			List<GameObject> tree = Subtree(go);
			foreach (GameObject g in tree) DisableObject(g);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_components.ToArray())
				{
					if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) Call(mb, Messages.Of(mb.GetType()).OnDestroy);
				}
			}
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_components) Forget(c);
				g.m_destroyed = true;
			}
			Transform p = go.m_transform.m_parent;
			if ((object)p != null) p.m_children.Remove(go.m_transform);
		}

		private static void DestroyComponent(Component c)
		{
			if (c.m_destroyed) return;
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb, co => true);
				if (mb.m_enableCalled)
				{
					mb.m_enableCalled = false;
					Call(mb, Messages.Of(mb.GetType()).OnDisable);
				}
				if (mb.m_awoken) Call(mb, Messages.Of(mb.GetType()).OnDestroy);
			}
			Forget(c);
			if (c.m_gameObject != null) c.m_gameObject.m_components.Remove(c);
		}

		private static void Forget(Component c)
		{
			c.m_destroyed = true;
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb, co => true);
				CancelInvokes(mb, null);
			}
		}

		// ---- reflection over script messages (Awake, Update, ...), cached per type ----

		private sealed class Messages
		{
			private static readonly Dictionary<Type, Messages> s_cache = new Dictionary<Type, Messages>();
			private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_byName = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

			public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit;

			public static Messages Of(Type type)
			{
				Messages m;
				if (s_cache.TryGetValue(type, out m)) return m;
				m = new Messages
				{
					Awake = Find(type, "Awake", false),
					OnEnable = Find(type, "OnEnable", false),
					Start = Find(type, "Start", false),
					FixedUpdate = Find(type, "FixedUpdate", false),
					Update = Find(type, "Update", false),
					LateUpdate = Find(type, "LateUpdate", false),
					OnDisable = Find(type, "OnDisable", false),
					OnDestroy = Find(type, "OnDestroy", false),
					OnApplicationQuit = Find(type, "OnApplicationQuit", false),
				};
				s_cache[type] = m;
				return m;
			}

			// The most derived instance method of that name, private ones of base classes included,
			// with no parameter (or, if oneParameterAllowed, with one).
			public static MethodInfo Find(Type type, string name, bool oneParameterAllowed)
			{
				KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name + (oneParameterAllowed ? "/1" : ""));
				MethodInfo found;
				if (s_byName.TryGetValue(key, out found)) return found;
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(flags))
					{
						if (m.Name != name || m.IsGenericMethodDefinition) continue;
						int n = m.GetParameters().Length;
						if (n == 0 || (oneParameterAllowed && n == 1))
						{
							found = m;
							break;
						}
					}
					if (found != null) break;
				}
				s_byName[key] = found;
				return found;
			}
		}
	}

	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}
}
