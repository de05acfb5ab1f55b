/*
 * Drives two dial needles by turning them about local z in proportion to speed and distance.
 */
using UnityEngine;

public class TrainCabine : MonoBehaviour {
    public GameObject SpeedmeterPointer;
    public GameObject TahometrPointer;

    /// <summary>
    /// Example: a speed of 80 turns the needle 80 × −1.59375 = −127.5 degrees.
    /// </summary>
    const float _SPEEDTOANG = -1.59375f;
    const float _DISTTOANG = -0.148f;

    public void SetSpeed(float speed) {
        SpeedmeterPointer.transform.localEulerAngles = new Vector3(0, 0, speed * _SPEEDTOANG);
    }

    public void SetDistance(float distance) {
        TahometrPointer.transform.localEulerAngles = new Vector3(0, 0, distance * _DISTTOANG);
    }

}
