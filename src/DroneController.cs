/*
 * Holds a drone's health and parameters, moves it through its rigidbody and reacts to triggers.
 * InitDrone must run first, since several getters read droneInfo and the components it caches.
 * Triggers on layer 10 count as bullets reported to WorldManager, and other triggers may be
 * collectable items that grant money or restore health. Disabling or destroying the drone asks the
 * drone camera to return to its main view.
 */
using UnityEngine;

public class DroneController : IDrone
{

	public MeshRenderer[] MechRenderers;
	public Material NormalMaterial;
	public Material GoldMaterial;
	public Material RedMaterial;

	private DroneInfo droneInfo;
	private DronePhysics dPhysics;
	private WeaponController _weaponController;
	
	/// <summary>
	/// Fetched lazily on first use so that movement calls work before InitDrone.
	/// </summary>
	private Rigidbody cachedRigidbody
	{
		get
		{
			if (_rigidbody == null)
			{
				_rigidbody = GetComponent<Rigidbody>();
			}
			return _rigidbody;
		}
	}
	
	private Rigidbody _rigidbody;
	
	private float health = 1;
	private float maxHealth = 1;
	public override void OnMissionAreaLeaved()
	{



	}
	public override void InitDrone(DroneInfo droneInfo, PersMove bodyMove, PersMove rotateMove)
	{
		this.droneInfo = droneInfo;
		_weaponController = GetComponent<WeaponController>();
		dPhysics = GetComponent<DronePhysics>();
		dPhysics.Speed = droneInfo.speed;
		// Both values get the restart bonus: health 200 becomes 300.
		health = maxHealth = droneInfo.health * (WorldManager.restartHealthBonus ?1.5f : 1f);
	}

	public override void SetPosition(Vector3 position)
	{
		cachedRigidbody.MovePosition(position);
	}

	public override Vector3 GetPosition()
	{
		return transform.position;
	}

	public override void SetRotation(Vector3 rotation)
	{
		var rot = Quaternion.identity;
		rot.eulerAngles = rotation;
		cachedRigidbody.MoveRotation(rot);
	}

		public override Vector3 GetRotation()
		{
			return transform.eulerAngles;
		}

		public override Vector3 GetForward()
		{
			return TargetPoint.forward;
		}

		public override void SetJoystick(IFightUI ui)
	{
		gameObject.GetComponent<DronePhysics>().joystick = ui.GetJoystick();
	}
	
	public override void SetBullet()
	{
		
	}
	
	public override float MakeDamage(float damage)
	{

		// Clamped at 0; the remaining health is returned, and reaching zero triggers nothing here.
		health -= damage;
		if (health < 0)
		{
			health = 0;
		}

		return health;
	}
	
	public override float GetParam(DroneParam param)
	{
		switch (param)
		{
		case DroneParam.Health:
			return health;
		case DroneParam.MaxHealth:
			return maxHealth;
		}
		
		// Parameters other than health and max health read as 0.
		return 0;
	}


	private void OnTriggerEnter(Collider collider)
	{
		if (WorldManager.IsReady() == false) return;

		// Layer 10 objects are treated as bullets and are expected to carry a BulletController;
		// the bullet is deactivated, not destroyed.
		if (collider.gameObject.layer == 10)
		{
			WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Cloud, transform.position, Vector3.one);
			WorldManager.instance.DroneHit(collider.gameObject.GetComponent<BulletController>().damage);
			collider.gameObject.SetActive(false);
		
		}
		else
		{
			CollectableItem collect = collider.gameObject.GetComponent<CollectableItem>();
				if(collect != null)
				{
					switch (collect.Type)
					{
					case CollectableItem.CollectableItemType.Money:
						PlayerInfo.Add(PlayerInfo.Param.Money, 250f);
						break;
					case CollectableItem.CollectableItemType.Health:
						// Heals half of max, capped: health 80 of 200 becomes 180, and 150 becomes
						// 200 instead of 250.
						health += maxHealth * .5f;
						if (health > maxHealth)
						{
							health = maxHealth;
						}
						WorldManager.instance.fightUI.UpdateUI();
						break;
					}
					
					// Any collectable is destroyed, including types not handled by the switch.
					Destroy(collect.gameObject);
				}
		}
	}

	public override WeaponController GetMachineGun()
	{
		return _weaponController;
	}



	void OnDisable()
	{
			if (WorldManager.instance.droneCamera != null)
			{
					WorldManager.instance.droneCamera.SetMainCam();
			}
	}

	void OnDestroy()
	{
			if (WorldManager.instance.droneCamera != null)
			{
					WorldManager.instance.droneCamera.SetMainCam();
			}
	}

	public override float GetDistance()
	{		
		// Returns height above the world origin (y), not a distance to anything.
		return transform.position.y;
	}

	public override float GetVelocity()
	{
		return droneInfo.speed;
	}

	public override float GetShotSpeed()
	{
		return droneInfo.reload;
	}

	public override float GetSpecialShotSpeed()
	{
		return droneInfo.specialReload;
	}

	public override Vector3 GetFirePosition()
	{
		return _weaponController.MainGunTransform.position;
	}
}
