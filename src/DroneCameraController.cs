/*
 * Makes a camera rig follow a drone's target point, pick an auto-aim target ahead of it, switch
 * between cameras and point a guide arrow. Each FixedUpdate eases the rig's position and rotation
 * toward Target, eases MoveSpeed toward zero or its stored value depending on followingTarget, and
 * then re-runs target selection. SetDrone supplies Target and the sweep range, so until it runs
 * both following and targeting return early. ToggleCam and SetMainCam share currentCamId, which is
 * matched against each camera's depth and mapped to a CamType through camList.
 */
using UnityEngine;

public class DroneCameraController : IDroneCamera
{
	public enum CamType
	{
		Main,
		Front,
		Bottom
	}


	
	[SerializeField]
		private Transform Target;
	[SerializeField]
		private float MoveSpeed = 3f;
	[SerializeField]
		private float TurnSpeed = 2f;
	[SerializeField]
		private float RollSpeed = 0.2f;
	[SerializeField]
		private bool FollowTilt = true;
	[SerializeField]
		private float SpinTurnLimit = 90f;
	[SerializeField]
		private float TargetVelocityLowerLimit = 4f;
	[SerializeField]
		private float SmoothTurnTime = 0.2f;
	[SerializeField]
		private bool FollowVelocity = false;
	[SerializeField]
		private bool followingTarget = true;
	[SerializeField]
		private float followingEndTime = 1;


	

	private Camera activeCamera = null;
	private float LastFlatAngle;
	private float CurrentTurnAmount;
	private float TurnSpeedVelocityChange;
	private Rigidbody targetRigidbody;
	private Vector3 RollUp = Vector3.up;
	private float origMoveSpeed;
	private float _autoTargetRange = 0;

	private int currentCamId = 0;
	private Camera[] cameras;
	private IDrone _drone;

	private MapActiveObject autoTarget;
	private GameObject autoTargetLabel = null;

	/// <summary>
	/// Index-to-view map shared with ToggleCam: index 0 is Front, 1 is Bottom, 2 is Main, and the
	/// starting index 0 matches the starting Front view.
	/// </summary>
	private CamType[] camList = new [] { CamType.Front, CamType.Bottom, CamType.Main };
	private CamType currentCam = CamType.Front;

	void Start ()
	{
		// Without a target nothing is cached here, and targetRigidbody stays null.
		if (Target == null)
		{
			return;
		}

		targetRigidbody = Target.GetComponent<Rigidbody>();
		// Example: a drone speed of 500 gives 500/100 - 3 = 2.
		MoveSpeed = PlayerInfo.GetDroneInfo().speed/100 - 3;
		// Stored so FixedUpdate can ease MoveSpeed back to it when following resumes.
		origMoveSpeed = MoveSpeed;
	}

	public override MapActiveObject GetTarget()
	{
		return autoTarget;
	}
	
	void FixedUpdate ()
	{
		// Inside FixedUpdate, Time.deltaTime is the fixed step length.
		FollowTarget(Time.deltaTime);
		
		// Lerp with t = deltaTime * followingEndTime closes a fraction of the gap each step (2% at
		// a 0.02 s step and followingEndTime 1), so the speed decays smoothly rather than stopping
		// at once.
		if (!followingTarget)
			MoveSpeed = Mathf.Lerp(MoveSpeed, 0, Time.deltaTime * followingEndTime);
		else
			MoveSpeed = Mathf.Lerp(MoveSpeed, origMoveSpeed, Time.deltaTime * followingEndTime);


		checkAutoTarget();

	}
	/// <summary>
	/// Points the child "arrow" at the first non-null object found in this priority order: tutorial
	/// list, then world targets, then enemies only in scene 5; with none found the arrow is hidden.
	/// </summary>
	public void CheckArrow()
	{
		GameObject maybeTarget = null;


		if(WorldManager.instance.GetComponent<Tutorial01Contoller>())
		{
			var tutorialList= WorldManager.instance.GetComponent<Tutorial01Contoller>().tutorialList;
			for(int i=0;i<tutorialList.Count;++i)
			{
				if(tutorialList[i]!=null)
				{
					maybeTarget = tutorialList[i];
					break;
				}
			}
		}
			

			

		if(!maybeTarget)
		{
			for(int i = 0; i < WorldManager.instance.targets.Count; ++i)
			{
				if(WorldManager.instance.targets[i]!=null)
				{
					maybeTarget = WorldManager.instance.targets[i];
					break;
				}
			}
		}

				if(Constants.currentScene == 5 && !maybeTarget)
				{
						var enemies = WorldManager.instance.GetEnemiesGO();

						for(int i=0;i<enemies.Count;++i)
						{
								if(enemies[i]!=null)
								{
										maybeTarget = enemies[i];
										break;
								}
						}


				}


		if(maybeTarget)
		{
			var arrowAngles = Quaternion.LookRotation(maybeTarget.transform.position -Target.transform.position).eulerAngles;
			// Adds 90 degrees of pitch to the look rotation before applying it to the arrow.
			arrowAngles.x+=90;
			             
			SFun.getChildGameObject(gameObject,"arrow").SetActive(true);
			SFun.getChildGameObject(gameObject,"arrow").transform.rotation=Quaternion.Euler(arrowAngles.x,arrowAngles.y,arrowAngles.z);
		}else
		{
			SFun.getChildGameObject(gameObject,"arrow").SetActive(false);
		}

	}
	private void checkAutoTarget()
	{
		// Cleared every step, so autoTarget is non-null only while something qualified in this
		// step.
		autoTarget = null;
		if (Target == null)
			return;
		// Sweeps a sphere of radius 20 along the target's forward for _autoTargetRange, which
		// stays 0 until SetDrone sets it.
		RaycastHit[] objectsList = Physics.SphereCastAll(Target.position, 20f, Target.forward, _autoTargetRange, WorldManager.TargetLayerMask);
		if (objectsList.Length > 0)
		{

			bool isAutoTarget = false;
			float dist = 1000;
			for (int i = 0; i < objectsList.Length; i++)
			{
				RaycastHit hit;
				MapActiveObject activeObject = null;
				// Prefers the MapActiveObject on the hit's rigidbody and falls back to the
				// collider's own; hits with neither are skipped.
				if (objectsList[i].rigidbody != null)
				{
					activeObject = objectsList[i].rigidbody.GetComponent<MapActiveObject>();
				}
				if(activeObject == null)
				{
					activeObject = objectsList[i].collider.GetComponent<MapActiveObject>();
				}
				
				if(activeObject == null)
				{
					continue;
				}
				
				// Since && binds tighter than ||, the hit qualifies if the first target-layer
				// collider on the line to the object, or on the forward line, is this hit's own
				// collider.
				if (Physics.Raycast(Target.position, activeObject.position - Target.position, 
				                    out hit, _autoTargetRange, WorldManager.TargetLayerMask) && hit.collider == objectsList[i].collider||
				    Physics.Raycast(Target.position, Target.forward, out hit, _autoTargetRange, WorldManager.TargetLayerMask) && hit.collider == objectsList[i].collider)
				{
					
					if (WorldManager.instance.IsTarget(objectsList[i].collider.gameObject)
					    || WorldManager.instance.IsEnemy(objectsList[i].collider.gameObject)
						)
					{
						// Distance between the unit direction to the object and the unit forward:
						// 0 dead ahead, about 1.41 at 90 degrees, 2 directly behind. The smallest
						// wins, and dist starting at 1000 lets the first valid hit always win.
						float offset = ((activeObject.position - Target.transform.position).normalized - Target.forward).magnitude;

						if (offset < dist)
						{
								dist = offset;
								autoTarget = activeObject;
								
								// The label is found by its clone name and is created through
								// fightUI.AddLabel if it does not exist yet.
								var label = autoTarget.gameObject.transform.FindChild("TargetLabel(Clone)");
								if (null == label)
								{
									WorldManager.instance.fightUI.AddLabel(autoTarget.gameObject, true, false, true);
									label = autoTarget.gameObject.transform.FindChild("TargetLabel(Clone)");
								}

										// Hides the previous label when a different one is chosen,
										// so only the current choice's label is shown.
										if(autoTargetLabel != null && autoTargetLabel != label.gameObject )
										{
											autoTargetLabel.SetActive(false);
										}
										autoTargetLabel = label.gameObject;
										autoTargetLabel.SetActive(true);

									isAutoTarget = true;
						}
					}
				}
			}

			// In scene 5, when no hit passed the checks above, the enemy hit with the largest cast
			// distance is chosen instead, and no label is shown for it.
			if(Constants.currentScene == 5)
			{
				dist = 0;
				if(!isAutoTarget)
				{
					var enemyList = WorldManager.instance.GetEnemiesGO();
					for (int i = 0; i < objectsList.Length; i++)
					{
						if(enemyList.Contains(objectsList[i].collider.gameObject) && dist < objectsList[i].distance)
						{
							dist = objectsList[i].distance;
							autoTarget = objectsList[i].collider.GetComponent<MapActiveObject>();
							isAutoTarget = true;
						}
					}
				}
			}

			// Nothing chosen: the old label is hidden, but its reference is kept.
			if(autoTarget == null && null != autoTargetLabel)
			{
				autoTargetLabel.SetActive(false);
			}

		}
		else
		{
			// No hits at all: the label is hidden and its reference dropped.
			if (null != autoTargetLabel)
			{
				autoTargetLabel.SetActive(false);
			}
			autoTarget = null;
			autoTargetLabel = null;
		}
	}
	
	public override void SetDrone(IDrone drone)
	{
		if (drone != null)
		{
			// Snaps the rig to the drone, then takes its TargetPoint as the follow target and the
			// drone info's fuel value as the auto-target range.
			SetPosition(drone.transform.position);
			Target = drone.TargetPoint;		
			_drone = drone;
			_autoTargetRange = PlayerInfo.GetDroneInfo().fuel;
		}	
		// Runs even when drone is null.
		SetMainCam();
	}
	
	/// <summary>
	/// Cycles through ToggleCam until the main view is reached. ToggleCam does nothing while there
	/// is no drone, so without one the view stays as it is.
	/// </summary>
	public override void SetMainCam()
	{
		while (currentCam != CamType.Main && WorldManager.instance.GetDrone() != null)
		{
			ToggleCam();
		}
	}
	
	public override void ToggleCam()
	{
		if (WorldManager.instance.GetDrone() != null)
		{
			// Cached once from the cameras active at the first call, so cameras deactivated later
			// stay reachable.
			if (cameras == null)
			{
				cameras = FindObjectsOfType<Camera>();
			}
			
			// Cycles 0, 1, 2, 0; starting from Front (0), two calls reach Main (2).
			currentCamId++;
			if (currentCamId == 3)
			{
				currentCamId = 0;
			}
			
			for (int i = 0; i < cameras.Length; i++)
			{
				// The camera whose depth equals the index is activated and all others are
				// deactivated; if none match, activeCamera keeps its previous value.
				if (currentCamId == cameras[i].depth)
				{
					cameras[i].gameObject.SetActive(true);
					activeCamera = cameras[i];
				}
				else
				{
					cameras[i].gameObject.SetActive(false);
				}
			}
			
			currentCam = camList[currentCamId];
		}
	}
	
	public override CamType GetCurrentCam()
	{
		return currentCam;
	}
	
	public override void SetPosition(Vector3 position)
	{
		transform.position = position;
	}
	
	public override void SetRotation(Vector3 rotation)
	{
		transform.eulerAngles = rotation;
	}

	public override void SetFollowing(bool following)
	{
		followingTarget = following;
	}

	public override bool GetFollowing()
	{
		return followingTarget;
	}

	protected override void FollowTarget(float deltaTime)
	{
		// !(deltaTime > 0) also rejects NaN.
		if (!(deltaTime > 0) || Target == null)
		{
			return;
		}
		
		Vector3 forward = Target.forward;
		Vector3 up = Target.up;

		if (FollowVelocity && Application.isPlaying)
		{
			
			// Above the speed limit the rig faces the direction of travel; below it, the target's
			// forward is kept, and in both cases roll follows world up.
			if (targetRigidbody.velocity.magnitude > TargetVelocityLowerLimit)
			{
				forward = targetRigidbody.velocity.normalized;
				up = Vector3.up;
			}
			else
			{
				up = Vector3.up;
			}
			CurrentTurnAmount = Mathf.SmoothDamp(CurrentTurnAmount, 1, ref TurnSpeedVelocityChange, SmoothTurnTime);
		}
		else
		{
			// Heading in degrees around the y axis: a forward of (1, 0, 0) gives 90.
			float desiredAngle = Mathf.Atan2(forward.x, forward.z)*Mathf.Rad2Deg;
			if (SpinTurnLimit > 0)
			{
				float spinSpeed = Mathf.Abs(Mathf.DeltaAngle(LastFlatAngle, desiredAngle))/deltaTime;
				// Damps turning while the heading spins fast: with a limit of 90 degrees per
				// second, spins of 90 or more give 0, spins of 67.5 or less give 1, and 78.75
				// gives 0.5.
				float targetTurnAmount = Mathf.InverseLerp(SpinTurnLimit, SpinTurnLimit*0.75f, spinSpeed);
				// The turn amount drops within about 0.1 s but recovers over about 1 s.
				float smoothTime = (CurrentTurnAmount > targetTurnAmount) ? .1f : 1f;
				if (Application.isPlaying)
				{
					CurrentTurnAmount = Mathf.SmoothDamp(CurrentTurnAmount, targetTurnAmount, ref TurnSpeedVelocityChange, smoothTime);
				}
				else
				{
					// Outside play mode SmoothDamp is skipped and the value is applied directly.
					CurrentTurnAmount = targetTurnAmount;
				}
			}
			else
			{
		   		// A limit of zero or less turns spin damping off.
		   		CurrentTurnAmount = 1;
			}
			LastFlatAngle = desiredAngle;
		}

		// With MoveSpeed eased to 0 the rig stops moving but keeps turning.
		transform.position = Vector3.Lerp(transform.position, Target.position, deltaTime*MoveSpeed);
		if (!FollowTilt)
		{
			// Flattens the forward so the camera ignores pitch; if the target faces straight up or
			// down, the rig's current forward is kept.
			forward.y = 0;
			if (forward.sqrMagnitude < float.Epsilon)
			{
				forward = transform.forward;
			}
		}
		// Uses the previous step's RollUp, then slerps it toward up; a RollSpeed of zero or less
		// snaps it to world up.
		Quaternion targetRot = Quaternion.LookRotation(forward, RollUp);

		RollUp = (RollSpeed > 0) ? Vector3.Slerp(RollUp, up, RollSpeed*deltaTime) : Vector3.up;
		// The turn rate is scaled by CurrentTurnAmount, so a fully damped spin (0) freezes
		// rotation.
		transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, TurnSpeed*CurrentTurnAmount*deltaTime);
	}
	public override Camera GetCamera()
	{
		return activeCamera;
	}
	
}
