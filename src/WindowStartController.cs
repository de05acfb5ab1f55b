using UnityEngine;

/// <summary>
/// The title screen with the play and more-games buttons (they call GameController).
/// </summary>
public class WindowStartController : IWindow
{
	public override void Init()
	{
	}

	public override void Show()
	{
		gameObject.SetActive(true);
	}

	public override void Hide()
	{
		gameObject.SetActive(false);
	}

	public override void OnClose()
	{
		Hide();
	}
}
