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

	public void Show(GameObject target, Vector2 size, string hint, Direction direction, Action onClick = null, Action onHide = null)
	{
		this.target = target;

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
		gameObject.SetActive(false);
		target = null;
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
