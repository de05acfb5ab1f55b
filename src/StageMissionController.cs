using UnityEngine;
using UnityEngine.UI;
using Dordevel;

/// <summary>
/// Mission stage: the missions of MissionList with their state; an open or completed one can be
/// chosen as the mission that Next starts, a locked one can't.
/// </summary>
public class StageMissionController : StageWindow
{
	[System.Serializable]
	public class Row
	{
		public Text name;
		public Text descr;
		public Text objectives;
		public Text state;
		public Image icon;
		public GameObject selected;
	}

	public Row[] rows;

	public override void Init()
	{
		MissionList.SetDefaults();
		if (MissionList.GetState(Constants.currentScene) == MissionList.MissionState.Locked)
			Constants.currentScene = MissionList.FirstNotDone();
		Refresh();
	}

	public override void Refresh()
	{
		for (int i = 0; i < rows.Length && i < MissionList.GetCount(); i++)
		{
			Row row = rows[i];
			row.name.text = MissionList.GetName(i);
			row.descr.text = MissionList.GetDescr(i);
			int done = 0;
			for (int o = 0; o < MissionList.GetObjCount(i); o++)
			{
				if (MissionList.GetObjectiveComplete(i, o) == 1f)
					done++;
			}
			row.objectives.text = Localizator.s("mission_objective") + " " + done + "/" + MissionList.GetObjCount(i);
			switch (MissionList.GetState(i))
			{
			case MissionList.MissionState.Open:
				row.state.text = Localizator.s("mission_open");
				break;
			case MissionList.MissionState.Completed:
				row.state.text = Localizator.s("mission_done");
				break;
			default:
				row.state.text = Localizator.s("mission_locked");
				break;
			}
			row.icon.sprite = MissionList.GetIcon(i);
			row.icon.color = MissionList.GetState(i) == MissionList.MissionState.Locked ? Constants.DISABLED_COLOR : Color.white;
			row.selected.SetActive(i == Constants.currentScene);
		}
	}

	/// <summary>
	/// Chooses mission i (0-based); a locked mission is refused and false is returned.
	/// </summary>
	public bool Choose(int i)
	{
		if (i < 0 || i >= MissionList.GetCount())
			return false;

		SoundManager.Play("click");
		if (MissionList.GetState(i) == MissionList.MissionState.Locked)
			return false;

		Constants.currentScene = i;
		Refresh();
		return true;
	}
}
