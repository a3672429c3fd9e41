/*
 * Serializers for primitive numbers, Guid, enums, strings and Type, each writing one XML attribute
 * named after the node name and reading the value back from that attribute's text. The shared base
 * class writes with Convert.ToString under the invariant culture, and most subclasses only add a
 * DeserializeImpl that parses that text. BooleanSerializer and StringSerializer also override
 * writing. TypeSerializer derives straight from XmlSerializer and still produces an attribute.
 */
using System;
using System.Globalization;
using Welnevan.Serialization.Attributes;
using Welnevan.Utils;
using System;
using System.Xml;
using Welnevan.Serialization.Deserialization;
using Welnevan.Serialization.Serialization;
using Tuple=System.Tuple;

namespace Welnevan.Serialization.Serializers
{
    /**
     * Only handles the (de-)serialization 'as attribute'.
     * These serializers cannot produce XmlElements with Child-Nodes.
     */
    public abstract class PrimitiveType2AttributeSerializer : XmlSerializer
    {
        public PrimitiveType2AttributeSerializer()
        {
        }

        protected override IXmlNodeHolder SerializeImpl(object pObject,
            SerializationContext pContext,
            String pNodeName,
            params object[] pAdditionalInfos)
        {
            var attrib = pContext.Document.CreateAttribute(pNodeName);
            // Under the invariant culture, 1.5 is written as "1.5" on every machine, which matches
            // the subclasses that parse with CultureInfo.InvariantCulture.
            attrib.Value = Convert.ToString(pObject, CultureInfo.InvariantCulture);
            return new XmlAttributeHolder(attrib);
        }

        public override bool SerializesToAttribute
        {
            get { return true; }
        }
    }

    /// <summary>
    /// pConcreteType supplies the enum type to parse into, because the written text carries only
    /// the name and not the type.
    /// </summary>
    sealed class EnumSerializer : PrimitiveType2AttributeSerializer
    {
        protected override object DeserializeImpl(
            XmlNode pNode,
            DeserializationContext pContext,
            Type pConcreteType,
            params object[] pParameters)
        {
            // Convert.ToString gives an enum's name, such as "Red", or "Read, Write" for a flags
            // combination, and Enum.Parse accepts both forms. A name that pConcreteType no longer
            // defines makes it throw ArgumentException.
            return Enum.Parse(pConcreteType, pNode.Value);
        }
    }

    sealed class GuidSerializer : PrimitiveType2AttributeSerializer
    {
        protected override object DeserializeImpl(
            XmlNode pNode,
            DeserializationContext pContext,
            Type pConcreteType,
            params object[] pParameters)
        {
            // The base class writes the Guid's default hyphenated string form, which is a form
            // this constructor parses.
            return new Guid(pNode.Value);
        }
    }

    sealed class Int64Serializer : PrimitiveType2AttributeSerializer
    {
        protected override object DeserializeImpl(
            XmlNode pNode,
            DeserializationContext pContext,
            Type pConcreteType,
            params object[] pParameters)
        {
            return long.Parse(pNode.Value, CultureInfo.InvariantCulture);
        }
    }
    sealed class UInt64Serializer : PrimitiveType2AttributeSerializer
    {
        protected override object DeserializeImpl(
            XmlNode pNode,
            DeserializationContext pContext,
            Type pConcreteType,
            params object[] pParameters)
        {
            // A negative value such as "-1" does not fit a ulong, so Parse throws
            // OverflowException.
            return ulong.Parse(pNode.Value, CultureInfo.InvariantCulture);
        }
    }
    sealed class Int32Serializer : PrimitiveType2AttributeSerializer
    {
        protected override object DeserializeImpl(
            XmlNode pNode,
            DeserializationContext pContext,
            Type pConcreteType,
            params object[] pParameters)
        {
            return I(pNode.Value);
        }
    }
    sealed class UInt32Serializer : PrimitiveType2AttributeSerializer
    {
        protected override object DeserializeImpl(
            XmlNode pNode,
            DeserializationContext pContext,
            Type pConcreteType,
            params object[] pParameters)
        {
            return uint.Parse(pNode.Value, CultureInfo.InvariantCulture);
        }
    }
    sealed class Int16Serializer : PrimitiveType2AttributeSerializer
    {
        protected override object DeserializeImpl(
            XmlNode pNode,
            DeserializationContext pContext,
            Type pConcreteType,
            params object[] pParameters)
        {
            // Text outside the target range, such as "40000" for a short, makes Parse throw
            // OverflowException instead of wrapping around.
            return short.Parse(pNode.Value, CultureInfo.InvariantCulture);
        }
    }
    sealed class UInt16Serializer : PrimitiveType2AttributeSerializer
    {
        protected override object DeserializeImpl(
            XmlNode pNode,
            DeserializationContext pContext,
            Type pConcreteType,
            params object[] pParameters)
        {
            return ushort.Parse(pNode.Value, CultureInfo.InvariantCulture);
        }
    }
    sealed class DoubleSerializer : PrimitiveType2AttributeSerializer
    {
        protected override object DeserializeImpl(
           XmlNode pNode,
           DeserializationContext pContext,
           Type pConcreteType,
           params object[] pParameters)
        {
            return D(pNode.Value);
        }
    }
    sealed class FloatSerializer : PrimitiveType2AttributeSerializer
    {
        protected override object DeserializeImpl(
            XmlNode pNode,
            DeserializationContext pContext,
            Type pConcreteType,
            params object[] pParameters)
        {
            return F(pNode.Value);
        }
    }
    sealed class BooleanSerializer : PrimitiveType2AttributeSerializer
    {
        protected override IXmlNodeHolder SerializeImpl(
             object pObject,
             SerializationContext pContext,
             string pNodeName,
             params object[] pAdditionalInfos)
        {
            var attrib = pContext.Document.CreateAttribute(pNodeName);
            // Lowercase literals are written in place of Convert.ToString's "True" and "False",
            // and Convert.ToBoolean reads either case, so both forms load.
            attrib.Value = (bool)pObject ? "true" : "false";
            return new XmlAttributeHolder(attrib);
        }

        protected override object DeserializeImpl(
            XmlNode pNode,
            DeserializationContext pContext,
            Type pConcreteType,
            params object[] pParameters)
        {
            return Convert.ToBoolean(pNode.Value);
        }
    }

    /// <summary>
    /// Apart from the one reserved value, strings are written exactly as given, so an empty string
    /// stays an empty attribute value.
    /// </summary>
    sealed class StringSerializer : PrimitiveType2AttributeSerializer
    {
        private const string NULL_STRING = "#null";
        private const string WE_ARE_SURE_THATS_THE_STRING = "/!/!/";

        protected override IXmlNodeHolder SerializeImpl(
            object pObject,
            SerializationContext pContext,
            string pNodeName,
            params object[] pAdditionalInfos)
        {
            string value = (string)pObject;

            XmlAttribute attrib = pContext.Document.CreateAttribute(pNodeName);
            //Add /!/!/ to assure, that the string value is not rejected because of the NULL_STRING reservation
            if (value == NULL_STRING)
                value = string.Format("{0}{1}", WE_ARE_SURE_THATS_THE_STRING, value);
            attrib.Value = value;
            return new XmlAttributeHolder(attrib);
        }

        protected override object DeserializeImpl(
            XmlNode pNode,
            DeserializationContext pContext,
            Type pConcreteType,
            params object[] pParameters)
        {
            // Round trip: "#null" is written as "/!/!/#null", and here the five-character prefix
            // is cut off to return "#null". Any text without the prefix is returned as is.
            if (pNode.Value.StartsWith(WE_ARE_SURE_THATS_THE_STRING))
            {
                return pNode.Value.Substring(WE_ARE_SURE_THATS_THE_STRING.Length, pNode.Value.Length - WE_ARE_SURE_THATS_THE_STRING.Length);
            }
            else
                return pNode.Value;
        }
    }

    class TypeSerializer : XmlSerializer
    {
        protected override IXmlNodeHolder SerializeImpl(
            object pObject,
            SerializationContext pContext,
            string pNodeName,
            params object[] pParameters)
        {
            Type type = (Type)pObject;
            XmlAttribute attrib = pContext.Document.CreateAttribute(pNodeName);
            // SimplifiedTypeName and SerializationProfile.GetTypeBySimplifiedName form the pair
            // for this round trip, so the written text must be a name that the second one can
            // resolve.
            attrib.Value = SimplifiedTypeName(type);
            return new XmlAttributeHolder(attrib);
        }

        protected override object DeserializeImpl(XmlNode pNode,
            DeserializationContext pContext,
            Type pConcreteType,
            params object[] pParameters)
        {
            return SerializationProfile.GetTypeBySimplifiedName(pNode.Value, true);
        }

        /// <summary>
        /// Returns true like the primitive serializers, even though TypeSerializer does not inherit
        /// from PrimitiveType2AttributeSerializer.
        /// </summary>
        public override bool SerializesToAttribute
        {
            get { return true; }
        }
    }
}
