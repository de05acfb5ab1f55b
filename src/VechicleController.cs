/*
 * Drives a unit along waypoints as a small state machine and handles its health, disabling and
 * death. Start sets up physics and calls SetNextWaypoint, which picks the next point and switches
 * the unit to rotating. FixedUpdate turns the unit toward that point, then moves it until it
 * arrives within accuracy, then asks for the next point. A drone inside stopRadius freezes
 * movement until it leaves, Disable suspends all of this for a time, and Hit subtracts health and
 * reports and destroys the unit when health runs out.
 */
using UnityEngine;

// Публичные параметры
// Parameter Description
// Waypoints в параметр типа Array добавьте все метки, по которым проедет юнит
// Loop приоритетный параметр, если включен - список waypoints зациклится
// Speed скорость объекта в unit/с
// Stop_Radius Радиус вокруг дрона, при нахождении в котором этот юнит останавливается
// Health Здоровье

public class VechicleController : MapActiveObject, IDestroyableEnemy {

    [Tooltip("Объекты-метки. При запуске они исчезают")]
    public Transform[] waypoints;
    [Tooltip("Зациклить движение")]
    public bool loopWaypoints;
    [Tooltip("Скорость объекта в unit/с")]
    public float speed;
    [Tooltip("Скорость поворота объекта в град/с")]
    public float angSpeed = 180f;
    [Tooltip("Коррекция угла модели (если модель повернута лицом не туда)")]
    public float angleCorr;
    [Tooltip("Радиус, при попадании дрона в который юнит останавливается")]
    public float stopRadius = 0f;
    private float stopRadiusSqr = 0f;
    [Tooltip("Как точно нужно заехать в waypoint, чтобы считать, что доехали до него")]
    public float accuracy = 10f;
    [Tooltip("Здоровье")]
    public float health = 2f;
    [Tooltip("Цена за уничтожение")]
    public long price = 100000;
    [Tooltip("Является ли врагом")]
    public bool isEnemy = true;

    private int currentWaypoint = -1;

    private Vector3 step = Vector3.zero;
    private Vector3 target = Vector3.zero;

    public float startHealth { get; private set; }

    // отключен на какое-то время
    public bool isDisabled { get; private set; }
    private float disableTime = 0;

    void Start ()
    {
        // Layer 11 is the layer that MissionAreaCollider reacts to.
        gameObject.layer = 11;
        stopRadiusSqr = stopRadius * stopRadius;
        startHealth = health;
        collider = gameObject.transform.GetOrAddComponent<BoxCollider>();

        rb = gameObject.transform.GetOrAddComponent<Rigidbody>();
        rb.centerOfMass = new Vector3(0, -1f, 0);

        foreach (Transform t in waypoints)
        {
            if(t != null)
            {
                // The markers are only hidden; their positions are still read as targets.
                t.gameObject.SetActive(false);
            }
        }

        SetNextWaypoint();
    }

    public long GetPrice()
    {
        return price;
    }

    public bool IsEnemy()
    {
        return isEnemy;
    }

    public float GetHealthProc()
    {
        return health / startHealth;
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    private BoxCollider collider;

    // ****    МАТЕМАТИКА    ****

    private Rigidbody rb;

    private bool isMoving = false;
    private bool isRotating = false;
    private bool needRestoreMoving = false;
    private bool needRestoreRotate = false;

    private void SetNextWaypoint()
    {
        // Example with three waypoints and no loop: the index goes 0, 1, 2 and then stays at 2
        // with the unit stopped. With loop on, it wraps from 2 back to 0. An empty array always
        // ends in the stopped state.
        if (currentWaypoint < waypoints.Length - 1 || loopWaypoints )
        {
            if (waypoints.Length > 0)
            {
                if (loopWaypoints && currentWaypoint >= waypoints.Length - 1)
                {
                    currentWaypoint = 0;
                } else
                {
                    currentWaypoint++;
                }

                if (waypoints[currentWaypoint] != null)
                {
                    target = waypoints[currentWaypoint].position;
                    // The target is flattened to the unit's own height, so steering and arrival
                    // ignore any vertical offset.
                    target = new Vector3(target.x, transform.position.y, target.z);

                    step = (target - transform.position).normalized * speed;

                    if (rb != null)
                    {
                        // Leftover motion is cleared so that the in-place turn starts from rest.
                        rb.velocity = Vector3.zero;
                        rb.angularVelocity = Vector3.zero;
                    }

                    isMoving = false;
                    isRotating = true;
                }
                else
                {
                    step = Vector3.zero;
                    isMoving = false;
                    isRotating = false;
                }

                return;
            }
        }

        step = Vector3.zero;
        isMoving = false;
        isRotating = false;
    }

    private void FixedUpdate()
    {

        // While disableTime is positive, all movement logic is skipped. Other controllers read
        // isDisabled to stop shooting and to tint labels.
        if( disableTime <= 0 )
        {

        if( isDisabled )
        {
            isDisabled = false;
        }

        if (isMoving )
        {
            bool reachedWaypoint = false;
            // Arrival uses a square box, with x and z each within accuracy, rather than a radius.
            if (Mathf.Abs(transform.position.x - target.x) < accuracy)
            {
                if ( Mathf.Abs(transform.position.z - target.z) < accuracy )
                {
                    if (rb != null)
                    {
                        rb.velocity = Vector3.zero;
                        rb.angularVelocity = Vector3.zero;
                    }

                    SetNextWaypoint();
                    reachedWaypoint = true;
                }
            }

            if (!reachedWaypoint)
            {
                if (rb != null) {
                    // The throttle is 3 minus the ratio of current speed to speed, clamped at 0.
                    // With speed 10: 3 at rest, 1 at 20 units per second, and 0 at 30 or more, so
                    // the push stops at three times speed.
                    float brake = rb.velocity.magnitude / -speed + 3;
                    if (brake < 0){ brake = 0; }

                    step = (target - rb.position).normalized * speed * brake * 2500;
                    rb.AddForce(step);
                    // The heading follows velocity only above 1 unit per second, so a nearly
                    // stopped body keeps its heading.
                    if( rb.velocity.sqrMagnitude > 1f )
                    {
                        Quaternion rot = rb.rotation;
                        // angleCorr is added as during the in-place turn.
                        rot.eulerAngles = new Vector3(rot.eulerAngles.x, ( Mathf.Atan2(rb.velocity.x, rb.velocity.z) * Mathf.Rad2Deg) + angleCorr, rot.eulerAngles.z);
                        rb.MoveRotation(rot);
                    }

                }
                else
                {
                    // Without a Rigidbody, the unit moves speed units per physics tick rather than
                    // per second.
                    transform.position = transform.position + step;
                }
            }
        }

        if (isRotating )
        {
            if( rb != null)
            {
                Quaternion rot = rb.rotation;
                float newAngle = (Mathf.Atan2((target.x - transform.position.x), (target.z - transform.position.z)) * Mathf.Rad2Deg) + angleCorr;
                // Turns angSpeed times the tick length per step, in the shorter direction given by
                // DeltaAngle. At 180 degrees per second with 0.02 s ticks, that is 3.6 degrees per
                // step.
                rot.eulerAngles += new Vector3(0, ( Mathf.DeltaAngle(rot.eulerAngles.y, (newAngle)) > 0) ? angSpeed * Time.fixedDeltaTime : -angSpeed * Time.fixedDeltaTime, 0);

                // Once within one step of the goal, the unit snaps to the exact heading and
                // switches to moving.
                if (Mathf.Abs(Mathf.DeltaAngle(rot.eulerAngles.y, newAngle)) < angSpeed * Time.fixedDeltaTime)
                {
                    isRotating = false;
                    isMoving = true;

                    rot.eulerAngles = new Vector3(rot.eulerAngles.x, newAngle, rot.eulerAngles.z);
                }
                rb.MoveRotation(rot);
            } else {
                isRotating = false;
                isMoving = true;
                transform.LookAt(target);
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, angleCorr, transform.eulerAngles.z);
            }

        }

        if ( stopRadius > 0)
        {
            if( WorldManager.instance.GetDrone() != null )
            {
                float distance = (WorldManager.instance.GetDrone().transform.position - transform.position).sqrMagnitude;

                if ( distance < stopRadiusSqr)
                {
                    // The flags are saved only while something is active, so later ticks inside
                    // the radius do not overwrite them with false.
                    if ( isMoving || isRotating )
                    {
                        needRestoreMoving = isMoving;
                        needRestoreRotate = isRotating;
                        isMoving = false;
                        isRotating = false;
                    }

                    Debug.DrawLine(transform.position, WorldManager.instance.droneObject.transform.position, Color.green);
                    return;
                }
            }

            // Restores whichever of moving or rotating was active when the drone came close.
            if( needRestoreMoving )
            {
                needRestoreMoving = false;
                isMoving = true;
            } else if( needRestoreRotate )
            {
                needRestoreRotate = false;
                isRotating = true;
            } else if (WorldManager.instance.droneObject != null ) {
                Debug.DrawLine(transform.position, WorldManager.instance.droneObject.transform.position, Color.red);
            }
        }

        } else
        {
            isDisabled = true;
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this countdown runs in
            // seconds.
            disableTime -= Time.deltaTime;
        }
    }

    // ****    СТОЛКНОВЕНИЯ    ****

    private void OnCollisionEnter(Collision collision)
    {
        if (!WorldManager.IsReady()) return;
        if( gameObject == null )
        {
            return;
        }

        if ( collision.gameObject.layer == 8)
        {
            // Touching a layer 8 object costs this unit 20 health and reports a crash at the
            // contact point.
            Hit(20f);
            ContactPoint contact = collision.contacts[0];
            WorldManager.instance.DroneCrashed(contact.point);
        }

    }

    public void Hit(float damage)
    {
        // A plain hit counts as a small bullet and shows the shot effect.
        Hit(damage, false);
    }

    public void Hit( float damage, bool isBigBullet, bool expl = true )
    {
        // Destroy takes effect at the end of the frame, so later hits in the same frame are ignored.
        if( health <= 0 ) return;
        health -= damage;

        if( health <= 0 )
        {
            // The air strike and the bomb pass expl as false and spawn their own blast, so no
            // extra explosion is made for their kills.
            if( expl ) WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Big, collider.gameObject.transform.position, Vector3.one);
            OnDied();
            Destroy(gameObject);
        } else
        {
            if (expl)
            {
                if (isBigBullet)
                {
                    WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Small, collider.gameObject.transform.position, Vector3.one);
                }
                else
                {
                    WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Shot, collider.gameObject.transform.position, Vector3.one);
                }
            }
        }

    }

    // ****    ДОСТИЖЕНИЯ    ****

    private void OnDied()
    {
        // This runs once per unit, because Hit returns early once health is at or below zero.
        WorldManager.instance.ObjectDied(this);
    }

    public void Disable(float time)
    {
        // Overwrites rather than adds: a second EMP during a disable restarts the countdown at 20
        // seconds.
        disableTime = time;
    }
}
