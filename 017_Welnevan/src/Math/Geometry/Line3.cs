/*
 * Represents an infinite 3D line as a stored point plus a direction scaled to unit length. It
 * answers distance, projection and containment queries, and measures the gap between two lines
 * through the closest-point helper. Point and direction are set once in the constructor and never
 * changed afterwards. The nested comparer lets collections group lines by collinearity rather than
 * by exact point and direction.
 */
using System;
using System.Globalization;
using System.Collections.Generic;

using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;

namespace Welnevan.Math.Geometry
{
    public class Line3 : LineBase3, IEquatable<Line3>
    {
        /// <summary>
        /// Shared lines through the origin along each coordinate axis.
        /// </summary>
        public static readonly Line3 AxisX = new Line3( Vect3.Zero, Vect3.UnitX );
        public static readonly Line3 AxisY = new Line3( Vect3.Zero, Vect3.UnitY );
        public static readonly Line3 AxisZ = new Line3( Vect3.Zero, Vect3.UnitZ );

        /// <summary>
        /// Normalized in the constructor, so other code can treat it as having length 1.
        /// </summary>
        readonly Vect3 mDirection;

        public Line3( Vect3 p0, Vect3 dir )
		{
            PointOnLine = p0;
            // Callers may pass a direction of any length; only its direction is kept.
            mDirection = Vect3.Normalize( dir );
		}

        public Line3( LineSegment3 segment )
            : this( segment.Start, segment.End - segment.Start )
        { }

        public Line3( IEdge3 edge )
            : this( edge.StartVertex.Coords, edge.EndVertex.Coords - edge.StartVertex.Coords )
        { }

        public static Line3 From2Points( Vect3 p1, Vect3 p2 )
        {
            return new Line3( p1, p2 - p1 );
        }

        public override AABB3 BoundingBox
        {
            get { throw new Exception( "Invalid method for a line" ); }
        }

        public override Vect3 DirectionVector
        {
            get { return mDirection; }
        }

        /// <summary>
        /// Get-only auto property, so it is fixed once the constructor sets it.
        /// </summary>
        public override Vect3 PointOnLine
        {
            get;
        }

        public override double Distance( Vect3 point )
        {
            return System.Math.Sqrt( SquaredDistance( ref point ) );
        }

        public override double SquaredDistance( Vect3 point )
        {
            return SquaredDistance( ref point );
        }

        /// <summary>
        /// Point-to-line distance squared: |d × (p1 - point)|² / |d|², with d = p2 - p1. Example:
        /// AxisX and (0, 3, 0) give cross (0, 0, -3), so 9 / 1 = 9.
        /// </summary>
        public double SquaredDistance( ref Vect3 point )
        {
            var p1 = PointOnLine;
            var p2 = PointOnLine + mDirection;

            return Vect3.Cross( p2 - p1, p1 - point ).LengthSquared /
                Vect3.SquaredDistance( ref p2, ref p1 );
        }

        public override bool Snap( Vect3 point, double eps, out Vect3 snapPoint )
        {
            throw new NotSupportedException( "The method or operation is not implemented." );
        }

        /// <summary>
        /// Projiziert einen Punkt auf diese Linie.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public Vect3 Project( Vect3 p )
        {
            // Scales the dot product of the offset and the direction by the squared direction
            // length, which also keeps the formula right for a direction that is not of unit
            // length.
            double dirLenSq = mDirection.LengthSquared;
            var ptDiff = p - PointOnLine;
            return PointOnLine + ( ptDiff * mDirection / dirLenSq ) * mDirection;
        }

        public override bool ContainsPoint( Vect3 point )
        {
            // Uses ApproximateComparer.LargeTolerance instead of the default comparer.
            return ContainsPoint( ref point, ref ApproximateComparer.LargeTolerance );
        }

        public bool ContainsPoint( ref Vect3 point, ref ApproximateComparer apx )
        {
            // IsZero2 is applied to the squared distance.
            return apx.IsZero2( SquaredDistance( ref point ) );
        }

        public bool ContainsPoint( Vect3 point, ref ApproximateComparer apx )
        {
            return apx.IsZero2( SquaredDistance( ref point ) );
        }

        public static double Distance( Line3 line1, Line3 line2 )
        {
            return DiffOfClosestPoints( line1, line2 ).Length;
        }
        public static double SquaredDistance( Line3 line1, Line3 line2 )
        {
            return DiffOfClosestPoints( line1, line2 ).LengthSquared;
        }

        #region Helper methods

        /// <summary>
        /// Finds parameters sc and tc of the closest points P1 + sc*p and P2 + tc*q and returns
        /// their difference, using the dot products a, b, c, d, e. D is |p|²|q|² - (p·q)²; with
        /// unit directions that is the squared sine of the angle. Example: AxisX against the line
        /// through (0, 0, 2) along Y gives D = 1, sc = tc = 0, and the difference is (0, 0, -2),
        /// length 2.
        /// </summary>
        static Vect3 DiffOfClosestPoints( Line3 line1, Line3 line2 )
        {
            var p = line1.DirectionVector;
            var q = line2.DirectionVector;
            var w = line1.PointOnLine - line2.PointOnLine;

            var a = p * p; 
            var b = q * q;
            var c = p * q;
            var d = p * w;
            var e = q * w;
            var D = a * b - c * c;

            double sc, tc;
            // For near-parallel lines D is near zero, so sc is fixed at 0 and tc picks the point
            // on line2 facing line1's stored point. The shorter formula avoids dividing by almost
            // nothing.
            if ( D < 1e-7 ) // lines are almost parallel
            {
                sc = 0;
                tc = ( c > b ? d / c : e / b );
            }
            else
            {
                sc = ( c * e - b * d ) / D;
                tc = ( a * e - c * d ) / D;
            }

            return w + sc * p - tc * q;
        }
        #endregion

        /// <summary>
        /// Treats two lines as equal when they are collinear within the stored comparer, whatever
        /// their stored points or direction signs.
        /// </summary>
        public class CollinearApxComparer : IEqualityComparer<Line3>
        {
            ApproximateComparer _apx;

            public CollinearApxComparer() : this( ref ApproximateComparer.Default )
            { }

            public CollinearApxComparer( ref ApproximateComparer apx )
            {
                // The comparer is kept in a field and used by every Equals call.
                _apx = apx;
            }

            #region IEqualityComparer<Line3> Members

            public bool Equals( Line3 x, Line3 y )
            {
                return x.IsCollinearWith( y, ref _apx );
            }

            public int GetHashCode( Line3 obj )
            {
                // Collinear lines can have different points and directions, so no hash taken from
                // them would match; a constant puts every line in one bucket and leaves the
                // decision to Equals.
                return 0; // WARNING: This function only works with the default hashing behavior!!!
            }
            #endregion
        }

        #region Overriden stuff
        public override string ToString()
        {
            return string.Format( CultureInfo.InvariantCulture,
                "[Line3 point: {0} direction: {1}]",
                PointOnLine, mDirection );
        }

        #region IEquatable<Line3> Members

        /// <summary>
        /// Equal when the other line contains this line's point (LargeTolerance) and the directions
        /// are parallel (default comparer); opposite directions still count as equal.
        /// </summary>
        public bool Equals( Line3 other )
        {
            return other.ContainsPoint( PointOnLine )
                && other.IsParallelTo( this );
        }

        #endregion

        public override GeometricObject3 Clone()
        {
            // Passes the unit direction, which the constructor normalizes again.
            return new Line3( PointOnLine, mDirection );
        }
        #endregion
    }
}
