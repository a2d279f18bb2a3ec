// Stand-in for the Soomla store SDK: start-up of the store and restoring of market transactions.
namespace Soomla.Store
{
	public static class SoomlaStore
	{
		public static bool Initialized { get; private set; }

		/// <summary>
		/// Loads the assets and the saved state (read again from disk on every call), raises
		/// OnSoomlaStoreInitialized, then asks the market to restore transactions; the market
		/// answers on the next frame.
		/// </summary>
		public static void Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.Load(storeAssets);
			StoreStorage.Load();
			Initialized = true;
			StoreEvents.OnSoomlaStoreInitialized?.Invoke();
			UnityEngine.GameObject market = new UnityEngine.GameObject("SoomlaMarket");
			UnityEngine.Object.DontDestroyOnLoad(market);
			market.AddComponent<MarketAnswer>();
		}

		/// <summary>
		/// Owned market items are already in the saved balances, so restoring only reports success.
		/// </summary>
		public static void RestoreTransactions()
		{
			StoreEvents.OnRestoreTransactionsFinished?.Invoke(true);
		}
	}

	/// <summary>
	/// The market's answer to the restore request, delivered as a message on the next frame.
	/// </summary>
	class MarketAnswer : UnityEngine.MonoBehaviour
	{
		void Start()
		{
			SoomlaStore.RestoreTransactions();
			Destroy(gameObject);
		}
	}
}
