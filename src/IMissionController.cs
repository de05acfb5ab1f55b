/*
 * Base for mission rules. createInstance picks a concrete controller from the mission type and
 * attaches the MissionInfo. Subclasses report progress through CheckMission and use the shared
 * helpers for the state of enemies and friends.
 */
using UnityEngine;

public abstract class IMissionController
{
    protected MissionInfo mission;
    protected bool forceMissionComplete;

    public static IMissionController createInstance(MissionInfo mission) {
        IMissionController missionController = null;
		switch (mission.type) {
		case Mission.Destroy:
			missionController = new DestroyMissionController ();
			break;
		case Mission.DestroyBeforeArea:
			// A DestroyBeforeArea mission with no zone collider gets no controller, and neither
			// does any other type. Callers must handle a null result.
			if (mission.missionZoneCollider == null) {
				missionController = null;
			} else {
				missionController = new DestroyBeforeAreaMissionController ();
			}
			break;
		default:
			break;
		}
        if (missionController != null) {
			missionController.mission = mission;
			return missionController;
		}
        return null;
    }

    public abstract void LevelStarted();
    
    public abstract MissionResult CheckMission();

    public abstract void LevelComplete();

    public abstract void LevelFail();


    protected bool IsEnemiesDead()
    {
        // Returns false while the world has no enemies at all, so a level counts as cleared only
        // after its enemies exist.
        if (WorldManager.instance.GetEnemies().Count > 0)
        {
            // When targets are listed, only they matter: every one must be destroyed or inactive.
            // Enemies that are not targets are ignored.
            if (mission.targets.Count > 0)
            {
                foreach (var target in mission.targets)
                {
                    if (target != null && target.activeSelf)
                    {
                        return false;
                    }
                }

                return true;
            }
            else if (WorldManager.instance.GetLiveEnemiesCount() == 0)
            {
                return true;
            }
        }

        return false;
    }

    protected bool IsFriendDead()
    {
        foreach (var friend in mission.friends)
        {
            // A friend entry that is destroyed or inactive counts as dead. One such friend is
            // enough to fail the mission.
            if (friend == null)
            {
                return true;
            }
            else
            {
                if (! friend.activeSelf)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
