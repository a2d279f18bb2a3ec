// Stand-in for the Soomla store SDK: balances, giving, taking, buying, equipping and upgrade levels
// (StoreInventory, VirtualGoodsStorage).
using UnityEngine;

namespace Soomla.Store
{
	public static class StoreInventory
	{
		public static int GetItemBalance(string itemId)
		{
			int balance;
			return StoreStorage.Balances.TryGetValue(itemId, out balance) ? balance : 0;
		}

		public static void GiveItem(string itemId, int amount)
		{
			VirtualItem item = Find(itemId);
			if (item != null)
			{
				item.Give(amount);
			}
		}

		public static void TakeItem(string itemId, int amount)
		{
			VirtualItem item = Find(itemId);
			if (item != null)
			{
				item.Take(amount);
			}
		}

		public static void BuyItem(string itemId)
		{
			BuyItem(itemId, "");
		}

		public static void BuyItem(string itemId, string payload)
		{
			PurchasableVirtualItem item = Find(itemId) as PurchasableVirtualItem;
			if (item != null)
			{
				item.Buy(payload);
			}
		}

		/// <summary>
		/// Equips an owned EquippableVG and unequips the other goods of its category.
		/// </summary>
		public static void EquipVirtualGood(string goodItemId)
		{
			EquippableVG good = Find(goodItemId) as EquippableVG;
			if (good == null || good.GetBalance() < 1)
			{
				Debug.Log("Soomla stand-in: cannot equip " + goodItemId + ", not an owned equippable good");
				return;
			}
			VirtualCategory category = StoreInfo.GetCategoryForVirtualGood(goodItemId);
			if (category != null)
			{
				StoreStorage.Equipped.ExceptWith(category.GoodItemIds);
			}
			StoreStorage.Equipped.Add(goodItemId);
			StoreStorage.Save();
		}

		public static bool IsVirtualGoodEquipped(string goodItemId)
		{
			return StoreStorage.Equipped.Contains(goodItemId);
		}

		/// <summary>
		/// 0 without an upgrade, else the 1-based place of the current upgrade in its chain.
		/// </summary>
		public static int GetGoodUpgradeLevel(string goodItemId)
		{
			string id;
			StoreStorage.Upgrades.TryGetValue(goodItemId, out id);
			int level = 0;
			while (!string.IsNullOrEmpty(id))
			{
				level++;
				UpgradeVG upgrade = StoreInfo.GetItemByItemId(id) as UpgradeVG;
				id = upgrade == null ? null : upgrade.PrevItemId;
			}
			return level;
		}

		private static VirtualItem Find(string itemId)
		{
			VirtualItem item = StoreInfo.GetItemByItemId(itemId);
			if (item == null)
			{
				Debug.Log("Soomla stand-in: no item " + itemId);
			}
			return item;
		}
	}

	public static class VirtualGoodsStorage
	{
		/// <summary>
		/// The good's current upgrade, or null.
		/// </summary>
		public static UpgradeVG GetCurrentUpgrade(VirtualGood good)
		{
			string id;
			StoreStorage.Upgrades.TryGetValue(good.ItemId, out id);
			return StoreInfo.GetItemByItemId(id) as UpgradeVG;
		}
	}
}
