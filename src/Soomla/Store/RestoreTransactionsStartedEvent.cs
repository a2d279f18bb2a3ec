namespace Soomla.Store
{
	/// <summary>
	/// This event is for the fact that a restore transactions request started.
	/// </summary>
	public class RestoreTransactionsStartedEvent : SoomlaEvent
	{
		/// <summary>
		/// Event of RestoreTransactionsStartedEvent
		/// </summary>
		public RestoreTransactionsStartedEvent()
			: this(null) {
		}

		/// <summary>
		/// Event of RestoreTransactionsStartedEvent
		/// </summary>
		/// <param name="sender">Sender who initiated the event</param>
		public RestoreTransactionsStartedEvent(object sender)
			: base(sender) {
		}
	}
}
