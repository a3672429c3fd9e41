using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.MathF.Utils.Intersection
{
   /// <summary>
   /// Defines an interface that is used to allow custom handling of cut triangles that are the result of a triangle-plane
   /// intersection.
   /// </summary>
   public interface ITriangle2PlaneIntersectionHandler
   {
      /// <summary>
      /// Handling of the notable situation where the plane cuts through the triangle, such that exactly one apex ends up on
      /// the plane's positive side and two ends up on the negative side.
      /// </summary>
      /// <param name="ip1">One of the two intersection points on the edges of the triangle.</param>
      /// <param name="ip2">One of the two intersection points on the edges of the triangle.</param>
      /// <param name="frontApexIdx">The index of the apex on the positive side of the plane.</param>
      void LineTwoApexesBehind( Vect3F ip1, Vect3F ip2, int frontApexIdx );

      /// <summary>
      /// Handling of the notable situation where the plane cuts through the triangle, such that exactly two apexes end up on
      /// the plane's positive side and one ends up on the negative side.
      /// </summary>
      /// <param name="ip1">One of the two intersection points on the edges of the triangle.</param>
      /// <param name="ip2">One of the two intersection points on the edges of the triangle.</param>
      /// <param name="apexIdxBehind">The index of the apex on the negative side of the plane.</param>
      void LineOneApexBehind( Vect3F ip1, Vect3F ip2, int apexIdxBehind );

      /// <summary>
      /// Handling of the notable situation where the a single apex of the triangle is exactely on the plane.
      /// </summary>
      /// <param name="apexIdx">The index of the apex exactely on the plane.</param>
      /// <param name="othersBehind">A value indicating whether the other two apexes are on the negative side.</param>
      void Apex( int apexIdx, bool othersBehind );

      /// <summary>
      /// Handling of the notable situation where the a single edge of the triangle is exactely on the plane.
      /// </summary>
      /// <param name="oppositeApexIdx">The index of the triangle apex opposite of the edge on the plane.</param>
      /// <param name="oppositeApexBehind">A value indicating whether the apex opposite the edge on the plane is behind the plane./// </param>
      void EdgeIsOnPlane( int oppositeApexIdx, bool oppositeApexBehind );

      /// <summary>
      /// Handling of the notable situation where the a line given by two apexes on the plane.
      /// </summary>
      /// <param name="ip">An intersection point as the result of the line-plane intersection.</param>
      /// <param name="apexIdxOnPlane">The index of apex on the plane.</param>
      /// <param name="previousApexBehind">A value indicating whether the other apex is on the back side of the plane.</param>
      void LineThroughApex( Vect3F ip, int apexIdxOnPlane, bool previousApexBehind );

      /// <summary>
      /// Handling of the notable situation where the a line given by two apexes on the plane.
      /// </summary>
      void Coplanar();

      /// <summary>
      /// Handling of the notable situation where the plane does not intersect the triangle. This is either due to the line
      /// being exactely on the plane (<see cref="Coplanar"/>), or line being strictly on the positive or negative side of the
      /// plane. The latter is indicated by the boolean parametre.
      /// </summary>
      /// <param name="triangleBehind">A value indicating whether the plane is on the positive or negative side.</param>
      void NoIntersection( bool triangleBehind );
   }
}
