/*
 * Steers a flying drone's Rigidbody each physics step, but only while a joystick is assigned. Each
 * step reads the CnInputManager axes, derives yaw from the body rotation, updates roll, applies
 * auto-levelling, measures altitude by raycast and then rotates and moves the body. When the
 * joystick holds a non-zero target, the body turns toward that point and stick rotation is
 * ignored. SetMoving switches the body to kinematic, which stops MoveDrone from steering or
 * setting velocity. While moving, velocity is set along the body's forward axis, so the drone
 * keeps flying with no input.
 */
using UnityEngine;	
using CnControls;


    public class DronePhysics : MonoBehaviour
    {
        public VirtualJoystick joystick;
        private float BankedTurnAmount;
        private Rigidbody rigidBody;
        private bool isKinematic;

        public float Altitude { get; private set; }
        public float RollAngle { get; private set; }
        public float PitchAngle { get; private set; }
        public float RollInput { get; private set; }
        public float PitchInput { get; private set; }
        public float YawInput { get; private set; }

        public float maxRollAngle = 80.0f;
        public float maxPitchAngle = 80.0f;
        public float RotationSpeedRoll = 100.0f;
        public float RotationSpeedPitch = 100.0f;
        public float RotationSpeedYaw = 100.0f;
        public float Speed = 100f;
        public float AutoRollLevel = 0.2f;
        public float AutoPitchLevel = 0.2f;
        public float AutoTurnPitch = 0.5f;
        public float RollConst = 0.5f;
        public float PitchConst = 0.5f;
        public float YawConst = 0.5f;

        void Awake()
        {
            rigidBody = GetComponent<Rigidbody>();
        }

        void FixedUpdate()
        {

            if (joystick != null)
            {
                RollInput = CnInputManager.GetAxis("Horizontal");
                PitchInput = CnInputManager.GetAxis("Vertical");
                // Yaw comes from the current rotation quaternion rather than from a stick axis, so
                // it follows the body's attitude.
                YawInput = Mathf.Asin(2 * transform.rotation.x * transform.rotation.y + 2 * transform.rotation.z * transform.rotation.w);  

				// The order matters: the roll step overwrites RollInput with a clamped error,
				// AutoLevel tests that error for zero, and MoveDrone scales whatever is left.
				CalculateRollAndPitchAngles();
				AutoLevel();
				CalculateAltitude();
				MoveDrone();            
            }            
        }

		void MoveDrone()
		{
			if (!isKinematic)
			{
				// Scales each input to degrees per step; for example, input 1 × 0.02 s × 100 = 2,
				// and RollConst 0.5 then makes it 1° of roll this step.
				RollInput = RollInput * (Time.fixedDeltaTime * RotationSpeedRoll);
				PitchInput = PitchInput * (Time.fixedDeltaTime * RotationSpeedPitch);
				YawInput = YawInput * (Time.fixedDeltaTime * RotationSpeedYaw);

				Quaternion toAdd = Quaternion.identity;
				if (joystick.target != Vector3.zero)
				{
					// Forward × 9999 outweighs the offset to the target, so each step tilts only
					// slightly toward it; a target 100 units to the side gives about 0.57°.
					// Dividing by 10000 does not change the direction LookRotation sees.
					Vector3 direction = (WorldManager.instance.GetDrone().GetForward() * 9999 + joystick.target - WorldManager.instance.GetDrone().GetPosition()) / 10000;
					rigidBody.rotation = Quaternion.LookRotation(direction);
				}
				else
				{
					// Multiplying on the right applies pitch, yaw and roll in the body's local
					// frame.
					toAdd.eulerAngles = new Vector3(PitchInput * PitchConst, -YawInput * YawConst, -RollInput * RollConst);
					rigidBody.rotation *= toAdd;
				}


				Vector3 vel = rigidBody.rotation * Vector3.forward;
				// Velocity is replaced, not added to, so speed is Speed × fixedDeltaTime; with 100
				// and 0.02 that is 2 units per second.
				rigidBody.velocity = vel * (Time.fixedDeltaTime * Speed);
			}
		}

		/// <summary>
		/// Sets both the Rigidbody flag and the local copy, because MoveDrone checks only the local
		/// one.
		/// </summary>
		public void SetMoving(bool moving)
		{
			GetComponent<Rigidbody>().isKinematic = !moving;
			isKinematic = !moving;
		}

        /// <summary>
        /// Turns RollInput into the gap between the wanted roll and the last measured roll, clamped
        /// to ±1. For example, input 0.5 × 80° = 0.698 rad; from level this gives 0.698. RollAngle
        /// is then measured again for the next step.
        /// </summary>
        void CalculateRollAndPitchAngles() { 

            var angle = RollInput * maxRollAngle * Mathf.Deg2Rad;
            RollInput = Mathf.Clamp(angle - RollAngle, -1.0f, 1.0f);

            var f = transform.forward;
            f.y = 0;
            // When the nose points straight up or down there is no horizontal forward, so
            // RollAngle keeps its previous value.
            if (f.sqrMagnitude > 0)
            {
                f.Normalize();

                var cross1 = Vector3.Cross(Vector3.up, f); 
                var v = transform.InverseTransformDirection(cross1);

                // This is the angle of the horizontal right-hand vector inside the body frame,
                // which is zero when the wings are level.
                RollAngle = Mathf.Atan2(v.y, v.x);
            }
        }

        void AutoLevel()
        {
            // Assigned here and read nowhere.
            BankedTurnAmount = Mathf.Sin(RollAngle);
            // This runs only when the clamped roll error is exactly zero.
            if (RollInput == 0f)
            {
                RollInput = -RollAngle * AutoRollLevel;
            }
        }

        void CalculateAltitude()
        {
            // The ray starts 10 units below the drone, and the 10 is added back to the hit
            // distance. When nothing is hit, world Y is used as the altitude.
            Ray downRay = new Ray(transform.position - (Vector3.up * 10), -Vector3.up);
            RaycastHit hit;

            Altitude = Physics.Raycast(downRay, out hit) ? hit.distance + 10 : transform.position.y;
        }
    }
