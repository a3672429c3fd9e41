/*
 * Writes an AABB2 as an element that carries its Min and Max corners as two attributes built by
 * Vect2Serializer, and rebuilds the box from those two attributes. Unlike the line serializers, it
 * calls neither FindOrCreateRefHolder nor StoreResultOnNeed, so each box is written as an element
 * of its own.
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
    public class AABB2Serializer : XmlSerializer
    {
        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pParameters)
        {
            AABB2 aabb = (AABB2)pObject;
            var e = pContext.Document.CreateElement(pNodeName);
            var nodeHolder = new XmlElementHolder(e);
            var attrMin = Vect2Serializer.Serialize(aabb.Min, pContext, "min");
            var attrMax = Vect2Serializer.Serialize(aabb.Max, pContext, "max");
            e.Attributes.Append(attrMin);
            e.Attributes.Append(attrMax);
            return nodeHolder;
        }

        protected override object DeserializeImpl(XmlNode pNode, DeserializationContext pContext, Type pConcreteType, params object[] pParameters)
        {
            Expect.ShouldNotBeNull(pNode, "");
            // The names "min" and "max" must match the ones SerializeImpl writes, and changing
            // either side leaves existing documents unreadable.
            var min = Vect2Serializer.Deserialize(pNode.Attributes["min"]);
            var max = Vect2Serializer.Deserialize(pNode.Attributes["max"]);
            return new AABB2(min, max);
        }

        public override bool SerializesToAttribute
        {
            get { return false; }
        }
    }
}
