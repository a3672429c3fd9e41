/*
 * Stores a named string parameter with a public flag and offers int, double and bool views that
 * parse and format that string with the invariant culture. Serialization writes name, value and
 * public as attributes; deserialization accepts each attribute in lowercase, capitalized or
 * uppercase spelling and rejects an element carrying none of the name or value spellings. Cloning
 * copies the three fields.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

using Welnevan.Utils;

namespace Welnevan.ProductModeling.LegacyCMF {
    [Managed]
    public class GenericParameter : ManagedObject {
        public string Name { get; private set; }
        public string Value { get; set; }
        public bool IsPublic { get; private set; }

        /// <summary>
        /// The getter parses on each read, so a value such as "4.2" throws here; setting 42 stores
        /// "42".
        /// </summary>
        public int IntValue {
            get { return int.Parse(Value, CultureInfo.InvariantCulture); }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// The invariant culture keeps a dot as the decimal separator, so 1.5 is stored as "1.5"
        /// under any current culture.
        /// </summary>
        public double DoubleValue {
            get { return double.Parse(Value, CultureInfo.InvariantCulture); }
            set { Value = value.ToString(CultureInfo.InvariantCulture);}
        }

        public bool BoolValue {
            get {
                // The check ignores case, so "TRUE" and "true" both read as true, while any other
                // text, such as "1", throws.
                if (Value.Equals(bool.TrueString, StringComparison.InvariantCultureIgnoreCase))
                    return true;
                if (Value.Equals(bool.FalseString, StringComparison.InvariantCultureIgnoreCase))
                    return false;
                throw new FormatException(string.Format("The value of 'Value' is not a boolean."));
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public GenericParameter() {
        }

        public GenericParameter(string name, string value, bool isPublic = false) {
            Name = name;
            Value = value;
            IsPublic = isPublic;
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx) {
            var param = clone as GenericParameter;
            if (param == null)
                return;
            param.Name = Name;
            param.Value = Value;
            param.IsPublic = IsPublic;            
        }

        /// <summary>
        /// Without a given element name, the element is named Parameter.
        /// </summary>
        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args) {
            // Name and Value are written when set; public is written only when true.
            return new XElement(name ?? "Parameter",
                Name == null ? null : new XAttribute("name", Name),
                Value == null ? null : new XAttribute("value", Value),
                IsPublic ? new XAttribute("public", IsPublic) : null);
        }

        protected override void Deserialize(XElement node, ManagedDeserializationContext ctx, params object[] args) {
            // One name or value spelling is enough, so a node with only a value loads and leaves
            // Name as it was.
            if (!node.HasAttribute("name") &&
                !node.HasAttribute("Name") &&
                !node.HasAttribute("NAME") &&
                !node.HasAttribute("value") &&
                !node.HasAttribute("Value") &&
                !node.HasAttribute("VALUE")) 
                throw new ArgumentException("Invalid node for GenericParameter.");

            // When several spellings exist the lowercase one wins, e.g. name="a" with Name="b"
            // yields "a".
            if (node.HasAttribute("name"))
                Name = node.GetAttribute("name");
            else if (node.HasAttribute("Name"))
                Name = node.GetAttribute("Name");
            else if (node.HasAttribute("NAME"))
                Name = node.GetAttribute("NAME");

            if (node.HasAttribute("value"))
                Value = node.GetAttribute("value");
            else if (node.HasAttribute("Value"))
                Value = node.GetAttribute("Value");
            else if (node.HasAttribute("VALUE"))
                Value = node.GetAttribute("VALUE");

            // Reset first so the flag is false whenever no public spelling is present.
            IsPublic = false;
            if (node.HasAttribute("public"))
                IsPublic = node.GetBoolAttribute("public");
            else if (node.HasAttribute("Public"))
                IsPublic = node.GetBoolAttribute("Public");
            else if (node.HasAttribute("PUBLIC"))
                IsPublic = node.GetBoolAttribute("PUBLIC");
        }
    }
}
