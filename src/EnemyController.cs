/*
 * Records, on the first unpaused frame, whether the same object carries a building controller or a
 * vehicle controller. Until then both flags read false.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour {

    public bool isBuilding { get; private set; }
    public bool isVechicle { get; private set; }
    private bool isInited = false;

    void Update () {
        if (Time.timeScale == 0) return;
        if( !isInited )
        {
            isInited = true;
            isBuilding = GetComponent<BuildingController>() != null;
            isVechicle = GetComponent<VechicleController>() != null;
        }
    }
}
