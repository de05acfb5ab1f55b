using UnityEngine;

/// <summary>
/// A stage of the main menu: shown, it refreshes its rows from the saved state.
/// </summary>
public abstract class StageWindow : IWindow
{
	public abstract void Refresh();

	public override void Init()
	{
		Refresh();
	}

	public override void Show()
	{
		gameObject.SetActive(true);
		Refresh();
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
