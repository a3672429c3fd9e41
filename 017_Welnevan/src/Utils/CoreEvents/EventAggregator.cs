/*
 * Keeps subscribers in a list guarded by one lock and delivers a message, on the publishing
 * thread, to every subscriber that implements a matching IHandle<>. A subscriber implementing
 * several matching interfaces is called once per interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CoreEvents
{
    /// <summary>
    /// The event aggregator: a message goes to every subscriber that implements IHandle of the
    /// message's type or of one of its base types or interfaces.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        /// <summary>
        /// Holds no duplicates under Equals; every access takes _syncRoot.
        /// </summary>
        private readonly List<object> _subscribers = new List<object>();
        private readonly object _syncRoot = new object();

        public void Subscribe(object subscriber)
        {
            if (subscriber == null)
                throw new ArgumentNullException(nameof(subscriber));
            lock (_syncRoot)
            {
                if (!_subscribers.Contains(subscriber))
                    _subscribers.Add(subscriber);
            }
        }

        public void Unsubscribe(object subscriber)
        {
            // Removing a subscriber that is not in the list does nothing.
            lock (_syncRoot)
                _subscribers.Remove(subscriber);
        }

        public void PublishOnCurrentThread(object message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            object[] subscribers;
            // A snapshot is taken so that handlers run outside the lock and can subscribe or
            // unsubscribe during publishing without changing the list being iterated.
            lock (_syncRoot)
                subscribers = _subscribers.ToArray();

            Type messageType = message.GetType();
            foreach (object subscriber in subscribers)
            {
                // For a message of type Derived, a subscriber implementing both IHandle<Base> and
                // IHandle<object> matches twice, so Handle is called twice.
                var handlers = subscriber.GetType().GetInterfaces()
                    .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IHandle<>)
                                && i.GetGenericArguments()[0].IsAssignableFrom(messageType));
                foreach (Type handler in handlers)
                    handler.GetMethod("Handle").Invoke(subscriber, new[] { message });
            }
        }
    }
}
