// Stands in for the game engine: animation state machines (Animator). Nothing is animated: an Animator keeps
// its parameters and, per layer, a current state, and moves between states by the transitions the host
// describes on its RuntimeAnimatorController (one transition per layer per frame).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimatorControllerParameterType
	{
		Float = 1,
		Int = 3,
		Bool = 4,
		Trigger = 9
	}

	public class AnimatorControllerParameter
	{
		public string name { get; set; }
		public AnimatorControllerParameterType type { get; set; }
		public float defaultFloat { get; set; }
		public int defaultInt { get; set; }
		public bool defaultBool { get; set; }
		public int nameHash { get { return Animator.StringToHash(name); } }
	}

	public struct AnimatorStateInfo
	{
		internal string m_layer;
		internal string m_name;
		internal string m_tag;
		internal float m_length;
		internal float m_time;

		public bool IsName(string name) { return m_name != null && (name == m_name || name == m_layer + "." + m_name); }
		public bool IsTag(string tag) { return m_tag != null && m_tag == tag; }
		public int nameHash { get { return m_name == null ? 0 : Animator.StringToHash(m_layer + "." + m_name); } }
		public float length { get { return m_length; } }
		// A state of no length counts as played through.
		public float normalizedTime { get { return m_length > 0f ? m_time / m_length : (m_name == null ? 0f : 1f); } }
	}

	// The states and transitions of an animation state machine, described by the host (the stand-in's own
	// members: AddParameter, AddLayer, AddState, AddTransition, AddBehaviour).
	public class RuntimeAnimatorController : Object
	{
		internal readonly List<AnimatorControllerParameter> m_parameters = new List<AnimatorControllerParameter>();
		internal readonly List<Layer> m_layers = new List<Layer>();

		internal sealed class State
		{
			public string m_name;
			public string m_tag;
			public float m_length;
			public readonly List<StateMachineBehaviour> m_behaviours = new List<StateMachineBehaviour>();
		}

		internal sealed class Transition
		{
			public string m_from;
			public string m_to;
			public string[] m_conditions;
			public bool m_afterExit;
		}

		internal sealed class Layer
		{
			public string m_name;
			public string m_default;
			public readonly List<State> m_states = new List<State>();
			public readonly List<Transition> m_transitions = new List<Transition>();

			public State Find(string state) { return m_states.Find(s => s.m_name == state); }
		}

		public RuntimeAnimatorController AddParameter(string name, AnimatorControllerParameterType type, float defaultValue = 0f)
		{
			m_parameters.Add(new AnimatorControllerParameter
			{
				name = name,
				type = type,
				defaultFloat = defaultValue,
				defaultInt = (int)defaultValue,
				defaultBool = defaultValue != 0f
			});
			return this;
		}

		// The first state listed is where the layer starts.
		public RuntimeAnimatorController AddLayer(string name, params string[] states)
		{
			Layer layer = new Layer { m_name = name, m_default = states.Length > 0 ? states[0] : null };
			m_layers.Add(layer);
			foreach (string s in states) AddState(name, s);
			return this;
		}

		// length: seconds the state takes to play through (what exit-time transitions wait for).
		public RuntimeAnimatorController AddState(string layer, string state, float length = 0f, string tag = null)
		{
			Layer l = GetLayer(layer);
			State s = l.Find(state);
			if (s == null) l.m_states.Add(s = new State { m_name = state });
			s.m_length = length;
			s.m_tag = tag;
			if (l.m_default == null) l.m_default = state;
			return this;
		}

		// from null: from any state. Each condition names a trigger or a bool that must be set ("!name": a
		// bool that must be clear); afterExit: only once the state has played through.
		public RuntimeAnimatorController AddTransition(string layer, string from, string to, bool afterExit, params string[] conditions)
		{
			Layer l = GetLayer(layer);
			if (l.Find(to) == null) AddState(layer, to);
			l.m_transitions.Add(new Transition { m_from = from, m_to = to, m_afterExit = afterExit, m_conditions = conditions });
			return this;
		}

		public RuntimeAnimatorController AddBehaviour(string layer, string state, StateMachineBehaviour behaviour)
		{
			Layer l = GetLayer(layer);
			if (l.Find(state) == null) AddState(layer, state);
			l.Find(state).m_behaviours.Add(behaviour);
			return this;
		}

		private Layer GetLayer(string name)
		{
			Layer l = m_layers.Find(x => x.m_name == name);
			if (l == null) throw new ArgumentException("No layer " + name);
			return l;
		}
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour
	{
		[SerializeField] private RuntimeAnimatorController m_Controller;
		private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
		private readonly HashSet<string> m_triggers = new HashSet<string>();
		private string[] m_current = new string[0];
		private float[] m_time = new float[0];

		public float speed { get; set; } = 1f;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_Controller; }
			set
			{
				m_Controller = value;
				Rebind();
			}
		}

		public AnimatorControllerParameter[] parameters
		{
			get { return m_Controller == null ? new AnimatorControllerParameter[0] : m_Controller.m_parameters.ToArray(); }
		}

		public int layerCount { get { return m_Controller == null ? 0 : m_Controller.m_layers.Count; } }

		// Initialized once it has a controller and is active and enabled.
		public bool isInitialized { get { return m_Controller != null && isActiveAndEnabled; } }

		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name ?? "") h = (h ^ c) * 16777619;
			return (int)h;
		}

		// Back to the default state of every layer and the default parameter values.
		public void Rebind()
		{
			m_values.Clear();
			m_triggers.Clear();
			int n = layerCount;
			m_current = new string[n];
			m_time = new float[n];
			if (m_Controller == null) return;
			foreach (AnimatorControllerParameter p in m_Controller.m_parameters)
			{
				if (p.type == AnimatorControllerParameterType.Bool) m_values[p.name] = p.defaultBool;
				else if (p.type == AnimatorControllerParameterType.Int) m_values[p.name] = p.defaultInt;
				else if (p.type == AnimatorControllerParameterType.Float) m_values[p.name] = p.defaultFloat;
			}
			for (int i = 0; i < n; i++) m_current[i] = m_Controller.m_layers[i].m_default;
		}

		private void EnsureState()
		{
			if (m_current.Length != layerCount) Rebind();
		}

		/// <summary>
		/// A name the controller does not declare is still stored here and can then satisfy a
		/// transition condition; the engine warns that the parameter does not exist and stores
		/// nothing.
		/// </summary>
		public void SetTrigger(string name) { m_triggers.Add(name); }
		public void SetTrigger(int id) { SetTrigger(NameOf(id)); }
		public void ResetTrigger(string name) { m_triggers.Remove(name); }
		public void ResetTrigger(int id) { ResetTrigger(NameOf(id)); }
		public void SetBool(string name, bool value) { m_values[name] = value; }
		public void SetBool(int id, bool value) { SetBool(NameOf(id), value); }
		public bool GetBool(string name) { return m_values.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetInteger(string name, int value) { m_values[name] = value; }
		public int GetInteger(string name) { return m_values.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public void SetFloat(string name, float value) { m_values[name] = value; }
		/// <summary>
		/// dampTime and deltaTime are ignored and the value is set at once, whereas the engine
		/// moves the value toward it over dampTime.
		/// </summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { m_values[name] = value; }
		public float GetFloat(string name) { return m_values.TryGetValue(name, out object v) && v is float f ? f : 0f; }

		/// <summary>
		/// A hash that matches no parameter becomes its decimal text, so SetTrigger(id) or
		/// SetBool(id) then stores a value under that text instead of being dropped with a warning
		/// as in the engine.
		/// </summary>
		private string NameOf(int id)
		{
			if (m_Controller != null)
			{
				foreach (AnimatorControllerParameter p in m_Controller.m_parameters)
				{
					if (StringToHash(p.name) == id) return p.name;
				}
			}
			return id.ToString();
		}

		public int GetLayerIndex(string layerName)
		{
			return m_Controller == null ? -1 : m_Controller.m_layers.FindIndex(l => l.m_name == layerName);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			EnsureState();
			if (layerIndex < 0 || layerIndex >= m_current.Length || m_current[layerIndex] == null) return default(AnimatorStateInfo);
			return Info(layerIndex);
		}

		private AnimatorStateInfo Info(int layerIndex)
		{
			RuntimeAnimatorController.Layer layer = m_Controller.m_layers[layerIndex];
			RuntimeAnimatorController.State s = layer.Find(m_current[layerIndex]);
			return new AnimatorStateInfo
			{
				m_layer = layer.m_name,
				m_name = m_current[layerIndex],
				m_tag = s == null ? null : s.m_tag,
				m_length = s == null ? 0f : s.m_length,
				m_time = m_time[layerIndex]
			};
		}

		// Transitions take no time.
		public bool IsInTransition(int layerIndex) { return false; }

		public void Play(string stateName) { Play(stateName, -1); }

		/// <summary>
		/// The state is entered within this call: OnStateExit and OnStateEnter of the behaviours
		/// are run here and the layer's time restarts at 0, whereas in the engine the change shows
		/// only at the animator's next update.
		/// </summary>
		public void Play(string stateName, int layer)
		{
			EnsureState();
			for (int i = 0; i < m_current.Length; i++)
			{
				if ((layer < 0 || layer == i) && m_Controller.m_layers[i].Find(stateName) != null)
				{
					Enter(i, stateName);
					return;
				}
			}
		}

		// Advances the state machine by deltaTime, as a frame does.
		public void Update(float deltaTime) { Advance(deltaTime); }

		internal void Advance(float deltaTime)
		{
			EnsureState();
			for (int i = 0; i < m_current.Length; i++)
			{
				if (m_current[i] == null) continue;
				m_time[i] += deltaTime * speed;
				RuntimeAnimatorController.Layer layer = m_Controller.m_layers[i];
				RuntimeAnimatorController.State state = layer.Find(m_current[i]);
				bool played = state == null || m_time[i] >= state.m_length;
				foreach (RuntimeAnimatorController.Transition t in layer.m_transitions)
				{
					// An any-state transition (from null) is skipped when its target is already
					// the current state, so it never re-enters that state here; in the engine,
					// re-entry depends on the transition's Can Transition To Self setting.
					if (t.m_from != null ? t.m_from != m_current[i] : t.m_to == m_current[i]) continue;
					if (t.m_afterExit && !played) continue;
					if (!Holds(t.m_conditions)) continue;
					foreach (string c in t.m_conditions) m_triggers.Remove(c);
					Enter(i, t.m_to);
					break;
				}
			}
		}

		private bool Holds(string[] conditions)
		{
			foreach (string c in conditions)
			{
				if (c.StartsWith("!"))
				{
					if (GetBool(c.Substring(1))) return false;
				}
				else if (!m_triggers.Contains(c) && !GetBool(c)) return false;
			}
			return true;
		}

		private void Enter(int layerIndex, string stateName)
		{
			RuntimeAnimatorController.Layer layer = m_Controller.m_layers[layerIndex];
			RuntimeAnimatorController.State old = layer.Find(m_current[layerIndex]);
			if (old != null)
			{
				AnimatorStateInfo info = Info(layerIndex);
				foreach (StateMachineBehaviour b in old.m_behaviours) EngineHost.Run(() => b.OnStateExit(this, info, layerIndex));
			}
			m_current[layerIndex] = stateName;
			m_time[layerIndex] = 0f;
			RuntimeAnimatorController.State now = layer.Find(stateName);
			if (now != null)
			{
				AnimatorStateInfo info = Info(layerIndex);
				foreach (StateMachineBehaviour b in now.m_behaviours) EngineHost.Run(() => b.OnStateEnter(this, info, layerIndex));
			}
		}
	}
}
