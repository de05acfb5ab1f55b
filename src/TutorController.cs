using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The menu tutorial. Steps 1 to 5, kept in PlayerPrefs "tutor" (0 is a fresh start, step 1):
/// 1 play, 2 the hangar tab, 3 next to the weapons, 4 buy a pack of ammo, 5 next. Each step
/// highlights its control and moves on once the menu shows that it was used; GameController
/// ends the tutorial at step 5 and resets it on Back.
/// </summary>
public class TutorController : MonoBehaviour
{
	public static bool Active
	{
		get { return _instance != null && _instance.gameObject.activeSelf && _instance.currentTutor < _instance.maxTutor; }
	}

	private static TutorController _instance;

	public int currentTutor = 1;
	public int maxTutor = 6;

	public TutorialHighlight highlight;
	public GameObject playButton;
	public GameObject hangarTab;
	public GameObject nextButton;
	public GameObject buyButton;

	private int _shownStep = -1;

	public void Init()
	{
		_instance = this;
		currentTutor = Mathf.Max(1, PlayerPrefs.GetInt("tutor", 0));
		_shownStep = -1;
		if (currentTutor < maxTutor)
		{
			gameObject.SetActive(true);
			ShowStep();
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	public void Close(bool skipped = true)
	{
		if (skipped)
			Analytics.LogEvent("tutorial_skip", new Dictionary<string, object>() { { "Step", currentTutor } });
		if (highlight != null)
			highlight.Hide();
		_shownStep = -1;
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (currentTutor >= maxTutor)
		{
			Close(false);
			return;
		}
		if (StepDone())
		{
			currentTutor++;
			PlayerPrefs.SetInt("tutor", currentTutor);
			Analytics.LogEvent("tutorial_" + (currentTutor - 1));
		}
		if (_shownStep != currentTutor)
			ShowStep();
	}

	private bool StepDone()
	{
		switch (currentTutor)
		{
		case 1:
			return WindowsManager.currentWindow == Constants.Window.Main;
		case 2:
			return WindowsManager.currentWindow == Constants.Window.Main && WindowsManager.currentStage == Constants.Stage.Hangar;
		case 3:
			return WindowsManager.currentWindow == Constants.Window.Main && WindowsManager.currentStage == Constants.Stage.Weapon;
		case 4:
			for (int i = 1; i < (int)Constants.Weapons.None; i++)
			{
				if (PlayerInfo.GetWeaponAmmo((Constants.Weapons)i) > 0)
					return true;
			}
			return false;
		default:
			return false;
		}
	}

	private void ShowStep()
	{
		_shownStep = currentTutor;
		if (highlight == null)
			return;

		GameObject target = null;
		TutorialHighlight.Direction dir = TutorialHighlight.Direction.FromTop;
		switch (currentTutor)
		{
		case 1: target = playButton; dir = TutorialHighlight.Direction.FromBottom; break;
		case 2: target = hangarTab; break;
		case 3: target = nextButton; dir = TutorialHighlight.Direction.FromLeft; break;
		case 4: target = buyButton; dir = TutorialHighlight.Direction.FromRight; break;
		default: target = nextButton; dir = TutorialHighlight.Direction.FromLeft; break;
		}
		highlight.Show(target, new Vector2(1f, 1f), Localizator.s("tutor_step" + currentTutor), dir, null, null);
	}
}
