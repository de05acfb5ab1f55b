/*
 * A vehicle turret that turns its gun toward the nearest active target and fires in bursts. Each
 * physics step is skipped while the game is paused or the building or vehicle is disabled.
 * Otherwise the step picks a target, turns the gun at a limited rate and counts down the shot and
 * burst timers kept by MachineGunTower. A shot starts only when a raycast from the muzzle reaches
 * the target itself. Init seeds the aim direction and the starting angles that locked axes return
 * to.
 */
using UnityEngine;

public class ShootingVechicle : MachineGunTower
{
    [Tooltip("Вращающееся орудие")]
    public Transform gunRotatePoint;

    [Tooltip("Ось вращающееся орудия X")]
    public bool gunRotateX;
    [Tooltip("Ось вращающееся орудия Y")]
    public bool gunRotateY;

    Vector3 _rotateAngle;
    Vector3 _startRotateAngle;
    bool _onTarget;

    const float _ROTATESPEEDHORIZONTAL = 30.000002f;
    const float _ROTATESPEEDVERTICAL = 90f / 7f;

    protected override void Init()
    {
        base.Init();
        // The aim starts along the gun's forward; locked axes keep their starting local angles.
        _rotateAngle = gunRotatePoint.forward;
        _startRotateAngle = gunRotatePoint.localEulerAngles;
        _onTarget = false;
    }

    void FixedUpdate()
    {
        if (Time.timeScale == 0.0f)
            return;
        if (building != null && building.isDisabled)
            return;
        if (vechicle != null && vechicle.isDisabled)
            return;

        nextShot -= Time.fixedDeltaTime;
        // Выбираем активную цель
        var nearestValue = GetActiveNearestTarget();
        var currentTarget = nearestValue.Key;
        var attackPosition = nearestValue.Value;

        RotateToTarget(currentTarget, attackPosition);

        // When the burst is used up, the counter is refilled and the pause between bursts starts
        // again; nothing fires on this step.
        if (_currentQueue <= 0)
        { // Если мы в паузе
            _currentQueue = queueCount;
            nextQueue = queueDelay;
        }
        else
        {
            nextQueue -= Time.fixedDeltaTime;
            RaycastHit hit;
            // All four must hold: the burst pause is over, reload is over, a target exists, and
            // the first collider hit on the target mask within attackRadius is the target itself,
            // so cover blocks the shot.
            if (nextQueue <= 0 &&
                nextShot <= 0 &&
                currentTarget != null &&
                Physics.Raycast(gunPosition.position, (attackPosition) - gunPosition.position, out hit, attackRadius, WorldManager.TargetLayerMask) &&
                hit.collider.gameObject == currentTarget) // Если цель в зоне досягаемости и не прикрыта
            {
                StartCoroutine(Shot(attackPosition, fireDelay));
                nextShot = reloadTime;
                // Each shot uses one round of the burst; when it reaches zero, the next step
                // starts the pause.
                _currentQueue--;
            }
        }
    }

    void RotateToTarget(GameObject target, Vector3 targetPosition)
    {
        _onTarget = false;
        Vector3 direction;

        if (target == null)
        {
            // With no target, the aim drifts back toward the vehicle's own forward direction.
            direction = transform.forward;
        }
        else
        {
            // Direction
            direction = (targetPosition - gunRotatePoint.transform.position).normalized;

            // Rotation
            Vector3 localDir = gunRotatePoint.transform.InverseTransformDirection(direction - gunRotatePoint.transform.forward);
            if (!gunRotateX)
                localDir.y = 0;
            if (!gunRotateY)
                localDir.x = 0;
            localDir.z = 0;

            // The gun counts as on target when the remaining gap is shorter than 0.1.
            _onTarget = localDir.magnitude < 0.1f;
        }

        // Main rotation
        _rotateAngle = Vector3.RotateTowards(_rotateAngle, direction, 1.5707964f * Time.fixedDeltaTime, 1);
        gunRotatePoint.transform.forward = _rotateAngle;

        // Axis restriction
        var angleVector = gunRotatePoint.transform.localEulerAngles;
        if (!gunRotateX)
            angleVector.y = _startRotateAngle.y;
        if (!gunRotateY)
            angleVector.x = _startRotateAngle.x;
        angleVector.z = _startRotateAngle.z;
        gunRotatePoint.transform.localEulerAngles = angleVector;
    }
}
