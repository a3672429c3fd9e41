/*
 * Holds three XML serializers for planar shapes: LineSegment2 as start and end points, Line2 as
 * its coefficients A, B and C, and Arc as center coordinates, radius, start angle and sweep angle.
 * Each one writes onto the node returned by FindOrCreateRefHolder, so all values become attributes
 * of one element. Each reading path builds the shape and passes it to StoreResultOnNeed before
 * returning it. The attribute names are the only link between the write side and the read side of
 * each class, so they must change together.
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
    public class LineSegment2Serializer : XmlSerializer
    {
        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pParameters)
        {
            Expect.ShouldNotBeNull(pObject, "");
            var nodeHolder = FindOrCreateRefHolder(pObject, pContext, pNodeName);
            var n = nodeHolder.Node;
            LineSegment2 ls2 = (LineSegment2)pObject;

            // Vect2Serializer.Serialize returns a finished attribute named "start" or "end", so a
            // segment becomes one element with two attributes rather than nested point elements.
            var attrStart = Vect2Serializer.Serialize(ls2.Start, pContext, "start");
            var attrEnd = Vect2Serializer.Serialize(ls2.End, pContext, "end");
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
            Vect2 lineStart = Vect2Serializer.Deserialize(pNode.Attributes["start"]);
            Vect2 lineEnd = Vect2Serializer.Deserialize(pNode.Attributes["end"]);
            var ls2 = new LineSegment2(lineStart, lineEnd);
            StoreResultOnNeed(pNode, pContext, ls2);
            return ls2;
        }

        public override bool SerializesToAttribute
        {
            get { return false; }
        }
    }

    public class Line2Serializer : XmlSerializer
    {
        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pParameters)
        {
            Expect.ShouldNotBeNull(pObject, "");
            var nodeHolder = FindOrCreateRefHolder(pObject, pContext, pNodeName);
            var n = nodeHolder.Node;
            Line2 ln = (Line2)pObject;
            
            // The three coefficients go in as separate attributes a, b and c, and DeserializeImpl
            // reads them back one by one with GetDoubleAttribute.
            n.AddAttribute("a", ln.A);
            n.AddAttribute("b", ln.B);
            n.AddAttribute("c", ln.C);
            return nodeHolder;
        }

        protected override object DeserializeImpl(
            XmlNode pNode,
            DeserializationContext pContext,
            Type pConcreteType,
            params object[] pParameters)
        {
            var A = pNode.GetDoubleAttribute("a");
            var B = pNode.GetDoubleAttribute("b");
            var C = pNode.GetDoubleAttribute("c");
            var ln = new Line2(A, B, C);
            StoreResultOnNeed(pNode, pContext, ln);
            return ln;
        }

        public override bool SerializesToAttribute
        {
            get { return false; }
        }
    }

    public class ArcSerializer : XmlSerializer
    {
        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pParameters)
        {
            Expect.ShouldNotBeNull(pObject, "");
            var nodeHolder = FindOrCreateRefHolder(pObject, pContext, pNodeName);
            var n = nodeHolder.Node;
            var arc = (Arc)pObject;
            // The center is split into two scalar attributes instead of one Vect2Serializer
            // attribute, so DeserializeImpl must put it back together as a Vect2 from centerX and
            // centerY.
            n.AddAttribute("centerX", arc.Center.x);
            n.AddAttribute("centerY", arc.Center.y);
            n.AddAttribute("radius", arc.Radius);
            n.AddAttribute("startAngle", arc.StartAngle);
            n.AddAttribute("sweepAngle", arc.SweepAngle);
            return nodeHolder;
        }

        protected override object DeserializeImpl(
            XmlNode pNode,
            DeserializationContext pContext,
            Type pConcreteType,
            params object[] pParameters)
        {
            var centerX = pNode.GetDoubleAttribute("centerX");
            var centerY = pNode.GetDoubleAttribute("centerY");
            var radius = pNode.GetDoubleAttribute("radius");
            var startAngle = pNode.GetDoubleAttribute("startAngle");
            var sweepAngle = pNode.GetDoubleAttribute("sweepAngle");
            // The constructor takes center, radius, start angle and sweep angle in that order;
            // both angles are plain doubles, so swapping them would quietly build a different arc.
            var arc = new Arc(new Vect2(centerX, centerY), radius, startAngle, sweepAngle);
            StoreResultOnNeed(pNode, pContext, arc);
            return arc;
        }

        public override bool SerializesToAttribute
        {
            get { return false; }
        }
    }
}
