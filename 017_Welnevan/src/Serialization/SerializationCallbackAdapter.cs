/*
 * Implements both extender interfaces explicitly and splits each callback into an internal hook,
 * which runs first, and a protected Impl hook for subclasses. The defaults do nothing, and the
 * serialization Impl hooks return false.
 */
namespace Welnevan.Serialization
{
    public class SerializationCallbackAdapter : ISerializationExtender, IDeserializationExtender
    {
        bool ISerializationExtender.BeforeSerialization(SerializationContext context)
        {
            BeforeSerializationInternal(context);
            // Only the Impl hook decides the result. SerializationContext treats true as meaning
            // extenders were subscribed or unsubscribed, and collects them again.
            return BeforeSerializationImpl(context);
        }

        bool ISerializationExtender.AfterSerialization(SerializationContext context)
        {
            AfterSerializationInternal(context);
            return AfterSerializationImpl(context);
        }

        /// <summary>
        /// Internal virtual hooks can be overridden only inside this assembly. They always run
        /// before the protected hooks that outside subclasses override.
        /// </summary>
        internal virtual void BeforeSerializationInternal(SerializationContext context) { }
        internal virtual void AfterSerializationInternal(SerializationContext context) { }

        protected virtual bool BeforeSerializationImpl(SerializationContext context) { return false; }
        protected virtual bool AfterSerializationImpl(SerializationContext context) { return false; }

        void IDeserializationExtender.BeforeDeserialization(DeserializationContext ctx)
        {
            BeforeDeserializationInternal(ctx);
            BeforeDeserializationImpl(ctx);
        }

        void IDeserializationExtender.AfterPartialDeserialization(DeserializationContext ctx, MissingFieldInfo[] missingFields)
        {
            AfterPartialDeserializationInternal(ctx);
            // Only the Impl hook receives the missing-field array.
            AfterPartialDeserializationImpl(ctx, missingFields);
        }

        void IDeserializationExtender.AfterFullDeserialization(DeserializationContext ctx)
        {
            AfterFullDeserializationInternal(ctx);
            AfterFullDeserializationImpl(ctx);
        }

        internal virtual void BeforeDeserializationInternal(DeserializationContext ctx) { }
        internal virtual void AfterPartialDeserializationInternal(DeserializationContext ctx) { }
        internal virtual void AfterFullDeserializationInternal(DeserializationContext ctx) { }

        protected virtual void BeforeDeserializationImpl(DeserializationContext ctx) {}
        protected virtual void AfterPartialDeserializationImpl(DeserializationContext ctx, MissingFieldInfo[] missingFields) { }
        protected virtual void AfterFullDeserializationImpl(DeserializationContext ctx) { }
    }
}
