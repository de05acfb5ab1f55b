/*
 * Flies the object around its WayPoints in a loop at constant speed, turning toward each target
 * point at a limited rate. Start places it on the first point and aims at the second, so WayPoints
 * needs at least two entries.
 */
using UnityEngine;

public class EagleObject : MonoBehaviour
{
    public Transform[] WayPoints;

    private const float _MAXSPEED = 10.0f;
    private const float _MAXROTATESPEED = 45.0f * Mathf.Deg2Rad;

    private int _currentWaypoint;
    private Vector3 _speed;
    private Vector3 _forward;

    void Start()
    {
        _currentWaypoint = 0;
        transform.position = WayPoints[_currentWaypoint].position;
        _currentWaypoint++;
        _speed = WayPoints[_currentWaypoint].position - transform.position;
        _forward = _speed;
        transform.forward = _forward;
    }

    void FixedUpdate()
    {
        _speed = WayPoints[_currentWaypoint].position - transform.position;
        // Within 5 units of the current point, it switches to the next point, wrapping to index 0
        // after the last one.
        if (_speed.magnitude < 5)
        {
            _currentWaypoint = (_currentWaypoint + 1)%WayPoints.Length;
            _speed = WayPoints[_currentWaypoint].position - transform.position;
        }
        _speed = _speed.normalized;

        // Turns at most 45 degrees per second toward the target direction. The object always moves
        // along its current facing, so it flies curved arcs rather than snapping to each point.
        _forward = Vector3.RotateTowards(_forward, _speed, _MAXROTATESPEED * Time.fixedDeltaTime, 1);
        transform.forward = _forward;
        transform.position += transform.forward*_MAXSPEED*Time.fixedDeltaTime;
    }
}
