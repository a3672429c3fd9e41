/*
 * Keeps the attribute conversion in public static Serialize and Deserialize methods that other
 * code can call directly. The XmlSerializer overrides only cast and delegate to them.
 * SerializesToAttribute returning true marks the result as an attribute.
 */
using System;
using System.Xml;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Serialization.Serializers.Geometry
{
    /// <summary>
    /// A Vect2 as one attribute "x,y" (invariant culture, round-trip precision).
    /// </summary>
    public class Vect2Serializer : XmlSerializer
    {
        public static XmlAttribute Serialize(Vect2 v, SerializationContext pContext, string pName)
        {
            var attribute = pContext.Document.CreateAttribute(pName);
            // For v = (1.5, -2) the attribute text is "1.5,-2".
            attribute.Value = Format("{0:R},{1:R}", v.x, v.y);
            return attribute;
        }

        public static Vect2 Deserialize(XmlAttribute pAttribute)
        {
            // Only the first two pieces are read, so "1,2,3" yields (1, 2); fewer than two pieces
            // throws IndexOutOfRangeException.
            var parts = pAttribute.Value.Split(',');
            return new Vect2(D(parts[0]), D(parts[1]));
        }

        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pParameters)
        {
            return new XmlAttributeHolder(Serialize((Vect2)pObject, pContext, pNodeName));
        }

        protected override object DeserializeImpl(XmlNode pNode, DeserializationContext pContext, Type pConcreteType, params object[] pParameters)
        {
            // The cast requires the node to be an attribute, which matches SerializesToAttribute.
            return Deserialize((XmlAttribute)pNode);
        }

        public override bool SerializesToAttribute
        {
            get { return true; }
        }
    }
}
