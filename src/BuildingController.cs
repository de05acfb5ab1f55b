/*
 * Keeps a building's health, price and disabled timer behind the enemy interface. Hit, or a
 * collision with a layer-8 body, lowers health. At zero it asks WorldManager for an explosion and
 * a reward, then destroys itself, while Disable only sets a timer that FixedUpdate counts down.
 */
using UnityEngine;

/// <summary>
/// A standing target: takes damage, can be disabled by the pulse for a while and pays its price when
/// destroyed.
/// </summary>
public class BuildingController : MapActiveObject, IDestroyableEnemy {

    [Tooltip("Здоровье")]
    public float health = 2f;
    [Tooltip("Цена за уничтожение")]
    public long price = 100000;
    [Tooltip("Является ли врагом")]
    public bool isEnemy = true;

    public float startHealth { get; private set; }

    public bool isDisabled { get; private set; }
    private float disableTime = 0;

    void Start()
    {
        // Captures the inspector value before any hit, so the starting health stays readable after
        // damage.
        startHealth = health;
    }

    public long GetPrice()
    {
        return price;
    }

    public bool IsEnemy()
    {
        return isEnemy;
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    private void FixedUpdate()
    {
        // Inside FixedUpdate Time.deltaTime is the fixed step, so Disable(1f) at a 0.02 s step
        // keeps isDisabled true for about 50 steps.
        if (disableTime > 0)
        {
            isDisabled = true;
            disableTime -= Time.deltaTime;
        }
        else if (isDisabled)
        {
            isDisabled = false;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!WorldManager.IsReady()) return;

        if (collision.gameObject.layer == 8)
        {
            Hit(20f);
            WorldManager.instance.DroneCrashed(collision.contacts[0].point);
        }
    }

    public void Hit(float damage)
    {
        // Stops a dead building from paying twice when several hits land before Destroy takes
        // effect at the end of the frame.
        if (health <= 0) return;
        health -= damage;

        if (health <= 0)
        {
            WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Big, position, Vector3.one * 2f);
            WorldManager.instance.ObjectDied(this);
            Destroy(gameObject);
        }
    }

    public void Disable(float time)
    {
        disableTime = time;
    }
}
