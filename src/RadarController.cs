/*
 * Keeps parallel lists of targets and their UI points. AddTarget creates a point from the enemy or
 * friend template once per target. Update moves each point every frame, or removes it once its
 * target is destroyed, using only the horizontal plane.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mini map: one point per target at its offset from the drone turned to the drone's heading
/// (ahead is up), held on the edge beyond Range.
/// </summary>
public class RadarController : MonoBehaviour {
    public RectTransform Area;
    public Image EnemyPoint;
    public Image FriendPoint;
    public float Range = 600f;
    public float Radius = 90f;

    private List<Transform> _targets = new List<Transform>();
    private List<Image> _points = new List<Image>();

    public void AddTarget(Transform target, bool isEnemy = true, bool isCard = false, bool autotarget = false) {
        if (_targets.Contains(target))
            return;
        Image point = Instantiate(isEnemy ? EnemyPoint : FriendPoint, Area);
        point.name = "RadarPoint " + target.name;
        point.gameObject.SetActive(true);
        _targets.Add(target);
        _points.Add(point);
    }

    void Update() {
        IDrone drone = WorldManager.instance.GetDrone();
        // Walks backwards so RemoveAt does not shift entries still to be visited; both lists must
        // stay in step.
        for (int i = _targets.Count - 1; i >= 0; i--) {
            if (_targets[i] == null) {
                Destroy(_points[i].gameObject);
                _targets.RemoveAt(i);
                _points.RemoveAt(i);
            } else if (drone != null) {
                _points[i].rectTransform.anchoredPosition = GetRadarPosition(drone.GetPosition(), drone.GetForward(), _targets[i].position);
            }
        }
    }

    private Vector2 GetRadarPosition(Vector3 position, Vector3 forward, Vector3 point) {
        // Yaw from +Z toward +X; rotating by it puts the forward direction on the up axis and the
        // drone's right on the right axis.
        float heading = Mathf.Atan2(forward.x, forward.z);
        float dx = point.x - position.x, dz = point.z - position.z;
        float cos = Mathf.Cos(heading), sin = Mathf.Sin(heading);
        // Scales world units to pixels: with the defaults 600 and 90, a target 300 straight ahead
        // lands at (0, 45).
        var local = new Vector2(dx * cos - dz * sin, dx * sin + dz * cos) * (Radius / Range);
        return local.magnitude > Radius ? local.normalized * Radius : local;
    }
}
