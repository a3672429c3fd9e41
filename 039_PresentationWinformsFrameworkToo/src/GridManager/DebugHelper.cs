/*
 * Writes console diagnostics for wireframe data. A vertex is "magic" when it lies, within a
 * loosened tolerance, on a fixed line built from the point 3000 along Z and the X unit vector, and
 * an edge is magic when both of its end vertices are. PrintMagicEdges filters a group's edges with
 * that test and prints each match through PrintMagicElement. PrintResources dumps the resource
 * collections of a source's vertices, edges and faces, in that order.
 */
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Presentation.Winforms.Framework.Tools.GridManager
{
   public static class DebugHelper
   {
      /// <summary>
      /// Tolerance is ten times the default comparer's; it is passed by ref to ContainsPoint, so it
      /// must stay a mutable static field.
      /// </summary>
      static ApproximateComparer _apx = ApproximateComparer.Default * 10;
      static Line3 _magicLine = new Line3(Vect3.UnitZ * 3000, Vect3.UnitX);

      public static bool IsMagicVertex(WireframeVertex v)
      {
         return _magicLine.ContainsPoint(v.Coords, ref _apx);
      }

      public static bool IsMagicEdge(WireframeEdge edge)
      {
         // Both endpoints must lie on the line, so an edge that only touches it at one end is not
         // reported.
         return IsMagicVertex(edge.StartVertex) && IsMagicVertex(edge.EndVertex);
      }

      public static void PrintMagicElement(WireframeElement element)
      {
         var builder = new StringBuilder();

         builder.Append("############### Magic Element: ");
         // A null element prints a marker line instead of throwing.
         if (element == null)
            builder.AppendLine("NULLLLLLLL");
         else
         {
            builder.Append(element);

            builder.Append("R: ");
            if (element.ResourceCollection == null)
            {
               builder.AppendLine("NULLLLLLLLL");
            }
            else
            {
               builder.Append(element.ResourceCollection);
            }
         }

         System.Console.WriteLine(builder.ToString());
      }

      public static void PrintMagicEdges(WireframeGroup g, string msg = "")
      {
         System.Console.WriteLine("##################### Magic edges @{0}  | wfg:{1} #######################", msg, g.GetHashCode());
         // The query is deferred, so Any and the foreach each evaluate it, and IsMagicEdge runs
         // again for every edge in the loop.
         var foundMagicEdges = g.AllEdges.Where(e => IsMagicEdge(e));
         if (!foundMagicEdges.Any())
         {
            System.Console.WriteLine("########### NO MAGIC EDGES :(:(:(:(:(:(:(");
         }
         foreach (var e in foundMagicEdges)
         {
            PrintMagicElement(e);
         }
      }

      public static void PrintResources(IEnumerable<WireframeElement> elements, string name)
      {
         System.Console.WriteLine(" =================== {0} Resources: ====================", name);
         foreach (var e in elements)
         {
            // Unlike PrintMagicElement, there is no null check here, so a null ResourceCollection
            // throws a NullReferenceException.
            System.Console.WriteLine(e.ResourceCollection.ToString());
         }
         System.Console.WriteLine(" =======================================================");
      }

      public static void PrintResources(IWireframeElementSource wf, string headerMessage = null)
      {
         if (headerMessage != null)
            System.Console.WriteLine("*********** =|=|=|=|=|=|=|=|=|=|========== {0} =========|=|=|=|=|=|=|=| ************", headerMessage);

         PrintResources(wf.Verts, "Vertex");
         PrintResources(wf.Edges, "Edge");
         PrintResources(wf.Faces, "Face");
      }
   }
}
