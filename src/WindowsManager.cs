/*
 * Drives the menu flow: windows and a three-step stage sequence (Hangar, Weapon, Mission) are
 * shown or hidden by matching each object's string form against an enum name. Stage moves go
 * through ShowStage; stepping past the last stage spends fuel, plays a one-time mission comic if
 * one is due, then starts the fight, while too little fuel logs an analytics event and opens the
 * fuel-out window. The current window and stage are static, so other code can read them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WindowsManager : BaseManager {

	public IWindow[] windows;
	public IWindow[] stages;
	public static Constants.Stage currentStage;
	public Comic[] MissionComics;

	/// <summary>
	/// -1 means no stage is selected; advancing from here lands on index 0, Hangar.
	/// </summary>
	private int currentStageId = -1;

	private Constants.Stage[] stagesList = { Constants.Stage.Hangar, Constants.Stage.Weapon, Constants.Stage.Mission };

	private void Awake() {
		foreach (var stage in stages) {
			stage.Init();
		}
		foreach (var window in windows) {
			window.Init();
		}
		// Stages are reset and Start is shown first, so a non-Start default window is opened over
		// that state and jumps straight to stage index 2, Mission.
		GoDefaultScreen();
		if (Constants.defaultWindow != Constants.Window.Start) {
			ShowWindow(Constants.defaultWindow);
			ShowStage(2);
			GameController.instance.ShowAd();
		}
		for (int i = 0; i < MissionComics.Length; i++) {
			MissionComics[i].gameObject.SetActive(false);
		}
	}

	public void GoDefaultScreen() {
		ShowStage(false, true);
		ShowWindow(Constants.Window.Start);
	}

	public void ShowWindow(Constants.Window window, bool popup = false) {
		currentWindow = window;
		// A window matches when its lower-cased string form contains the lower-cased enum name; a
		// popup shows only the first match and leaves the others as they are, otherwise every
		// match is shown and the rest hidden.
		for (var i = 0; i < windows.Length; i++) {
			if (popup) {
				if (windows[i].ToString().ToLower().Contains(window.ToString().ToLower())) {
					windows[i].Show();
					break;
				}
			} else {
				if (windows[i].ToString().ToLower().Contains(window.ToString().ToLower())) {
					windows[i].Show();
				} else {
					windows[i].Hide();
				}
			}
		}
	}

	public void ShowStage(bool nextStage = true, bool reset = false) {
		if (!reset) {
			var end = false;
			if (nextStage) {
				// From index 2, the last, another step sets end instead of advancing, so
				// currentStage stays Mission: -1 goes to 0, 1, 2, then end.
				if (currentStageId < stagesList.Length - 1) {
					currentStageId++;
				} else {
					end = true;
				}
				currentStage = stagesList[currentStageId];
			} else {
				// Going back from the first stage leaves the stages and returns to the Start
				// screen.
				if (currentStageId > 0) {
					currentStageId--;
					currentStage = stagesList[currentStageId];
				} else {
					GoDefaultScreen();
					return;
				}
			}
			if (end) {
				// With 5 fuel and a cost of 5 the mission still starts and leaves 0.
				if (PlayerInfo.Get(PlayerInfo.Param.CurrentFuel) - Constants.fuelToStart >= 0) {
					PlayerInfo.Add(PlayerInfo.Param.CurrentFuel, -Constants.fuelToStart);
					// The comic is skipped when this scene index has no comic or its PlayerPrefs
					// flag is already 1.
					if (MissionComics.Length <= Constants.currentScene || PlayerPrefs.GetInt("ComicMissionShowed" + Constants.currentScene, 0) == 1) {
						if (Constants.currentScene < MissionComics.Length) {
							MissionComics[Constants.currentScene].gameObject.SetActive(false);
						}
						currentWindow = Constants.Window.Game;
						GoFight("LoadScene");
					} else {
						MissionComics[Constants.currentScene].Init(() => {
							// The flag is written only when the comic calls back, just before the
							// fight loads.
							PlayerPrefs.SetInt("ComicMissionShowed" + Constants.currentScene, 1);
							currentWindow = Constants.Window.Game;
							GoFight("LoadScene");
						});
					}
				} else {
					Dictionary<string, object> eventValues = new Dictionary<string, object>();
					// Each mission's state is logged under its scene name, so missionScenes needs
					// at least GetCount() entries, all distinct, because Dictionary.Add throws on
					// a repeated key.
					for (int i = 0; i < MissionList.GetCount(); i++) {
						eventValues.Add(Constants.missionScenes[i], MissionList.GetState(i).ToString());
					}
					Analytics.LogEvent("fuel_end", eventValues);
					EndFuelWindow.Show();
					return;
				}
			}
		} else {
			currentStageId = -1;
			for (var i = 0; i < stages.Length; i++) {
				stages[i].Hide();
			}
			return;
		}
		// Also reached after a mission start, which shows the Mission stage again.
		for (var i = 0; i < stages.Length; i++) {
			if (stages[i].ToString().ToLower().Contains(currentStage.ToString().ToLower())) {
				stages[i].Show();
			} else {
				stages[i].Hide();
			}
		}
	}

	public void ShowStage(int stage) {
		var end = false;
		// Any index at or past the stage count, such as 3, starts the mission, and then the stage
		// panels are left as they are.
		if (stage < stagesList.Length) {
			currentStageId = stage;
			currentStage = stagesList[currentStageId];
		} else {
			end = true;
		}
		if (end) {
			if (PlayerInfo.Get(PlayerInfo.Param.CurrentFuel) >= Constants.fuelToStart) {
				PlayerInfo.Add(PlayerInfo.Param.CurrentFuel, -Constants.fuelToStart);
				if (MissionComics.Length <= Constants.currentScene || PlayerPrefs.GetInt("ComicMissionShowed" + Constants.currentScene, 0) == 1) {
					currentWindow = Constants.Window.Game;
					GoFight("LoadScene");
				} else {
					MissionComics[Constants.currentScene].Init(() => {
						PlayerPrefs.SetInt("ComicMissionShowed" + Constants.currentScene, 1);
						currentWindow = Constants.Window.Game;
						GoFight("LoadScene");
					});
				}
			} else {
				Dictionary<string, object> eventValues = new Dictionary<string, object>();
				for (int i = 0; i < MissionList.GetCount(); i++) {
					eventValues.Add(Constants.missionScenes[i], MissionList.GetState(i).ToString());
				}
				Analytics.LogEvent("fuel_end", eventValues);
				EndFuelWindow.Show();
				return;
			}
		} else {
			for (var i = 0; i < stages.Length; i++) {
				if (stages[i].ToString().ToLower().Contains(currentStage.ToString().ToLower())) {
					stages[i].Show();
				} else {
					stages[i].Hide();
				}
			}
		}
	}

	/// <summary>
	/// Stage moves set this to Game before the fight loads.
	/// </summary>
	public static Constants.Window currentWindow = Constants.Window.Start;

	public Constants.Window GetCurrentWindow() {
		return currentWindow;
	}

	public Constants.Stage GetCurrentStage() {
		return currentStage;
	}
}
