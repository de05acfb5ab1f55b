/*
 * Lets a unit fire at the nearest target within attackRadius on a random reload timer, with each
 * shot resolved at once and no projectile. Listed targets come first; the drone is considered only
 * when none of them is in range. A hit on the drone goes through WorldManager. A hit on any other
 * target does damage only if that target carries a VechicleController. A unit that is disabled, or
 * whose radius is zero, never shoots.
 */
using UnityEngine;

// Публичные параметры
// Parameter Description
// Radius              Радиус, при попадании дрона в который юнит начинает стрелять
// Targets             Список объектов, по которому нужно стрелять
// Succes              Вероятность, что юнит нанесет урон
// Min_damage          Минимальный урон
// Max_damage          Максимальный урон
// Min_reload_time     Время перезарядки - минимум
// Max_reload_time     Время перезарядки - максимум

public class ShootingEnemyController : MonoBehaviour {

    [Tooltip("Радиус, при попадании дрона в который юнит начинает стрелять")]
    public float attackRadius = 0;
    private float attackRadiusSqr = 0;

    [Tooltip("Цели (если не указано - только дрон)")]
    public GameObject[] targets;

    [Tooltip("Вероятность, что юнит нанесет урон [0..1]")]
    public float attackSucces = 1f;

    [Tooltip("Минимальный урон")]
    public float minDamage = 1f;
    [Tooltip("Максимальный урон")]
    public float maxDamage = 1f;
    [Tooltip("Время перезарядки - минимум")]
    public float minReloadTime = 1f;
    [Tooltip("Время перезарядки - максимум")]
    public float maxReloadTime = 1f;

    private float nextShot = 0;

    private VechicleController vechicle = null;
    private BuildingController building = null;

    void Start()
    {
        // Cached once here, so changing attackRadius after Start changes only the on/off check in
        // Update, not the range.
        attackRadiusSqr = attackRadius * attackRadius;
        vechicle = GetComponent<VechicleController>();
        building = GetComponent<BuildingController>();
    }

	void Update () {
        if (Time.timeScale == 0) return;

        if ( vechicle != null && vechicle.isDisabled ) return;
        if (building != null && building.isDisabled) return;

        if( attackRadius > 0)
        {
            GameObject target = GetActiveNearestTarget();

            if( target != null && nextShot < Time.time)
            {
                Shot(target);
                // Each shot picks a fresh delay, for example between 1 and 3 seconds when the
                // minimum is 1 and the maximum is 3.
                nextShot = Time.time + Random.Range(minReloadTime, maxReloadTime);
            }
        }
	}

    private GameObject GetActiveNearestTarget()
    {
        float distance = attackRadiusSqr;
        GameObject result = null;

        foreach(GameObject item in targets)
        {
            if(item != null)
            {
                float d = (item.transform.position - transform.position).sqrMagnitude;
                // Squared distances avoid a square root. The limit starts at the squared radius
                // and shrinks to each closer item, and the <= test lets a later item win a tie.
                if (d <= distance) {
                    distance = d;
                    result = item;
                }
            }
        }

        if (result == null)
        {
            if( WorldManager.instance.GetDrone() != null )
            {
                float d = (WorldManager.instance.droneObject.transform.position - transform.position).sqrMagnitude;
                // Compared against the full radius, because the limit is unchanged when no listed
                // target was in range.
                if (d <= distance)
                {
                    return WorldManager.instance.droneObject;
                }
            }
            return null;
        }

        return result;
    }

    private void Shot( GameObject target )
    {
        if( target != null )
        {
            float s = Random.Range(0f, 1f);

            // attackSucces is the hit chance: a value of 0.25 hits on roughly a quarter of shots.
            if( s < attackSucces)
            {
                float damageValue = (minDamage != maxDamage) ? Random.Range(minDamage, maxDamage) : minDamage; 

                if ( target == WorldManager.instance.droneObject )
                {
                    WorldManager.instance.DroneHit(damageValue);
                    WorldManager.instance.DroneCloudExplosion(true);
                } else
                {
                    VechicleController v = target.GetComponent<VechicleController>();
                    if (v != null)
                    {
                        v.Hit(damageValue);
                    }
                }

            } else
            {
                if (target == WorldManager.instance.droneObject)
                {
                    // A miss on the drone still shows the cloud effect, flagged as not a hit.
                    WorldManager.instance.DroneCloudExplosion(false);
                }
            }
        }
    }
}
