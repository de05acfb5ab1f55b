/*
 * Drops a physics bomb from a launcher's transform. Its first collision with anything outside
 * layer 8 plays a sound, spawns one explosion at the first contact point and damages nearby
 * vehicles and buildings with linear falloff. The bomb then deactivates.
 */
using UnityEngine;

public class BombController : MonoBehaviour {

    private float maxDamageAtRadius = 50f;
    private float damage = 100f;
    private float _maxSpeed = 25f;

    public void Launch( Transform from )
    {
        Dordevel.SoundManager.Play("bomb", false, true);

        transform.position = from.position;
        transform.forward = from.forward;

        GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 0, 0.366f);
        gameObject.SetActive(true);
        // The initial velocity is one unit per second along the launcher's local down direction.
        // Spin is cleared so that a reused bomb does not keep its old rotation.
        GetComponent<Rigidbody>().velocity = -from.up;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer != 8)
        {
            Dordevel.SoundManager.Play("bomb", false, true);

            foreach (ContactPoint contact in collision.contacts)
            {
                WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Big, contact.point, Vector3.one * 2f);

                var vechicles = WorldManager.instance.GetVechicles();
                foreach (VechicleController v in vechicles)
                {
                    if (v != null)
                    {
                        // Distance is measured from the bomb's own position, not from the contact
                        // point. Falloff: 100 at 0 units, 50 at 25, 0 at 50.
                        float distance = (v.position - transform.position).magnitude;
                        if (distance <= maxDamageAtRadius)
                        {
                            v.Hit(damage * (maxDamageAtRadius - distance) / maxDamageAtRadius, false, false);
                        }
                    }
                }

                var buildings = WorldManager.instance.GetBuildings();
                foreach (BuildingController b in buildings)
                {
                    if (b != null)
                    {
                        float distance = (b.position - transform.position).magnitude;
                        if (distance <= maxDamageAtRadius)
                        {
                            b.Hit(damage * (maxDamageAtRadius - distance) / maxDamageAtRadius);
                        }
                    }
                }

                gameObject.SetActive(false);
                // Because this returns inside the loop, only the first contact point is used.
                return;
            }

        }
    }

}
