using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mini map of the fight: one point per target, placed by its offset from the drone turned into
/// the drone's heading, so straight ahead is up; points beyond Range stay on the edge.
/// </summary>
public class RadarController : MonoBehaviour {
    public RectTransform Area;
    public Image EnemyPoint;
    public Image FriendPoint;
    public Image CardPoint;
    public Image AutotargetPoint;
    [Tooltip("Дальность радара")]
    public float Range = 600f;
    [Tooltip("Радиус радара в точках экрана")]
    public float Radius = 90f;

    private List<Transform> _targets = new List<Transform>();
    private List<RectTransform> _points = new List<RectTransform>();

    public void AddTarget(Transform target, bool isEnemy = true, bool isCard = false, bool autotarget = false) {
        if (target == null || _targets.Contains(target))
            return;

        Image tpl = isCard ? CardPoint : (!isEnemy ? FriendPoint : (autotarget ? AutotargetPoint : EnemyPoint));
        if (tpl == null)
            tpl = EnemyPoint;
        Image point = Instantiate(tpl, Area);
        point.name = "RadarPoint " + target.name;
        point.gameObject.SetActive(true);
        _targets.Add(target);
        _points.Add(point.rectTransform);
        Refresh();
    }

    void Update() {
        Refresh();
    }

    void Refresh() {
        IDrone drone = WorldManager.instance != null ? WorldManager.instance.GetDrone() : null;
        for (int i = _targets.Count - 1; i >= 0; i--) {
            // Destroyed targets leave the radar with their point.
            if (_targets[i] == null) {
                if (_points[i] != null)
                    Destroy(_points[i].gameObject);
                _targets.RemoveAt(i);
                _points.RemoveAt(i);
                continue;
            }
            if (drone == null)
                continue;

            _points[i].gameObject.SetActive(_targets[i].gameObject.activeInHierarchy);
            _points[i].anchoredPosition = GetRadarPosition(drone.GetPosition(), drone.GetForward(), _targets[i].position);
        }
    }

    /// <summary>
    /// Offset on the radar of a world point seen from a drone at position heading along forward.
    /// </summary>
    public Vector2 GetRadarPosition(Vector3 position, Vector3 forward, Vector3 point) {
        float heading = Mathf.Atan2(forward.x, forward.z);
        float dx = point.x - position.x;
        float dz = point.z - position.z;
        float cos = Mathf.Cos(heading);
        float sin = Mathf.Sin(heading);
        var local = new Vector2(dx * cos - dz * sin, dx * sin + dz * cos) * (Radius / Range);
        if (local.magnitude > Radius)
            local = local.normalized * Radius;
        return local;
    }
}
