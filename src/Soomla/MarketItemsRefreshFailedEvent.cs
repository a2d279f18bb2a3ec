using System;
namespace Soomla
{
	/// <summary>
	/// This event is for the fact that the market items refresh failed.
	/// This event usually caused because of the billing service failure.
	/// 
	/// If you receive this event, you should know that the app can't
	/// makes purchases cause it can't communicate to the market correctly.
	/// </summary>
	public class MarketItemsRefreshFailedEvent : SoomlaEvent {

		/// <summary>
		/// Event of <c>MarketItemsRefreshFailedEvent</c>.
		/// </summary>
		/// <param name="errorMessage">Error message from the billing service.</param>
		public MarketItemsRefreshFailedEvent(string errorMessage)
			: this(errorMessage, null) {
		}

		/// <summary>
		/// Event of <c>MarketItemsRefreshFailedEvent</c> with a specified sender.
		/// </summary>
		/// <param name="errorMessage">Error message from the billing service.</param>
		/// <param name="sender">Sender who initiated the event.</param>
		public MarketItemsRefreshFailedEvent(string errorMessage, object sender)
			: base(sender) {
				// The one-argument constructor chains here with a null sender. The message is
				// stored as given, null included, and since ErrorMessage is a public field, any
				// code holding the event can overwrite it.
				this.ErrorMessage = errorMessage;
			}

		/// <summary>
		/// Error message from the billing service.
		/// </summary>
		public String ErrorMessage;
	}
}
