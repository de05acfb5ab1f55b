// Stand-in for the Dordevel billing service (Dordevel.Purchasing.Purchases): 15 products; a purchase answers unpaid unless a test sets TestAnswerPaid.
using System;
using System.Globalization;
using UnityEngine;

namespace Dordevel.Purchasing;
public class Product
{
	public string id;
	public decimal price;
	public string currency = "USD";
	public string priceStr;

	public Product(string id, decimal price)
	{
		this.id = id;
		this.price = price;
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
	public static bool TestAnswerPaid;

	public static Product[] list = new Product[]
	{
		new Product("coins_5000000", 19.99m),
		new Product("coins_1000000", 9.99m),
		new Product("coins_500000", 4.99m),
		new Product("coins_250000", 2.99m),
		new Product("coins_50000", 0.99m),
		new Product("no_ads", 1.99m),
		new Product("medals_10000", 19.99m),
		new Product("medals_4000", 9.99m),
		new Product("medals_1500", 4.99m),
		new Product("medals_750", 2.99m),
		new Product("medals_250", 0.99m),
		new Product("fuel_500", 9.99m),
		new Product("fuel_150", 4.99m),
		new Product("fuel_50", 1.99m),
		new Product("fuel_20", 0.99m),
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
