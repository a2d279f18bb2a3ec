using System.Collections.Generic;

namespace Soomla.Store
{
	/// <summary>
	/// This event is for the fact that a purchase attempt against the market should 
	/// be done.
	/// If you receive this event you should launch a purchase request against the market.
	/// You can return the result by calling <c>BillingEvents.userCanceled</c> or
	/// <c>BillingEvents.failedToBuy</c> or call to <c>ItemPurchased.Call(...)</c> when you
	/// know that the user has successfully completed the purchase flow.
	/// </summary>
	public class MarketPurchaseEvent : SoomlaEvent
	{
		/// <summary>
		/// Event of <c>MarketPurchaseEvent</c>
		/// </summary>
		/// <param name="purchasableVirtualItem">
		/// <c>PurchasableVirtualItem</c> that defines the item you want
		/// to purchase
		/// </param>
		/// /// <param name="payload">
		/// this is just a string that will arrive with the purchase JSON.
		/// You can put whatever you want in here
		/// </param>
		/// <param name="extraInfo">
		/// extra info (only for apple marketplace)
		/// </param>
		public MarketPurchaseEvent(PurchasableVirtualItem purchasableVirtualItem, string payload, Dictionary<string, string> extraInfo)
			: this(purchasableVirtualItem, payload, extraInfo, null) {
			}

		/// <summary>
		/// Event of <c>MarketPurchaseEvent</c> with a specified sender
		/// </summary>
		/// <param name="purchasableVirtualItem">
		/// <c>PurchasableVirtualItem</c> that defines the item you want
		/// to purchase
		/// </param>
		/// <param name="sender">Sender who initiated the event</param>
		/// <param name="payload">
		///  
		/// this is just a string that will arrive with the purchase JSON.
		/// You can put whatever you want in here
		/// </param>
		/// <param name="extraInfo">
		/// extra info (only for apple marketplace)
		/// </param>
		public MarketPurchaseEvent(PurchasableVirtualItem purchasableVirtualItem, string payload, Dictionary<string, string> extraInfo, object sender)
			: base(sender) {
				// The three fields are readonly and set only here. The three-argument constructor
				// chains to this one with a null sender.
				this.PurchasableVirtualItem = purchasableVirtualItem;
				this.Payload = payload;
				// Only the reference is readonly: entries can still be added to or removed from
				// this dictionary after the event is created. Payload and ExtraInfo are kept
				// exactly as passed, null included.
				this.ExtraInfo = extraInfo;
			}
		
		/// <summary>
		/// The item to purchase
		/// </summary>
		public readonly PurchasableVirtualItem PurchasableVirtualItem;

		/// <summary>
		/// place custom string here
		/// </summary>
		public readonly string Payload;

		/// <summary>
		/// extra info (only for apple marketplace)
		/// </summary>
		public readonly Dictionary<string, string> ExtraInfo;
	}
}
