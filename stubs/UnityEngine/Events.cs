// Plain stand-in of the Unity engine, not Unity itself: UnityEvent and its listener delegates.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>
	/// An event whose listeners are added at run time and called in order by Invoke, after the ones a scene
	/// file holds (set in the editor), which RemoveAllListeners leaves, as in Unity.
	/// </summary>
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> listeners = new List<Delegate>();
		internal readonly List<Delegate> persistent = new List<Delegate>();

		public void RemoveAllListeners() { listeners.Clear(); }

		internal Delegate[] Snapshot() { return persistent.Concat(listeners).ToArray(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }

		/// <summary>The stand-in's own, not Unity's: a listener the scene file holds, added by a scene's setup script.</summary>
		public void AddPersistentListener(UnityAction call) { persistent.Add(call); }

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
