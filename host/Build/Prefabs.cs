/*
 * Builds the game objects that the game loads by path, so that each load finds the components its
 * scripts expect. Register binds each path to a factory through Resources.Register. Two shared
 * builders make the bullets and the explosion effects. Every factory makes a new object on each
 * call, so nothing built here is shared between loads. Each explosion gets a ParticleLifetime that
 * switches it off after a fixed time.
 */
using UnityEngine;

/// <summary>
/// The prefabs the game loads with Resources.Load, built as their components expect them.
/// </summary>
public static class Prefabs
{
    public static void Register()
    {
        // The two bullet kinds differ only in their object name, so Bullet builds both.
        Resources.Register("Weapons/Bullet2", () => Bullet("Bullet2"));
        Resources.Register("Weapons/Bullet3", () => Bullet("Bullet3"));
        Resources.Register("Weapons/Bomb", () =>
        {
            var go = new GameObject("Bomb");
            go.layer = 9;
            // The Rigidbody keeps its default gravity, so the bomb falls, and its mass is set to
            // 50.
            var rb = go.AddComponent<Rigidbody>();
            // The collider is long along z (1.5 against 0.5), so the bomb is longest along its
            // forward axis.
            rb.mass = 50f;
            var box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(0.5f, 0.5f, 1.5f);
            go.AddComponent<BombController>();
            return go;
        });
        Resources.Register("Weapons/EMP", () =>
        {
            var go = new GameObject("EMP");
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material();
            go.AddComponent<EMController>();
            return go;
        });
        Resources.Register("Weapons/Marker", () =>
        {
            var go = new GameObject("Marker");
            go.AddComponent<MarkerController>();
            return go;
        });
        Resources.Register("Weapons/AirStrike", () =>
        {
            var go = new GameObject("AirStrike");
            go.AddComponent<AirStrikeController>();
            return go;
        });
        // Explosion lengths are 2, 1 and 0.5 seconds; after that the effect object turns itself
        // off.
        Resources.Register("Explosions/BigExplosion", () => Effect("BigExplosion", 2f));
        Resources.Register("Explosions/SmallExplosion", () => Effect("SmallExplosion", 1f));
        Resources.Register("Explosions/CloudExplosion", () => Effect("CloudExplosion", 0.5f));
        // The HUD builds the target label, so its factory is passed as it is rather than wrapped
        // in a lambda.
        Resources.Register("UI/TargetLabel", FightHud.BuildTargetLabel);
        Resources.Register("DordevelSDK/UnityDordevelSDKPlugin", () =>
        {
            var go = new GameObject("UnityDordevelSDKPlugin");
            go.AddComponent<Dordevel.DordevelAds>();
            return go;
        });
    }

    /// <summary>
    /// A kinematic body without gravity lets BulletController move the bullet itself. The trigger
    /// collider reports overlaps without any physics push. The 0.3 cube is the hit size.
    /// </summary>
    static GameObject Bullet(string name)
    {
        var go = new GameObject(name);
        var rb = go.AddComponent<Rigidbody>();
        rb.useGravity = false;
        rb.isKinematic = true;
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(0.3f, 0.3f, 0.3f);
        go.AddComponent<TrailRenderer>();
        go.AddComponent<BulletController>();
        return go;
    }

    /// <summary>
    /// Effect objects carry only the timer; time is set on the component right after it is added.
    /// </summary>
    static GameObject Effect(string name, float time)
    {
        var go = new GameObject(name);
        go.AddComponent<ParticleLifetime>().time = time;
        return go;
    }
}

/// <summary>
/// The particle system's stop action: an effect switches itself off when it has played.
/// </summary>
public class ParticleLifetime : MonoBehaviour
{
    public float time = 1f;

    /// <summary>
    /// Each enable restarts the countdown. CancelInvoke drops a Stop still pending from an earlier
    /// enable, so an object that is reused does not switch off early.
    /// </summary>
    void OnEnable()
    {
        CancelInvoke();
        Invoke("Stop", time);
    }

    void Stop()
    {
        gameObject.SetActive(false);
    }
}
