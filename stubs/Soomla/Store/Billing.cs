// Stand-in for the Soomla store SDK's market billing (Google Play in-app purchases): no market is
// reached. A purchase answers unpaid unless a test calls Billing.SetPaid(true).
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Soomla.Store
{
	public static class Billing
	{
		internal static bool Paid;

		/// <summary>
		/// For tests only: whether market purchases from now on are paid.
		/// </summary>
		public static void SetPaid(bool paid)
		{
			Paid = paid;
		}
	}

	public class MarketItem
	{
		public string MarketPriceAndCurrency;

		public MarketItem(string productId, double price)
		{
			MarketPriceAndCurrency = "$" + price.ToString("0.00", CultureInfo.InvariantCulture);
		}
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket(string productId, double price)
		{
			MarketItem = new MarketItem(productId, price);
		}

		public override bool CanAfford()
		{
			return true;
		}

		/// <summary>
		/// Unpaid: nothing is granted and no event raised. Paid: the item is given (a pack gives its
		/// currency), then OnMarketPurchase and OnItemPurchased are raised.
		/// </summary>
		public override void Buy(string payload)
		{
			if (!Billing.Paid)
			{
				Debug.Log("Billing stand-in: purchase of " + AssociatedItem.ItemId + " not paid");
				return;
			}
			Debug.Log("Billing stand-in: purchase of " + AssociatedItem.ItemId + " paid");
			AssociatedItem.Give(1);
			StoreEvents.OnMarketPurchase?.Invoke(AssociatedItem, payload, new Dictionary<string, string>());
			StoreEvents.OnItemPurchased?.Invoke(AssociatedItem, payload);
		}

		public override string GetPrice()
		{
			return MarketItem.MarketPriceAndCurrency;
		}
	}
}
