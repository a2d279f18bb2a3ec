using UnityEngine;

namespace Soomla.Store
{
	/// <summary>
	/// This event is for the fact that the market items refresh has started.
	/// If you receive this event you should probably show a loading screen in
	/// your game until <code>MarketItemsRefreshFinishedEvent</code> or
	/// <code>MarketItemsRefreshFailedEvent</code> receives.
	/// </summary>
	public class MarketItemsRefreshStartedEvent : SoomlaEvent {
		/// <summary>
		/// Event of <code>MarketItemsRefreshStartedEvent</code>
		/// </summary>
		public MarketItemsRefreshStartedEvent()
			: this(null) {
			}

		/// <summary>
		/// Event of <code>MarketItemsRefreshStartedEvent</code> with a specified sender
		/// </summary>
		/// <param name="sender">Sender who initiated the event</param>
		public MarketItemsRefreshStartedEvent(object sender)
			: base(sender) {
			}
	}
}
