/*
 * Turns device tilt into two virtual input axes that are registered with CnInputManager while the
 * component is enabled. Start records the current tilt as neutral. Each Update rotates the raw
 * acceleration by that calibration, scales x and y by the sensitivities, clamps both to −1..1 and
 * writes them to the axes, multiplying the vertical one by the inversion sign.
 */
using UnityEngine;

namespace CnControls {
    public class AccelerometerControl : MonoBehaviour {
        protected VirtualAxis HorizontalAxis;
        protected VirtualAxis VerticalAxis;

        public string HorizontalAxisName = "Horizontal";
        public string VerticalAxisName = "Vertical";
        public float VerticalSensivity;
        public float HorizontalSensivity;

        public int inverse = -1;

        Quaternion calibrationQuaternion;
        Vector3 wantedDeadZone = Vector3.zero;

        Vector3 initialOrientation;

        Vector3 _InputDir;

        public void Calibrate() {
            // This rotation takes (0,0,-1) onto the current reading, so its inverse maps the pose
            // at calibration back to (0,0,-1) and x and y read zero when the device is held the
            // same way.
            Quaternion rotateQuaternion = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), Input.acceleration);
            calibrationQuaternion = Quaternion.Inverse(rotateQuaternion);
        }

        //This function takes in a Vector3 as what would normally come from
        //Input.acceleration, but gives back the data from the accelerometer
        //in accordance with the calibration data.

        Vector3 getAccelerometer(Vector3 accelerator) {
            return calibrationQuaternion * accelerator;
        }

        void OnEnable() {
            // The ?? keeps the same axis objects across disable and enable cycles, so the
            // instances registered again are the ones that were unregistered.
            HorizontalAxis = HorizontalAxis ?? new VirtualAxis(HorizontalAxisName);
            VerticalAxis = VerticalAxis ?? new VirtualAxis(VerticalAxisName);

            CnInputManager.RegisterVirtualAxis(HorizontalAxis);
            CnInputManager.RegisterVirtualAxis(VerticalAxis);
        }

        void OnDisable() {
            CnInputManager.UnregisterVirtualAxis(HorizontalAxis);
            CnInputManager.UnregisterVirtualAxis(VerticalAxis);
        }

        void Awake() {
            // The stored flag defaults to 1. Nonzero gives sign 1 and zero gives -1, and this
            // replaces the inspector value of inverse.
            inverse = PlayerPrefs.GetInt("inverse", 1) != 0 ? 1 : -1;
        }

        void Start() {
            Calibrate();
        }

        void Update() {
            _InputDir = getAccelerometer(Input.acceleration);

            // Example: with a sensitivity of 2, a calibrated x of 0.3 gives 0.6, while 0.7 gives
            // 1.4 and is clamped to 1.
            float horizontalValue = Mathf.Clamp(_InputDir.x * HorizontalSensivity, -1.0f, 1.0f);
            float verticalValue = Mathf.Clamp(_InputDir.y * VerticalSensivity, -1.0f, 1.0f);

            HorizontalAxis.Value = horizontalValue;
            VerticalAxis.Value = verticalValue * inverse;
        }
    }
}
