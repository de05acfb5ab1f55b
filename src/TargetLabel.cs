using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Label carried by a target in the world; its fill follows the health of the vehicle or
/// building it belongs to.
/// </summary>
public class TargetLabel : MonoBehaviour {
    public Image Fill;

    private VechicleController _vechicle;
    private BuildingController _building;

    public void Init() {
        _vechicle = GetComponentInParent<VechicleController>();
        _building = GetComponentInParent<BuildingController>();
        Refresh();
    }

    void Update() {
        Refresh();
    }

    void Refresh() {
        if (Fill == null)
            return;
        // A target whose Start has not run yet has startHealth 0 and keeps the full fill.
        if (_vechicle != null && _vechicle.startHealth > 0) {
            Fill.fillAmount = _vechicle.health / _vechicle.startHealth;
        } else if (_building != null && _building.startHealth > 0) {
            Fill.fillAmount = _building.health / _building.startHealth;
        }
    }
}
