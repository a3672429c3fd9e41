using System.Collections.Generic;

namespace Welnevan.MathF.Topology
{
   /// <summary>
   /// Defines an interface that represents a planar, undirected graph in 2D space.
   /// </summary>
   public interface IPlanarGeometricGraphF
   {
      /// <summary>
      /// Retrieves the graph's vertices.
      /// </summary>
      IEnumerable<IVertex2F> Vertices { get; }

      /// <summary>
      /// Retrieves the graph's edges.
      /// </summary>
      IEnumerable<IEdge2F> Edges { get; }

      /// <summary>
      /// Retrieves the graph's vertex count.
      /// </summary>
      int VertexCount { get; }

      /// <summary>
      /// Retrieves the graph's edge count.
      /// </summary>
      int EdgeCount { get; }

   }
}
