using UnityEngine;

/// <summary>
/// A tree that bullets can cut down: it falls over and stops blocking shots.
/// </summary>
public class TreeObject : MonoBehaviour {

    public float health = 10f;

    public void Hit(float damage)
    {
        if (health <= 0) return;
        health -= damage;
        if (health <= 0)
        {
            WorldManager.instance.MakeExplosion(ExplosionManager.Explosion.Small, transform.position, Vector3.one);
            transform.eulerAngles = new Vector3(90f, transform.eulerAngles.y, 0);
            foreach (var c in GetComponentsInChildren<Collider>())
            {
                c.enabled = false;
            }
        }
    }
}
