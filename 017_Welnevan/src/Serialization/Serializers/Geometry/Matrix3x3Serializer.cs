/*
 * Writes a Matrix3x3 as one attribute of nine numbers and reads it back by splitting on commas and
 * passing each piece through D. SerializesToAttribute returning true tells callers that the node
 * produced and expected is an attribute, not an element.
 */
using System;
using System.Linq;
using System.Xml;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Serialization.Serializers.Geometry
{
    /// <summary>
    /// A Matrix3x3 as one attribute holding its elements row by row, comma-separated.
    /// </summary>
    public class Matrix3x3Serializer : XmlSerializer
    {
        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pParameters)
        {
            var m = (Matrix3x3)pObject;
            var attribute = pContext.Document.CreateAttribute(pNodeName);
            // The order m11 to m33, row by row, must match the constructor argument order used in
            // DeserializeImpl. Each value is formatted with the R round-trip specifier.
            attribute.Value = string.Join(",", new[] { m.m11, m.m12, m.m13, m.m21, m.m22, m.m23, m.m31, m.m32, m.m33 }.Select(d => Format("{0:R}", d)));
            return new XmlAttributeHolder(attribute);
        }

        protected override object DeserializeImpl(XmlNode pNode, DeserializationContext pContext, Type pConcreteType, params object[] pParameters)
        {
            // e[0] to e[8] go to the constructor in the same row-major order they were written in.
            var e = pNode.Value.Split(',').Select(D).ToArray();
            return new Matrix3x3(e[0], e[1], e[2], e[3], e[4], e[5], e[6], e[7], e[8]);
        }

        public override bool SerializesToAttribute
        {
            get { return true; }
        }
    }
}
