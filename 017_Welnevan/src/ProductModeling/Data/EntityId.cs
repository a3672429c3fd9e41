/*
 * Wraps a string identifier that is compared, hashed and ordered case-insensitively through its
 * lower-case invariant form. The shared NullId instance, with a null value, stands for "no entity"
 * and displays as "#Nothing". Display strings carry a leading '#'. The parsing helpers strip it,
 * and FromAnyString accepts bare, display or empty text.
 */
using System;
using System.Linq;
using Welnevan.DebugUtils;

namespace Welnevan.ProductModeling.Data
{
    public sealed class EntityId : IComparable<EntityId>, IEquatable<EntityId>, IEquatable<string>
    {
        public const string NullIdConstant = "Nothing";
        public const string NullIdDisplayStringConstant = "#Nothing";

        public static readonly EntityId NullId = new EntityId();

        public string Value { get; }

        public string LowerCaseInvariantValue { get; }

        public EntityId(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // Outer whitespace and every leading '#' are removed, so " ##Abc " and "Abc" both give
            // Value "Abc".
            string trimmed = value.Trim().TrimStart('#');
            // The check is case-sensitive, so "nothing" is accepted, while "#Nothing" is rejected
            // after trimming.
            if (trimmed == NullIdConstant)
                throw new ArgumentException("Value can't be the string 'Nothing'!", "value");

            Value = trimmed;
            // Equality, hashing and ordering all use this lower-case form.
            LowerCaseInvariantValue = Value.ToLowerInvariant();
        }

        private EntityId()
        {
            Value = null;
            LowerCaseInvariantValue = null;
        }

        public bool IsNullId
        {
            // Only NullId has a null lower-case value, since the public constructor never stores
            // null.
            get { return Equals(NullId); }
        }

        public bool Equals(EntityId other)
        {
            return !ReferenceEquals(other, null) && LowerCaseInvariantValue == other.LowerCaseInvariantValue;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((EntityId)obj);
        }

        public override int GetHashCode()
        {
            // NullId's null value falls back to a fixed number, and the type hash is mixed in to
            // match the type check in Equals(object).
            int valueHash = LowerCaseInvariantValue?.GetHashCode() ?? 666;
            return GetType().GetHashCode() * 31 + valueHash;
        }

        public bool Equals(string other)
        {
            Expect.ArgShouldNotBeNull(other, "other");
            // "Nothing" text would make the constructor throw, so it is matched against NullId
            // here instead.
            if (other.Trim().TrimStart('#') == NullIdConstant)
                return IsNullId;
            return Equals(new EntityId(other));
        }

        public int CompareTo(EntityId other)
        {
            return string.Compare(LowerCaseInvariantValue, other.LowerCaseInvariantValue, StringComparison.InvariantCulture);
        }

        public override string ToString()
        {
            return DisplayString;
        }

        public string DisplayString
        {
            // For example, NullId gives "#Nothing" and "Abc" gives "#Abc".
            get { return "#" + (Value ?? NullIdConstant); }
        }

        public static EntityId FromDisplayString(string value)
        {
            Expect.ArgShouldNotBeNull(value, "value");
            // Only text starting with '#' is accepted here, so "Abc" throws.
            if (value[0] != '#')
                throw new InvalidOperationException("EntityId.FromDisplayString: " + value + " is not a valid EntityId display string!");

            value = value.Substring(1);
            // One '#' is removed, so "#Nothing" maps to NullId and any other text goes through the
            // constructor.
            if (value == NullIdConstant)
                return NullId;

            return new EntityId(value);
        }

        public static EntityId TryConvertFrom(object obj)
        {
            // An EntityId is returned unchanged and a string is parsed; any other object yields
            // null.
            EntityId id = obj as EntityId;
            if (ReferenceEquals(id, null))
            {
                string str = obj as string;
                if (str != null)
                    id = FromAnyString(str);
            }
            return id;
        }

        public static EntityId FromAnyString(string value)
        {
            Expect.ArgShouldNotBeNull(value, "value");
            value = value.Trim();
            // Blank text and bare "Nothing" give NullId rather than the constructor's exception.
            if (value == "" || value == NullIdConstant)
                return NullId;

            if (value[0] == '#')
                return FromDisplayString(value);

            return new EntityId(value);
        }

        public static string Combine(params EntityId[] components)
        {
            // For example, "a" and "b" give "a:b". A null component or NullId adds an empty
            // segment.
            return string.Join(":", components.Select(s => s?.Value));
        }

        public static string[] Decombine(EntityId entityId)
        {
            // NullId yields the single part "Nothing". A value that itself contains ':' is split
            // as well.
            return (entityId.Value ?? NullIdConstant).Split(':');
        }

        public static bool operator ==(EntityId left, EntityId right)
        {
            // object.Equals handles null on either side first, so two nulls compare equal.
            return object.Equals(left, right);
        }

        public static bool operator !=(EntityId left, EntityId right)
        {
            return !object.Equals(left, right);
        }

        public static implicit operator EntityId(string idVal)
        {
            return new EntityId(idVal);
        }

        public static bool IsDisplayNameStringOfId(string str)
        {
            Expect.ArgShouldNotBeNull(str, "str");
            return str.StartsWith("#");
        }

        public static bool IsConvertible(string str)
        {
            return true;
        }
    }
}
