/*
 * Wraps one public delegate field that takes a single object argument.
 */
namespace ETHotfix
{
	public class EventListenerSet
	{
		public delegate void EventListener(object argument);

		public EventListener listener;
	}
}
