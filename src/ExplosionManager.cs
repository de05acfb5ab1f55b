/*
 * Plays explosion effects and sounds at a position. Start builds three groups of effect objects
 * from Resources: 2 big, 10 small and 5 cloud. Explode takes an object from the matching group,
 * places and scales it, and activates it.
 */
using UnityEngine;
using Dordevel;

public class ExplosionManager : MonoBehaviour
{
    private GOStack bigExplosion;
    private GOStack smallExplosion;
    private GOStack cloudExplosion;

    public enum Explosion
    {
        Small,
        Big,
        Cloud,
        Shot
    }

    void Start()
    {
        bigExplosion = new GOStack(Resources.Load("Explosions/BigExplosion") as GameObject, 2, gameObject);
        smallExplosion = new GOStack(Resources.Load("Explosions/SmallExplosion") as GameObject, 10, gameObject);
        cloudExplosion = new GOStack(Resources.Load("Explosions/CloudExplosion") as GameObject, 5, gameObject);
    }

    public void Explode(Explosion explosion, Vector3 pos, Vector3 scale)
    {
        GameObject go = null;
        switch (explosion)
        {
            case Explosion.Big:
                go = bigExplosion.Get();
                SoundManager.Play("explosion_building", pos, false, true);
                break;
            case Explosion.Small:
                go = smallExplosion.Get();
                SoundManager.Play("explosion2", pos, false, true);
                break;
            case Explosion.Cloud:
                go = cloudExplosion.Get();
                SoundManager.Play("explosion1", pos, false, true);
                break;
            // Shot reuses the cloud effect and its sound; there is no separate group for it.
            case Explosion.Shot:
                go = cloudExplosion.Get();
                SoundManager.Play("explosion1", pos, false, true);
                break;
        }

        // If the group yields no object, the sound still plays but no effect is shown.
        if (go != null)
        {
            go.transform.position = pos;
            go.transform.localScale = scale;
            go.SetActive(true);
        }
    }
}
