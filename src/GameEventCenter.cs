/*
 * For each name, listeners are combined into one multicast delegate held by an EventListenerSet.
 * Send calls them in the order they were added, and a name with no listeners is ignored.
 */
using System.Collections.Generic;

namespace ETHotfix
{
	/// <summary>
	/// Named events: listeners added under a name are called with the argument sent under it.
	/// </summary>
	public class GameEventCenter : Component
	{
		private readonly Dictionary<string, EventListenerSet> listeners = new Dictionary<string, EventListenerSet>();

		public void AddListener(string eventName, EventListenerSet.EventListener listener)
		{
			if (!this.listeners.TryGetValue(eventName, out EventListenerSet set))
			{
				this.listeners[eventName] = set = new EventListenerSet();
			}
			// Adding the same listener twice makes it run twice on each Send.
			set.listener += listener;
		}

		public void RemoveListener(string eventName, EventListenerSet.EventListener listener)
		{
			if (this.listeners.TryGetValue(eventName, out EventListenerSet set))
			{
				// Removes one occurrence. An emptied set stays in the dictionary, and Send to that
				// name then does nothing.
				set.listener -= listener;
			}
		}

		public void Send(string eventName, object argument)
		{
			if (this.listeners.TryGetValue(eventName, out EventListenerSet set))
			{
				set.listener?.Invoke(argument);
			}
		}
	}
}
