using UnityEngine;

/// <summary>
/// Something on the map that bullets can damage: enemy units take player fire, the rest take enemy fire.
/// </summary>
public interface IDestroyableEnemy
{
    void Hit(float damage);
    bool IsEnemy();
    long GetPrice();
    GameObject GetGameObject();
}
