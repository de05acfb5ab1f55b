/*
 * Moves a pooled projectile in straight steps each physics tick. It detects hits both by
 * raycasting the segment covered since the last tick and through ordinary collisions. Launch sets
 * speed, damage and aim, then activates the object, and OnEnable turns the current facing into the
 * velocity. A hit applies damage according to the target's layer and the bullet's own layer,
 * spawns an impact effect and deactivates the bullet. A bullet that hits nothing hides itself
 * after five seconds.
 */
using UnityEngine;

public class BulletController : MonoBehaviour {

    public float damage = 1f;
    private float _speed = 300f;
    public bool isExplosive { get; private set; }

    private Vector3 startPos;
    private float length;
    private Vector3 step;
    private float stepM;

    private Rigidbody _rigidbody;
    private TrailRenderer _trail;
    private Vector3 _lastPosition;

    private const float _BIGSIZE = 0.8f;
    private const float _SMALLSIZE = 0.4f;
    private const float _BIGTIME = 0.2f;
    private const float _SMALLTIME = 0.13f;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
        _trail = GetComponent<TrailRenderer>();
    }

    private void OnEnable()
    {
        // Clears any pending Hide left from this pooled object's previous flight before starting
        // the new five-second timer.
        CancelInvoke();
        Invoke("Hide", 5f);
        startPos = transform.position;
        _lastPosition = transform.position;
        step = transform.forward * _speed;
        // Only its sign is used: a zero speed gives zero, and then the bullet never moves.
        stepM = step.magnitude * 0.9f;
        _trail.Clear();
    }

    private void FixedUpdate()
    {
        if (Time.timeScale == 0) return;

        // The raycast runs before the move, so it covers the segment travelled in the previous
        // tick. At 300 units per second with a 0.02 s step, that segment is 6 units long.
        if (stepM > 0 && !CheckStepHit())
        {
            _rigidbody.position = _rigidbody.position + step * Time.fixedDeltaTime;
        }
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Launch(Vector3 from, Vector3 to, float damage, bool small = true, bool isExplosive = false, float speed = 300f)
    {
        Dordevel.SoundManager.Play(small ? "mg1" : "tank_fire", from, false, true);

        _speed = speed;
        this.damage = damage;
        this.isExplosive = isExplosive;
        transform.position = from;
        transform.LookAt(to);
        _trail.widthMultiplier = small ? _SMALLSIZE : _BIGSIZE;
        _trail.time = small ? _SMALLTIME : _BIGTIME;
        // SetActive(true) runs OnEnable only when the object was inactive; OnEnable is where the
        // velocity is taken from the facing set above.
        gameObject.SetActive(true);
    }


    public void Launch(Vector3 from, Transform to, float damage, bool small = true, bool isExplosive = false, bool shotGun = false, float speed = 300f)
    {
        Dordevel.SoundManager.Play(small ? "mg1" : "tank_fire", from, false, true);

        _speed = speed;
        this.damage = damage;
        this.isExplosive = isExplosive;
        transform.position = from;
        Vector3 targetPos = to.position;
        if( shotGun )
        {
            targetPos += new Vector3(Random.Range(-2, 2), Random.Range(-2, 2), Random.Range(-2, 2));
        }
        transform.LookAt(targetPos);
        _trail.widthMultiplier = small ? _SMALLSIZE : _BIGSIZE;
        gameObject.SetActive(true);
    }

    private void OnCollisionEnter(Collision collision)
    {
        Hit(collision.gameObject, collision.contacts[0].point);
    }

    private void Hit(GameObject target, Vector3 point)
    {
        // A collision and a raycast can both report a hit in the same step. The first one
        // deactivates the bullet, and this check stops the second.
        if (!gameObject.activeSelf)
        {
            return;
        }

        if (target != null)
        {
            if (target.layer == 16)
            {
                target.GetComponentInParent<TreeObject>().Hit(damage);
            }
            else if (gameObject.layer == 9)
            {
                IDestroyableEnemy ide = target.GetComponent<IDestroyableEnemy>();
                if (ide != null && ide.IsEnemy() )
                {
                    ide.Hit(damage);
                }
            } else if (gameObject.layer == 10) {
                IDrone drone = target.GetComponent<IDrone>();
                if (drone != null)
                {
                    WorldManager.instance.DroneHit(damage);
                }

                IDestroyableEnemy ide = target.GetComponent<IDestroyableEnemy>();
                if (ide != null && !ide.IsEnemy())
                {
                    ide.Hit(damage);
                }
            }
        }

        WorldManager.instance.MakeExplosion(isExplosive ? ExplosionManager.Explosion.Small : ExplosionManager.Explosion.Shot, point, Vector3.one);
        gameObject.SetActive(false);
    }

    private bool CheckStepHit()
    {
        RaycastHit hit;
        var delta = transform.position - _lastPosition;
        if (Physics.Raycast(_lastPosition, delta, out hit, delta.magnitude, WorldManager.HitLayerMask))
        {
            Hit(hit.rigidbody != null ? hit.rigidbody.gameObject : hit.collider.gameObject, hit.point);
            _lastPosition = transform.position;
            return true;
        }

        _lastPosition = transform.position;
        return false;
    }
}
