/*
 * Console debugging helpers for wireframes. A vertex counts as magic when its coordinates lie on
 * one fixed line within a loosened tolerance. An edge counts as magic when both of its vertices
 * do. Magic edges of a group and the resource collections of vertices, edges and faces can be
 * printed.
 */
namespace RenviRen.Tools.GridManager
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Welnevan.Math;
    using Welnevan.Math.Geometry;
    using Welnevan.Wireframe;

    public static class DebugHelper
    {
        /// <summary>
        /// The default comparer scaled by 10. It is passed by ref to ContainsPoint.
        /// </summary>
        private static ApproximateComparer _apx = ApproximateComparer.Default * 10;

        private static Line3 _magicLine = new Line3(Welnevan.Math.LinearAlgebra.Vect3.UnitZ * 3000, Welnevan.Math.LinearAlgebra.Vect3.UnitX);

        public static bool IsMagicVertex(WireframeVertex v)
        {
            return _magicLine.ContainsPoint(v.Coords, ref _apx);
        }

        public static bool IsMagicEdge(WireframeEdge edge)
        {
            // Both endpoints must lie on the line. An edge touching it at one end only is not
            // magic.
            return IsMagicVertex(edge.StartVertex) && IsMagicVertex(edge.EndVertex);
        }

        public static void PrintMagicElement(WireframeElement element)
        {
            var sb = new StringBuilder();
            sb.Append("############### Magic Element: ");
            if (element == null)
            {
                // A null element prints a marker line instead of failing.
                sb.AppendLine("NULLLLLLLL");
            }
            else
            {
                sb.Append(element);
                sb.Append("R: ");
                // A null resource collection prints a marker and ends the line; otherwise the
                // collection text is appended.
                if(element.ResourceCollection == null) sb.AppendLine("NULLLLLLLLL");
                else sb.Append(element.ResourceCollection);
            }
            Console.WriteLine(sb.ToString());
        }

        public static void PrintMagicEdges(WireframeGroup g, string msg = "")
        {
            Console.WriteLine("##################### Magic edges @{0}  | wfg:{1} #######################", msg, g.GetHashCode());
            // A lazy query, so Any and the foreach below each run the filter over AllEdges again.
            var edges = g.AllEdges.Where(e => IsMagicEdge(e));

            if (!edges.Any())
                Console.WriteLine("########### NO MAGIC EDGES :(:(:(:(:(:(:(");

            foreach (var edge in edges)
            {
                PrintMagicElement(edge);
            }
        }
        /// <summary>
        /// Prints one line per element's resource collection between header and footer lines.
        /// </summary>
        public static void PrintResources(IEnumerable<WireframeElement> elements, string name)
        {
            Console.WriteLine(" =================== {0} Resources: ====================", name);
            foreach (var element in elements)
                Console.WriteLine(element.ResourceCollection.ToString());
            Console.WriteLine(" =======================================================");
        }

        /// <summary>
        /// The header line is printed only when a message is given. It is followed by the vertex,
        /// edge and face sections in that order.
        /// </summary>
        public static void PrintResources(IWireframeElementSource wf, string headerMessage = null)
        {
            if (headerMessage != null)
            {
                Console.WriteLine("*********** =|=|=|=|=|=|=|=|=|=|========== {0} =========|=|=|=|=|=|=|=| ************", headerMessage);
            }
            PrintResources(wf.Verts, "Vertex");
            PrintResources(wf.Edges, "Edge");
            PrintResources(wf.Faces, "Face");
        }
    }
}
