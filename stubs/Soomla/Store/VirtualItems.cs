// Stand-in for the Soomla store SDK: the virtual items (currencies, packs, goods, upgrades, categories)
// and how giving and taking each kind changes the saved balances.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public abstract class VirtualItem
	{
		public string Name;
		public string Description;
		public string ItemId;

		protected VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}

		public int GetBalance()
		{
			return StoreInventory.GetItemBalance(ItemId);
		}

		internal virtual void Give(int amount)
		{
			SetBalance(GetBalance() + amount);
		}

		/// <summary>
		/// A balance never goes below zero.
		/// </summary>
		internal virtual void Take(int amount)
		{
			SetBalance(Math.Max(0, GetBalance() - amount));
		}

		/// <summary>
		/// Saves the balance and raises the balance event of a currency or a good.
		/// </summary>
		protected void SetBalance(int balance)
		{
			int added = balance - GetBalance();
			StoreStorage.Balances[ItemId] = balance;
			StoreStorage.Save();
			if (this is VirtualCurrency currency)
			{
				StoreEvents.OnCurrencyBalanceChanged?.Invoke(currency, balance, added);
			}
			else if (this is VirtualGood good)
			{
				StoreEvents.OnGoodBalanceChanged?.Invoke(good, balance, added);
			}
		}
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId)
		{
			PurchaseType = purchaseType;
			PurchaseType.AssociatedItem = this;
		}

		public bool CanAfford()
		{
			return PurchaseType.CanAfford();
		}

		public void Buy(string payload)
		{
			if (!CanBuy())
			{
				Debug.Log("Soomla stand-in: " + ItemId + " cannot be bought again");
				return;
			}
			PurchaseType.Buy(payload);
		}

		protected virtual bool CanBuy()
		{
			return true;
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId)
			: base(name, description, itemId)
		{
		}
	}

	/// <summary>
	/// Has no balance of its own: giving or taking one gives or takes its amount of its currency.
	/// </summary>
	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount,
			string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}

		internal override void Give(int amount)
		{
			StoreInventory.GiveItem(CurrencyItemId, amount * CurrencyAmount);
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	/// <summary>
	/// Owned once: the balance is at most one, and an owned one is not bought again.
	/// </summary>
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}

		internal override void Give(int amount)
		{
			SetBalance(Math.Min(1, GetBalance() + amount));
		}

		protected override bool CanBuy()
		{
			return GetBalance() < 1;
		}
	}

	public class EquippableVG : LifetimeVG
	{
		public enum EquippingModel
		{
			CATEGORY
		}

		public EquippableVG(EquippingModel equippingModel, string name, string description, string itemId,
			PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}
	}

	/// <summary>
	/// One level of a good's upgrade chain. Giving it makes it the good's current upgrade; it can be
	/// bought only right after the previous level (or first, when it has no previous level).
	/// </summary>
	public class UpgradeVG : LifetimeVG
	{
		public string GoodItemId;
		public string NextItemId;
		public string PrevItemId;

		public UpgradeVG(string goodItemId, string nextItemId, string prevItemId, string name, string description,
			string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			GoodItemId = goodItemId;
			NextItemId = nextItemId;
			PrevItemId = prevItemId;
		}

		internal override void Give(int amount)
		{
			StoreStorage.Upgrades[GoodItemId] = ItemId;
			base.Give(amount);
		}

		protected override bool CanBuy()
		{
			string current;
			StoreStorage.Upgrades.TryGetValue(GoodItemId, out current);
			return (current ?? "") == (PrevItemId ?? "");
		}
	}

	public class VirtualCategory
	{
		public string Name;
		public List<string> GoodItemIds;

		public VirtualCategory(string name, List<string> goodItemIds)
		{
			Name = name;
			GoodItemIds = goodItemIds;
		}
	}
}
