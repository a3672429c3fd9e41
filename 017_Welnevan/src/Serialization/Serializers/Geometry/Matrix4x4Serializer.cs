/*
 * Writes a Matrix4x4 as one attribute of sixteen numbers and reads it back by splitting on commas.
 * SerializesToAttribute returning true tells callers that the node is an attribute, not an
 * element.
 */
using System;
using System.Linq;
using System.Xml;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Serialization.Serializers.Geometry
{
    /// <summary>
    /// A Matrix4x4 as one attribute holding its elements row by row, comma-separated.
    /// </summary>
    public class Matrix4x4Serializer : XmlSerializer
    {
        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pParameters)
        {
            var m = (Matrix4x4)pObject;
            var attribute = pContext.Document.CreateAttribute(pNodeName);
            // Row-major order m11 to m44, each value with the R round-trip specifier; reading
            // depends on this exact order.
            attribute.Value = string.Join(",", new[]
            {
                m.m11, m.m12, m.m13, m.m14, m.m21, m.m22, m.m23, m.m24,
                m.m31, m.m32, m.m33, m.m34, m.m41, m.m42, m.m43, m.m44
            }.Select(d => Format("{0:R}", d)));
            return new XmlAttributeHolder(attribute);
        }

        protected override object DeserializeImpl(XmlNode pNode, DeserializationContext pContext, Type pConcreteType, params object[] pParameters)
        {
            // The parsed array goes straight to the array constructor, so element i must be the
            // i-th value written, row by row.
            return new Matrix4x4(pNode.Value.Split(',').Select(D).ToArray());
        }

        public override bool SerializesToAttribute
        {
            get { return true; }
        }
    }
}
