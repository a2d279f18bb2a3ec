// Stand-in for the Soomla store SDK: the store's events, as public static delegate fields (the game
// assigns some with "=" and adds to others with "+=").
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class StoreEvents
	{
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action OnSoomlaStoreInitialized;
		public static Action<bool> OnRestoreTransactionsFinished;
	}
}
