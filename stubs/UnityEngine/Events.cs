// Plain stand-in of the Unity engine, not Unity itself: UnityEvent and its listener delegates.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>
	/// An event whose listeners are added at run time and called in order by Invoke.
	/// </summary>
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> listeners = new List<Delegate>();

		public void RemoveAllListeners() { listeners.Clear(); }

		internal Delegate[] Snapshot() { return listeners.ToArray(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (Delegate d in Snapshot())
				((UnityAction)d)();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

		public void Invoke(T0 arg0)
		{
			foreach (Delegate d in Snapshot())
				((UnityAction<T0>)d)(arg0);
		}
	}
}
