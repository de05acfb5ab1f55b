using UnityEngine;
using CnControls;

/// <summary>
/// Takes the way the device is held now as level flight for the accelerometer control.
/// </summary>
public class AccelCalibrate : MonoBehaviour {
    public AccelerometerControl Accel;

    public void Calibrate() {
        if (Accel != null)
            Accel.Calibrate();
    }
}
