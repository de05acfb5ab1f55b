/*
 * Builds the menu windows on the given canvas with SharedPopups' Node, Label, Picture and Popup
 * helpers. The balance panel's ShopBuyer is made first because the shop keeps it as its buyer.
 * Each window's panel is the transform that Popup hands back through out. Its texts and images are
 * stored in parallel arrays that share one index per row or card.
 */
using UnityEngine;
using UnityEngine.UI;
using static SharedPopups;

/// <summary>
/// The menu's own popups: the balance bar with the shop, the cards window and the end-fuel window.
/// </summary>
public static class MenuPopups
{
    /// <summary>
    /// Fixes the row count: every shop array has this length, and all of row r's parts sit at index
    /// r.
    /// </summary>
    const int ShopRows = 6;

    public static void Build(Transform canvas)
    {
        var balance = Node(canvas, "BalancePanel").AddComponent<ShopBuyer>();
        balance.money = Label(balance.transform, "BalanceMoney", "");
        balance.premium = Label(balance.transform, "BalanceMedals", "");
        balance.fuel = Label(balance.transform, "BalanceFuel", "");

        var shop = Popup<ShopWindow>(canvas, "ShopRoot", "ShopWindow", out var s);
        shop.buyer = balance;
        shop.panel = s.gameObject;
        shop.title = Label(s, "ShopTitle", "");
        shop.rows = new GameObject[ShopRows];
        shop.images = new Image[ShopRows];
        shop.bestDeals = new Image[ShopRows];
        shop.counts = new Text[ShopRows];
        shop.cells = new Text[ShopRows];
        shop.prices = new Text[ShopRows];
        shop.buyTexts = new Text[ShopRows];
        for (int r = 0; r < ShopRows; r++)
        {
            string name = "ShopRow" + r;
            shop.rows[r] = Node(s, name);
            var row = shop.rows[r].transform;
            shop.images[r] = Picture(row, name + "Icon");
            shop.bestDeals[r] = Picture(row, name + "Deal");
            shop.counts[r] = Label(row, name + "Count", "");
            shop.cells[r] = Label(row, name + "Cell", "");
            shop.prices[r] = Label(row, name + "Price", "");
            shop.buyTexts[r] = Label(row, name + "BuyButton", "");
        }
        Label(s, "ShopMoneyTabButton", Localizator.s("shop_money"));
        Label(s, "ShopMedalsTabButton", Localizator.s("shop_premium"));
        Label(s, "ShopFuelTabButton", Localizator.s("shop_fuel"));
        Label(s, "ShopCloseButton", "X");

        var cards = Popup<CardsWindow>(canvas, "CardsRoot", "CardsWindow", out var c);
        cards.panel = c.gameObject;
        cards.found = Label(c, "CardsFound", "");
        // Card and part counts come from CardsList at build time, so the arrays match whatever it
        // reports then.
        int count = CardsList.GetCount(), perCard = CardsList.GetCountCard();
        cards.names = new Text[count];
        cards.states = new Text[count];
        cards.advs = new Text[count];
        // Parts are flattened card by card. With 3 parts per card, part 2 of the second card (i =
        // 1, j = 1) lands at index 4.
        cards.parts = new Image[count * perCard];
        cards.partNames = new Text[count * perCard];
        for (int i = 0; i < count; i++)
        {
            string name = "Card" + (i + 1);
            var card = Node(c, name).transform;
            cards.names[i] = Label(card, name + "Name", "");
            cards.states[i] = Label(card, name + "State", "");
            cards.advs[i] = Label(card, name + "Adv", "");
            for (int j = 0; j < perCard; j++)
            {
                var part = Picture(card, name + "Part" + (j + 1));
                cards.parts[i * perCard + j] = part;
                // Each part's name label is a child of its picture, not of the card.
                cards.partNames[i * perCard + j] = Label(part.transform, name + "Part" + (j + 1) + "Name", "");
            }
        }
        Label(c, "CardsCloseButton", "X");

        var endFuel = Popup<EndFuelWindow>(canvas, "EndFuelRoot", "EndFuelWindow", out var f);
        endFuel.panel = f.gameObject;
        Label(f, "EndFuelTitle", Localizator.s("fuel_end_title"));
        // Only the time label is kept; the title and buttons are created but not stored.
        endFuel.timeText = Label(f, "EndFuelTime", "");
        Label(f, "EndFuelShopButton", Localizator.s("to_shop"));
        Label(f, "EndFuelCloseButton", "X");
    }
}
