/*
 * Turret that fires bursts of delayed, scattered bullets at the nearest target inside
 * attackRadius. FixedUpdate counts down a per-shot timer and a per-burst timer and fires only with
 * a clear raycast to the chosen target. It does nothing while paused or while an attached
 * BuildingController or VechicleController is disabled. After queueCount shots it waits queueDelay
 * before the next burst. Targets come from the targets array; the player drone is used only when
 * none of them is in range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


public class MachineGunTower : MonoBehaviour
{
	private float attackRadiusSqr;

	[Tooltip("Радиус, при попадании дрона в который юнит начинает стрелять")]
	public float attackRadius = 100f;
	[Tooltip("Позиция пулемета")]
	public Transform gunPosition;
	[Tooltip("Время перезарядки")]
	public float reloadTime = 0.2f;
	[Tooltip("Задержка слежения цели")]
	public float fireDelay = 0.1f;
	[Tooltip("Длинна очереди")]
	public int queueCount = 3;
	[Tooltip("Перезарядка очереди")]
	public float queueDelay = 2;
	[Tooltip("Минимальный урон")]
	public float minDamage = 0.2f;
	[Tooltip("Максимальный урон")]
	public float maxDamage = 0.2f;

	[Tooltip("Цели (если не указано - только дрон)")]
	public MapActiveObject[] targets;

	protected float nextShot;
	protected float nextQueue;
	protected const float _SCATTER = 3;

	protected BuildingController building;
	protected VechicleController vechicle;

	protected int _currentQueue;

	protected virtual void Init()
	{
		// The squared radius lets distance checks compare sqrMagnitude without square roots.
		attackRadiusSqr = attackRadius * attackRadius;
		building = GetComponent<BuildingController>();
		vechicle = GetComponent<VechicleController>();

		nextShot = 0;
		nextQueue = 0;
		// A fresh tower starts with a full burst and no wait, so it can fire on its first step in
		// range.
		_currentQueue = queueCount;
	}

	void Start()
	{
		Init();
	}

	//-------------------------------------------------------------------------
	void FixedUpdate()
	{
		// A time scale of 0 is treated as paused, so no timers advance.
		if (Time.timeScale == 0)
		{
			return;
		}

		if (building != null && building.isDisabled)
		{
			return;
		}
		if (vechicle != null && vechicle.isDisabled)
		{
			return;
		}

		nextShot -= Time.fixedDeltaTime;

		// For example, with 3 shots, 0.2 s reload and 2 s delay: three shots 0.2 s apart, then the
		// next step refills the burst and sets the 2 s wait. That step itself does not count down.
		if (_currentQueue <= 0)
		{
			_currentQueue = queueCount;
			nextQueue = queueDelay;
		}
		else
		{
			nextQueue -= Time.fixedDeltaTime;

			if (nextQueue <= 0 && nextShot <= 0)
			{
				KeyValuePair<GameObject, Vector3> kv = GetActiveNearestTarget();
				GameObject target = kv.Key;
				Vector3 targetPosition = kv.Value;
				RaycastHit hit;

				// It fires only if the first thing hit within attackRadius on TargetLayerMask is
				// the target's own GameObject. A child collider or an obstacle in between blocks
				// the shot.
				if (target != null && Physics.Raycast(gunPosition.position, targetPosition - gunPosition.position, out hit, attackRadius, WorldManager.TargetLayerMask) && hit.collider.gameObject == target)
				{
					StartCoroutine(Shot(targetPosition, fireDelay));
					// The reload and burst count start when the shot is scheduled, not when the
					// delayed bullet leaves.
					nextShot = reloadTime;
					_currentQueue--;
				}
			}
		}
	}

	//-------------------------------------------------------------------------
	protected KeyValuePair<GameObject, Vector3> GetActiveNearestTarget()
	{
		// Starting from the squared radius makes only targets in range qualify. With <=, a later
		// target at equal distance replaces an earlier one.
		float sqrDistance = attackRadiusSqr;
		GameObject result = null;
		Vector3 position = Vector3.zero;

		foreach (MapActiveObject target in targets)
		{
			if (target != null)
			{
				float nextSqr = (target.transform.position - transform.position).sqrMagnitude;
				if (nextSqr <= sqrDistance)
				{
					sqrDistance = nextSqr;
					result = target.gameObject;
					// Distance is measured to the object's transform, but the aim uses
					// MapActiveObject.position.
					position = target.position;
				}
			}
		}

		if(result == null && WorldManager.instance.GetDrone() != null)
		{
			// The fallback compares against the full radius, because sqrDistance is unchanged when
			// nothing matched.
			result = (WorldManager.instance.droneObject.transform.position - transform.position).sqrMagnitude <= sqrDistance ? WorldManager.instance.droneObject : null;
			if(result != null)
			{
				position = result.transform.position;
			}
		}
		
		return new KeyValuePair<GameObject, Vector3>(result, position);
	}

	protected IEnumerator Shot(Vector3 target, float delay)
	{
		// Damage is sampled once per shot; with equal bounds it is simply minDamage.
		float damage = minDamage != maxDamage ? UnityEngine.Random.Range(minDamage, maxDamage) : minDamage;

		// Scatter and aim point are fixed before the wait, so a target that moves during fireDelay
		// is not tracked.
		Vector3 targetPosition = target + GetScatterVector();
		
		yield return new WaitForSeconds(delay);

		// The direction is the unnormalised vector from the gun to the scattered aim point.
		WorldManager.instance.ShotBullet(gunPosition.position, targetPosition - gunPosition.position, damage, 10, false, true, true, false, 170f);
	}

	protected Vector3 GetScatterVector()
	{
		// Each axis is drawn independently from -3 to 3, so hits spread inside a 6-unit cube
		// around the aim point.
		return new Vector3(UnityEngine.Random.Range(-_SCATTER, _SCATTER), UnityEngine.Random.Range(-_SCATTER, _SCATTER), UnityEngine.Random.Range(-_SCATTER, _SCATTER));
	}
}
