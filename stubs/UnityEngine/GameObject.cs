// Stands in for the game engine: scene objects (GameObject) and how their components are found.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal SceneData m_scene;
		internal bool m_building;
		private int m_layer;
		private string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, null) { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			EngineHost.RegisterGameObject(this);
			bool rect = components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0;
			m_transform = (Transform)EngineHost.CreateComponent(this, rect ? typeof(RectTransform) : typeof(Transform));
			m_components.Add(m_transform);
			if (components != null)
			{
				foreach (Type t in components)
				{
					if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
				}
			}
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }

		public int layer
		{
			get { return m_layer; }
			set
			{
				if (value < 0 || value > 31) throw new ArgumentException("A game object can only be in one layer. The layer needs to be in the range [0...31]");
				m_layer = value;
			}
		}

		/// <summary>
		/// Any string becomes the tag here, defined or not, and null becomes Untagged; Unity throws
		/// for a tag that is not defined in the project.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
		/// <summary>
		/// A tag that is not defined simply compares unequal here, where Unity also logs an error.
		/// </summary>
		public bool CompareTag(string tag) { return m_tag == tag; }

		public bool activeSelf { get { return m_activeSelf; } }

		// Active itself and all its parents, and in a loaded scene (an asset never is).
		public bool activeInHierarchy
		{
			get
			{
				if (m_destroyed) return false;
				for (Transform t = m_transform; (object)t != null; t = t.m_parent)
				{
					if (!t.m_gameObject.m_activeSelf) return false;
				}
				SceneData s = EngineHost.SceneOf(this);
				return s != null && s.isLoaded;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool before = activeInHierarchy;
			m_activeSelf = value;
			EngineHost.HierarchyActivityChanged(this, before);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return m_transform;
			if (componentType == typeof(RectTransform))
			{
				if (!(m_transform is RectTransform)) EngineHost.ReplaceTransform(this);
				return m_transform;
			}
			foreach (object attr in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				RequireComponent req = (RequireComponent)attr;
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
				{
					if (t != null && !t.IsAbstract && GetComponent(t) == null) AddComponent(t);
				}
			}
			Component c = EngineHost.CreateComponent(this, componentType);
			m_components.Add(c);
			EngineHost.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
			{
				if (c is T t && !c.m_destroyed) return t;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
			{
				if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
			{
				if (c.GetType().Name == type && !c.m_destroyed) return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			GetComponents(list);
			return list.ToArray();
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (Component c in m_components)
			{
				if (c is T t && !c.m_destroyed) results.Add(t);
			}
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in m_components)
			{
				if (type.IsInstanceOfType(c) && !c.m_destroyed) list.Add(c);
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (GameObject go in EngineHost.Subtree(this))
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				T t = go.GetComponent<T>();
				if (t != null) return t;
			}
			return default(T);
		}

		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			foreach (GameObject go in EngineHost.Subtree(this))
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			GetComponentsInChildren(includeInactive, list);
			return list.ToArray();
		}

		public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			foreach (GameObject go in EngineHost.Subtree(this))
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				foreach (Component c in go.m_components)
				{
					if (c is T t && !c.m_destroyed) results.Add(t);
				}
			}
		}

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in EngineHost.Subtree(this))
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				list.AddRange(go.GetComponents(type));
			}
			return list.ToArray();
		}

		public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }

		public T GetComponentInParent<T>(bool includeInactive)
		{
			for (Transform p = m_transform; (object)p != null; p = p.m_parent)
			{
				if (!includeInactive && !p.m_gameObject.activeInHierarchy) continue;
				T t = p.m_gameObject.GetComponent<T>();
				if (t != null) return t;
			}
			return default(T);
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform p = m_transform; (object)p != null; p = p.m_parent)
			{
				if (!p.m_gameObject.activeInHierarchy) continue;
				Component c = p.m_gameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			for (Transform p = m_transform; (object)p != null; p = p.m_parent)
			{
				if (!includeInactive && !p.m_gameObject.activeInHierarchy) continue;
				list.AddRange(p.m_gameObject.GetComponents<T>());
			}
			return list.ToArray();
		}

		// Calls the named method on every MonoBehaviour of this object.
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>
		/// Inactive objects still get the message in this stub; Unity does not send messages to
		/// inactive objects.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in m_components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.m_destroyed && EngineHost.SendMessageTo(mb, methodName, value)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// Active objects only; a name with '/' is a path from a root object.
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string rootName = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in EngineHost.LoadedGameObjects())
				{
					if ((object)go.m_transform.m_parent != null || go.name != rootName || !go.activeInHierarchy) continue;
					if (slash < 0) return go;
					Transform t = go.m_transform.Find(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in EngineHost.LoadedGameObjects())
			{
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineHost.LoadedGameObjects())
			{
				if (go.m_tag == tag && go.activeInHierarchy) return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in EngineHost.LoadedGameObjects())
			{
				if (go.m_tag == tag && go.activeInHierarchy) list.Add(go);
			}
			return list.ToArray();
		}
	}
}
