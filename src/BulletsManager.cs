/*
 * Keeps three pools of fifty bullets each (player, explosive and enemy) and hands one out per
 * shot. Both Shot overloads choose the pool the same way, set the bullet's layer and pass the
 * launch on to its BulletController. A shot is dropped if the pools were not yet created by Start
 * or the chosen pool yields nothing.
 */
using UnityEngine;

public class BulletsManager : MonoBehaviour {
    GOStack bullets;
    GOStack enemyBullets;
    GOStack bulletsExplosive;

    void Start() {
        bullets = new GOStack(Resources.Load("Weapons/Bullet2") as GameObject, 50, gameObject);
        bulletsExplosive = new GOStack(Resources.Load("Weapons/Bullet3") as GameObject, 50, gameObject);
        enemyBullets = new GOStack(Resources.Load("Weapons/Bullet2") as GameObject, 50, gameObject);
    }

    public void Shot(Vector3 from, Vector3 direction, float damage, int layer, bool small = true, bool isExplosive = false) {
        GameObject item = null;
        // Layer 10 picks the enemy pool whatever isExplosive says; otherwise the explosive flag
        // chooses between the two player pools.
        if(layer == 10) {
            item = enemyBullets != null ? enemyBullets.Get() : null;
        }else if (!isExplosive)
        {
            item = bullets != null ? bullets.Get() : null;
        }
        else
        {
            item = bulletsExplosive != null ? bulletsExplosive.Get() : null;
        }
        if (item != null) {
            // The aim point is one direction vector away from the muzzle, so the length of
            // direction sets that point's distance.
            Vector3 target = from + direction;
            item.layer = layer;
            item.GetComponent<BulletController>().Launch(from, target, damage, small, isExplosive);
        }
    }

    /// <summary>
    /// Aims at a transform instead of a fixed point, and also passes shotGun and speed, which
    /// defaults to 300, to the bullet.
    /// </summary>
    public void Shot(Vector3 from, Transform target, float damage, int layer, bool small = true, bool isExplosive = false, bool shotGun = false, float speed = 300) {
        GameObject item = null;
        if (layer == 10) {
            item = enemyBullets != null ? enemyBullets.Get() : null;
        } else if (!isExplosive) {
            item = bullets != null ? bullets.Get() : null;
        } else {
            item = bulletsExplosive != null ? bulletsExplosive.Get() : null;
        }
        if (item != null) {
            item.layer = layer;
            item.GetComponent<BulletController>().Launch(from, target, damage, small, isExplosive, shotGun, speed);
        }
    }
}
