using UnityEngine;

/// <summary>
/// A pickup the drone collects by flying through it; DroneController applies money and health
/// and destroys it, a card part is saved here.
/// </summary>
public class CollectableItem : MonoBehaviour {

    public enum CollectableItemType
    {
        Money,
        Health,
        Card
    }

    public CollectableItemType Type;
    // A Card pickup's card and part, both 1-based as CardsList.SetCard takes them.
    public int card;
    public int part;

    void OnTriggerEnter(Collider other)
    {
        if (Type == CollectableItemType.Card && WorldManager.IsReady() && other.GetComponent<DroneController>() != null)
            CardsList.SetCard(card, part);
    }
}
