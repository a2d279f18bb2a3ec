// Stand-in for the Soomla SDK: the base class of the store's event objects.
namespace Soomla
{
	public class SoomlaEvent
	{
		public object Sender;

		public SoomlaEvent(object sender)
		{
			Sender = sender;
		}
	}
}
