/*
 * Holds six missions with localized texts, icons and per-objective flags, and keeps each mission's
 * Open, Locked or Completed state in memory. Completion is saved in PlayerPrefs under the names in
 * Constants.missionScenes. Methods take 0-based indices that line up with missionScenes, while
 * Mission ids are 1-based. SetDefaults rebuilds unlocks and completed states from the saved flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MissionList {
	public enum MissionState
	{
		Open,
		Locked,
		Completed,
	}

	public class Mission
	{
		public int id;
		public string name;
		public string descr;
		public int objectivesCount;
		public Sprite icon;
		public List<string> objectives = new List<string>();
		public MissionState state = MissionState.Locked;
		public List<int> objectivesCompleted = new List<int>();

		/// <summary>
		/// Objective flags are loaded from keys of the form "{scene}_{objective}", where scene is
		/// missionScenes[id - 1]; missions 1 to 3 start Open and the rest start Locked.
		/// </summary>
		public Mission(int id, string icon, int objectivesCount)
		{
			this.id = id;
			this.name = Localizator.s("mission_name" + id);
			this.descr = Localizator.s("mission_descr" + id);
			this.objectivesCount = objectivesCount;

			for (int i = 0; i < objectivesCount; i++) {
				this.objectives.Add (Localizator.s ("mission_objective" + id + "_" + i));
				this.objectivesCompleted.Add ((int)PlayerInfo.Get (Constants.missionScenes [id - 1] + "_" + i));
			}

			this.icon = Resources.Load<Sprite>("UI/Missions/" + icon);

			if(id == 1 || id == 2 || id == 3)
				this.state = MissionState.Open;
		}
	}

	public static Mission[] items = new Mission[]
	{ 	//id, icon, count of objectives
		new Mission(1, "stocks_i", 1), 
		new Mission(2, "jeep_tower_i", 1), 
		new Mission(3, "oil_tanks_i", 1), 
		new Mission(4, "general_i", 1), 
		new Mission(5, "copter_i", 1), 
		new Mission(6, "trucks_i", 1) 
	};

	/// <summary>
	/// Index of the mission most recently marked complete, or -1 until one is.
	/// </summary>
	public static int LastComplete = -1;

	public static int GetCount() { return items.Length; }
	public static string GetName(int i) { return items[i].name; }
	public static int GetObjCount(int i) { return items[i].objectivesCount; }
	public static string GetDescr(int i) { return items[i].descr; }
	public static string GetObjective(int i, int o) { return items[i].objectives[o]; }
	public static Sprite GetIcon(int i) { return items[i].icon; }
	public static MissionState GetState(int i) { return items[i].state; }

	/// <summary>
	/// Completes every index whose scene name equals level, and an unknown name changes nothing.
	/// </summary>
	public static void SetComplete(string level)
	{
		for (int i = 0; i < Constants.missionScenes.Length; i++) {
			if (Constants.missionScenes [i].Equals (level))
				SetComplete (i); 
		}
	}

	public static void SetComplete(int level)
	{
		items[level].state = MissionState.Completed;
		PlayerInfo.Set(Constants.missionScenes[level], 1f);
		LastComplete = level;
	}

	public static void SetObjectiveComplete(int level, int obj)
	{
		items [level].objectivesCompleted [obj] = 1;

		PlayerInfo.Set(Constants.missionScenes[level] + "_" + obj, 1f);
	}

	/// <summary>
	/// Reads the saved flag, not the in-memory objectivesCompleted list.
	/// </summary>
	public static float GetObjectiveComplete(int level, int obj)
	{
		return PlayerInfo.Get (Constants.missionScenes [level] + "_" + obj);
	}

	public static void DeleteComplete(int level)
	{
		items[level].state = MissionState.Open;
		PlayerInfo.Set(Constants.missionScenes[level], 0f);
	}

	public static void SetDefaults()
	{
		// This first pass handles unlocks: completing index 0 or 1 opens index 2, index 2 opens 3
		// and 4, and index 3 or 4 opens 5.
		for (int i = 0; i < GetCount (); i++) 
		{
			if (i == 0 || i == 1)
			{
				if (PlayerInfo.Get (Constants.missionScenes [i]) == 1f) 
				{
					items [2].state = MissionState.Open;
				}
			}
			else if (i == 2) 
			{
				if (PlayerInfo.Get (Constants.missionScenes [i]) == 1f) 
				{
					items [3].state = MissionState.Open;
					items [4].state = MissionState.Open;
				}
			}
			else if (i == 3 || i == 4) 
			{
				if (PlayerInfo.Get (Constants.missionScenes [i]) == 1f) 
				{
					items [5].state = MissionState.Open;
				}
			}
		}

		// This runs after the unlock pass, so a completed mission that the pass just set to Open
		// still ends up Completed.
		for(int i = 0; i < GetCount(); i++)
		{
			if(PlayerInfo.Get(Constants.missionScenes[i]) == 1f)
			{
				items[i].state = MissionState.Completed;
			}
		}
	}

	/// <summary>
	/// The result starts at 5 and the scan begins at index 5, so with six missions the result is 5
	/// unless tutor requests 0.
	/// </summary>
	public static int LastOpened(bool tutor = false)
	{
		int last = 5;

		if (tutor)
			last = 0;
		else
		{
			for(int i = 5; i < GetCount(); i++)
			{
				if(items[i].state == MissionState.Open)
				{
					last = i;
					break;
				}
			}
		}

		return last;
	}

	/// <summary>
	/// Returns the first Open index, skipping Locked and Completed ones, or 0 if none is Open; for
	/// example, with 0 and 1 Completed and 2 Open, it returns 2.
	/// </summary>
	public static int FirstNotDone()
	{
		int first = 0;

		for(int i = 0; i < GetCount(); i++)
		{
			if(items[i].state == MissionState.Open)
			{
				first = i;
				break;
			}
		}

		return first;
	}
}
