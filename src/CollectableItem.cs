using UnityEngine;

/// <summary>
/// A pickup the drone collects by flying through it; DroneController applies the effect.
/// </summary>
public class CollectableItem : MonoBehaviour {

    public enum CollectableItemType
    {
        Money,
        Health
    }

    public CollectableItemType Type;

    void Update()
    {
        if (Time.timeScale == 0) return;
        transform.Rotate(0, 90f * Time.deltaTime, 0);
    }
}
