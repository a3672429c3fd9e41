using Welnevan.MathF.LinearAlgebra;
using System;
using System.Collections.Generic;

namespace Welnevan.MathF.Topology
{
   /// <summary>
   /// Defines an interface that represents a vertex of a planar, undirected graph in 2D space.
   /// </summary>
   public interface IVertex2F
   {
      /// <summary>
      /// The vertex' 2D position.
      /// </summary>
      Vect2F Position { get; }

      /// <summary>
      /// The edges adjacent to this vertex.
      /// </summary>
      IEnumerable<IEdge2F> Edges { get; }

      /// <summary>
      /// The number of adjacent edges.
      /// </summary>
      int EdgeCount { get; }

   }
}
