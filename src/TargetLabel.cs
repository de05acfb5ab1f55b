using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Label a target carries in the world; its fill follows the health of its vehicle or building.
/// </summary>
public class TargetLabel : MonoBehaviour {
    public Image Fill;

    private VechicleController _vechicle;
    private BuildingController _building;

    public void Init() {
        _vechicle = GetComponentInParent<VechicleController>();
        _building = GetComponentInParent<BuildingController>();
    }

    void Update() {
        if (_vechicle != null && _vechicle.startHealth > 0)
            Fill.fillAmount = _vechicle.health / _vechicle.startHealth;
        else if (_building != null && _building.startHealth > 0)
            Fill.fillAmount = _building.health / _building.startHealth;
    }
}
