/*
 * On-screen drag pad. A press or drag sets Direction to the pointer's offset from the pad centre,
 * scaled so 90% of half the pad height equals 1 and capped at length 1. PointObject moves to
 * match. Release or end of drag zeroes Direction and recentres the knob. isUse reports whether the
 * pad is held, and MechPhysics polls Direction and isUse each physics step. Start must run before
 * any pointer event, because it sets the centre, the scale and the camera.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PersMove : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
	float health = 1;
	float maxHealth = 1;
    bool moving;
    Vector2 pointStartPos;
    float maxDelta;
    RectTransform _baseRectTransform;
	Camera _camera;

	public bool isUse { get { return moving; } }

	bool lastUpdateMoving;
	public Vector2 Direction;

    public RectTransform PointObject;

	public bool UseKeyboard;

    public void Start()
    {
        _baseRectTransform = GetComponent<RectTransform>();
        PointObject.localPosition = _baseRectTransform.rect.center;
        pointStartPos = PointObject.localPosition;
        // For example, a pad 200 high gives a full-deflection distance of 90.
        maxDelta = _baseRectTransform.rect.height / 2 * 0.9f;
		_camera = Camera.main;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        moving = true;
        RefreshPosition(eventData.position);
    }

    public void OnDrag(PointerEventData eventData)
    {
        RefreshPosition(eventData.position);
    }

    /// <summary>
    /// End of drag and pointer up both reset, so whichever arrives first zeroes the input.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        moving = false;
        Direction = Vector3.zero;
        PointObject.localPosition = pointStartPos;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        moving = true;
        RefreshPosition(eventData.position);
    }

    void FixedUpdate()
    {

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        moving = false;
        Direction = Vector3.zero;
        PointObject.localPosition = pointStartPos;
    }

    void RefreshPosition(Vector3 newPosition)
    {
        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_baseRectTransform, newPosition, _camera, out localPoint);
        // For example, a pointer 135 to the right with scale 90 gives 1.5, which is then scaled
        // down to (1, 0).
        Direction = (localPoint - pointStartPos) / maxDelta;
        float delta = Direction.magnitude;

        if (delta > 1)
        {
            Direction.x = Direction.x / delta;
            Direction.y = Direction.y / delta;
        }

        RefreshPointer();
    }

    void RefreshPointer()
    {
        // The knob position is rebuilt from the capped Direction, so it never leaves the
        // full-deflection circle.
        PointObject.localPosition = (Direction * maxDelta +  pointStartPos);
    }
}
