// Plain stand-in of the Unity engine, not Unity itself: the UI event system (pointer events come from
// the text commands of EngineLoop.Run, for a mouse only).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler : IEventSystemHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	/// <summary>Base of the UI components.</summary>
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	/// <summary>
	/// The UI input hub; <see cref="current"/> is the first enabled one. With event systems present but none
	/// enabled, the text commands are refused (the UI takes no input).
	/// </summary>
	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

		public static EventSystem current
		{
			get { return enabledSystems.Count > 0 ? enabledSystems[0] : null; }
			set
			{
				enabledSystems.Remove(value);
				if (value != null)
					enabledSystems.Insert(0, value);
			}
		}

		/// <summary>Whether the mouse pointer was last put on a UI object (by a pointer command naming one).</summary>
		public bool IsPointerOverGameObject() { return Input.overUI; }

		/// <summary>For a touch: there are none.</summary>
		public bool IsPointerOverGameObject(int pointerId) { return false; }

		void OnEnable() { enabledSystems.Add(this); }

		void OnDisable() { enabledSystems.Remove(this); }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { currentInputModule = eventSystem; }

		internal EventSystem currentInputModule { get; }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public GameObject pointerPress { get; set; }
	}

	public enum EventTriggerType
	{
		PointerDown = 2,
		PointerUp = 3,
		PointerClick = 4
	}

	/// <summary>
	/// Calls the callbacks of its entries for the pointer events it receives.
	/// </summary>
	public class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData>
		{
		}

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		List<Entry> entries = new List<Entry>();

		public List<Entry> triggers
		{
			get { return entries; }
			set { entries = value; }
		}

		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry entry in entries.ToArray())
				if (entry.eventID == id && entry.callback != null)
					entry.callback.Invoke(eventData);
		}

		public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
		public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
		public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
	}
}
