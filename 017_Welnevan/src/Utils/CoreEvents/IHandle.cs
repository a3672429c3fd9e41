namespace CoreEvents
{
    /// <summary>
    /// Marks a subscriber of the event aggregator.
    /// </summary>
    public interface IHandle
    {
    }

    /// <summary>
    /// A subscriber's handler of one message type.
    /// </summary>
    public interface IHandle<TMessage> : IHandle
    {
        void Handle(TMessage message);
    }
}
