using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math
{
    /// <summary>
    /// A list of most often used mathematical constants and conversion functions.
    /// </summary>
    public static class BaseMath
    {
        #region Public consts

        ///<summary>PI.</summary>
        [Obsolete( "Why not use System.Math.PI instead?", true )]
        public const double PI = System.Math.PI;
        ///<summary>PI times 2.</summary>
        public const double TwoPI = System.Math.PI * 2;
        ///<summary>PI times 2.</summary>
        public const double TwoPi = TwoPI;
        ///<summary>PI over 2.</summary>
        public const double HalfPI = System.Math.PI / 2;
        ///<summary>90 degrees in radians.</summary>
        public const double RAD90 = HalfPI;
        ///<summary>Multiply degrees by this to get radians.</summary>
        public const double DEG2RAD = System.Math.PI / 180.0;
        ///<summary>Multiply degrees by this to get radians.</summary>
        public const double Deg2RadFact = DEG2RAD;
        ///<summary>PI over 4.</summary>
        public const double PIOver4 = System.Math.PI / 4;
        /// <summary>
        /// EPS for some special issues.
        /// </summary>
        public const double Eps = 1.0e-5;
        /// <summary>
        /// EPS for some special issues.
        /// For example:
        /// When two BRep meshes intersected,
        /// sometimes AGX offers points on meshes
        /// that very very close to the position of the
        /// other mesh's vertex, but not within
        /// Constants.Eps distance... 
        /// </summary>
        public const double SmallEps = 1.0e-7;
        /// <summary>
        /// Large EPS for some UI or GUI issues.
        /// </summary>
        public const double LargeEps = 1.0e-3;
        /// <summary>
        /// Negative EPS with the factor Constants.Eps.
        /// </summary>
        public const double NegEps = -Eps;
        ///<summary>
        /// Square root of 2.
        ///</summary>
        public const double SqrtTo2 = 1.41421356237309505;
        #endregion

        #region Private consts

        /// <summary>
        /// Multiply a certain count of degrees to this constant to get radians.
        /// </summary>
        internal const double OneRadianInDegreeReciproc = 1.0 / 180.0 * System.Math.PI;
        /// <summary>
        /// Multiply a certain count of radians to this constant to get degrees.
        /// </summary>
        internal const double OneDegreeInRadianReciproc = 180.0 / System.Math.PI;

        #endregion

        #region Small compare support functions

        /// <summary>
        /// Deprecated!
        /// </summary>
        [System.Obsolete("Use ApproximateComparer.IsZero()!")]
        public static bool NearZero( this double d, double eps ) { return System.Math.Abs( d ) < eps; }

        /// <summary>
        /// Zero within the default comparer's tolerance.
        /// </summary>
        public static bool IsZero( this double d ) { return ApproximateComparer.Default.IsZero( d ); }

        /// <summary>
        /// Deprecated!
        /// </summary>
        [System.Obsolete("Use ApproximateComparer.IsZero()!")]
        public static bool NearZero( Vect2 v, double eps ) { return System.Math.Abs( v.x ) < eps && System.Math.Abs( v.y ) < eps; }

        /// <summary>
        /// Deprecated!
        /// </summary>
        [System.Obsolete("Use ApproximateComparer.IsZero()!")]
        public static bool NearZero( Vect3 v, double eps ) { return System.Math.Abs( v.x ) < eps && System.Math.Abs( v.y ) < eps && System.Math.Abs( v.z ) < eps; }

        #endregion

        #region Special mathematical functions

        /// <summary>
        /// Returns the absolute value of a vector's coordinates.
        /// </summary>
        /// <param name="v">The vector to get the absolute value of the coords from.</param>
        /// <returns>A vector with the same content as the input, but filled with absolute values.</returns>
        public static Vect2 AbsPerCoord( Vect2 v ) { return new Vect2( System.Math.Abs( v.x ), System.Math.Abs( v.y ) ); }

        /// <summary>
        /// Returns the absolute value of a vector's coordinates.
        /// </summary>
        /// <param name="v">The vector to get the absolute value of the coords from.</param>
        /// <returns>A vector with the same content as the input, but filled with absolute values.</returns>
        public static Vect3 AbsPerCoord( Vect3 v ) { return new Vect3( System.Math.Abs( v.x ), System.Math.Abs( v.y ), System.Math.Abs( v.z ) ); }
        /// <summary>
        /// Returns the absolute value of a vector's coordinates.
        /// </summary>
        /// <param name="v">The vector to get the absolute value of the coords from.</param>
        /// <returns>A vector with the same content as the input, but filled with absolute values.</returns>
        public static Vect4 AbsPerCoord( Vect4 v ) { return new Vect4( System.Math.Abs( v.x ), System.Math.Abs( v.y ), System.Math.Abs( v.z ), System.Math.Abs( v.w ) ); }
        /// <summary>
        /// Returns the absolute value of a certain double value.
        /// </summary>
        /// <param name="x">The value to get the absolute value of.</param>
        /// <returns>The absolute value of the input double.</returns>
        public static double AbsPerCoord( double x ) { return System.Math.Abs( x ); }

        /// <summary>
        /// Returns the radians from degrees
        /// </summary>
        /// <param name="deg">A degree value.</param>
        /// <returns>The radian representation of the value.</returns>
        public static double Deg2Rad( double deg ) { return deg * OneRadianInDegreeReciproc; }
        /// <summary>
        /// Returns the degrees from radians
        /// </summary>
        /// <param name="rad">A radian value.</param>
        /// <returns>The degree representation of the input ball measure angle.</returns>
        public static double Rad2Deg( this double rad ) { return rad * OneDegreeInRadianReciproc; }

        /// <summary>
        /// Gets the opposite orientation of the input.
        /// </summary>
        /// <param name="orientation">Orientation to get the opposite value of.</param>
        /// <returns>Vertical if input was horizontal and visa versa.</returns>
        public static Orientation OppositeOrientation( this Orientation orientation )
        {
            return orientation == Orientation.Horizontal ? Orientation.Vertical : Orientation.Horizontal;
        }
        [Obsolete("Use ApproximateComparer.InInterval()!", true)]
        public static bool Contains( double t, double s, double e )
        {
            return s <= t && t <= e || e <= s && s <= t || t <= e && e <= s;
        }
        /// <summary>
        /// Returns the centre of the circle through a, b and c. yDelta_a and yDelta_b hold x
        /// differences and xDelta_a and xDelta_b hold y differences, as computed below. Example:
        /// a=(0,0), b=(2,0), c=(0,2) gives absqA=4, absqB=4, div=8, so the centre is (1,1).
        /// </summary>
        public static Vect2 CircleCenter( Vect2 a, Vect2 b, Vect2 c )
        {
            double yDelta_a = b.x - a.x;
            double xDelta_a = b.y - a.y;
            double yDelta_b = c.x - a.x;
            double xDelta_b = c.y - a.y;

            // absqA equals |b|²-|a|² and absqB equals |c|²-|a|². These are the right-hand sides of
            // the two perpendicular-bisector equations.
            double absqA = yDelta_a * ( a.x + b.x ) + xDelta_a * ( a.y + b.y );
            double absqB = yDelta_b * ( a.x + c.x ) + xDelta_b * ( a.y + c.y );
            // div is twice the cross product of (b-a) and (c-a). It is zero when the three points
            // are collinear or two of them coincide.
            double div = 2 * ( yDelta_a * ( c.y - b.y ) - xDelta_a * ( c.x - b.x ) );

            Vect2 ret;
            // With no unique circle, the midpoint of a and b is returned and c is ignored.
            if ( ApproximateComparer.Default.IsZero( div ) )
            {
                ret = ( a + b ) / 2;
            }
            else
            {
                // Cramer's rule on the two bisector equations. Both coordinates share the same
                // denominator.
                ret.x = ( xDelta_b * absqA - xDelta_a * absqB ) / div;
                ret.y = ( yDelta_a * absqB - yDelta_b * absqA ) / div;
            } 
            return ret;
        }
        public static double AsinSafe(double x)
        {
            // The clamp turns round-off just outside [-1,1], such as 1.0000000002, into ±π/2
            // instead of NaN. A NaN input still gives NaN.
            var res = System.Math.Asin(System.Math.Min(1.0, System.Math.Max(-1.0, x)));
            return res;
        }
        public static double AcosSafe( double x )
        {
            // The clamp turns round-off just outside [-1,1] into 0 or π instead of NaN.
            var res = System.Math.Acos( System.Math.Min( 1.0, System.Math.Max( -1.0, x ) ) );
            return res;
        }

        #region Trigonometric utility functions

        /// <summary>
        /// Gets the sinus, and the cosinus from a certain radian angle value.
        /// </summary>
        /// <param name="a">The radian angle value.</param>
        /// <returns>A vector that's X coordinate value contains the sinus, while its Y contains the cosinus.</returns>
        public static Vect2 SinCos( double a ) { return new Vect2( System.Math.Sin( a ), System.Math.Cos( a ) ); }
        /// <summary>
        /// Gets the cosinus, and the sinus from a certain radian angle value.
        /// </summary>
        /// <param name="a">The radian angle value.</param>
        /// <returns>A vector that's X coordinate value contains the cosinus, while its Y contains the sinus.</returns>
        public static Vect2 CosSin( double a ) { return new Vect2( System.Math.Cos( a ), System.Math.Sin( a ) ); }

        #endregion
        #region Misc math functions

        /// <summary>
        /// Swaps two generic values with each other.
        /// </summary>
        /// <typeparam name="T">The type of the input arguments.</typeparam>
        /// <param name="a">First value to swap.</param>
        /// <param name="b">Second value to swap.</param>
        public static void Swap<T>( ref T a, ref T b )
        {
            T temp = a;
            a = b;
            b = temp;
        }
        /// <summary>
        /// Get the smallest number of three input parameters.
        /// </summary>
        /// <param name="a">Input.</param>
        /// <param name="b">Input.</param>
        /// <param name="c">Input.</param>
        /// <returns>Smallest of inputs.</returns>
        public static double Min( double a, double b, double c ) { return System.Math.Min( System.Math.Min( a, b ), c ); }
        /// <summary>
        /// Get the largest number of three input parameters.
        /// </summary>
        /// <param name="a">Input.</param>
        /// <param name="b">Input.</param>
        /// <param name="c">Input.</param>
        /// <returns>Largest of inputs.</returns>
        public static double Max( double a, double b, double c ) { return System.Math.Max( System.Math.Max( a, b ), c ); }
        /// <summary>
        /// Get the smallest number of four input parameters.
        /// </summary>
        /// <param name="a">Input.</param>
        /// <param name="b">Input.</param>
        /// <param name="c">Input.</param>
        /// <param name="d">Input.</param>
        /// <returns>Smallest of inputs.</returns>
        public static double Min( double a, double b, double c, double d ) { return System.Math.Min( System.Math.Min( System.Math.Min( a, b ), c ), d ); }
        /// <summary>
        /// Get the largest number amongst four input parameters.
        /// </summary>
        /// <param name="a">Input.</param>
        /// <param name="b">Input.</param>
        /// <param name="c">Input.</param>
        /// <param name="d">Input.</param>
        /// <returns>Largest of inputs.</returns>
        public static double Max( double a, double b, double c, double d ) { return System.Math.Max( System.Math.Max( System.Math.Max( a, b ), c ), d ); }

        /// <summary>
        /// Calculates the signed area of the a 2D polygon
        /// defined by a list of its vertices.
        /// Warning: last vertex is not repeated!
        /// </summary>
        /// <param name="polyVertices">Vertices defining a 2D polygon with N vertices. Edges are considered between
        /// subsequent vertices and between the last and the first one.</param>
        /// <returns>Signed area of the 2D polygon.</returns>
        public static double SignedPolygonAreaLastNotRepeated(this IList<Vect2> polyVertices)
        {
            // Shoelace formula: positive for counter-clockwise order in a y-up frame, negative for
            // clockwise. Example: (0,0),(1,0),(1,1),(0,1) gives terms 0+1+1+0, so the area is 1.
            // An empty list or a single vertex gives 0.
            double area = 0;
            int max = polyVertices.Count - 1;
            for (int i = 0; i < polyVertices.Count; ++i)
            {
                Vect2 v1 = polyVertices[i];
                // The last vertex pairs with the first to close the ring. If the first vertex is
                // repeated at the end, that extra pair adds 0, so the area is unchanged.
                Vect2 v2 = i < max ? polyVertices[i + 1] : polyVertices[0];
                area += v1.x * v2.y - v2.x * v1.y;
            }
            return area * .5;
        }

        /// <summary>
        /// Calculates the circumference of a 2D polygon
        /// defined by a list of its vertices.
        /// Warning: last vertex is not repeated!
        /// </summary>
        /// <param name="polyVertices">Vertices defining a 2D polygon with N vertices. Edges are considered between
        /// subsequent vertices and between the last and the first one.</param>
        /// <returns>The circumference of the 2D polygon.</returns>
        public static double PolygonCircumferenceLastNotRepeated(this IList<Vect2> polyVertices)
        {
            // Sum of edge lengths including the closing edge. Example: the unit square gives 4.
            // Empty or single-vertex input gives 0, and two vertices give twice their distance.
            double circumference = 0;
            int max = polyVertices.Count - 1;
            for (int i = 0; i < polyVertices.Count; ++i)
            {
                Vect2 v1 = polyVertices[i];
                // A repeated closing vertex only adds a zero-length edge.
                Vect2 v2 = i < max ? polyVertices[i + 1] : polyVertices[0];
                circumference += Vect2.Distance(ref v1, ref v2);
            }
            return circumference;
        }

        /// <summary>
        /// Calculates the signed area of the a 2D polygon
        /// defined by a list of its vertices.
        /// Warning: last vertex is not repeated!
        /// </summary>
        /// <param name="polyVertices">Vertices defining a 2D polygon with N vertices. Edges are considered between
        /// subsequent vertices and between the last and the first one.</param>
        /// <returns>Signed area of the 2D polygon.</returns>
        public static double SignedPolygonAreaLastNotRepeated(this Vect2[] polyVertices)
        {
            // Same shoelace sum as the IList overload, with the same results for empty,
            // single-vertex and repeated-closing-vertex input.
            double area = 0;
            int max = polyVertices.Length - 1;
            for (int i = 0; i < polyVertices.Length; ++i)
            {
                Vect2 v1 = polyVertices[i];
                Vect2 v2 = i < max ? polyVertices[i + 1] : polyVertices[0];
                area += v1.x * v2.y - v2.x * v1.y;
            }
            return area * .5;
        }

        /// <summary>
        /// Calculates the circumference of a 2D polygon
        /// defined by a list of its vertices.
        /// Warning: last vertex is not repeated!
        /// </summary>
        /// <param name="polyVertices">Vertices defining a 2D polygon with N vertices. Edges are considered between
        /// subsequent vertices and between the last and the first one.</param>
        /// <returns>The circumference of the 2D polygon.</returns>
        public static double PolygonCircumferenceLastNotRepeated(this Vect2[] polyVertices)
        {
            // Same perimeter sum as the IList overload, including the closing edge.
            double circumference = 0;
            int max = polyVertices.Length - 1;
            for (int i = 0; i < polyVertices.Length; ++i)
            {
                Vect2 v1 = polyVertices[i];
                Vect2 v2 = i < max ? polyVertices[i + 1] : polyVertices[0];
                circumference += Vect2.Distance(ref v1, ref v2);
            }
            return circumference;
        }

        /// <summary>
        /// Rounds to whole degrees with Math.Round's default to-even midpoint rule, so 2.5° becomes
        /// "2°". Example: π/4 gives "45°". The number is formatted with the current culture.
        /// </summary>
        public static string Rad2DegString( double radValue )
        {
            return System.Math.Round( Rad2Deg( radValue ) ) + "°";
        }

        #endregion
        #endregion
  

        /// <summary>
        /// Picks the axis of the largest absolute coordinate. Ties prefer Z over Y over X: (1,1,0)
        /// gives Y, (1,0,1) and (0,1,1) give Z, and the zero vector gives Z.
        /// </summary>
        public static Axis GetMaxCoordAxis( ref Vect3 v )
        {
            var vx = System.Math.Abs( v.x );
            var vy = System.Math.Abs( v.y );
            var vz = System.Math.Abs( v.z );
            if( vx > vy )
                return vx > vz ? Axis.X : Axis.Z;
            if( vy <= vz )
                return Axis.Z;
            return Axis.Y;
        }
        /// <summary>
        /// Same tie rules as the overload above. positiveMaxCoord is false when the chosen
        /// coordinate is zero, so the zero vector gives Z with false.
        /// </summary>
        public static Axis GetMaxCoordAxis( ref Vect3 v, out bool positiveMaxCoord )
        {
            var vx = System.Math.Abs( v.x );
            var vy = System.Math.Abs( v.y );
            var vz = System.Math.Abs( v.z );
            if (vx > vy)
            {
                if( vx > vz )
                {
                    positiveMaxCoord = v.x > 0;
                    return Axis.X;
                }
                positiveMaxCoord = v.z > 0;
                return Axis.Z;
            }
            if( vy > vz )
            {
                positiveMaxCoord = v.y > 0;
                return Axis.Y;
            }
            positiveMaxCoord = v.z > 0;
            return Axis.Z;
        }

        /// <summary>
        /// Scales preferredSize uniformly so it fits inside maxSize, keeping its aspect ratio.
        /// Example: max (100,50) and preferred (200,50) give (100,25).
        /// </summary>
        public static Vect2 FitInSize( Vect2 maxSize, Vect2 preferredSize )
        {
            double scale = GetSizeFittingScale( maxSize, preferredSize );
            return preferredSize * scale;
        }

        /// <summary>
        /// The larger ratio decides the scale, so the tighter dimension touches the limit. This
        /// also enlarges: preferred (10,5) in max (100,50) gives scale 10. A zero maxSize component
        /// with a positive preferred size gives scale 0.
        /// </summary>
        public static double GetSizeFittingScale( Vect2 maxSize, Vect2 preferredSize )
        {
            var xFactor = preferredSize.x / maxSize.x;
            var yFactor = preferredSize.y / maxSize.y;
            return 1.0 / System.Math.Max( xFactor, yFactor );
        }

        /// <summary>
        /// Gets the opposite value of a given side.
        /// </summary>
        /// <param name="side">Input side.</param>
        /// <returns>Opposite side.</returns>
        public static Side OppositeSide( this Side side ) { return side == Side.Left ? Side.Right : Side.Left; }

        /// <summary>
        /// Convex when every pair of consecutive edges turns the same way as the first non-collinear pair.
        /// Collinear pairs have a zero cross product and do not break convexity. Example: the
        /// square (0,0),(1,0),(1,1),(0,1) has all crosses +1, so the result is true.
        /// </summary>
        public static bool IsConvexPolygonLastNotRepeated( this Vect2[] vertices )
        {
            // One extra slot holds a copy of the first edge, so the last comparison pairs the
            // closing edge with the first.
            var edges = new Vect2[vertices.Length + 1];
            for( int i = 0; i < vertices.Length - 1; ++i )
                edges[i] = vertices[i + 1] - vertices[i];
            edges[vertices.Length - 1] = vertices[0] - vertices.Last();
            edges[vertices.Length] = edges[0];
            double determinantSign = Vect2.Cross( ref edges[0], ref edges[1] );
            // The loop starts at 1 because the pair (0,1) is the reference sign, or the first
            // non-zero pair after it when (0,1) is collinear.
            for( int i = 1; i < edges.Length - 1; ++i )
            {
                double cross = Vect2.Cross( ref edges[i], ref edges[i + 1] );
                if( cross * determinantSign < 0 )
                    return false;
                if( determinantSign == 0 )
                    determinantSign = cross;
            }
            return true;
        }

        /// <summary>
        /// Rounds a double value to a certain positions. The default is to round to two positions.
        /// </summary>
        /// <param name="a">Value to round.</param>
        /// <param name="decimals">Decimals to meaningfully round to.</param>
        /// <returns>The rounded value.</returns>
        public static double R( double a, int decimals = 2 ) { return System.Math.Round( a, decimals ); }
    }
}
