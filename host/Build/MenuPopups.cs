using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's own popups: the balance bar with the shop, the cards window and the end-fuel window.
/// </summary>
public static class MenuPopups
{
    const int ShopRows = 6;

    public static void Build(Transform canvas)
    {
        var balance = SharedPopups.Node(canvas, "BalancePanel").AddComponent<ShopBuyer>();
        balance.money = SharedPopups.Label(balance.transform, "BalanceMoney", "");
        balance.premium = SharedPopups.Label(balance.transform, "BalanceMedals", "");
        balance.fuel = SharedPopups.Label(balance.transform, "BalanceFuel", "");

        var shopRoot = SharedPopups.Node(canvas, "ShopRoot");
        var shop = shopRoot.AddComponent<ShopWindow>();
        shop.buyer = balance;
        shop.panel = SharedPopups.Node(shopRoot.transform, "ShopWindow");
        var s = shop.panel.transform;
        shop.title = SharedPopups.Label(s, "ShopTitle", "");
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
            shop.rows[r] = SharedPopups.Node(s, name);
            var row = shop.rows[r].transform;
            shop.images[r] = SharedPopups.Picture(row, name + "Icon");
            shop.bestDeals[r] = SharedPopups.Picture(row, name + "Deal");
            shop.counts[r] = SharedPopups.Label(row, name + "Count", "");
            shop.cells[r] = SharedPopups.Label(row, name + "Cell", "");
            shop.prices[r] = SharedPopups.Label(row, name + "Price", "");
            shop.buyTexts[r] = SharedPopups.Label(row, name + "BuyButton", "");
        }
        SharedPopups.Label(s, "ShopMoneyTabButton", Localizator.s("shop_money"));
        SharedPopups.Label(s, "ShopMedalsTabButton", Localizator.s("shop_premium"));
        SharedPopups.Label(s, "ShopFuelTabButton", Localizator.s("shop_fuel"));
        SharedPopups.Label(s, "ShopCloseButton", "X");
        shop.panel.SetActive(false);

        var cardsRoot = SharedPopups.Node(canvas, "CardsRoot");
        var cards = cardsRoot.AddComponent<CardsWindow>();
        cards.panel = SharedPopups.Node(cardsRoot.transform, "CardsWindow");
        var c = cards.panel.transform;
        cards.found = SharedPopups.Label(c, "CardsFound", "");
        int count = CardsList.GetCount(), perCard = CardsList.GetCountCard();
        cards.names = new Text[count];
        cards.states = new Text[count];
        cards.advs = new Text[count];
        cards.parts = new Image[count * perCard];
        cards.partNames = new Text[count * perCard];
        for (int i = 0; i < count; i++)
        {
            string name = "Card" + (i + 1);
            var card = SharedPopups.Node(c, name).transform;
            cards.names[i] = SharedPopups.Label(card, name + "Name", "");
            cards.states[i] = SharedPopups.Label(card, name + "State", "");
            cards.advs[i] = SharedPopups.Label(card, name + "Adv", "");
            for (int j = 0; j < perCard; j++)
            {
                var part = SharedPopups.Picture(card, name + "Part" + (j + 1));
                cards.parts[i * perCard + j] = part;
                cards.partNames[i * perCard + j] = SharedPopups.Label(part.transform, name + "Part" + (j + 1) + "Name", "");
            }
        }
        SharedPopups.Label(c, "CardsCloseButton", "X");
        cards.panel.SetActive(false);

        var fuelRoot = SharedPopups.Node(canvas, "EndFuelRoot");
        var endFuel = fuelRoot.AddComponent<EndFuelWindow>();
        endFuel.panel = SharedPopups.Node(fuelRoot.transform, "EndFuelWindow");
        var f = endFuel.panel.transform;
        SharedPopups.Label(f, "EndFuelTitle", Localizator.s("fuel_end_title"));
        endFuel.timeText = SharedPopups.Label(f, "EndFuelTime", "");
        SharedPopups.Label(f, "EndFuelShopButton", Localizator.s("to_shop"));
        SharedPopups.Label(f, "EndFuelCloseButton", "X");
        endFuel.panel.SetActive(false);
    }
}
