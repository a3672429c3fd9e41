/*
 * Follows the same pattern as the two-dimensional box serializer, but for AABB3. The element named
 * pNodeName gets "min" and "max" attributes from Vect3Serializer, and reading passes those two
 * attributes, turned back into corners, to the AABB3 constructor.
 */
using System;
using Welnevan.DebugUtils;
using Welnevan.Math.Geometry;
using Welnevan.Serialization.Attributes;
using Welnevan.Utils;
using System;
using System.Xml;
using Welnevan.Serialization.Deserialization;
using Welnevan.Serialization.Serialization;
using Tuple=System.Tuple;
using Action=System.Action;


namespace Welnevan.Serialization.Serializers.Geometry
{
    public class AABB3Serializer : XmlSerializer
    {
        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pParameters)
        {
            AABB3 aabb = (AABB3)pObject;
            var e = pContext.Document.CreateElement(pNodeName);
            var nodeHolder = new XmlElementHolder(e);
            var attrMin = Vect3Serializer.Serialize(aabb.Min, pContext, "min");
            var attrMax = Vect3Serializer.Serialize(aabb.Max, pContext, "max");
            e.Attributes.Append(attrMin);
            e.Attributes.Append(attrMax);
            return nodeHolder;
        }

        protected override object DeserializeImpl(XmlNode pNode, DeserializationContext pContext, Type pConcreteType, params object[] pParameters)
        {
            Expect.ShouldNotBeNull(pNode, "");
            var min = Vect3Serializer.Deserialize(pNode.Attributes["min"]);
            var max = Vect3Serializer.Deserialize(pNode.Attributes["max"]);
            return new AABB3(min, max);
        }

        /// <summary>
        /// Returns false because SerializeImpl produces an element that holds the two corner
        /// attributes, not a single attribute.
        /// </summary>
        public override bool SerializesToAttribute
        {
            get { return false; }
        }
    }
}
