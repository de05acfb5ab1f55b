// Stand-in for the Dordevel billing service (Dordevel.Purchasing.Purchases): 15 products; a purchase answers unpaid unless a test sets TestAnswerPaid.
using System;
using System.Globalization;
using UnityEngine;

namespace Dordevel.Purchasing;
public class Product
{
	public int index;
	public string id;
	public string title;
	public decimal price;
	public string currency;
	public string priceStr;

	public string productId { get { return id; } }

	public Product(int index, string id, string title, decimal price, string currency = "USD")
	{
		this.index = index;
		this.id = id;
		this.title = title;
		this.price = price;
		this.currency = currency;
		priceStr = "$" + price.ToString("0.00", CultureInfo.InvariantCulture);
	}
}

public class Purchase
{
	public bool paid;
	public Product product;
	public string receipt;
	public string signature;
}

public static class Purchases
{
	public static bool TestAnswerPaid { get; set; }

	public static Product[] list = new Product[]
	{
		new Product(0, "coins_5000000", "5,000,000 coins", 19.99m),
		new Product(1, "coins_1000000", "1,000,000 coins", 9.99m),
		new Product(2, "coins_500000", "500,000 coins", 4.99m),
		new Product(3, "coins_250000", "250,000 coins", 2.99m),
		new Product(4, "coins_50000", "50,000 coins", 0.99m),
		new Product(5, "no_ads", "No ads", 1.99m),
		new Product(6, "medals_10000", "10,000 medals", 19.99m),
		new Product(7, "medals_4000", "4,000 medals", 9.99m),
		new Product(8, "medals_1500", "1,500 medals", 4.99m),
		new Product(9, "medals_750", "750 medals", 2.99m),
		new Product(10, "medals_250", "250 medals", 0.99m),
		new Product(11, "fuel_500", "500 fuel", 9.99m),
		new Product(12, "fuel_150", "150 fuel", 4.99m),
		new Product(13, "fuel_50", "50 fuel", 1.99m),
		new Product(14, "fuel_20", "20 fuel", 0.99m),
	};

	public static void Buy(int index, Action<Purchase> onResult)
	{
		Product product = index >= 0 && index < list.Length ? list[index] : null;
		bool paid = TestAnswerPaid && product != null;
		string name = product != null ? product.id + " " + product.priceStr : "#" + index;
		Debug.Log("[billing] buy " + name + ": " + (paid ? "paid" : "not paid"));
		Purchase purchase = new Purchase
		{
			paid = paid,
			product = product,
			receipt = paid ? "test-receipt-" + product.id : null,
			signature = paid ? "test-signature" : null,
		};
		if (onResult != null) onResult(purchase);
	}
}
