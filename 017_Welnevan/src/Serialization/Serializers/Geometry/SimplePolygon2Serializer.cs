/*
 * Writes a closed SimplePolygon2 as an element with one "vertex" child per corner, each holding
 * "x,y" text, and rebuilds the polygon from those children. A square stored as five vertices, with
 * the last equal to the first, is written as four vertex elements; reading appends the first one
 * again to get back five.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Welnevan.DebugUtils;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;
using System;
using System.Xml;
using Welnevan.Serialization.Deserialization;
using Welnevan.Serialization.Serialization;
using Tuple=System.Tuple;
using Action=System.Action;

namespace Welnevan.Serialization.Serializers.Geometry
{
    class SimplePolygon2Serializer : XmlSerializer
    {
        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pParameters)
        {
            var nodeHolder = FindOrCreateRefHolder(pObject, pContext, pNodeName);
            var n = nodeHolder.Node;

            SimplePolygon2 poly = (SimplePolygon2)pObject;
            // -1, da letzter punkt == erster punkt den wir nicht serialisieren müssen
            for (int i = 0; i < poly.Vertices.Count - 1; i++)
            {
                var vertex = poly.Vertices[i];
                var child = pContext.Document.CreateElement("vertex");
                // The invariant culture keeps the decimal separator a period, so the comma between
                // x and y is the only comma the reader's Split sees. A culture that writes decimal
                // commas would split "1,5,2" wrongly.
                child.InnerText = string.Format(CultureInfo.InvariantCulture, "{0},{1}", vertex.x, vertex.y);
                n.AppendChild(child);
            }

            return nodeHolder;
        }

        protected override object DeserializeImpl(
            XmlNode pNode,
            DeserializationContext pContext,
            Type pConcreteType,
            params object[] pParameters)
        {
            XmlNodeList nl = pNode.SelectNodes("vertex");
            var vertices = new List<Vect2>(nl.Count);

            foreach (XmlNode vertexChild in nl)
            {
                // Only split[0] and split[1] are used, and each goes through D.
                var split = vertexChild.InnerText.Split(new[] { ',' });
                vertices.Add(new Vect2(D(split[0]), D(split[1])));
            }
            
            /// wir müssen den ersten punkt nochmal hinzufügen!
            vertices.Add(vertices[0]);

            /// letzter punkt == erster punkt von poly ist bereits im vertex falls SIMPLIFIED == true
            var poly = new SimplePolygon2(vertices, true);

            StoreResultOnNeed(pNode, pContext, poly);

            return poly;
        }

        public override bool SerializesToAttribute
        {
            get { return false; }
        }
    }
}
