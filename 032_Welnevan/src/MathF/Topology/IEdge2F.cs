using System;

namespace Welnevan.MathF.Topology
{
   /// <summary>
   /// Defines an interface that represents an edge of a planar, undirected graph in 2D space.
   /// </summary>
   public interface IEdge2F
   {
      /// <summary>
      /// One of the edge's adjacent vertex.
      /// </summary>
      IVertex2F StartVertex { get; }

      /// <summary>
      /// One of the edge's adjacent vertex.
      /// </summary>
      IVertex2F EndVertex { get; }

   }
}
