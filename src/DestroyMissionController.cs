/*
 * Plain destroy mission: it fails when any friend is gone and succeeds when the enemies or listed
 * targets are all gone. LevelComplete forces success for later checks.
 */
using UnityEngine;

public class DestroyMissionController : IMissionController
{
    public override void LevelStarted()
    {
        Debug.Log("Mission Started");
    }

    public override MissionResult CheckMission()
    {
        if (forceMissionComplete)
        {
            return MissionResult.Complete;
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
        // Makes every later CheckMission call return Complete, whatever the state of friends or
        // enemies.
        forceMissionComplete = true;
    }

    public override void LevelFail()
    {
        
    }
}
