// Stand-in for the Soomla store SDK: the store's assets (IStoreAssets) and the look-ups over them.
using System.Collections.Generic;
using System.Linq;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public static class StoreInfo
	{
		public static List<VirtualGood> Goods = new List<VirtualGood>();

		private static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();
		private static VirtualCategory[] categories = new VirtualCategory[0];

		internal static void Load(IStoreAssets assets)
		{
			Goods = assets.GetGoods().ToList();
			categories = assets.GetCategories();
			items = new Dictionary<string, VirtualItem>();
			foreach (VirtualItem item in assets.GetCurrencies().Concat<VirtualItem>(Goods).Concat(assets.GetCurrencyPacks()))
			{
				items[item.ItemId] = item;
			}
		}

		/// <summary>
		/// Null for an unknown id.
		/// </summary>
		public static VirtualItem GetItemByItemId(string itemId)
		{
			VirtualItem item;
			return itemId != null && items.TryGetValue(itemId, out item) ? item : null;
		}

		/// <summary>
		/// Null for a good that has no upgrades.
		/// </summary>
		public static List<UpgradeVG> GetUpgradesForVirtualGood(string goodItemId)
		{
			List<UpgradeVG> upgrades = Goods.OfType<UpgradeVG>().Where(u => u.GoodItemId == goodItemId).ToList();
			return upgrades.Count > 0 ? upgrades : null;
		}

		/// <summary>
		/// The level without a previous level, or null.
		/// </summary>
		public static UpgradeVG GetFirstUpgradeForVirtualGood(string goodItemId)
		{
			List<UpgradeVG> upgrades = GetUpgradesForVirtualGood(goodItemId);
			return upgrades == null ? null : upgrades.FirstOrDefault(u => string.IsNullOrEmpty(u.PrevItemId));
		}

		internal static VirtualCategory GetCategoryForVirtualGood(string goodItemId)
		{
			return categories.FirstOrDefault(c => c.GoodItemIds.Contains(goodItemId));
		}
	}
}
