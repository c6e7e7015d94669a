// Stands in for the game engine: scenes and their loading (UnityEngine.SceneManagement). A scene's objects
// are made by the host through EngineHost.SceneBuilder; a load takes effect at the start of the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		internal readonly SceneData m_data;

		internal Scene(SceneData data) { m_data = data; }

		public string name { get { return m_data == null ? null : m_data.name; } }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { EngineHost.QueueSceneLoad(sceneName, mode, null); }

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			AsyncOperation op = new AsyncOperation();
			EngineHost.QueueSceneLoad(sceneName, mode, op);
			return op;
		}

		// Destroys the scene's objects at once; false if no loaded scene has that name.
		public static bool UnloadScene(string sceneName)
		{
			SceneData data = EngineHost.s_scenes.Find(s => s.name == sceneName);
			if (data == null) return false;
			EngineHost.UnloadNow(data);
			return true;
		}
	}
}

namespace UnityEngine
{
	using UnityEngine.SceneManagement;

	internal sealed class SceneData
	{
		public readonly string name;
		public bool isLoaded;

		public SceneData(string name) { this.name = name; }
	}

	public static partial class EngineHost
	{
		internal static readonly List<SceneData> s_scenes = new List<SceneData>();
		internal static SceneData s_activeScene;
		internal static SceneData s_buildingScene;
		private static SceneData s_ddol = new SceneData("DontDestroyOnLoad") { isLoaded = true };
		private static readonly SceneData s_assets = new SceneData("");
		private static readonly List<KeyValuePair<string, KeyValuePair<LoadSceneMode, AsyncOperation>>> s_pendingLoads =
			new List<KeyValuePair<string, KeyValuePair<LoadSceneMode, AsyncOperation>>>();

		// Whether a scene load asked for (LoadScene/LoadSceneAsync) waits for the next frame to run.
		public static bool SceneLoadPending { get { return s_pendingLoads.Count > 0; } }

		private static SceneData NewScene(string name)
		{
			SceneData data = new SceneData(name) { isLoaded = true };
			s_scenes.Add(data);
			return data;
		}

		internal static SceneData SceneOf(GameObject go)
		{
			Transform t = go.m_transform;
			if ((object)t == null) return go.m_scene;
			while ((object)t.m_parent != null) t = t.m_parent;
			return t.m_gameObject.m_scene;
		}

		internal static List<GameObject> RootsOf(SceneData scene)
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in s_objects)
			{
				if (!go.m_destroyed && (object)go.m_transform.m_parent == null && go.m_scene == scene) roots.Add(go);
			}
			return roots;
		}

		internal static void KeepOnLoad(GameObject go)
		{
			if ((object)go.m_transform.m_parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.m_scene = s_ddol;
		}

		internal static void QueueSceneLoad(string name, LoadSceneMode mode, AsyncOperation op)
		{
			s_pendingLoads.Add(new KeyValuePair<string, KeyValuePair<LoadSceneMode, AsyncOperation>>(name, new KeyValuePair<LoadSceneMode, AsyncOperation>(mode, op)));
		}

		private static void ProcessSceneLoads()
		{
			while (s_pendingLoads.Count > 0)
			{
				var load = s_pendingLoads[0];
				s_pendingLoads.RemoveAt(0);
				LoadSceneNow(load.Key, load.Value.Key);
				// The operation finishes in the same step that builds the scene. Unity's
				// asynchronous load may instead run over several frames.
				if (load.Value.Value != null) load.Value.Value.Complete();
			}
		}

		// Single unloads every other scene first (DontDestroyOnLoad objects stay) and makes the new one active.
		private static void LoadSceneNow(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (SceneData s in s_scenes.ToArray()) UnloadNow(s);
			}
			SceneData data = NewScene(name);
			if (mode == LoadSceneMode.Single || s_activeScene == null || !s_activeScene.isLoaded) s_activeScene = data;
			SceneData previous = s_buildingScene;
			s_buildingScene = data;
			BeginBuild();
			try
			{
				Action<Scene> builder = SceneBuilder;
				if (builder != null) Run(() => builder(new Scene(data)));
			}
			finally
			{
				s_buildingScene = previous;
				EndBuild();
			}
		}

		internal static void UnloadNow(SceneData scene)
		{
			foreach (GameObject root in RootsOf(scene)) DestroyGameObject(root);
			scene.isLoaded = false;
			s_scenes.Remove(scene);
			if (s_activeScene == scene) s_activeScene = s_scenes.Count > 0 ? s_scenes[s_scenes.Count - 1] : null;
		}

		// The scene new objects go to; an untitled one if every scene was unloaded.
		private static SceneData CurrentScene()
		{
			if (s_buildingScene != null) return s_buildingScene;
			if (s_activeScene == null) s_activeScene = NewScene("");
			return s_activeScene;
		}
	}
}
