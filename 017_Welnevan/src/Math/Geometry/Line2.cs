/*
 * Represents an infinite 2D line in implicit form a*x + b*y + c = 0 and answers distance,
 * containment, projection, mirroring and intersection questions from those three coefficients.
 * Every constructor reduces its input (point and direction, slope, axis offset, segment or edge)
 * to a, b, c. Other values are derived from them: direction (-b, a), normal (a, b), a sample point
 * on an axis. Intersection requests are passed on to IntersectionUtil, and Intersect(ICurve2)
 * hands off to the other curve so that its overload for Line2 is chosen. Transform rewrites the
 * coefficients in place, so one instance can change.
 */
using System;
using Welnevan.DebugUtils;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;

namespace Welnevan.Math.Geometry
{
	/// <summary>
	/// http://mathworld.wolfram.com/Line.html
	/// http://mathworld.wolfram.com/HessianNormalForm.html
	/// </summary>
	public class Line2 : LineBase2, IEquatable<Line2>
	{
        /// <summary>
        /// Coefficients of a*x + b*y + c = 0. They are not scaled to unit length, so any nonzero
        /// multiple describes the same line; Normalize and Equals deal with that.
        /// </summary>
        double a, b, c;

        public double A
        {
            get { return a; }
        }

        public double B
        {
            get { return b; }
        }

        public double C
        {
            get { return c; }
        }

        /// <summary>
        /// Returns the crossing with the Y axis when b is nonzero, otherwise the crossing with the
        /// X axis; for a=1, b=0, c=-3 (the line x=3) it gives (3, 0).
        /// </summary>
        public Vect2 PointOnLine
        {
            get 
            {
                if ( !ApproximateComparer.Default.IsZero( b ) )
                    return new Vect2( 0, -c / b );
                else
                    return new Vect2( -c / a, 0 );
            }
        }

        public Line2( double a, double b, double c )
        {
            // The line needs a nonzero normal (a, b); c may be anything.
            Expect.ShouldBeTrue( !ApproximateComparer.Default.IsZero( a ) || !ApproximateComparer.Default.IsZero( b ), 
                "Direction vector of a line can not be zero!" );

        	this.a = a;
        	this.b = b;
        	this.c = c;
        }

        /// <summary>
        /// The normal (dir.y, -dir.x) is perpendicular to dir, and c makes p0 satisfy the equation.
        /// Example: p0=(1,2), dir=(1,1) gives a=1, b=-1, c=2*1-1*1=1, i.e. x - y + 1 = 0, and 1 - 2
        /// + 1 = 0.
        /// </summary>
        public Line2( Vect2 p0, Vect2 dir )
        {
            a = dir.y;
            b = -dir.x;

            Expect.ShouldBeTrue( !ApproximateComparer.Default.IsZero( a ) || !ApproximateComparer.Default.IsZero( b ),
                "Direction vector of a line can not be zero!" );

            c = p0.y * dir.x - p0.x * dir.y;
        }

        /// <summary>
        /// A vertical line runs along UnitY and a horizontal one along UnitX; the resulting
        /// coefficients are set by the point-and-direction constructor.
        /// </summary>
        public Line2( Vect2 p0, Orientation orientation )
            : this( p0, orientation == Orientation.Vertical ? Vect2.UnitY : Vect2.UnitX )
        { }

        /// <summary>
        /// Slope-intercept form: m*x - y + offset = 0 is y = m*x + offset.
        /// </summary>
        public Line2( double m, double offset )
            : this( m, -1, offset )
        { }

        /// <summary>
        /// A finite slope gives y - p0.y = m*(x - p0.x). Positive or negative infinity is taken as
        /// vertical and yields x = p0.x.
        /// </summary>
        public Line2( Vect2 p0, double m )
        {
            if ( !double.IsInfinity( m ) )
            {
                a = m;
                b = -1.0;
                c = p0.y - m * p0.x;
            }
            else // m == the mathematical infinity
            {
                a = 1.0;
                b = 0.0;
                c = -p0.x;
            }
        }

        /// <summary>
        /// Vertical gives x = offset and horizontal gives y = offset; both keep a unit normal.
        /// </summary>
        public Line2(Orientation orientation, double offset)
        {
            if (orientation == Orientation.Vertical)
            {
                a = 1.0;
                b = 0.0;
                c = -offset;
            }
            else
            {
                a = 0.0;
                b = 1.0;
                c = -offset;
            }
        }

        public Line2( LineSegment2 segment )
            : this( segment.Start, segment.DirectionVector )
        { }

        public Line2( IEdge2 edge )
            : this( edge.StartVertex.Position, edge.Direction() )
        { }

        public static Line2 CreateHorizontal(double offset)
        {
            return new Line2(Orientation.Horizontal, offset);
        }

        public static Line2 CreateVertical(double offset)
        {
            return new Line2(Orientation.Vertical, offset);
        }

        /// <summary>
        /// Takes the coordinate of position on the axis named by
        /// BaseMath.OppositeOrientation(orientation) and uses it as the offset for a line of the
        /// given orientation.
        /// </summary>
        public static Line2 CreateAt( Vect2 position, Orientation orientation )
        {
            return new Line2( orientation, position.CoordOnAxis( 
                BaseMath.OppositeOrientation( orientation ) ) );
        }

        /// <summary>
        /// Equal points give a zero direction, which the constructor's Expect check rejects.
        /// </summary>
        public static Line2 From2Points( Vect2 p1, Vect2 p2 )
        {
            var dir = p2 - p1;
            return new Line2( p1, dir );
        }

        public override AABB2 BoundingBox
        {
            // An infinite line has no finite box, so this getter always throws.
            get { throw new Exception( "Invalid method for a line" ); }
        }

        public override double Slope
        {
            // Division by a zero b (a vertical line) gives an infinite or NaN value, not an
            // exception.
            get { return -a / b; }
        }

        public override double RevSlope
        {
            get { return -b / a; }
        }

        /// <summary>
        /// Perpendicular to the normal (a, b). For a line built from (p0, dir) this returns dir
        /// again: -b = dir.x and a = dir.y.
        /// </summary>
        public override Vect2 DirectionVector
        {
            get { return new Vect2( -b, a ); }
        }

        public override Vect2 NormalVector
        {
            get { return new Vect2( a, b ); }
        }

        /// <summary>
        /// Determines whether this instance is horizontal.
        /// </summary>
        /// <returns></returns>
        public bool IsHorizontal()
        {
            // Uses the base class's SlopeApx tolerance of 0.01 on the raw, unscaled coefficient a,
            // so the test depends on how the coefficients are scaled.
            return IsHorizontal( ref SlopeApx );
        }

        public bool IsHorizontal( ref ApproximateComparer apx )
        {
            return apx.IsZero( a );
        }

        /// <summary>
        /// Determines whether this instance is vertical.
        /// </summary>
        /// <returns></returns>
        public bool IsVertical()
        {
            return IsVertical( ref SlopeApx );
        }

        public bool IsVertical( ref ApproximateComparer apx )
        {
            return apx.Equals( b, 0 );
        }

        /// <summary>
        /// Solves the equation for y; vertical lines (b near zero) have no single y for a given x
        /// and throw.
        /// </summary>
        public Vect2 PointAtX( double x )
        {
            if ( ApproximateComparer.Default.IsZero( b ) )
                throw new Exception( "b==0 !" );

            return new Vect2( x, -( a * x + c ) / b );
        }

        public Vect2 PointAtY( double y )
        {
            if ( ApproximateComparer.Default.IsZero( a ) )
                throw new Exception( "a==0 !" );

            return new Vect2( -( b * y + c ) / a, y );
        }

        /// <summary>
        /// Standard point-to-line distance |a*x + b*y + c| / sqrt(a² + b²); dividing by the normal
        /// length makes it independent of coefficient scale.
        /// </summary>
        public override double Distance( Vect2 pPoint )
        {
            return System.Math.Abs( ( a * pPoint.x + b * pPoint.y + c ) /
                System.Math.Sqrt( a * a + b * b ) );
        }

        /// <summary>
        /// The same value squared, which avoids the square root.
        /// </summary>
        public override double SquaredDistance( Vect2 pPoint )
        {
            double th = ( a * pPoint.x + b * pPoint.y + c );
            double bh = ( a * a + b * b );
            return ( th * th ) / ( bh );
        }

        /// <summary>
        /// Distance between line and point. May be negative.
        /// </summary>
        /// <param name="pPoint"></param>
        /// <returns></returns>
        public double SignedDistance( Vect2 pPoint )
        {
            return ( a * pPoint.x + b * pPoint.y + c ) /
                System.Math.Sqrt( a * a + b * b );
        }

        public override bool Snap( Vect2 pPoint, double eps, out Vect2 snapPoint )
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Compares the squared distance with a fixed 1e-5, so points within about 0.0032 of the
        /// line count as on it.
        /// </summary>
        public override bool ContainsPoint( Vect2 point )
        {
            double thing = a * point.x + b * point.y + c;
            double d = ( thing * thing ) / ( a * a + b * b );
            return d < 1e-5;
        }

        /// <summary>
        /// The same test, but the squared distance is compared with the comparer's squared
        /// tolerance Eps2.
        /// </summary>
        public override bool CurveContainsPoint( Vect2 point, ref ApproximateComparer apx )
        {
            double thing = a * point.x + b * point.y + c;
            double d = ( thing * thing ) / ( a * a + b * b );
            return d < apx.Eps2;
        }

        /// <summary>
        /// Moves the point against the unit normal by its signed distance. Example: the line y=0 as
        /// (0, 1, 0) and the point (2, 3) give dist 3, so the result is (2, 3) - (0, 1)*3 = (2, 0).
        /// </summary>
        public Vect2 ProjectPoint( Vect2 pPoint )
        {
            double dist = ( a * pPoint.x + b * pPoint.y + c ) /
                System.Math.Sqrt( a * a + b * b );

            return pPoint - NormalVector.Normalized * dist;
        }

        /// <summary>
        /// Moves twice the signed distance, so the point crosses the line; with the example above,
        /// (2, 3) maps to (2, -3).
        /// </summary>
        public Vect2 MirrorPoint( Vect2 pPoint )
        {
            double dist = ( a * pPoint.x + b * pPoint.y + c ) /
                System.Math.Sqrt( a * a + b * b );

            return pPoint - NormalVector.Normalized * 2 * dist;
        }

        /// <summary>
        /// Converts the line to a segment one direction vector long, transforms that, and rebuilds
        /// the coefficients from it. The segment is needed because a, b and c do not transform like
        /// point coordinates. The change is made in place on this instance.
        /// </summary>
        public override void Transform( ref Matrix3x3 trans )
        {
            var ptOnLine = GetAPoint();
            var segment = new LineSegment2( ptOnLine, ptOnLine + DirectionVector );
            segment.Transform( ref trans );

            var l = new Line2( segment );
            a = l.a; b = l.b; c = l.c;
        }

        internal LineSegment2 GetALineSegment2()
        {
            var ptOnLine = GetAPoint();
            var endPt = ptOnLine + DirectionVector;

            return new LineSegment2( ptOnLine, endPt );
        }

        /// <summary>
        /// Same choice as PointOnLine: the Y-axis crossing if b is nonzero, otherwise the X-axis
        /// crossing.
        /// </summary>
        internal override Vect2 GetAPoint()
        {
            double x, y;
            if ( !ApproximateComparer.Default.IsZero( b ) )
            {
                x = 0;
                y = -c / b;
            }
            else
            {
                y = 0;
                x = -c / a;
            }
            return new Vect2( x, y );
        }

		/// <summary>
		/// Written as y = slope*x + offset when b is nonzero, otherwise as x = reverseSlope*y +
		/// offset; a zero factor drops the x or y term, so y = 2 becomes "[Line: y=+2]".
		/// </summary>
		public override string  ToString()
		{
            double offset;
            string offsetStr;

            if ( !ApproximateComparer.Default.IsZero( b ) )
            {
                offset = -c / b;
                offsetStr = offset >= 0 ? "+" + offset.ToString() : offset.ToString(
                    System.Globalization.CultureInfo.InvariantCulture );

                if ( ( -a / b ) == 0 ) // this case must be somehow done differently in inherited classes
                    return string.Format( "[Line: y={0}]", offsetStr );
                else
                    return string.Format( "[Line: y={0}*x{1}]", -a / b, offsetStr );
            }
            else
            {
                offset = -c / a;
                offsetStr = offset > 0 ? "+" + offset.ToString() : offset.ToString(
                    System.Globalization.CultureInfo.InvariantCulture );
                if ( ( -b / a ) == 0 )
                    return string.Format( "[Line: x={0}]", offsetStr );
                else
                    return string.Format( "[Line: x={0}*y{1}]", -b / a, offsetStr );
            }
		}

        #region IEquatable<Line2> Members

        /// <summary>
        /// Tests whether the coefficients are exact multiples of each other with no tolerance. Each
        /// ratio this/other is taken, and a coefficient that is zero in other must be zero here
        /// too. When one ratio comes from a zero, it takes the value of the other. Example: (2, -2,
        /// 4) against (1, -1, 2) gives d = e = f = 2, so it is true.
        /// </summary>
        public bool Equals( Line2 other )
        {
            double d;
            if ( other.a == 0.0 )
            {
                if ( this.a != 0.0 ) return false;
                d = 1.0;
            }
            else
            {
                d = this.a / other.a;
            }

            double e;
            if ( other.b == 0.0 )
            {
                if ( this.b != 0.0 ) return false;
                e = 1.0;
            }
            else
            {
                e = this.b / other.b;
            }

            if ( other.a == 0.0 ) d = e;
            else if ( other.b == 0.0 ) e = d;

            if ( d == e )
            {
                double f;
                if ( other.c == 0.0 )
                {
                    if ( this.c != 0.0 ) return false;
                    f = e;
                }
                else
                {
                    f = this.c / other.c;
                }
                return ( e == f );
            }
            return false;
        }

        #endregion

        public override GeometricObject2 Clone()
        {
            return new Line2( a, b, c );
        }

        /// <summary>
        /// Scales the coefficients so the first of a, b that is not near zero becomes 1; (2, 4, 6)
        /// becomes (1, 2, 3), which makes coefficients comparable for ApproximateEquals.
        /// </summary>
        public Line2 Normalize( ref ApproximateComparer apx )
        {
            double mul;
            if ( !apx.IsZero( a ) )
                mul = 1 / a;
            else if ( !apx.IsZero( b ) )
                mul = 1 / b;
            else
                return new Line2( 0, 0, c );

            return new Line2( a * mul, b * mul, c * mul );
        }

        /// <summary>
        /// Double dispatch: calling back on the other curve with this as a Line2 picks that type's
        /// overload for lines.
        /// </summary>
        public override Intersection Intersect( ICurve2 other, ref ApproximateComparer apx )
        {
            return other.Intersect( this, ref apx );
        }

        public override Intersection Intersect( LineSegment2 segment, ref ApproximateComparer apx )
        {
            return IntersectionUtil.Intersect( this, segment, ref apx );
        }

        public override Intersection Intersect( Line2 line, ref ApproximateComparer apx )
        {
            return IntersectionUtil.Intersect( this, line, ref apx );
        }

        /// <summary>
        /// IntersectionUtil takes the ray first here, unlike the segment and line overloads.
        /// </summary>
        public override Intersection Intersect( Ray2 ray, ref ApproximateComparer apx )
        {
            return IntersectionUtil.Intersect( ray, this, ref apx );
        }

        /// <summary>
        /// The circle and arc routines take no comparer, so apx has no effect for them.
        /// </summary>
        public override Intersection Intersect( Circle circle, ref ApproximateComparer apx )
        {
            return IntersectionUtil.Intersect( this, circle );
        }

        public override Intersection Intersect( Arc arc, ref ApproximateComparer apx )
        {
            return IntersectionUtil.Intersect( this, arc );
        }

        /// <summary>
        /// Requires the exact same runtime type, then normalizes both lines so the scale of the
        /// coefficients does not matter, and compares a, b, c within apx.
        /// </summary>
        public override bool ApproximateEquals( ICurve2 other, ref ApproximateComparer apx )
        {
            if ( GetType() != other.GetType() ) return false;

            var l1 = Normalize( ref apx );

            var l2 = (Line2) other;
            l2 = l2.Normalize( ref apx );

            return apx.Equals( l1.a, l2.a )
                && apx.Equals( l1.b, l2.b )
                && apx.Equals( l1.c, l2.c );
        }

        public override bool ApproximateEquals( ICurve2 other )
        {
            return ApproximateEquals( other, ref ApproximateComparer.Default );
        }
    }
}
