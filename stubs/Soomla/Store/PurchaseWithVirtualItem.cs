// Stand-in for the Soomla store SDK: paying for an item with a balance of another item (a currency
// or a good).
using UnityEngine;

namespace Soomla.Store
{
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId;
		public int Amount;

		public PurchaseWithVirtualItem(string targetItemId, int amount)
		{
			TargetItemId = targetItemId;
			Amount = amount;
		}

		public override bool CanAfford()
		{
			return StoreInventory.GetItemBalance(TargetItemId) >= Amount;
		}

		/// <summary>
		/// Takes the price and gives one of the item; without the funds nothing changes.
		/// </summary>
		public override void Buy(string payload)
		{
			if (!CanAfford())
			{
				Debug.Log("Soomla stand-in: not enough " + TargetItemId + " to buy " + AssociatedItem.ItemId);
				return;
			}
			StoreInventory.TakeItem(TargetItemId, Amount);
			AssociatedItem.Give(1);
			StoreEvents.OnItemPurchased?.Invoke(AssociatedItem, payload);
		}

		public override string GetPrice()
		{
			return Amount.ToString();
		}
	}
}
