/*
 * Read-only description of a mission: its type, target and friend objects, objective strings and
 * an optional zone collider. The private constructor and private setters mean Create is the only
 * way to build one.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionInfo
{
    /// <summary>
    /// Create stores the lists it receives without copying them, so later changes to those lists
    /// show up in the mission checks.
    /// </summary>
    private MissionInfo()
    { }

    public Mission type { get; private set; }
    public List<GameObject> targets { get; private set; }
    public List<GameObject> friends { get; private set; }
    public List<string> objectives { get; private set; }
    public MissionAreaCollider missionZoneCollider {get; private set; }

    public static MissionInfo Create(Mission type, List<GameObject> targets, List<GameObject> friends, List<string> objectives, MissionAreaCollider missionZoneCollider)
    {
        return new MissionInfo
        {
            type = type,
            targets = targets,
            friends = friends,
            objectives = objectives,
			missionZoneCollider = missionZoneCollider
        };
    }
}
