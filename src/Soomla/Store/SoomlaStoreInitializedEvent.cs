namespace Soomla.Store
{
	/// <summary>
	/// This event is for the fact that SoomlaStore is initialized.
	/// If you receive this event you're good to go.
	/// </summary>
	public class SoomlaStoreInitializedEvent : SoomlaEvent
	{
		/// <summary>
		/// Event of <code>SoomlaStoreInitializedEvent</code>
		/// </summary>
		public SoomlaStoreInitializedEvent()
			: this(null) {
			}

		/// <summary>
		/// Event of <code>SoomlaStoreInitializedEvent</code> with a specified sender
		/// </summary>
		/// <param name="sender">Sender who initiated the event</param>
		public SoomlaStoreInitializedEvent(object sender)
			: base(sender) {
			}
	}
}
