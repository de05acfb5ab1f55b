/*
 * Mission that fails if any live target enters the mission zone, or if any object enters it while
 * the target list is empty. Otherwise it succeeds once all enemies or targets are gone, as decided
 * by the base-class checks. LevelStarted must run first to install the zone callback.
 */
using UnityEngine;

public class DestroyBeforeAreaMissionController : IMissionController
{
	private bool isFailed;
    public override void LevelStarted()
    {
        Debug.Log("Mission Started");
		// The callback only sets isFailed; CheckMission reads the flag later. With no targets
		// listed, any object entering the zone counts as a failure.
		mission.missionZoneCollider.callbackOnEnter = collidedGo => {
				if(mission.targets.Count == 0)
				{
					isFailed = true;
				}
				else
				{
					foreach(var target in mission.targets)
					{
						if(target != null && target.activeSelf && collidedGo == target)
						{
							isFailed = true; //if a boss destroyed before missionZone, then failed level
						}
					}
				}
		};
    }

    public override MissionResult CheckMission()
    {
		Debug.Log("test");
        // The order of checks sets precedence: a forced completion wins over failure, and a
        // failure wins over all enemies being dead.
        if (forceMissionComplete)
        {
            return MissionResult.Complete;
        }
        if (isFailed) //isBossAlreadyDestroyedEarlier
        {
            return MissionResult.Fail;
        }
        if (IsFriendDead())
        {
            return MissionResult.Fail;
        }
        if (IsEnemiesDead())
        {
            return MissionResult.Complete;
        }
        return MissionResult.NotComplete;
    }

    public override void LevelComplete()
    {
        forceMissionComplete = true;
        Debug.Log("Mission Completed!");
    }

    public override void LevelFail()
    {
        Debug.Log("Mission failed!");
    }
}
