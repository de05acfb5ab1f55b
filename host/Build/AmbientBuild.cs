/*
 * Builds the scene's scenery. Four root waypoint objects are placed at fixed world points, and an
 * eagle starting at the first one is given them. A radar dish spins on a mast and windmill blades
 * spin on a tower, each turned by its own Rotator.
 */
using UnityEngine;

public static class AmbientBuild
{
    public static void Build()
    {
        var points = new[] { new Vector3(-60, 80, 140), new Vector3(60, 80, 140), new Vector3(60, 90, 260), new Vector3(-60, 90, 260) };
        var waypoints = new Transform[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            var p = new GameObject("EagleWaypoint" + (i + 1));
            p.transform.position = points[i];
            waypoints[i] = p.transform;
        }
        var eagle = new GameObject("Eagle");
        eagle.transform.position = points[0];
        // The eagle is handed the waypoint Transforms themselves, in the order the points are
        // listed.
        eagle.AddComponent<EagleObject>().WayPoints = waypoints;

        var mast = new GameObject("RadarMast");
        mast.transform.position = new Vector3(-120, 0, 200);
        var dish = new GameObject("RadarDish");
        dish.transform.SetParent(mast.transform, false);
        dish.transform.localPosition = new Vector3(0, 12, 0);
        dish.AddComponent<Rotator>().coeff = 2f;

        var mill = new GameObject("Windmill");
        mill.transform.position = new Vector3(120, 0, 120);
        var blades = new GameObject("WindmillBlades");
        blades.transform.SetParent(mill.transform, false);
        blades.transform.localPosition = new Vector3(0, 15, 1);
        var rotator = blades.AddComponent<Rotator>();
        // The blades' Rotator gets up cleared and a coeff of 3. The dish keeps the component's
        // default up and a coeff of 2.
        rotator.up = false;
        rotator.coeff = 3f;
    }
}
