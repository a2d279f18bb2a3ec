using System.Collections.Generic;

namespace Soomla.Store
{
	/// <summary>
	/// This event is for the fact that the market items were refreshed successfuly
	/// after a call to <c>MarketItemsRefreshStartedEvent</c>.
	/// </summary>
	public class MarketItemsRefreshFinishedEvent : SoomlaEvent
	{
		private List<MarketItem> mMarketItems;

		/// <summary>
		/// Event of <c>MarketItemsRefreshFinishedEvent</c>.
		/// </summary>
		/// <param name="marketItems">List of market items that were refreshed successfuly.</param>
		public MarketItemsRefreshFinishedEvent(List<MarketItem> marketItems)
			: this(marketItems, null) {
		}

		/// <summary>
		/// Event of MarketItemsRefreshFinishedEvent
		/// </summary>
		/// <param name="marketItems">List of market items that were refreshed successfuly</param>
		/// <param name="sender">Sender who initiated the event</param>
		public MarketItemsRefreshFinishedEvent(List<MarketItem> marketItems, object sender)
			: base(sender) {
			mMarketItems = marketItems;
		}

		/// <summary> 
		/// Returns: List of market items that were refreshed successfuly 
		/// </summary>
		public List<MarketItem> getMarketItems() {
			// Returns the very list the event was built with, not a copy, so changes made through
			// it show in the caller's list; null if null was passed in.
			return mMarketItems;
		}
	}
}
