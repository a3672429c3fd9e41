/*
 * Describes one profile-group parameter: display name, value type, bounds, an optional value list
 * and a special flag, stored as XML attributes on top of the base parameter data. Deserialize and
 * Serialize are paired so defaults round-trip. A missing type reads as numeric, and numeric is
 * never written. A missing isSpecial reads as false, and false is never written. CopyDataIntoClone
 * carries the same six values to a duplicate.
 */
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.Utils;
using System;
using System.Xml.Linq;

namespace RenviRen.Common.Profiles
{
    [Managed]
    public class ProfileGroupParameter : GenericParameter
    {
        public enum ParameterType
        {
            integer,
            numeric,
            boolean,
            text
        }

        public string DisplayName { get; private set; }
        public ParameterType Type { get; private set; }
        public string Min { get; private set; }
        public string Max { get; private set; }
        public string ValueList { get; private set; }
        public bool IsSpecial { get; private set; }

        /// <summary>
        /// Only null counts as no list, so an empty string value still reports true.
        /// </summary>
        public bool HasValueList
        {
            get { return ValueList != null; }
        }

        /// <summary>
        /// Maps the parameter kind to its CLR type; for example, integer gives int. The throw is
        /// reached only for a Type value outside the four named members.
        /// </summary>
        public Type BuiltinType
        {
            get
            {
                switch (Type)
                {
                    case ParameterType.integer: return typeof(int);
                    case ParameterType.numeric: return typeof(double);
                    case ParameterType.boolean: return typeof(bool);
                    case ParameterType.text: return typeof(string);
                    default: throw new Exception("Invalid type.");
                }
            }
        }

        protected override void Deserialize(XElement node, ManagedDeserializationContext ctx, params object[] args)
        {
            base.Deserialize(node, ctx, args);

            // Without the attribute, DisplayName keeps whatever it held before rather than being
            // reset.
            if (node.HasAttribute("displayName"))
            {
                DisplayName = node.GetAttribute("displayName");
            }

            Type = node.HasAttribute("type") ? EnumHelper<ParameterType>.Parse(node.GetAttribute("type"), false, true) : ParameterType.numeric;
            ValueList = node.GetAttribute("valueList");
            Min = node.GetAttribute("min");
            Max = node.GetAttribute("max");

            // Reset first so that a missing attribute reads as false.
            IsSpecial = false;
            if (node.HasAttribute("isSpecial"))
            {
                IsSpecial = node.GetBoolAttribute("isSpecial");
            }
        }

        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            XElement node = base.Serialize(ctx, name, args);
            AddAttribute(node, "displayName", DisplayName);
            if (Type != ParameterType.numeric)
            {
                node.Add(new XAttribute("type", Type.ToString()));
            }

            AddAttribute(node, "valueList", ValueList);
            AddAttribute(node, "min", Min);
            AddAttribute(node, "max", Max);

            if (IsSpecial)
            {
                node.Add(new XAttribute("isSpecial", IsSpecial));
            }


            return node;
        }

        protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
        {
            // Base data is copied first; the cast below requires the clone to be a
            // ProfileGroupParameter.
            base.CopyDataIntoClone(clone, ctx);

            var cloned = (ProfileGroupParameter)clone;
            cloned.DisplayName = DisplayName;
            cloned.Type = Type;
            cloned.ValueList = ValueList;
            cloned.Min = Min;
            cloned.Max = Max;
            cloned.IsSpecial = IsSpecial;
        }

        /// <summary>
        /// Skips null and empty values so optional attributes stay off the element; an empty
        /// DisplayName or bound is therefore saved as absent.
        /// </summary>
        private void AddAttribute(XElement element, string name, string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return;
            }

            element.Add(new XAttribute(name, value));
        }
    }
}
