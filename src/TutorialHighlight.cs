using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Points at one control with a hint: the frame is sized and placed over the target, the arrow
/// comes from the given side. Hide removes it.
/// </summary>
public class TutorialHighlight : MonoBehaviour
{
	public enum Direction
	{
		FromTop,
		FromBottom,
		FromLeft,
		FromRight
	}

	public Text text;
	public Text pointer;
	public RectTransform frame;

	public GameObject target { get; private set; }
	public Direction direction { get; private set; }

	private Action _onClick;
	private Action _onHide;

	public void Show(GameObject target, Vector2 size, string hint, Direction direction, Action onClick = null, Action onHide = null)
	{
		this.target = target;
		this.direction = direction;
		_onClick = onClick;
		_onHide = onHide;

		if (text != null)
			text.text = hint;
		if (pointer != null)
			pointer.text = Arrow(direction) + " " + (target != null ? target.name : string.Empty);
		if (frame != null && target != null)
		{
			frame.position = target.transform.position;
			frame.localScale = new Vector3(size.x, size.y, 1f);
		}
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		bool wasShown = gameObject.activeSelf;
		gameObject.SetActive(false);
		target = null;
		Action onHide = _onHide;
		_onHide = null;
		_onClick = null;
		if (wasShown && onHide != null)
			onHide();
	}

	/// <summary>
	/// A tap on the highlight itself.
	/// </summary>
	public void Click()
	{
		if (_onClick != null)
			_onClick();
	}

	private static string Arrow(Direction direction)
	{
		switch (direction)
		{
		case Direction.FromTop: return "v";
		case Direction.FromBottom: return "^";
		case Direction.FromLeft: return ">";
		default: return "<";
		}
	}
}
