/*
 * Touch joystick that turns a press or drag inside its background image into an input vector of
 * length at most 1. It moves and tilts the knob image and calls an optional change callback.
 * Horizontal and Vertical return the touch value when it is non-zero and otherwise fall back to
 * the Input axes, also calling the callback when those are non-zero; vertical is multiplied by
 * inverse. While target is non-zero, touch input is ignored; DronePhysics then steers toward that
 * point instead. Release recentres the knob.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI; 

public class VirtualJoystick : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler {
	Image bgImg;
	Image joystickImg;
	Vector3 inputVector;
	public Vector3 target = Vector3.zero;

	Vector2 size;
	public int inverse = 1;
	System.Action callback;

	void Start () {
		bgImg = GetComponent<Image> ();
		joystickImg = transform.GetChild (0).GetComponent<Image> ();
		size = GetComponent<RectTransform>().rect.size;
		// A non-zero stored preference gives 1, otherwise -1; with nothing stored the vertical
		// axis is flipped.
		inverse = PlayerPrefs.GetInt("inverse", 0) != 0 ? 1 : -1;
	}

	public void OnPointerDown(PointerEventData eventData) 
	{
		// Presses are ignored while a target is set, and so is dragging.
		if(target != Vector3.zero)
		{
			return;
		}

		OnDrag(eventData);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		inputVector = Vector3.zero;
		joystickImg.rectTransform.anchoredPosition = Vector3.zero;
		// Release is not gated by the target, so the knob is reset even while a target is set.
		joystickImg.transform.rotation = Quaternion.identity;
	}

	public void OnDrag(PointerEventData eventData)
	{
		if(target != Vector3.zero)
		{
			return;
		}

		Vector2 newVec;
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle (bgImg.rectTransform, eventData.position, eventData.pressEventCamera, out newVec)) 
		{
			// The local point is divided by the rect size and doubled, so a centred pivot maps
			// edge to edge as -1 to 1. For a 200-wide pad, a point 50 right gives 0.5, and 150
			// right gives 1.5, capped to 1.
			newVec.x /= size.x;
			newVec.y /= size.y;
			inputVector = new Vector3 (newVec.x * 2, newVec.y * 2, 0);
			inputVector = inputVector.magnitude > 1.0f ? inputVector.normalized : inputVector;
			// The knob travels a third of the pad size at full input; 0.5 on a 200-wide pad moves
			// it about 33.
			joystickImg.rectTransform.anchoredPosition = new Vector3 (inputVector.x * (size.x / 3), inputVector.y * (size.y / 3));
			// The knob tilts up to 30° opposite to the horizontal input.
			joystickImg.transform.rotation = Quaternion.Euler (0, 0, -inputVector.x * 30);
			if(callback != null)
			{
				callback();
			}
		}

	}

	public void SetTarget(Vector3 target)
	{
		this.target = target;
	}

	public void ResetTarget()
	{
		target = Vector3.zero;
	}

	public float Horizontal()
	{
		// Touch input wins whenever it is exactly non-zero; only then are the keyboard or gamepad
		// axes ignored.
		if(inputVector.x != 0)
		{
			return inputVector.x;
		}

		if(callback != null)
		{
			if(Input.GetAxis("Horizontal") != 0)
			{
				callback();
			}
		}

		return Input.GetAxis ("Horizontal");
	}

	public float Vertical()
	{
		if(inputVector.y != 0)
		{
			return inputVector.y * inverse;
		}

		if(callback != null)
		{
			if(Input.GetAxis ("Vertical") != 0)
			{
				callback();
			}
		}

		return Input.GetAxis ("Vertical") * inverse;
	}

	/// <summary>
	/// Replaces any earlier callback; null turns notifications off.
	/// </summary>
	public void SetOnChanged(System.Action callback)
	{
		this.callback = callback;
	}
}
