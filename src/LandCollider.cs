/*
 * Reacts to things hitting the ground collider, but only once the world is ready. A collision with
 * a layer 8 object is reported as a drone crash. Any layer 9 object entering the trigger is
 * replaced by an impact effect and deactivated.
 */
using UnityEngine;

public class LandCollider : MonoBehaviour {

    private void OnCollisionEnter(Collision collision)
    {
        if (!WorldManager.IsReady()) return;

        if (collision.gameObject.layer == 8)
        {
            // The crash is reported at the colliding object's position, not at the contact point.
            WorldManager.instance.DroneCrashed(collision.gameObject.transform.position);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!WorldManager.IsReady()) return;

        if (other.gameObject.layer == 9)
        {
            BulletController bc = other.GetComponent<BulletController>();
            if (bc != null)
            {
                // Explosive bullets get the small explosion and plain bullets get the shot effect;
                // any other layer 9 object also gets the small one.
                if (bc.isExplosive)
                {
                    WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Small, other.gameObject.transform.position, Vector3.one);
                } else
                {
                    WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Shot, other.gameObject.transform.position, Vector3.one);
                }
            } else
            {
                WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Small, other.gameObject.transform.position, Vector3.one);
            }
            other.gameObject.SetActive(false);
        }
        
    }
}
