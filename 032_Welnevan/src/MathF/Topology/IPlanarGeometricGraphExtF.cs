using System;

namespace Welnevan.MathF.Topology
{
   /// <summary>
   /// Defines an interface that provides functionality to determine extremal edges.
   /// </summary>
   public interface IPlanarGeometricGraphExtF : IPlanarGeometricGraphF
   {
      /// <summary>
      /// Determines if the given edge is a contour edge.
      /// </summary>
      /// <param name="edge">The edge to determine.</param>
      /// <returns>True if the edge is a contour edge, otherwise false.</returns>
      bool IsContourEdge( IEdge2F edge );
   }
}
