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
}
