/*
 * Handles air-strike shots: Shot launches a marker from "from" toward "from + direction".
 * StartPlane launches an air-strike plane at a target point, together with the marker object.
 * Start builds groups of 2 markers and 1 plane; if a group yields nothing, the launch is skipped.
 */
using UnityEngine;
using Dordevel;

public class MarkerManager : MonoBehaviour
{
    private GOStack markers;
    private GOStack planes;

    void Start()
    {
        markers = new GOStack(Resources.Load("Weapons/Marker") as GameObject, 2, gameObject);
        planes = new GOStack(Resources.Load("Weapons/AirStrike") as GameObject, 1, gameObject);
    }

    public void Shot(Vector3 from, Vector3 direction)
    {
        GameObject marker = markers.Get();
        if (marker != null)
        {

            // The marker's end point is an offset from its start, so the length of direction sets
            // the range.
            Vector3 to = from + direction;
            marker.GetComponent<MarkerController>().Launch(from, to);

        }
    }

    public void StartPlane(Vector3 to, GameObject markerGo)
    {
        GameObject plane = planes.Get();
        if (plane != null)
        {
            plane.GetComponent<AirStrikeController>().Launch(to, markerGo);

        }
    }
}
