/*
 * Fills the cards popup from CardsList each time Show is called, then shows the panel, and nothing
 * updates while it stays open. Awake registers the single instance, so Show does nothing before
 * that scene object has woken.
 */
using UnityEngine;
using UnityEngine.UI;
using Dordevel;

/// <summary>
/// The cards popup: the eight cards of CardsList, each with its three parts, owned ones in colour,
/// and the number of parts found.
/// </summary>
public class CardsWindow : MonoBehaviour
{
    static CardsWindow instance;

    public GameObject panel;
    public Text found;
    public Text[] names;
    public Text[] states;
    public Text[] advs;
    /// <summary>
    /// Three per card, in card order.
    /// </summary>
    public Image[] parts;
    public Text[] partNames;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        if (instance != null)
        {
            instance.Refresh();
            instance.panel.SetActive(true);
        }
    }

    void Refresh()
    {
        int perCard = CardsList.GetCountCard();
        for (int i = 0; i < CardsList.GetCount(); i++)
        {
            int owned = 0;
            for (int j = 1; j <= perCard; j++)
            {
                // Flat index into parts and partNames: with three parts per card, card i=2 and
                // part j=1 give k=6.
                int k = i * perCard + j - 1;
                // GetCard and IsCardOpened take a 1-based card number, while GetCardSprite,
                // GetCardName and GetCardAdv get the 0-based i.
                bool has = CardsList.GetCard(i + 1, j) > 0;
                if (has)
                {
                    owned++;
                }
                parts[k].sprite = CardsList.GetCardSprite(i, j);
                parts[k].color = has ? Color.white : Constants.DISABLED_COLOR;
                partNames[k].text = has ? CardsList.GetCardName(i, j) : "?";
            }
            bool opened = CardsList.IsCardOpened(i + 1);
            names[i].text = CardsList.GetCardName(i);
            // An opened card shows the localized label, otherwise the parts owned, such as 2/3.
            states[i].text = opened ? Localizator.s("card_opened") : owned + "/" + perCard;
            advs[i].text = CardsList.GetCardAdv(i);
            advs[i].color = opened ? Color.white : Constants.DISABLED_COLOR;
        }
        // The total is the card count times the parts per card, so 8 cards of 3 show as x/24.
        found.text = Localizator.s("cards_found") + " " + CardsList.GetFoundCards() + "/" + CardsList.GetCount() * perCard;
    }

    public void Close()
    {
        SoundManager.Play("click");
        panel.SetActive(false);
    }
}
