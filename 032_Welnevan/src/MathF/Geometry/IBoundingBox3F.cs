/*
 * Describes a 3D box by its corners and center, with a point-containment test and a matrix
 * transform that returns a box.
 */
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.MathF.Geometry
{
   public interface IBoundingBox3F
   {
      Vect3F[] Corners { get; }

      Vect3F Center { get; }

      bool ContainsPoint( Vect3F p );

      IBoundingBox3F Transform( ref Matrix4F m );
   }
}
