/*
 * Tracks whether layer-8 colliders are inside this trigger box and shows a 10-second countdown
 * through the fight UI while they are outside. A repeating UpdateUI call every 0.5 s checks the
 * timer; once more than 10 s have passed, it deactivates the object, stops repeating and runs the
 * registered callback. Entering clears the message. Start sets the state to outside, so the
 * countdown runs from scene start until the first enter.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class GameAreaColliderController : MonoBehaviour
{
	/// <summary>
	/// Holds Time.time at the start or the last exit; the countdown is measured from it.
	/// </summary>
	float leaveAreaTime;
	bool isPlayerInMissionArea = true;
	System.Action onMissionAreaLeaved;

	private void Start()
	{
		isPlayerInMissionArea = false;
		leaveAreaTime = Time.time;
		// The method is found by its string name, so renaming UpdateUI breaks this silently. The
		// first call comes after 0.5 s.
		InvokeRepeating("UpdateUI", 0.5f, 0.5f);
	}

	void OnTriggerExit(Collider other)
	{
		// Only objects on layer 8 count; any other collider is ignored.
		if(other.gameObject.layer == 8)
		{
			isPlayerInMissionArea = false;
			leaveAreaTime = Time.time;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 8)
		{
			isPlayerInMissionArea = true;
			if (WorldManager.instance != null)
			{
				WorldManager.instance.fightUI.SetMessage(null);
			}
		}
	}

	void UpdateUI()
	{
		if (!isPlayerInMissionArea)
		{
			// For example, leaving at t = 20 shows "7" at t = 23 and ends at the first check after
			// t = 30, which is t = 30.5 on the 0.5 s cadence.
			if (Time.time - leaveAreaTime > 10)
			{
				// Deactivating and cancelling the repeat mean the callback runs at most once until
				// the object is re-enabled and Start schedules new checks.
				gameObject.SetActive(false);
				CancelInvoke();
				if (onMissionAreaLeaved != null)
				{
					onMissionAreaLeaved();
				}
				return;
			}
			if (WorldManager.instance != null)
			{
				WorldManager.instance.fightUI.SetMessage(Localizator.s("leave_area") + "\n" + Mathf.RoundToInt(10 - (Time.time - leaveAreaTime)).ToString());
			}
		}
	}

	/// <summary>
	/// Replaces any earlier callback instead of adding to it; null means nothing runs when time is
	/// up.
	/// </summary>
	public void SetOnMissionAreaLeaved(System.Action callback)
	{
		onMissionAreaLeaved = callback;
	}
}
