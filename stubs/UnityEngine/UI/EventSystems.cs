// Stand-in for UnityEngine.EventSystems: handler interfaces, event data and EventTrigger; the host delivers the events.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems;
/// <summary>
/// Declares the pointer handler interfaces and event data that the code uses. This EventSystem is
/// empty, and BaseEventData ignores its argument, so nothing here raycasts or dispatches events as
/// Unity does.
/// </summary>
public interface IEventSystemHandler { }
public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

public class EventSystem : MonoBehaviour { }

public class BaseEventData
{
	public BaseEventData(EventSystem eventSystem) { }
}

public class PointerEventData : BaseEventData
{
	public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

	public Vector2 position { get; set; }
	public Vector2 delta { get; set; }
	public Vector2 pressPosition { get; set; }
	public Camera pressEventCamera { get; set; }
}

public enum EventTriggerType
{
	PointerDown = 2,
	PointerUp = 3,
	PointerClick = 4,
	Drag = 5,
	BeginDrag = 13,
	EndDrag = 14
}

public class EventTrigger : MonoBehaviour
{
	public class TriggerEvent : UnityEvent<BaseEventData> { }

	public class Entry
	{
		public EventTriggerType eventID = EventTriggerType.PointerClick;
		public TriggerEvent callback = new TriggerEvent();
	}

	public List<Entry> triggers = new List<Entry>();
}
