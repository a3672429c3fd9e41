using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;

namespace Welnevan.Math.Geometry
{
    public abstract class LineBase3 : GeometricObject3
    {
        /// <summary>
        /// Builds a new infinite Line3 on every call.
        /// </summary>
        public Line3 Line
        {
            get { return new Line3( PointOnLine, DirectionVector ); }
        }

        public abstract Vect3 DirectionVector { get; }
        public abstract Vect3 PointOnLine { get; }

        public bool IsHorizontal()
        {
            // Horizontal means no z component in the direction.
            return ApproximateComparer.Default.IsZero( DirectionVector.z );
        }

        public bool IsHorizontal( ref ApproximateComparer apx )
        {
            return apx.IsZero( DirectionVector.z );
        }

        public bool IsVertical()
        {
            // Vertical means the xy part of the direction vanishes.
            return ApproximateComparer.Default.IsZero( DirectionVector.XY );
        }

        public bool IsVertical( ref ApproximateComparer apx )
        {
            return apx.IsZero( DirectionVector.XY );
        }

        /// <summary>
        /// Determines whether this instance is parallel to the specified other.
        /// </summary>
        /// <param name="other">The other line.</param>
        /// <returns>
        /// 	<c>true</c> if the lines are parallel; otherwise, <c>false</c>.
        /// </returns>
        public bool IsParallelTo( LineBase3 other )
        {
            return IsParallelTo( other, ref ApproximateComparer.Default );
        }

        /// <summary>
        /// Determines whether this instance is parallel to the specified other
        /// with the given approximate comparer.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        /// 	<c>true</c> if this instance is parallel to the specified other; otherwise, <c>false</c>.
        /// </returns>
        public bool IsParallelTo( LineBase3 other, ref ApproximateComparer apx )
        {
            var dirVect = DirectionVector;

            // the normalization is needed for the employed approximate comparer
            dirVect = dirVect.Normalized;

            return dirVect.IsParallelTo( other.DirectionVector.Normalized, ref apx );
        }

        /// <summary>
        /// Determines whether this instance is collinear with the specified other
        /// geometry with the default comparer.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        /// 	<c>true</c> if this instance is collinear the specified other otherwise, <c>false</c>.
        /// </returns>
        public bool IsCollinearWith( LineBase3 other )
        {
            return IsCollinearWith( other, ref ApproximateComparer.Default );
        }

        /// <summary>
        /// The parallel test always uses the default comparer; only the point test uses
        /// commonPointApx.
        /// </summary>
        public bool IsCollinearWith( LineBase3 other, ref ApproximateComparer commonPointApx )
        {
            return IsParallelTo( other ) && Line.ContainsPoint( other.PointOnLine, ref commonPointApx );
        }

        /// <summary>
        /// Determines whether this and the other instance are perpendicular.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>
        /// 	<c>true</c> if the instances are perpendicular; otherwise, <c>false</c>.
        /// </returns>
        public bool IsPerpendicularTo( LineBase3 other )
        {
            return IsPerpendicularTo( other, ref ApproximateComparer.Default );
        }

        /// <summary>
        /// Determines whether this instance is perpendicular to the specified other, using the
        /// specified approximation comparer.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <param name="apx">The approx.</param>
        /// <returns>
        /// 	<c>true</c> if this instance is perpendicular to the specified other, <c>false</c> otherwise.
        /// </returns>
        public bool IsPerpendicularTo( LineBase3 other, ref ApproximateComparer apx )
        {
            // A dot product near zero; the directions are not normalized here, so long direction
            // vectors make the tolerance effectively tighter.
            return apx.IsZero( Vect3.Dot( DirectionVector, other.DirectionVector ) );
        }
    }
}
