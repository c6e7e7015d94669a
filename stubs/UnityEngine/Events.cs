// Stands in for the game engine: events scripts raise and listen to (UnityEngine.Events).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	// Listeners are called in the order they were added; one removed during Invoke still hears this call.
	[Serializable]
	public abstract class UnityEventBase
	{
		/// <summary>
		/// Only listeners added in code are kept here; Unity also invokes persistent listeners
		/// serialized with the event, which this stub never has or calls.
		/// </summary>
		[NonSerialized] private List<Delegate> m_listeners;

		private List<Delegate> Listeners { get { return m_listeners ?? (m_listeners = new List<Delegate>()); } }

		protected void Add(Delegate listener) { if (listener != null) Listeners.Add(listener); }
		protected void Remove(Delegate listener) { Listeners.Remove(listener); }
		public void RemoveAllListeners() { Listeners.Clear(); }
		protected Delegate[] Snapshot() { return Listeners.ToArray(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }
		public void Invoke()
		{
			foreach (Delegate d in Snapshot()) ((UnityAction)d)();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void Invoke(T0 arg0)
		{
			foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
		}
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
		public void Invoke(T0 arg0, T1 arg1)
		{
			foreach (Delegate d in Snapshot()) ((UnityAction<T0, T1>)d)(arg0, arg1);
		}
	}
}
