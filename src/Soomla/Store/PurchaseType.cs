using UnityEngine;

namespace Soomla.Store
{
	/// <summary>
	/// Base class for purchase types.
	/// Purchase type defines the type of purchase in the store.
	/// <see cref="PurchasableVirtualItem"/>
	/// <seealso cref="PurchaseWithMarket"/>
	/// <seealso cref="PurchaseWithVirtualItem"/>
	/// </summary>
	public abstract class PurchaseType {
		/// <summary>
		/// associated item
		/// </summary>
		public PurchasableVirtualItem AssociatedItem;
		/// <summary>
		/// Will make the actual buy operation using the purchase type.
		/// </summary>
		/// <param name="payload">custom string that will arrive with the "purchased" event from the store</param>
		/// <example>
		/// Example using <see cref="PurchaseWithMarket"/>:
		/// <code>
		///		// Make the purchase
		///		(item.PurchaseType as PurchaseWithMarket).Buy("my custom string");
		/// </code>
		/// 
		/// The listener...
		/// <code>
		///		// Listens for completion
		///		void onItemPurchased(PurchasableVirtualItem pvi, string payload, Dictionary&lt;string, string> extraInfo)
		///		{
		///			if (payload == "my custom string")
		///			{
		///				// My custom code goes here
		///			}
		///		}
		/// </code>
		/// </example>
		public abstract void Buy(string payload); 
		
		/// <summary>
		/// Will check if the user can afford the given <code>PurchasableVirutalItem</code>.
		/// In case of <see cref="PurchaseWithVirtualItem"/> it will indicate wheter there's
		/// enough VirtualItems.
		/// In case of <see cref="PurchaseWithMarket"/> it will always return true.
		/// </summary>
		/// <exception cref="VirtualItemNotFoundException">Thrown if there's trouble fetching the <c>PurchasableVirtualItem</c>
		/// 	or the <see cref="PurchaseWithVirtualItem.TargetItemId"/> if <see cref="PurchaseWithVirtualItem"/>.
		/// </exception>
		/// <see cref="PurchaseWithMarket.CanAfford"/>
		/// <see cref="PurchaseWithVirtualItem.CanAfford"/>
		/// <returns>True if the user can afford to pay for the <c>PurchasableVirutalItem</c></returns> 
		public abstract bool CanAfford(); 
		
		/// <summary>
		/// Depending on the actual <code>PurchaseType</code> the price can either represent
		/// the amount of virtual items or the localized price from the market.
		/// </summary>
		/// <see cref="PurchaseWithMarket.GetPrice"/>
		/// <see cref="PurchaseWithVirtualItem.GetPrice"/>
		/// <returns>price in localized currency or quantity of virtual items.</returns> 
		public abstract string GetPrice();
	}
}
