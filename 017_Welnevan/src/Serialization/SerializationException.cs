/*
 * Exception types for serialization. MissingObjectException carries the ID that has no
 * deserialized object and, when known, the field that referred to it.
 */
using System;
using System.Reflection;

namespace Welnevan.Serialization
{
    public class SerializationException : Exception
    {
        public SerializationException()
        { }
    }

    public class MissingObjectException : SerializationException
    {
        public Guid Id { get; private set; }
        public FieldInfo Field { get; private set; }

        public override string Message
        {
            get
            {
                // The message is built on each read. With a field it names the declaring type and
                // the field, for example "Field Order.Customer references ...".
                if (Field == null)
                    return string.Format("An object refers to an instance which is not serialized! ({0})", Id);
                else
                    return string.Format("Field {0}.{1} references to an instance which is not serialized! ({2})", 
                        Field.DeclaringType.Name, Field.Name, Id);
            }
        }

        public MissingObjectException(Guid id, FieldInfo field = null)
        {
            Id = id;
            Field = field;
        }

    }
}
