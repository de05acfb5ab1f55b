/*
 * Steps a tutorial by watching tutorialList: the current step is the first entry still alive, so
 * destroying that object advances the hint. CheckStep shows the matching hint and restarts
 * WorldManager's HideHint timer. Once every entry is gone it shows the done text and disables
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tutorial01Contoller : ITutorialContoller
{
	public List<GameObject> tutorialList = new List<GameObject>();
	public List<GameObject> hintTargets = new List<GameObject>();
	public List<string> hints = new List<string>();
	public GameObject skipButton;
	public float hintTime = 6f;

	private int _step = -1;

	public override void Init()
	{
		enabled = true;
		_step = -1;
		if (skipButton != null) skipButton.SetActive(true);
		CheckStep();
	}

	void Update()
	{
		if (WorldManager.IsReady() && Time.timeScale > 0 && !WorldManager.instance.isMissionComplete) CheckStep();
	}

	void CheckStep()
	{
		// Destroyed Unity objects compare equal to null, so -1 means every step is done.
		int step = tutorialList.FindIndex(x => x != null);
		if (step == _step) return;
		_step = step;

		var highlight = WorldManager.instance.fightUI.GetTutorial();
		WorldManager.instance.StopCoroutine("HideHint");
		highlight.Hide();
		highlight.Show(step < 0 ? null : hintTargets[step], new Vector2(0.6f, 0.6f),
			Localizator.s(step < 0 ? "tutor_fight_done" : hints[step]), TutorialHighlight.Direction.FromTop);
		WorldManager.instance.StartCoroutine("HideHint", hintTime);
		if (step < 0) enabled = false;
	}

	void OnDisable()
	{
		tutorialList.Clear();
		if (skipButton != null) skipButton.SetActive(false);
	}
}
