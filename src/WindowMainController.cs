using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu that holds the three stages, their tabs and the next/back buttons. Each time it
/// opens it asks the GiftManager for the daily gift, one frame later so that the GiftManager has
/// started.
/// </summary>
public class WindowMainController : IWindow
{
	public static WindowMainController instance;

	public Text DebugText;

	private bool _giftPending;

	public override void Init()
	{
		instance = this;
	}

	public override void Show()
	{
		instance = this;
		if (!gameObject.activeSelf)
			_giftPending = true;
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

	void Update()
	{
		if (_giftPending)
		{
			_giftPending = false;
			if (GameController.instance != null && GameController.instance.gifts != null)
				GameController.instance.gifts.GetGift();
		}
	}
}
