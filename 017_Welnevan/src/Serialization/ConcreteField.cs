/*
 * Pairs an object with one of its fields, so that one field of one instance can serve as a
 * dictionary key and be written later through reflection. MissingFieldInfo adds the node type
 * recorded for such a field.
 */
using System;
using System.Reflection;
using Welnevan.Serialization.Attributes;

namespace Welnevan.Serialization
{
    // A konkrét mező: egy mező és az az objektum, amelyhez tartozik.
    public class ConcreteField : IEquatable<ConcreteField>
    {
        public object Owner {
            get;
            private set;
        }
        public FieldInfo Field {
            get;
            private set;
        }
        public string Name {
            get { return Field.Name; }
        }

        internal ConcreteField(object owner, FieldInfo field)
        {
            Owner = owner;
            Field = field;
        }

        public override int GetHashCode()
        {
            return Owner.GetHashCode() ^ Field.GetHashCode();
        }

        public bool Equals(ConcreteField other)
        {
            // The owner is compared with == on object, which is reference equality, and the cast
            // makes the field comparison a reference comparison too. Two distinct owners therefore
            // give two distinct keys even if they are equal by value.
            return (this.Owner == other.Owner) && (Field == (object)other.Field);
        }

        public void SetValue(object value)
        {
            Field.SetValue(Owner, value);
        }
    }

    public class MissingFieldInfo : ConcreteField
    {
        public NodeType NodeType {
            get;
            private set;
        }
        public bool SkippedByAttribute {
            get { return NodeType == NodeType.Skip; }
        }
        public MissingFieldInfo(object owner, FieldInfo field, NodeType nodeType) :
            base(owner, field)
        {
            NodeType = nodeType;
        }
    }
}
