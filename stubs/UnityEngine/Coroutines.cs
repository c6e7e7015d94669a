// Stands in for the game engine: coroutines, what they can wait for, and Invoke by method name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_root;
		internal string m_methodName;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done;
		internal object m_wait;
		internal int m_waitFrame;
		internal EngineHost.Phase m_waitPhase;
		internal int m_waitFixedStep;
		internal double m_waitUntil;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		private readonly float m_seconds;
		private double m_until = -1;

		public WaitForSecondsRealtime(float time) { m_seconds = time; }

		public override bool keepWaiting
		{
			get
			{
				if (m_until < 0) m_until = Time.realtimeSinceStartup + m_seconds;
				if (Time.realtimeSinceStartup < m_until) return true;
				m_until = -1;
				return false;
			}
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		private readonly Func<bool> m_predicate;

		public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }

		public override bool keepWaiting { get { return !m_predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		private readonly Func<bool> m_predicate;

		public WaitWhile(Func<bool> predicate) { m_predicate = predicate; }

		public override bool keepWaiting { get { return m_predicate(); } }
	}

	/// <summary>
	/// Unlike Unity's AsyncOperation, this one has no completed event and no allowSceneActivation;
	/// Complete marks it done in one step.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_isDone;

		public bool isDone { get { return m_isDone; } }
		/// <summary>
		/// Only 0 or 1 here, unlike Unity, where progress rises while the operation runs and a
		/// scene load holds at 0.9 while activation is not allowed.
		/// </summary>
		public float progress { get { return m_isDone ? 1f : 0f; } }
		/// <summary>
		/// Kept but never read here, unlike Unity, where it sets the order in which queued
		/// asynchronous operations run.
		/// </summary>
		public int priority { get; set; }
		internal void Complete() { m_isDone = true; }
	}

	public static partial class EngineHost
	{
		private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		private static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();

		private sealed class InvokeEntry
		{
			public MonoBehaviour m_owner;
			public string m_methodName;
			public double m_due;
			public float m_repeatRate;
		}

		// Runs the routine at once up to its first yield.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (owner.m_destroyed || !owner.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_owner = owner, m_root = routine, m_methodName = methodName };
			co.m_stack.Push(routine);
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_owner == (object)owner && !co.m_done && which(co)) End(co);
			}
		}

		private static void End(Coroutine co)
		{
			co.m_done = true;
			s_coroutines.Remove(co);
		}

		// Moves the coroutine on until it yields something to wait for, or ends.
		private static void Step(Coroutine co)
		{
			while (!co.m_done)
			{
				IEnumerator top = co.m_stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					End(co);
					return;
				}
				if (co.m_done) return;
				if (!moved)
				{
					co.m_stack.Pop();
					if (co.m_stack.Count == 0)
					{
						End(co);
						ResumeWaitersOf(co);
						return;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					co.m_stack.Push(nested);
					continue;
				}
				if (y is Coroutine other && other.m_done) continue;
				co.m_wait = y;
				co.m_waitFrame = Time.frameCount;
				co.m_waitPhase = s_phase;
				co.m_waitFixedStep = s_fixedStep;
				if (y is WaitForSeconds wfs) co.m_waitUntil = Time.s_time + wfs.m_Seconds;
				return;
			}
		}

		private static void ResumeWaitersOf(Coroutine finished)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (!co.m_done && co.m_wait == (object)finished) Step(co);
			}
		}

		private static bool IsReady(Coroutine co, Phase phase)
		{
			object w = co.m_wait;
			if (w is Coroutine other) return other.m_done;
			if (w is AsyncOperation op) return op.isDone;
			if (w is WaitForEndOfFrame)
			{
				return phase == Phase.EndOfFrame && (Time.frameCount > co.m_waitFrame || co.m_waitPhase < Phase.EndOfFrame);
			}
			if (w is WaitForFixedUpdate) return phase == Phase.Fixed && s_fixedStep > co.m_waitFixedStep;
			if (phase != Phase.Update || Time.frameCount <= co.m_waitFrame) return false;
			if (w is WaitForSeconds) return Time.s_time >= co.m_waitUntil;
			if (w is CustomYieldInstruction custom)
			{
				bool keep = true;
				Run(() => keep = custom.keepWaiting);
				return !keep;
			}
			return true;
		}

		private static void ResumeCoroutines(Phase phase)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_done) continue;
				if (co.m_owner.m_destroyed || !co.m_owner.m_gameObject.activeInHierarchy)
				{
					End(co);
					continue;
				}
				if (IsReady(co, phase)) Step(co);
			}
		}

		// ---- Invoke / InvokeRepeating ----

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			s_invokes.Add(new InvokeEntry { m_owner = owner, m_methodName = methodName, m_due = Time.s_time + time, m_repeatRate = repeatRate });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string methodName)
		{
			s_invokes.RemoveAll(e => e.m_owner == (object)owner && (methodName == null || e.m_methodName == methodName));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string methodName)
		{
			return s_invokes.Exists(e => e.m_owner == (object)owner && (methodName == null || e.m_methodName == methodName));
		}

		private static void RunInvokes()
		{
			foreach (InvokeEntry e in s_invokes.ToArray())
			{
				if (e.m_due > Time.s_time || !s_invokes.Contains(e)) continue;
				if (e.m_repeatRate > 0f) e.m_due += e.m_repeatRate;
				else s_invokes.Remove(e);
				if (e.m_owner.m_destroyed)
				{
					s_invokes.Remove(e);
					continue;
				}
				CallByName(e.m_owner, e.m_methodName, null, out bool found);
				if (!found)
				{
					s_invokes.Remove(e);
					Debug.LogError("Trying to Invoke method: " + e.m_owner.GetType().Name + "." + e.m_methodName + " couldn't be called.");
				}
			}
		}
	}
}
