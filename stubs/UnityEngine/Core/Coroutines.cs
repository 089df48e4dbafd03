/* Stand-in engine internals: the coroutine runner (nested enumerators, waits on seconds, frames, fixed update, end of frame, other coroutines, AsyncOperation) and Invoke timers. */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	internal static class Coroutines
	{
		internal enum Wait { None, Frame, Seconds, EndOfFrame, FixedUpdate, Child, Async }
		// Frame phases, in the order Host.Frame runs them; Outside is between frames.
		internal const int Outside = 100, PhaseStart = 1, PhaseFixed = 2, PhaseFixedWait = 3, PhaseUpdate = 4, PhaseResume = 5, PhaseInvoke = 6, PhaseLate = 7, PhaseEndOfFrame = 8, PhaseDestroy = 9;
		internal static int Phase = Outside;
		static readonly List<Coroutine> s_All = new List<Coroutine>();

		internal static bool CheckActive(MonoBehaviour owner)
		{
			if (owner.m_GameObject != null && owner.m_GameObject.activeInHierarchy && !owner.m_Destroyed) return true;
			Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
			return false;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!CheckActive(owner)) return null;
			var co = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = methodName };
			co.m_Stack.Push(routine);
			s_All.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.m_Wait = Wait.None;
			while (!co.m_Done)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool moved = false;
				if (!Lifecycle.Guard(() => moved = top.MoveNext())) { Finish(co); return; }
				if (co.m_Done) return;
				if (!moved)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = top.Current;
				co.m_YieldFrame = Time.frameCount;
				co.m_YieldPhase = Phase;
				co.m_WaitObject = y;
				switch (y)
				{
					case WaitForSeconds ws: co.m_Wait = Wait.Seconds; co.m_WaitUntil = Time.time + ws.m_Seconds; return;
					case WaitForEndOfFrame _: co.m_Wait = Wait.EndOfFrame; return;
					case WaitForFixedUpdate _: co.m_Wait = Wait.FixedUpdate; return;
					case Coroutine child:
						if (child.m_Done) continue;
						co.m_Wait = Wait.Child; child.m_Waiters.Add(co); return;
					case AsyncOperation _: co.m_Wait = Wait.Async; return;
					case IEnumerator nested: co.m_Stack.Push(nested); continue;
					default: co.m_Wait = Wait.Frame; return;
				}
			}
		}

		static void Finish(Coroutine co)
		{
			if (co.m_Done) return;
			co.m_Done = true;
			s_All.Remove(co);
			var waiters = co.m_Waiters.ToArray();
			co.m_Waiters.Clear();
			foreach (Coroutine w in waiters) if (!w.m_Done && w.m_Wait == Wait.Child) Step(w);
		}

		static bool After(Coroutine co, int phase) => Time.frameCount > co.m_YieldFrame || (Time.frameCount == co.m_YieldFrame && co.m_YieldPhase < phase);

		static bool Ready(Coroutine co, int phase)
		{
			switch (co.m_Wait)
			{
				case Wait.Frame: return phase == PhaseResume && Time.frameCount > co.m_YieldFrame;
				case Wait.Seconds: return phase == PhaseResume && Time.frameCount > co.m_YieldFrame && Time.time >= co.m_WaitUntil - Time.Epsilon;
				case Wait.Async: return phase == PhaseResume && Time.frameCount > co.m_YieldFrame && ((AsyncOperation)co.m_WaitObject).isDone;
				case Wait.EndOfFrame: return phase == PhaseEndOfFrame && After(co, phase);
				case Wait.FixedUpdate: return phase == PhaseFixedWait && After(co, phase);
				default: return false;
			}
		}

		// Resumes every coroutine whose wait is over in this phase.
		internal static void Run(int phase)
		{
			foreach (Coroutine co in s_All.ToArray())
				if (!co.m_Done && Ready(co, phase)) Step(co);
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return;
			foreach (Coroutine co in s_All.Where(c => c.m_Owner == owner && c.m_Root == routine).ToArray()) Finish(co);
		}
		/// <summary>
		/// The owner argument is ignored, so any behaviour can stop this coroutine here. In Unity,
		/// StopCoroutine with a Coroutine handle takes effect only on the MonoBehaviour that
		/// started it.
		/// </summary>
		internal static void Stop(MonoBehaviour owner, Coroutine routine) { if (routine != null) Finish(routine); }
		internal static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in s_All.Where(c => c.m_Owner == owner && c.m_MethodName != null && c.m_MethodName == methodName).ToArray()) Finish(co);
		}
		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_All.Where(c => c.m_Owner == owner).ToArray()) Finish(co);
		}
		internal static int Count(MonoBehaviour owner) => s_All.Count(c => c.m_Owner == owner);
		internal static void Reset() { s_All.Clear(); Phase = Outside; }
	}

	internal static class Invokes
	{
		sealed class Entry { public MonoBehaviour Owner; public string Name; public float Time; public float Repeat; }
		static readonly List<Entry> s_Entries = new List<Entry>();

		internal static void Add(MonoBehaviour owner, string name, float time, float repeat)
		{
			if (owner.m_Destroyed) return;
			s_Entries.Add(new Entry { Owner = owner, Name = name, Time = UnityEngine.Time.time + Math.Max(0f, time), Repeat = repeat });
		}
		internal static void Cancel(MonoBehaviour owner, string name) => s_Entries.RemoveAll(e => e.Owner == owner && (name == null || e.Name == name));
		internal static bool IsInvoking(MonoBehaviour owner, string name) => s_Entries.Any(e => e.Owner == owner && (name == null || e.Name == name));

		internal static void Run()
		{
			float now = UnityEngine.Time.time + UnityEngine.Time.Epsilon;
			foreach (Entry e in s_Entries.Where(x => x.Time <= now).OrderBy(x => x.Time).ToArray())
			{
				if (!s_Entries.Contains(e)) continue;
				if (!Object.IsAlive(e.Owner)) { s_Entries.Remove(e); continue; }
				if (e.Repeat > 0f) e.Time += e.Repeat; else s_Entries.Remove(e);
				var m = Messages.FindMethod(e.Owner.GetType(), e.Name, null, false, true);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Name + " couldn't be called."); continue; }
				Lifecycle.Guard(() => Messages.Call(e.Owner, m, null));
			}
		}
		internal static void Reset() => s_Entries.Clear();
	}
}
