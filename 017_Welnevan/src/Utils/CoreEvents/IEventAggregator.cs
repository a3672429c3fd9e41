namespace CoreEvents
{
    /// <summary>
    /// Passes messages to the subscribers that handle their type.
    /// </summary>
    public interface IEventAggregator
    {
        /// <summary>
        /// Subscribes every IHandle&lt;T&gt; the subscriber implements.
        /// </summary>
        void Subscribe(object subscriber);

        void Unsubscribe(object subscriber);

        /// <summary>
        /// Calls the handlers of the message on the calling thread, before returning.
        /// </summary>
        void PublishOnCurrentThread(object message);
    }
}
