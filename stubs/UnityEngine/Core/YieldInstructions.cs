/* Stand-in for the engine's yield instructions: YieldInstruction, Coroutine, WaitForSeconds(Realtime), WaitForEndOfFrame, WaitForFixedUpdate, CustomYieldInstruction, WaitUntil, WaitWhile, AsyncOperation. */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal IEnumerator m_Root;
		internal string m_MethodName;
		internal bool m_Done;
		internal Coroutines.Wait m_Wait;
		internal float m_WaitUntil;
		internal int m_YieldFrame, m_YieldPhase;
		internal object m_WaitObject;
		internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float m_WaitUntil = -1f;
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting
		{
			get
			{
				if (m_WaitUntil < 0f) m_WaitUntil = Time.realtimeSinceStartup + waitTime;
				// The check ends the wait once real time is within Time.Epsilon of the deadline,
				// so the wait can finish slightly early. Unity's WaitForSecondsRealtime compares
				// against the deadline itself.
				bool wait = Time.realtimeSinceStartup < m_WaitUntil - Time.Epsilon;
				if (!wait) m_WaitUntil = -1f;
				return wait;
			}
		}
		public override void Reset() { m_WaitUntil = -1f; }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => !m_Predicate();
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => m_Predicate();
	}

	// Base of the asynchronous requests; Services/ subclasses it and calls Complete() when the work is done.
	public class AsyncOperation : YieldInstruction
	{
		Action<AsyncOperation> m_Completed;
		bool m_IsDone;
		public bool isDone => m_IsDone;
		public float progress { get; internal protected set; }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
		public event Action<AsyncOperation> completed
		{
			add { if (m_IsDone) value(this); else m_Completed += value; }
			remove { m_Completed -= value; }
		}
		protected internal virtual void Complete()
		{
			if (m_IsDone) return;
			m_IsDone = true;
			progress = 1f;
			Action<AsyncOperation> c = m_Completed;
			m_Completed = null;
			c?.Invoke(this);
		}
	}
}
