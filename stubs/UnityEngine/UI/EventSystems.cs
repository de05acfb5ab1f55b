// Stand-in for UnityEngine.EventSystems: handler interfaces, event data and EventTrigger; the host delivers the events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems;
public interface IEventSystemHandler { }
public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
public interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData eventData); }
public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }

public class UIBehaviour : MonoBehaviour
{
	public virtual bool IsActive() { return isActiveAndEnabled; }
}

public class EventSystem : UIBehaviour
{
	public static EventSystem current;
	public GameObject currentSelectedGameObject;
	public int pixelDragThreshold = 10;
	public bool sendNavigationEvents = true;

	public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
	public bool IsPointerOverGameObject() { return false; }
	public bool IsPointerOverGameObject(int pointerId) { return false; }
}

public abstract class AbstractEventData
{
	protected bool m_Used;
	public virtual void Reset() { m_Used = false; }
	public virtual void Use() { m_Used = true; }
	public virtual bool used { get { return m_Used; } }
}

public class BaseEventData : AbstractEventData
{
	private readonly EventSystem _eventSystem;

	public BaseEventData() { }
	public BaseEventData(EventSystem eventSystem) { _eventSystem = eventSystem; }

	public GameObject selectedObject { get; set; }
}

public class PointerEventData : BaseEventData
{
	public enum InputButton { Left = 0, Right = 1, Middle = 2 }
	public enum FramePressState { Pressed, Released, PressedAndReleased, NotChanged }

	public PointerEventData() { }
	public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

	public int pointerId { get; set; }
	public Vector2 position { get; set; }
	public Vector2 delta { get; set; }
	public Vector2 pressPosition { get; set; }
	public Vector2 scrollDelta { get; set; }
	public Camera pressEventCamera { get; set; }
	public Camera enterEventCamera { get; set; }
	public InputButton button { get; set; }
	public int clickCount { get; set; }
	public float clickTime { get; set; }
	public bool dragging { get; set; }
	public bool eligibleForClick { get; set; }
	public bool useDragThreshold { get; set; }
	public GameObject pointerEnter { get; set; }
	public GameObject pointerPress { get; set; }
	public GameObject rawPointerPress { get; set; }
	public GameObject pointerDrag { get; set; }
	public GameObject lastPress { get; set; }
	public List<GameObject> hovered = new List<GameObject>();

	public bool IsPointerMoving() { return delta.sqrMagnitude > 0f; }
	public bool IsScrolling() { return scrollDelta.sqrMagnitude > 0f; }

	public override string ToString()
	{
		return "<b>Position</b>: " + position + "\n<b>delta</b>: " + delta + "\n<b>pointerId</b>: " + pointerId;
	}
}

public enum EventTriggerType
{
	PointerEnter = 0,
	PointerExit = 1,
	PointerDown = 2,
	PointerUp = 3,
	PointerClick = 4,
	Drag = 5,
	Drop = 6,
	Scroll = 7,
	UpdateSelected = 8,
	Select = 9,
	Deselect = 10,
	Move = 11,
	InitializePotentialDrag = 12,
	BeginDrag = 13,
	EndDrag = 14,
	Submit = 15,
	Cancel = 16
}

public class EventTrigger : MonoBehaviour,
	IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler,
	IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler, IScrollHandler,
	IUpdateSelectedHandler, ISelectHandler, IDeselectHandler, ISubmitHandler, ICancelHandler
{
	public class TriggerEvent : UnityEvent<BaseEventData> { }

	public class Entry
	{
		public EventTriggerType eventID = EventTriggerType.PointerClick;
		public TriggerEvent callback = new TriggerEvent();
	}

	public List<Entry> triggers = new List<Entry>();

	public List<Entry> delegates { get { return triggers; } set { triggers = value; } }

	private void Execute(EventTriggerType id, BaseEventData eventData)
	{
		if (triggers == null) return;
		foreach (Entry entry in triggers.ToArray())
		{
			if (entry != null && entry.eventID == id && entry.callback != null) entry.callback.Invoke(eventData);
		}
	}

	public virtual void OnPointerEnter(PointerEventData eventData) { Execute(EventTriggerType.PointerEnter, eventData); }
	public virtual void OnPointerExit(PointerEventData eventData) { Execute(EventTriggerType.PointerExit, eventData); }
	public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
	public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
	public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
	public virtual void OnInitializePotentialDrag(PointerEventData eventData) { Execute(EventTriggerType.InitializePotentialDrag, eventData); }
	public virtual void OnBeginDrag(PointerEventData eventData) { Execute(EventTriggerType.BeginDrag, eventData); }
	public virtual void OnDrag(PointerEventData eventData) { Execute(EventTriggerType.Drag, eventData); }
	public virtual void OnEndDrag(PointerEventData eventData) { Execute(EventTriggerType.EndDrag, eventData); }
	public virtual void OnDrop(PointerEventData eventData) { Execute(EventTriggerType.Drop, eventData); }
	public virtual void OnScroll(PointerEventData eventData) { Execute(EventTriggerType.Scroll, eventData); }
	public virtual void OnUpdateSelected(BaseEventData eventData) { Execute(EventTriggerType.UpdateSelected, eventData); }
	public virtual void OnSelect(BaseEventData eventData) { Execute(EventTriggerType.Select, eventData); }
	public virtual void OnDeselect(BaseEventData eventData) { Execute(EventTriggerType.Deselect, eventData); }
	public virtual void OnSubmit(BaseEventData eventData) { Execute(EventTriggerType.Submit, eventData); }
	public virtual void OnCancel(BaseEventData eventData) { Execute(EventTriggerType.Cancel, eventData); }
}
