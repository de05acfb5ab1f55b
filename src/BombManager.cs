/*
 * Pools ten bomb objects under this object on Start and launches one from a given transform; Shot
 * does nothing when the pool returns none.
 */
using UnityEngine;

public class BombManager : MonoBehaviour {
    GOStack bombs;

    void Start() {
        bombs = new GOStack(Resources.Load("Weapons/Bomb") as GameObject, 10, gameObject);
    }

    public void Shot(Transform from) {
        GameObject item = bombs.Get();
        if (item) {
            item.GetComponent<BombController>().Launch(from);
        }
    }
}
