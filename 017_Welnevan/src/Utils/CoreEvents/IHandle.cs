namespace CoreEvents
{
    /// <summary>
    /// A subscriber's handler of one message type.
    /// </summary>
    public interface IHandle<TMessage>
    {
        void Handle(TMessage message);
    }
}
