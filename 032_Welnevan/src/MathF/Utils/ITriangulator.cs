/*
 * Declares triangulation of an outline with holes and extra vertices into an index array plus an
 * out vertex count.
 */
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.MathF.Utils
{
   public interface ITriangulator
   {
      int[] Triangulate( Vect2[] vertices, Vect2[][] holes, Vect2[] steinerVertices, out int vertexCount );
   }
}
