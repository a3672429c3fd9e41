using System;
using System.Collections.Generic;
using Topology = Welnevan.Math.Topology;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// An abstract base class for lines, line segments and rays.
    /// </summary>
    public abstract class LineBase2 : GeometricObject2, ICurve2, IGeometricObject<Vect2>,
        IApproximateEquatable<ICurve2>
    {
        /// <summary>
        /// Shared, mutable tolerance of 0.01 used by the IsHorizontal and IsVertical checks without
        /// an argument.
        /// </summary>
        protected static ApproximateComparer SlopeApx = new ApproximateComparer( 0.01 );

        /// <summary>
        /// Gets the slope of the line. If the line is vertical, the
        /// result would be a division by zero.
        /// </summary>
        /// <value>The slope.</value>
        public abstract double Slope { get; }

        public abstract double RevSlope { get; }

        public abstract Vect2 DirectionVector { get; }

        public abstract Vect2 NormalVector { get; }

        internal abstract Vect2 GetAPoint();

        public abstract bool CurveContainsPoint( Vect2 point, ref ApproximateComparer apx );

        public abstract Intersection Intersect( ICurve2 other, ref ApproximateComparer apx );

        public abstract Intersection Intersect( LineSegment2 segment, ref ApproximateComparer apx );

        public abstract Intersection Intersect( Line2 line, ref ApproximateComparer apx );

        public abstract Intersection Intersect( Ray2 ray, ref ApproximateComparer apx );

        public abstract Intersection Intersect( Circle circle, ref ApproximateComparer apx );

        public abstract Intersection Intersect( Arc arc, ref ApproximateComparer apx );

        public abstract bool ApproximateEquals( ICurve2 other );

        public abstract bool ApproximateEquals( ICurve2 other, ref ApproximateComparer apx );


        /// <summary>
        /// Get the angle of the line direction measured by the positive X axis.
        /// </summary>
		public double Angle
		{
			get
			{
				double x = DirectionVector.x;
				double y = DirectionVector.y;

                // A zero direction yields 0 rather than an angle from Atan2 of a degenerate
                // vector.
                if ( !ApproximateComparer.Default.IsZero( x ) || !ApproximateComparer.Default.IsZero( y ) )
                    return System.Math.Atan2( y, x );

                return 0.0;
            }
        }

        /// <summary>
        /// Reflects the offset from a point on the line across the direction and shifts it back.
        /// </summary>
        public Vect2 Mirror( Vect2 point )
        {
            var pt = GetAPoint();
            var v = point - pt;
            var mv = v.Mirror( DirectionVector );

            return pt + mv;
        }

        /// <summary>
        /// Determines whether this instance is parallel to the specified other.
        /// </summary>
        /// <param name="other">The other line.</param>
        /// <returns>
        /// 	<c>true</c> if the lines are parallel; otherwise, <c>false</c>.
        /// </returns>
        public bool IsParallelTo( LineBase2 other )
        {
            return DirectionVector.IsParallelTo( other.DirectionVector );
        }

        public IComparer<Vect2> CreatePositionComparer( ref ApproximateComparer apx )
        {
            var dirVect = DirectionVector;

            // Sorts by x when the direction is nearer horizontal, otherwise by y, so that distinct
            // points on the line keep distinct keys.
            if ( apx.IsZero( dirVect.y ) || ApproximateComparer.Default.IsGreater( System.Math.Abs( dirVect.x / dirVect.y ), 1 ) )
                return new Vect2.XComparer( 1 );
            else
                return new Vect2.YComparer( 1 );
        }

        public IComparer<TVertex> CreatePositionComparer<TVertex>( ref ApproximateComparer apx )
            where TVertex : Topology.IVertex2
        {
            var dirVect = DirectionVector;

            // Same axis choice as the Vect2 overload, applied to vertex positions.
            if ( apx.IsZero( dirVect.y ) || ApproximateComparer.Default.IsGreater( System.Math.Abs( dirVect.x / dirVect.y ), 1 ) )
                return new Vect2.XComparer<TVertex>( 1 );
            else
                return new Vect2.YComparer<TVertex>( 1 );
        }
    }
}
