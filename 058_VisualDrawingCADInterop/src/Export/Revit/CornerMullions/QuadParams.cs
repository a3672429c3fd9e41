using System;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace VisualDrawing.CADInterop.Export.Revit.CornerMullions
{
    /// <summary>
    /// All the variable parameters required to draw a <see cref="VisualQuad"/>.
    /// </summary>
    public class QuadParams : IApproximateEquatable<QuadParams>
    {
        /// <summary>
        /// The depth along Eac 1.
        /// </summary>
        public double Depth1;
        /// <summary>
        /// The deprth along Eac 2.
        /// </summary>
        public double Depth2;
        /// <summary>
        /// The distance the center Eac 3 is offset from the tangent line.
        /// </summary>
        public double Offset;

        /// <summary>
        /// Creates new quad parameters.
        /// </summary>
        /// <param name="depth1">The depth along Eac 1.</param>
        /// <param name="depth2">The depth along Eac 2.</param>
        /// <param name="offset">The distance the center Eac 3 is offset from the tangent line.</param>
        public QuadParams(double depth1 = 150.0, double depth2 = 150.0, double offset = 0.0)
        {
            Depth1 = depth1;
            Depth2 = depth2;
            Offset = offset;
        }

        /// <summary>
        /// Creates parameters with the same depth along Eac 1 and Eac 2.
        /// </summary>
        /// <param name="symmetricalProfileDepth">The depth along both Eac 1 and Eac 2.</param>
        /// <param name="offset">The distance the center Eac 3 is offset from the tangent line.</param>
        /// <returns>The symmetrical <see cref="QuadParams"/>.</returns>
        public static QuadParams CreateSymmetrical(double symmetricalProfileDepth, double offset = 0.0)
        {
            return new QuadParams(symmetricalProfileDepth, symmetricalProfileDepth, offset);
        }
        
        internal bool CanDraw(double gridAngle, ref ApproximateComparer distanceApx, ref ApproximateComparer angleApx)
        {
            // The profile can only be drawn with positive depths and a grid angle strictly between
            // 0 and π.
            return distanceApx.IsPositive(Depth1) &&
                   distanceApx.IsPositive(Depth2) &&
                   !angleApx.IsZero(gridAngle) &&
                   angleApx.IsLess(gridAngle, System.Math.PI);
        }

        internal bool IsSelfIntersecting(double gridAngle, ref ApproximateComparer distanceApx)
        {
            // The profile self-intersects when the projection of Depth2 back onto Eac 1 reaches
            // Depth1. For example, at 120° with Depth2 = 150, -cos gives 0.5 × 150 = 75, so any
            // Depth1 of 75 or less is self-intersecting.
            return distanceApx.IsGreaterOrEqual(-System.Math.Cos(gridAngle) * Depth2, Depth1);
        }

        /// <summary>
        /// Returns <code>true</code> if the parameters resolve to the same <see cref="VisualQuad"/>.
        /// </summary>
        /// <param name="other">The other <see cref="QuadParams"/> instance.</param>
        /// <returns><code>true</code> if the parameters resolve to the same <see cref="VisualQuad"/>.</returns>
        public bool ApproximateEquals(QuadParams other)
        {
            return ApproximateEquals(other, ref ApproximateComparer.Default);
        }

        /// <summary>
        /// Returns <code>true</code> if the parameters within the specified margin of error.
        /// </summary>
        /// <param name="other">The other <see cref="QuadParams"/> instance.</param>
        /// <param name="apx">The margin of error.</param>
        /// <returns><code>true</code> if the parameters within the specified margin of error.</returns>
        public bool ApproximateEquals(QuadParams other, ref ApproximateComparer apx)
        {
            return apx.Equals(Offset, other.Offset) && apx.Equals(Depth1, other.Depth1) && apx.Equals(Depth2, other.Depth2);
        }

        /// <summary>
        /// Tries to create <see cref="QuadParams"/> based on the specified parameters.
        /// </summary>
        /// <param name="gridAngle">The angle between Eac 1 and Eac 2 falling in the open interval (0, 2π).</param>
        /// <param name="insetLeft">The offset from the lower left corner, along Eac 1</param>
        /// <param name="insetRight">The offset from the lower left corner, along Eac 2</param>
        /// <param name="cap1Outset">The offset from the lower left corner out from Eac 2.</param>
        /// <param name="cap2Outset">The offset from the lower left corner out from Eac 1.</param>
        /// <param name="result">The resulting <see cref="QuadParams"/>. Null if unsuccessful.</param>
        /// <returns><code>true</code> if successful.</returns>
        public static bool TryCreate(double gridAngle, double insetLeft, double insetRight, double cap1Outset,
            double cap2Outset, out QuadParams result)
        {
            var calculator = new QuadParamCalculator(gridAngle, insetLeft, insetRight, cap1Outset, cap2Outset);
            return calculator.TryCalculateParams(out result);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return string.Format("D1: {0}, D2: {1}, Offset: {2}", Depth1, Depth2, Offset);

        }
    }
    /// <summary>
    /// Calculates <see cref="QuadParams"/> given some basic parameters.
    /// </summary>
    internal class QuadParamCalculator
    {
        /// <summary>
        /// The angle between E_1 and E_2
        /// </summary>
        private readonly double _gridAngle;

        /// <summary>
        /// Supplementary angle to <see cref="_gridAngle"/>
        /// </summary>
        private readonly double _supplementaryAngle;

        /// <summary>
        /// The offset from the lower left corner, along Eac 1
        /// </summary>
        private readonly double _insetLeft;

        /// <summary>
        /// The offset from the lower left corner, along Eac 2
        /// </summary>
        private readonly double _insetRight;

        /// <summary>
        /// The offset from the lower left corner out from Eac 2.
        /// </summary>
        private readonly double _cap1Outset;

        /// <summary>
        /// The offset from the lower left corner out from Eac 1.
        /// </summary>
        private readonly double _cap2Outset;

        /// <summary>
        /// Whether or not the actual gridAngle is concave.
        /// </summary>
        private readonly bool _wasConcave;

        /// <summary>
        /// The intersection point of the two tangent lines.
        /// </summary>
        private Vect2 A;

        /// <summary>
        /// The end point of the first depth, given by the left inset and the first cap outset.
        /// </summary>
        private Vect2 B;

        /// <summary>
        /// The end point of the second depth, given by the right inset and the second cap outset.
        /// </summary>
        private Vect2 D;

        /// <summary>
        /// Create a new calculator for deriving a <see cref="QuadParams"/> structure from the specified values.
        /// </summary>
        /// <param name="gridAngle">The angle between Eac 1 and Eac 2.</param>
        /// <param name="insetLeft">The offset from the lower left corner, along Eac 1</param>
        /// <param name="insetRight">The offset from the lower left corner, along Eac 2</param>
        /// <param name="cap1Outset">The offset from the lower left corner out from Eac 2.</param>
        /// <param name="cap2Outset">The offset from the lower left corner out from Eac 1.</param>
        public QuadParamCalculator(double gridAngle, double insetLeft, double insetRight, double cap1Outset, 
            double cap2Outset)
        {
            // Reflex angles are mirrored to 2π - angle. The left and right values are swapped to
            // match, so the rest of the calculation only handles angles up to π. For example, 270°
            // becomes 90°.
            if (MakeConvexIfNot(ref gridAngle))
            {
                _wasConcave = true;
                _insetLeft = insetRight;
                _insetRight = insetLeft;
                _cap1Outset = cap2Outset;
                _cap2Outset = cap1Outset;
            }
            else
            {
                _insetLeft = insetLeft;
                _insetRight = insetRight;
                _cap1Outset = cap1Outset;
                _cap2Outset = cap2Outset;
            }

            _gridAngle = gridAngle;
            _supplementaryAngle = System.Math.PI - _gridAngle;   
        }

        private static bool MakeConvexIfNot(ref double gridAngle)
        {
            if (gridAngle <= System.Math.PI)
            {
                return false;
            }
            gridAngle = 2 * System.Math.PI - gridAngle;

            return true;
        }

        public bool TryCalculateParams(out QuadParams result)
        {
            result = null;
            
            // Tangent line at 0 on Eac 1
            Line2 tan1 = new Line2(Orientation.Vertical, -_insetLeft);

            // Eac 1 is taken as the vertical axis through the origin, and Eac 2 leaves the origin
            // at the supplementary angle. The right inset is measured along Eac 2.
            Vect2 start = new PolarCoords(_supplementaryAngle, _insetRight).ToCartesian();

            Vect2 dir = Vect2.Rotate(Vect2.UnitY, _supplementaryAngle);
            // Tangent line at 0 on Eac 2
            Line2 tan2 = new Line2(start, dir);

            // With parallel tangents there is no intersection point A, so no parameters are
            // produced and the result stays null.
            if (!IntersectionUtil.Intersect(tan1, tan2).TryGetVect2(out A))
            {
                return false;
            }

            B = new Vect2(-_insetLeft, -_cap1Outset);

            // D is moved out from Eac 2 by the second cap outset, perpendicular to that axis. This
            // is the counterpart of B, which is moved out from Eac 1.
            D = start + new PolarCoords(_supplementaryAngle - System.Math.PI / 2, _cap2Outset).ToCartesian();

            double offset;
            if (!TryCalculateOffset(out offset))
            {
                return false;
            }

            double depth1 = Vect2.Distance(ref A, ref B);
            double depth2 = Vect2.Distance(ref A, ref D);
            result = new QuadParams(depth1, depth2, offset);
            return true;
        }
       
        private bool TryCalculateOffset(out double offset)
        {
            offset = 0;
            
            // tangent line perpendicular to _tan1 and passing through the point between A and B.
            Vect2 perpMidB = Vect2.MiddleBetween(A, B);
            Vect2  H;

            // tangent line perpendicular to _tan2 and passing through the middle of A and D.
            Vect2 perpMidD = Vect2.MiddleBetween(A, D);

            Line2 perpMidBLine = new Line2(perpMidB, -Vect2.UnitX);
            // Each line goes through the midpoint of its depth segment, so their intersection H is
            // equally far from B and D along both tangents.
            Line2 perpMidDLine = new Line2(perpMidD, PolarCoords.UnitVectorFromRadians(_supplementaryAngle).ToCartesian());
            // center of curve.
            if (!IntersectionUtil.Intersect(perpMidBLine, perpMidDLine).TryGetVect2(out H))
            {
                return false;
            }
            
            // H is the center of the circle, but E1 and E2 are not nec tangents, for that the translations needed to
            // make them tangents are needed
            
            double translationOffset = 0;
            //E is the center of the circle              
           
                 Vect2 O = Vect2.Zero;
                 // H is projected onto the line at π - gridAngle/2, which bisects the angle
                 // between the two axes.
                 Vect2 E = new Line2(O,
                                PolarCoords.UnitVectorFromRadians(System.Math.PI - _gridAngle / 2).ToCartesian()).
                                ProjectPoint(H);
                // The sign of the offset depends on which side of the bisector E falls, and the
                // reference direction is flipped for mirrored concave angles. The magnitude is the
                // smaller of E's components.
                Vect2 unit =  _wasConcave ? Vect2.UnitY : -Vect2.UnitY;
                Vect2 dir = E - O;
                double minorComponent = System.Math.Min(System.Math.Abs(dir.x), System.Math.Abs(dir.y));
                if (dir*unit >= 0)
                {
                    translationOffset = minorComponent;
                }
                else
                {
                    translationOffset = -minorComponent;
                }
            
            offset = translationOffset;
            return true;
        }        
    }
}
