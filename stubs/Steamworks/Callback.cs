/*
 * Stand-in for Steamworks.NET's Callback<T>: Create(handler) registers a handler for the callback
 * struct T. The stand-in client raises a callback synchronously from the call that causes it
 * (e.g. SteamUserStats.RequestCurrentStats raises UserStatsReceived_t); SteamAPI.RunCallbacks has
 * nothing left to deliver. Dispose/Unregister removes the handler.
 */
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public sealed class Callback<T> : IDisposable where T : struct
	{
		public delegate void DispatchDelegate(T param);

		static readonly List<Callback<T>> registered = new List<Callback<T>>();
		static Callback() { CallbackRegistry.Resets.Add(() => registered.Clear()); }

		DispatchDelegate func;

		public static Callback<T> Create(DispatchDelegate func) { return new Callback<T>(func); }

		public Callback(DispatchDelegate func, bool bGameServer = false) { Register(func); }

		public bool IsRegistered { get { return registered.Contains(this); } }

		public void Register(DispatchDelegate func)
		{
			if (func == null)
				throw new ArgumentNullException(nameof(func));
			this.func = func;
			if (!registered.Contains(this))
				registered.Add(this);
		}

		public void Unregister() { registered.Remove(this); }
		public void Dispose() { Unregister(); }

		internal static void Raise(T value)
		{
			foreach (Callback<T> cb in registered.ToArray())
				cb.func(value);
		}
	}

	static class CallbackRegistry
	{
		internal static readonly List<Action> Resets = new List<Action>();
		internal static void Raise<T>(T value) where T : struct { Callback<T>.Raise(value); }
	}
}
