/*
 * Writes a LineSegment3 as a single element whose "start" and "end" attributes come from
 * Vect3Serializer, and reads those two attributes back into a new segment. It uses the same write
 * order and read order as LineSegment2Serializer.
 */
using System;
using Welnevan.DebugUtils;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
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
    public class LineSegment3Serializer : XmlSerializer
    {
        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pParameters)
        {
            // A reference holder is used for writing, and reading registers the rebuilt LineSegment3
            // through StoreResultOnNeed.
            var nodeHolder = FindOrCreateRefHolder(pObject, pContext, pNodeName);
            var n = nodeHolder.Node;
            LineSegment3 ls3 = (LineSegment3)pObject;

            // "start" and "end" are the exact names DeserializeImpl looks up, so renaming one here
            // without renaming it there breaks reading.
            var attrStart = Vect3Serializer.Serialize(ls3.Start, pContext, "start");
            var attrEnd = Vect3Serializer.Serialize(ls3.End, pContext, "end");
            n.Attributes.Append(attrStart);
            n.Attributes.Append(attrEnd);
            return nodeHolder;
        }

        protected override object DeserializeImpl(
            XmlNode pNode,
            DeserializationContext pContext, 
            Type pConcreteType,
            params object[] pParameters)
        {
            Vect3 lineStart = Vect3Serializer.Deserialize(pNode.Attributes["start"]);
            Vect3 lineEnd = Vect3Serializer.Deserialize(pNode.Attributes["end"]);
            var result = new LineSegment3(lineStart, lineEnd);
            StoreResultOnNeed(pNode, pContext, result);
            return result;
        }

        /// <summary>
        /// Returns false because the segment needs an element of its own to carry both endpoint
        /// attributes.
        /// </summary>
        public override bool SerializesToAttribute
        {
            get { return false; }
        }
    }
}
