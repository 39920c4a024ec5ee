// Stand-in for the Unity engine (UnityEngine.EventSystems: event system, event data, drag handlers, EventTrigger),
// written for this project.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems;

public abstract class UIBehaviour : MonoBehaviour
{
	public virtual bool IsActive() => isActiveAndEnabled;
}

public class BaseEventData
{
	/// <summary>
	/// The event system is ignored here; Unity keeps it, so the event data can read and set that
	/// system's selected object.
	/// </summary>
	public BaseEventData(EventSystem eventSystem) { }
}

public class PointerEventData : BaseEventData
{
	public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	public Vector2 position;
	public GameObject pointerDrag;
}

public interface IEventSystemHandler { }
public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

// The first enabled one is current; it holds the selected object.
public class EventSystem : UIBehaviour
{
	static readonly List<EventSystem> systems = new();
	GameObject selected;

	public static EventSystem current => systems.Count > 0 ? systems[0] : null;
	public GameObject currentSelectedGameObject => selected;
	/// <summary>
	/// This only stores the object; Unity also sends a deselect event to the previous selection and
	/// a select event to the new one.
	/// </summary>
	public void SetSelectedGameObject(GameObject selected) => this.selected = selected;
	public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) => this.selected = selected;
	internal override void EngineEnable() => systems.Add(this);
	internal override void EngineDisable() => systems.Remove(this);
}

public enum EventTriggerType
{
	PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4, Drag = 5, Drop = 6, Scroll = 7,
	UpdateSelected = 8, Select = 9, Deselect = 10, Move = 11, InitializePotentialDrag = 12, BeginDrag = 13, EndDrag = 14,
	Submit = 15, Cancel = 16
}

public class EventTrigger : MonoBehaviour
{
	[Serializable]
	public class TriggerEvent : UnityEvent<BaseEventData>
	{
	}

	[Serializable]
	public class Entry
	{
		public EventTriggerType eventID = EventTriggerType.PointerClick;
		public TriggerEvent callback = new();
	}

	[SerializeField] List<Entry> m_Delegates;

	public List<Entry> triggers { get => m_Delegates ??= new List<Entry>(); set => m_Delegates = value; }
}
