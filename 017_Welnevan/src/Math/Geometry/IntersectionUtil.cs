using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.Math.Algorithms;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// Kollekció különböző metszés megállapítási eljárásokról.
    /// </summary>
    public static class IntersectionUtil
    {
        /// <summary>
        /// Egy szakasz és egy poligon metszet-pontjait adja meg.
        /// </summary>
        public static Intersection Intersect(PlanarSimplePolygon3 pPolygon, LineSegment3 pSegment)
        {
            Matrix4x4 m = pPolygon.BasePlane.ToXY;
            LineSegment3 ls = new LineSegment3(m.HomogeneTransform(pSegment.Start), m.HomogeneTransform(pSegment.End));

            // Ends with z of the same sign lie on one side of the plane, so the segment cannot
            // cross it.
            if (ApproximateComparer.Default.IsPositive(ls.End.z * ls.Start.z))
                return Intersection.None;
            // A segment parallel to the plane meets it only if it lies in it. In that case the 2D
            // polygon-segment test decides, and a Point result is mapped back to 3D.
            if (ls.IsHorizontal())
                if (ApproximateComparer.Default.IsZero(ls.Start.z))
                {
                    var pl2_intersect = Intersect(pPolygon.Polygon2D, new LineSegment2(ls.Start.XY, ls.End.XY));
                    if (pl2_intersect.IntersectionType != IntersectionType.None)
                        if (pl2_intersect.IntersectionType == IntersectionType.Point)
                            return new Intersection(IntersectionType.Point, pPolygon.BasePlane.FromXY.HomogeneTransform(pl2_intersect.GetVect2().ToVect3()));
                        else return pl2_intersect;
                }
                else
                    return Intersection.None;

            /* general case*/
            double t = -ls.Start.z / (ls.End.z - ls.Start.z);
            Vect3 ip = ls.Start + ls.DirectionVector * t;

            // The crossing counts only if it falls inside the polygon's 2D outline.
            if (!pPolygon.Polygon2D.ContainsPoint(ip.XY))
                return Intersection.None;
            return new Intersection(IntersectionType.Point, pPolygon.BasePlane.FromXY.HomogeneTransform(ip));
        }
        public static Intersection Intersect(LineSegment3 pSegment, PlanarSimplePolygon3 pPolygon)
        { return Intersect(pPolygon, pSegment); }
        public static Intersection Intersect(Line2 line, Arc arc)
        {
            return Intersect(arc, line);

        }
        public static Intersection Intersect(LineSegment2 segment, Arc arc)
        {
            return Intersect(arc, segment, ref ApproximateComparer.Default);
        }
        public static Intersection Intersect(LineSegment2 segment, Arc arc, ref ApproximateComparer apx)
        {
            return Intersect(arc, segment, ref apx);
        }

        public static Intersection Intersect(Arc arc, Line2 line)
        {
            return Intersect(arc, line, ref ApproximateComparer.Default);
        }

        public static Intersection Intersect(Arc arc, Line2 line, ref ApproximateComparer apx)
        {
            var isec = Intersect(arc.Circle, line, ref apx);
            return Arc2LineOrSegmentHelper(isec, arc, ref apx);
        }
        public static Intersection Intersect(Arc arc, LineSegment2 segment)
        {
            return Intersect(arc, segment, ref ApproximateComparer.Default);
        }
        public static Intersection Intersect(Arc arc, LineSegment2 segment, ref ApproximateComparer apx)
        {
            var isec = Intersect(arc.Circle, segment, ref apx);
            return Arc2LineOrSegmentHelper(isec, arc, ref apx);
        }

        /// <summary>
        /// This helper takes the circle result and keeps only the points that fall inside the arc's
        /// sweep. The LineSegment form carries two separate crossing points, so each end is tested
        /// on its own.
        /// </summary>
        private static Intersection Arc2LineOrSegmentHelper(Intersection circleIsec, Arc arc, ref ApproximateComparer apx)
        {
            
            if (circleIsec.IntersectionType == IntersectionType.None)
                return circleIsec;
            if (circleIsec.IntersectionType == IntersectionType.Point)
            {
                Vect2 ip = circleIsec.GetVect2();
                if (arc.IsInSweepAngle(ip))
                    return circleIsec;
                return Intersection.None;
            }
            //szakasz
            var segment = circleIsec.GetLineSegment2();
            bool startInArc = arc.IsInSweepAngle(segment.Start);
            bool endInArc = arc.IsInSweepAngle(segment.End);

            if (!startInArc && !endInArc)
            {
                return Intersection.None;
            }
            else
            {
                // When only one of the two crossings lies on the arc, the result collapses to that
                // single Point.
                if (!startInArc & endInArc)
                {
                    return Intersection.Point(segment.End);
                }
                if (startInArc && !endInArc)
                {
                    return Intersection.Point(segment.Start);
                }
              
                // Both crossings lie on the arc, so the two-point LineSegment is passed through
                // unchanged.
                return circleIsec;
            }
        }
        /// <summary>
        /// This method mirrors the circle-circle result: a Point is a touching point, a LineSegment
        /// means two crossing points, and a Circle means both arcs lie on the same circle.
        /// </summary>
        public static Intersection Intersect(Arc arc1, Arc arc2)
        {
            var circleIsec = Intersect(arc1.Circle, arc2.Circle);

            if (circleIsec == IntersectionType.Point)
            {
                Vect2 ip = circleIsec.GetVect2();
                if (arc1.IsInSweepAngle(ip) && arc2.IsInSweepAngle(ip))
                {
                    return circleIsec;
                }
                return Intersection.None;
            }
            else if (circleIsec == IntersectionType.LineSegment)
            {
                var segment = circleIsec.GetLineSegment2();
                // A crossing counts only if it is inside both sweeps. Being inside just one arc is
                // not enough.
                bool startInArc = arc1.IsInSweepAngle(segment.Start) && arc2.IsInSweepAngle(segment.Start);
                bool endInArc = arc1.IsInSweepAngle(segment.End) && arc2.IsInSweepAngle(segment.End);

                if (startInArc & endInArc)
                {
                    return circleIsec;
                }
                else
                {
                    if (startInArc)
                    {
                        return Intersection.Point(segment.Start);
                    }
                    if (endInArc)
                    {
                        return Intersection.Point(segment.End);
                    }

                    return Intersection.None;
                }
            }
            else if (circleIsec == IntersectionType.Circle)
            {
                // if arc1 == arc2
                if (ApproximateComparer.Default.Equals(arc1.StartAngle, arc2.StartAngle)
                    && ApproximateComparer.Default.Equals(arc1.SweepAngle, arc2.SweepAngle))
                {
                    return Intersection.Arc(arc1.Clone() as Arc);
                }

                // γ := arc1 and δ := arc2 common circle
                // a := γ.StartArc b := δ.StartPoint
                // c := γ.EndArc d := δ.EndPoint
                var a = arc1.StartVect;
                var b = arc1.EndVect;
                var c = arc2.StartVect;
                var d = arc2.EndVect;

                // if LineSegment(a,b) is  common LineSegmnet(c,d)
                if (a.ApproximateEquals(ref d) && b.ApproximateEquals(ref c))
                {
                    return Intersection.LineSegment(new LineSegment2(a, b));
                }

                var I3 = arc1.AngleInterval;

                var I4 = arc2.AngleInterval;
                // Angle intervals can straddle the 0/2π seam. arc2's interval is also tried
                // shifted by ±2π so that, for example, [350°,370°] and [0°,10°] are found to
                // overlap on [360°,370°].
                var I4pPI = I4 + System.Math.PI * 2;
                var I4mPI = I4 - System.Math.PI * 2;

                Interval[] Is = { I4, I4pPI, I4mPI };
                foreach (var I in Is)
                {
                    var cC = Interval.Intersect(I3, I);
                    if (!cC.IsEmpty())
                    {
                        Arc ipArc;
                        // A zero-length overlap means the arcs share only an endpoint angle, so it
                        // is reported as a Point flagged CommonCircle.
                        if (cC.IsZeroInterval())
                        {
                            Vect2 ip = arc1.PointAtAngle(cC.Min);
                            return new Intersection(IntersectionType.Point, ip, IntersectionInfo.CommonCircle);
                        }
                        else
                        {
                            // The overlap is built on arc1's centre and radius. Its start is
                            // cC.Min and its sweep is the overlap length.
                            ipArc = new Arc(arc1.Center, arc1.Radius, cC.Min, cC.Length);
                            return new Intersection(IntersectionType.Arc, ipArc);
                        }

                    }

                }
                // The arcs lie on the same circle but do not overlap. The None result still
                // carries CommonCircle, so callers can tell this apart from separate circles.
                return new Intersection(IntersectionType.None, null, IntersectionInfo.CommonCircle);

            }
            return Intersection.None;
        }
        /// <summary>
        /// Körívek tetszőleges listájához megadja azt a legegyszerűbb listát amely ugyanazt a körrészt fedi le mint az input lista.
        /// </summary>
        /// <param name="inputArcs"></param>
        /// <returns></returns>
        public static List<Arc> GetMergedArcs(IEnumerable<Arc> inputArcs)
        {
            return ArcMerger.GetMergedArcs(inputArcs);
        }
        public static List<Arc> GetMergedArcs(params Arc[] inputArcs)
        {
            return ArcMerger.GetMergedArcs(inputArcs);
        }
        public static Intersection Intersect(Line2 line, Circle circle)
        {
            return Intersect(circle, line);
        }
        public static Intersection Intersect(LineSegment2 segment, Circle circle)
        {
            return Intersect(circle, segment, ref ApproximateComparer.Default);
        }
        public static Intersection Intersect(LineSegment2 segment, Circle circle, ref ApproximateComparer apx)
        {
            return Intersect(circle, segment, ref apx);
        }
        public static Intersection Intersect(Circle circle, Line2 line)
        {
            return Intersect(circle, line, ref ApproximateComparer.Default);
        }

        /// <summary>
        /// This is the textbook line-circle formula, worked in a frame where the circle centre is
        /// the origin. The inputs are cloned and shifted so the caller's objects are never changed.
        /// Results are shifted back by adding circle.Center.
        /// </summary>
        public static Intersection Intersect(Circle circle, Line2 line, ref ApproximateComparer apx)
        {
            // https://hu.wikipedia.org/wiki/Egyenes_%C3%A9s_k%C3%B6r_metsz%C3%A9spontjai
            // moving origo in circles center
            Vect2 shift = -circle.Center; // don't modify
            Circle c = (Circle)circle.Clone();
            Line2 l = (Line2)line.Clone();
            c.Center += shift;
            var seg = l.GetALineSegment2();
            seg.Offset(shift);
            l = new Line2(seg);

            double r = c.Radius;
            Vect2 P = l.GetAPoint();
            Vect2 Dir = l.DirectionVector;
            Vect2 P2 = P + Dir;

            double dx = Dir.x;
            double dy = Dir.y;
            // dr is the length of the direction vector, and D is the 2×2 determinant of the two
            // points on the line. The discriminant r²·dr² − D² decides 0, 1 or 2 crossings.
            double dr = System.Math.Sqrt(dx * dx + dy * dy);
            double D = P.x * P2.y - P2.x * P.y;
            double dr2 = dr * dr;

            // Example: a unit circle with the line through (0,0) in direction (1,0) gives dr=1,
            // D=0 and discriminant 1. The crossings are x=±1, y=0.
            double DiscriminantSqrt = r * r * dr2 - D * D;

            // The tolerance is scaled down by the radius when the radius is below 1, so small
            // circles are not reported as tangent too easily.
            double eps = System.Math.Min(c.Radius * apx.Eps, apx.Eps);
            if (BaseMath.NearZero(DiscriminantSqrt, eps))
            {
                double x = D * dy / (dr * dr);
                double y = (-D) * dx / (dr * dr);
                // A near-zero discriminant yields one tangent point, which is the foot of the
                // perpendicular from the centre. It is flagged Tangent so the segment overload can
                // tell it apart from a real crossing.
                return Intersection.Tangent(new Vect2(x, y) + circle.Center);
            }
            else if (DiscriminantSqrt < 0)
            {
                return Intersection.None;
            }

            // Sgn_ returns 1 for 0, not 0. This is why a horizontal line (dy=0) still yields two
            // distinct x values.
            double x1 = (D * dy + Sgn_(dy) * dx * System.Math.Sqrt(DiscriminantSqrt)) / dr2;
            double x2 = (D * dy - Sgn_(dy) * dx * System.Math.Sqrt(DiscriminantSqrt)) / dr2;

            double y10 = (-D) * dx + System.Math.Abs(dy) * System.Math.Sqrt(DiscriminantSqrt);
            double y1 = y10 / dr2;

            double y20 = (-D) * dx - System.Math.Abs(dy) * System.Math.Sqrt(DiscriminantSqrt);
            double y2 = y20 / dr2;
            Vect2 ip1 = new Vect2(x1, y1) + circle.Center;
            Vect2 ip2 = new Vect2(x2, y2) + circle.Center;

            // The two crossing points are packed as the ends of a LineSegment, which is the same
            // convention used for circle-circle.
            return Intersection.LineSegment(new LineSegment2(ip1, ip2));
        }

        public static Intersection Intersect(Circle circle, LineSegment2 segment)
        {
            return Intersect(circle, segment, ref ApproximateComparer.Default);
        }

        /// <summary>
        /// The circle is first intersected with the segment's full line, and the crossings are then
        /// clipped to the segment.
        /// </summary>
        public static Intersection Intersect(Circle circle, LineSegment2 segment, ref ApproximateComparer apx)
        {
            Intersection lineIsec = Intersect(circle, new Line2(segment), ref apx);
            if (lineIsec.IntersectionType == IntersectionType.None)
            {
                return lineIsec;
            }
            else if (lineIsec.IntersectionType == IntersectionType.Point
                && lineIsec.Has(IntersectionInfo.Tangent))
            {
                Vect2 ip = lineIsec.GetVect2();
                if (segment.CurveContainsPoint(ip, ref apx))
                {
                    return lineIsec;
                }
                return Intersection.None;
            }
            else  // (lineIsec.IntersectionType == IntersectionType.LineSegment)
            {
                var seg = lineIsec.GetLineSegment2();
                bool startInSeg = segment.CurveContainsPoint(seg.Start, ref apx);
                bool endInSeg = segment.CurveContainsPoint(seg.End, ref apx);
                if (!startInSeg && !endInSeg)
                {
                    return Intersection.None;
                }
                else //  at least 1 point is in segment 
                {
                    // When only one crossing lies on the segment, the result collapses to that
                    // Point.
                    if (!startInSeg && endInSeg)
                    {
                        return Intersection.Point(seg.End);
                    }
                    else if (startInSeg && !endInSeg)
                    {
                        return Intersection.Point(seg.Start); ;
                    }
                    else // startInSeg && endInSeg
                    {
                        return lineIsec;
                    }
                }
            }


        }

        private static double Sgn_(double x) { return (x < 0) ? -1 : 1; }

        /// <summary>
        /// This routine rotates and translates the plane so that circle1 sits at the origin and
        /// circle2 lies on the positive x axis at distance d. In that frame both intersection
        /// points share x = a and differ only in the sign of y.
        /// </summary>
        public static Intersection Intersect(Circle circle1, Circle circle2)
        {
            Circle c1 = circle1.Clone() as Circle;
            Circle c2 = circle2.Clone() as Circle;
            // Coincident circles return the whole circle. Callers such as the arc-arc overload
            // rely on this case to detect a common circle.
            if (ApproximateComparer.Default.Equals(c1.Center, c2.Center)
                && ApproximateComparer.Default.Equals(c1.Radius, c2.Radius))
            {
                return Intersection.Circle(c1);
            }

            // v is the unit vector from c1 towards c2 and u is v turned 90° counter-clockwise.
            // Together they form the rows of the rotation C.
            Vect2 v = c2.Center - c1.Center;
            v.NormalizeInplace();
            Vect2 u = new Vect2(-v.y, v.x);
            u.NormalizeInplace();


            Matrix3x3 C = new Matrix3x3(new double[,] { { v.x, v.y, 0 }, { u.x, u.y, 0 }, { 0, 0, 1 } });
            Matrix3x3 C1 = C.Transposed;

            // T1 maps world coordinates into the local frame. C2 is its inverse and maps local
            // results back. The two matrices must stay exact inverses of each other.
            Matrix3x3 T1 = Matrix3x3.CreateTranslation(-c1.Center) * C1;
            Matrix3x3 C2 = C * Matrix3x3.CreateTranslation(c1.Center);

            c1.Center = T1.HomogeneTransform(c1.Center);
            c2.Center = T1.HomogeneTransform(c2.Center);

            double d = c2.Center.x;
            double r1 = c1.Radius;
            double r2 = c2.Radius;

            // https://en.wikipedia.org/wiki/Intersection_of_two_circles

            double a = (d * d - r2 * r2 + r1 * r1) / (2 * d);
            // psi is the product that appears under the square root in the chord length. For d=2
            // and r1=r2=2 it is (-2)(-2)(2)(6)=48. A negative value means the circles are too far
            // apart or one lies inside the other.
            double psi = (-d + r2 - r1) * (-d - r2 + r1) * (-d + r2 + r1) * (d + r2 + r1);
            if (ApproximateComparer.Default.IsNegative(psi))
            {
                return Intersection.None;
            }
            // After the division, psi is the full chord length: sqrt(48)/2≈3.464. Each
            // intersection point lies psi/2≈1.732 above or below the x axis, which gives
            // (1,±1.732), and 1²+1.732²=4 checks out. Abs keeps a tiny negative value, which
            // passed the tolerant test, from producing NaN.
            psi = System.Math.Sqrt(System.Math.Abs(psi)) / d;

            // A zero chord means the circles touch, so the single tangent point (a,0) is returned.
            if (ApproximateComparer.Default.IsZero(psi))
            {
                var ipP = new Vect2(a, 0);
                return Intersection.Point(C2.HomogeneTransform(ipP));
            }


            var ipP1 = new Vect2(a, psi / 2);
            var ipP2 = new Vect2(a, -psi / 2);
            ipP1 = C2.HomogeneTransform(ipP1);
            ipP2 = C2.HomogeneTransform(ipP2);

            // Two crossing points come back as a LineSegment whose ends are the points, not as a
            // segment of shared geometry. The arc and segment helpers read both ends with this
            // meaning.
            return Intersection.LineSegment(new LineSegment2(ipP1, ipP2));
        }
        /// <summary>
        /// Meghatározza, hogy egy CurveOrSegment2-je tartalmazza egy pontot.
        /// </summary>
        public static bool CurveContainsPoint(this ICurve2 curve, Vect2 point)
        {
            return curve.CurveContainsPoint(point, ref ApproximateComparer.Default);
        }
        public static Intersection Intersect(this ICurve2 curve, ICurve2 other)
        {
            return curve.Intersect(other, ref ApproximateComparer.Default);
        }
        public static Intersection Intersect(this ICurve2 curve, LineSegment2 segment)
        {
            return curve.Intersect(segment, ref ApproximateComparer.Default);
        }
        public static Intersection Intersect(this ICurve2 curve, Line2 line)
        {
            return curve.Intersect(line, ref ApproximateComparer.Default);
        }
        public static Intersection Intersect(this ICurve2 curve, Ray2 ray)
        {
            return curve.Intersect(ray, ref ApproximateComparer.Default);
        }
        public static Intersection Intersect(this ICurve2 curve, Circle circle)
        {
            return curve.Intersect(circle, ref ApproximateComparer.Default);
        }
        public static Intersection Intersect(this ICurve2 curve, Arc arc)
        {
            return curve.Intersect(arc, ref ApproximateComparer.Default);
        }
        /// <summary>
        /// This solves a1·x + b1·y + c1 = 0 together with a2·x + b2·y + c2 = 0 by eliminating x
        /// with the first equation. When a1 is zero, the first line gives y directly instead.
        /// </summary>
        private static Intersection Intersect(double a1, double b1, double c1, double a2, double b2, double c2, ref ApproximateComparer apx)
        {


            if (apx.IsZero(a1) == false)
            {
                var D = a2 / a1 * c1 - c2;
                var D2 = (b2) - a2 / a1 * b1;
                // D2 is zero when the lines are parallel. A non-zero D then means distinct
                // parallel lines, and a zero D means the same line.
                if (apx.IsZero(D2) == false)
                {
                    var y = D / D2;
                    return Intersection.Point(new Vect2(-(b1 * y + c1) / a1, y));
                }
                else if (apx.IsZero(D) == false)
                {
                    return Intersection.None;
                }
                return Intersection.Line(new Line2(a1, b1, c1));
            }
            else if (apx.IsZero(b1) != false)
            {
                // When both a1 and b1 are zero, the coefficients do not describe a line, so the
                // call throws instead of returning a result.
                throw new Exception("Direction vector of a line can not be zero!");
            }
            else
            {
                var x = -c1 / b1;
                var D = b2 / b1 * c1 - c2;
                if (apx.IsZero(a2) == false)
                {
                    return Intersection.Point(new Vect2((D / a2), x));
                }
                else if (apx.IsZero(D) == false)
                {
                    return Intersection.None;
                }
                return Intersection.Line(new Line2(a1, b1, c1));
            }
        }
        /// <summary>
        /// lineOffset is the x of a vertical line or the y of a horizontal one. The segment is
        /// first reordered so that its Start has the smaller coordinate, which lets a single range
        /// check reject misses.
        /// </summary>
        public static Intersection Intersect(LineSegment2 segment, Orientation lineOrientation, double lineOffset)
        {
            if (lineOrientation == Orientation.Vertical)
            {

                var s = (segment.Start.x < segment.End.x) ? segment : new LineSegment2(segment.End, segment.Start);

                if (ApproximateComparer.Default.IsLess(lineOffset, s.Start.x) || ApproximateComparer.Default.IsGreater(lineOffset, s.End.x))
                {
                    return Intersection.None;
                }
                else if (ApproximateComparer.Default.Equals(lineOffset, s.Start.x) && ApproximateComparer.Default.Equals(lineOffset, s.End.x))
                {
                    return Intersection.LineSegment(segment.Clone() as LineSegment2);
                }
                else
                {
                    // This is linear interpolation along the segment. Example: (0,0)→(4,2) with
                    // lineOffset 1 gives y=0.5.
                    var y = (s.End.y - s.Start.y) * (lineOffset - s.Start.x) / (s.End.x - s.Start.x) + s.Start.y;
                    return Intersection.Point(new Vect2(lineOffset, y));
                }
            }
            else
            {
                var s = (segment.Start.y < segment.End.y) ? segment : new LineSegment2(segment.End, segment.Start);
                if (ApproximateComparer.Default.IsLess(lineOffset, s.Start.y) || ApproximateComparer.Default.IsGreater(lineOffset, s.End.y))
                {
                    return Intersection.None;
                }
                else if (ApproximateComparer.Default.Equals(lineOffset, s.Start.y) && ApproximateComparer.Default.Equals(lineOffset, s.End.y))
                {
                    return Intersection.LineSegment(segment.Clone() as LineSegment2);
                }
                else
                {
                    var x = ((s.End.x - s.Start.x) * (lineOffset - s.Start.y) / (s.End.y - s.Start.y) + s.Start.x);
                    return Intersection.Point(new Vect2(x, lineOffset));
                }

            }
        }
        public static Intersection Intersect(Line2 l1, Line2 l2)
        {
            return Intersect(l1, l2, ref ApproximateComparer.Default);
        }
        public static Intersection Intersect(Line2 l1, Line2 l2, ref ApproximateComparer apx)
        {
            return Intersect(l1.A, l1.B, l1.C, l2.A, l2.B, l2.C, ref apx);
        }
        public static Intersection Intersect(Line2 l, LineSegment2 s)
        {
            return Intersect(s, l, ref ApproximateComparer.Default);
        }
        public static Intersection Intersect(Line2 l, LineSegment2 s, ref ApproximateComparer apx)
        {
            return Intersect(s, l, ref apx);
        }
        /// <summary>
        /// Két térbeli egyenes metszéspontját határozza meg.
        /// Ha az egyenesek nem metszik egymást, párhuzamosak vagy egybeesnek, akkor None kerül visszaadásra.
        /// </summary>
        public static Intersection Intersect(Line3 line1, Line3 line2)
        {
            Vect3 a = line1.DirectionVector;
            Vect3 b = line2.DirectionVector;
            Vect3 c = line1.PointOnLine - line2.PointOnLine;
            double A = a * a;
            double B = a * b;
            double C = b * b;
            double D = a * c;
            double E = b * c;

            double n = A * C - B * B;
            // n = |a|²|b|² − (a·b)² is zero for parallel directions. Parallel and coincident lines
            // both return None.
            if (n < 0.0000001)
            {
                return Intersection.None;
            }
            double s = (B * E - C * D) / n;
            double t = (A * E - B * D) / n;

            if (!(Vect3.GetLength(c + s * a - t * b) < 0.00001))
            {
                return Intersection.None;
            }

            return Intersection.Point(line1.PointOnLine + s * line1.DirectionVector); ;
        }
        public static Intersection Intersect(LineBase2 l1, LineBase2 l2)
        {
            return Intersect(l1, (ICurve2)l2);
        }
        public static Intersection Intersect(Ray2 ray, LineSegment2 segment)
        {
            return Intersect((ICurve2)ray, segment);
        }
        public static Intersection Intersect(LineBase2 line, Circle circle)
        {
            return Intersect((ICurve2)line, circle);
        }
        public static Intersection Intersect(Circle circle, LineBase2 line)
        {
            return Intersect((ICurve2)line, circle);
        }
        public static Intersection Intersect(LineBase2 line, Arc arc)
        {
            return Intersect((ICurve2)line, arc);
        }
        public static Intersection Intersect(Arc arc, LineBase2 line)
        {
            return Intersect((ICurve2)line, arc);
        }
        public static Intersection Intersect(LineSegment2 s1, LineSegment2 s2)
        {
            return Intersect(s1, s2, ref ApproximateComparer.Default);
        }
        /// <summary>
        /// Számítja a közös részét két szakasznak. Ha a mehgatározó mátrix
        /// determinánsa nullához közeli, akkor a singuláris mátrix miatt a metszetpont
        /// nem határozható meg (az egyenesek párhuzamosak). Ilyenkor még megvizsgálja, hogy 
        /// nincsen-e szakaszhalmaz metszet. Fontos, hogy ezt a vizsgálatot a szakaszok irányvektorainak 
        /// vektoriális szorzatával van elvégezve, ezért ez pontos és gyors vizsgálat.
        /// </summary>
        public static Intersection Intersect(LineSegment2 s1, LineSegment2 s2, ref ApproximateComparer apx)
        {
            double xA = s1.Start.x;
            double xB = s1.End.x;
            double xC = s2.Start.x;
            double xD = s2.End.x;

            double yA = s1.Start.y;
            double yB = s1.End.y;
            double yC = s2.Start.y;
            double yD = s2.End.y;

            double DD = apx.MulDiff(xA - xB, yA - yB, xC - xD, yC - yD); // = det(...)
            if (DD == 0)
            {
                /* a vizsgált szakaszok egy egyenesen vannak, vagy párhuzamosak
                 * Mindkét esetben nincs Point típusú metszés, ezért singularitás miatt None intersectiont adunk vissza.
                 * Megvizsgáljuk hogy a vektortartam is a megfelelő irányba mutat-e */
                var s1xs2 = Vect2.Cross(s1.Start - s2.Start, s1.End - s2.Start, ref apx);
                // If s1's end points are not on s2's line, the segments are parallel but apart.
                if (s1xs2 != 0) /* then if segment1 || segment2 */
                {
                    return Intersection.None;
                }

                return CommonLineIntersection(s1, s2, ref apx);


            }
            else
            {
                var s1_det = xA * yB - yA * xB;
                var s2_det = xC * yD - yC * xD;
                // This is the determinant form of the intersection of two infinite lines. The
                // point is kept only if it also lies on both segments.
                var ix = (s1_det * (xC - xD) - s2_det * (xA - xB)) / DD;
                var iy = (s1_det * (yC - yD) - s2_det * (yA - yB)) / DD;



                /* Van a metszéspont mindkét szakaszon? */
                var IP = new Vect2(ix, iy);

                if (!s1.CurveContainsPoint(IP, ref apx) || !s2.CurveContainsPoint(IP, ref apx))
                {
                    return Intersection.None;
                }

                return Intersection.Point(IP);
            }

        }
        public static Intersection Intersect(LineSegment2 s, Line2 l)
        {
            return Intersect(s, l, ref ApproximateComparer.Default);
        }
        /// <summary>
        /// The segment is extended to a full line first. A Line result means the segment lies on l,
        /// so the segment itself is the intersection.
        /// </summary>
        public static Intersection Intersect(LineSegment2 s, Line2 l, ref ApproximateComparer apx)
        {
            Intersection lineIsec = Intersect(new Line2(s), l, ref apx);
            /* eltekintünk a metszet típusok megvizsgálásától, tehát azok,
             * amikor Line illetve LineSegment az a bizonyos szakasz elejének és
             * végének egybeesése miatt következnek be. De ezeknél túl vágyunk ebben
                a vizsgálatban, mert a pontos bizonyosodást a másik változat már elvégzi. */
            if (lineIsec.IntersectionType == IntersectionType.Line)
            {
                return Intersection.LineSegment(s);
            }
            else if (lineIsec.IntersectionType == IntersectionType.Point)
            {
                Vect2 ip = lineIsec.GetVect2();
                // The point lies within the segment only if it is no farther than the segment
                // length from both ends. Matching an endpoint first avoids tolerance trouble
                // exactly at the ends.
                if (s.Start.ApproximateEquals(ref ip, ref apx) || s.End.ApproximateEquals(ref ip, ref apx))
                {
                    return lineIsec;
                }
                double length = s.Length;
                double startL = Vect2.Distance(s.Start, ip);
                double endL = Vect2.Distance(s.End, ip);
                if (!apx.IsLessOrEqual(startL, length) || !apx.IsLessOrEqual(endL, length))
                {
                    return Intersection.None;
                }
                return lineIsec;
            }
            else return lineIsec;
        }
        private static LineSegment2 OrientByX(LineSegment2 s)
        {
            return (s.End.x < s.Start.x) ? new LineSegment2(s.End, s.Start) : s;
        }
        private static LineSegment2 OrientByY(LineSegment2 s)
        {
            return (s.End.y < s.Start.y) ? new LineSegment2(s.End, s.Start) : s;
        }
        /// <summary>
        /// This merges two segments known to lie on one line. Both are oriented along x, or along y
        /// when vertical, so that Start ≤ End. After sorting all four ends along the line, the
        /// middle two bound the overlap.
        /// </summary>
        private static Intersection CommonLineIntersection(LineSegment2 s1, LineSegment2 s2, ref ApproximateComparer apx)
        {
            /* Ilyenkor a szakaszok végpontjai felváltva kerülnek fel a vektori szorzat 0-ra vezető miatt, pl. (a,c),(d,b), vagyis amikor orientálva vannak a szakaszok nem kapunk eleget.
             * Ezért ha jól orientálunk (azaz a,b;c,d-ben a<=b<=c<=d az x vagy az y tengelyre) akkor a középső két pont a közös szakasz végpontjai. */
            Vect2 Min; // = min(a,c)
            Vect2 Max; // = max(b,d)
            if (s1.IsVertical(ref apx) == false) // then s2.IsVertical(apx) == false)  
            {
                s1 = OrientByX(s1);
                s2 = OrientByX(s2);
                /*check if szakaszok nincsenek szeparálva */
                if (s1.End.x < s2.Start.x || s2.End.x < s1.Start.x)
                {
                    return Intersection.None;
                }
                Min = (s1.Start.x < s2.Start.x) ? s1.Start : s2.Start;
                Max = (s1.End.x > s2.End.x) ? s1.End : s2.End;

            }
            else
            {
                s1 = OrientByY(s1);
                s2 = OrientByY(s2);
                if (s1.End.y < s2.Start.y || s2.End.y < s1.Start.y)
                {
                    return Intersection.None;
                }
                Min = (s1.Start.y < s2.Start.y) ? s1.Start : s2.Start;
                Max = (s1.End.y > s2.End.y) ? s1.End : s2.End;
            }
            var l = Vect2.SortOnLine(Min, Max, new Vect2[] { s1.Start, s1.End, s2.Start, s2.End });
            // When the middle two points coincide, the segments only touch at an end. This is
            // returned as a point on the common line.
            if (!apx.Equals(l[1], l[2]))
            {
                return Intersection.LineSegment(new LineSegment2(l[1], l[2]));
            }
            else
            {
                return Intersection.PointOnCommonLine(l[1]);

            }


        }

        /// <summary>
        /// This is the default distance tolerance for the Levi-style segment tests. It is far
        /// looser than ApproximateComparer.Default.
        /// </summary>
        public static readonly double SegmentIntersectionEps = 1E-2;
        public static ApproximateComparer SegmentIntersectionApx = new ApproximateComparer(IntersectionUtil.SegmentIntersectionEps);


        /// <summary>
        /// Finds intersection point of two segments with Leviated parametric line formulation.
        /// Derivation of this method was created and checked with MATHEMATICA software:
        /// https://www.wolframalpha.com/input/?x=23&y=19&i=Solve%5B(Determinant%5B%7B%7B%7Dboldx%20-%20boldx1%2C%20boldx2%20-%20boldx1%7D%2C%20%7Bboldx%20-%20boldx3%2C%20boldx4%20-%20boldx3%20%7D%7D%5D%20%3D%200%2C%20Determinant%5B%7B%7B%7Dboldx%20-%20boldx1%2C%20boldx2%20-%20boldx1%7D%2C%20%7Bboldx%20-%20boldx3%2C%20boldx4%20-%20boldx3%20%7D%7D%5D%20%3D%200%7D%2CInequalityTuples%5B%7B%7B%7D0%20%3C%3D%20boldx1%2B%20boldx%20(%20boldx2%20-%20boldx1%20)%20%3C%3D%201%2C%200%20%3C%3D%20boldx3%20%2B%20boldx3%20(%20boldx4%20-%20boldx3%20)%20%3C%3D%201%20%2C%200%20%3C%3D%20y1%2B%20y%20(%20y2-y1%20)%20%3C%3D1%2C%200%20%3C%3D%20y4%2B%20y%20(y4-y3)%20%3C%3D%201%20%7D%5D%5D(let's%20draw%20it)
        /// </summary>
        /// <param name="segment1"></param>
        /// <param name="segment2"></param>
        /// <returns></returns>
        public static Intersection IntersectByLevi(this LineSegment2 segment1, LineSegment2 segment2)
        {
            return IntersectByLevi(segment1, segment2, ref IntersectionUtil.SegmentIntersectionApx);
        }
        /// <summary>
        /// Finds intersection point of two segments with Leviated parametric line formulation.
        /// Derivation of this method was created and checked with MATHEMATICA software:
        /// https://www.wolframalpha.com/input/?x=23&y=19&i=Solve%5B(Determinant%5B%7B%7B%7Dboldx%20-%20boldx1%2C%20boldx2%20-%20boldx1%7D%2C%20%7Bboldx%20-%20boldx3%2C%20boldx4%20-%20boldx3%20%7D%7D%5D%20%3D%200%2C%20Determinant%5B%7B%7B%7Dboldx%20-%20boldx1%2C%20boldx2%20-%20boldx1%7D%2C%20%7Bboldx%20-%20boldx3%2C%20boldx4%20-%20boldx3%20%7D%7D%5D%20%3D%200%7D%2CInequalityTuples%5B%7B%7B%7D0%20%3C%3D%20boldx1%2B%20boldx%20(%20boldx2%20-%20boldx1%20)%20%3C%3D%201%2C%200%20%3C%3D%20boldx3%20%2B%20boldx3%20(%20boldx4%20-%20boldx3%20)%20%3C%3D%201%20%2C%200%20%3C%3D%20y1%2B%20y%20(%20y2-y1%20)%20%3C%3D1%2C%200%20%3C%3D%20y4%2B%20y%20(y4-y3)%20%3C%3D%201%20%7D%5D%5D(let's%20draw%20it)
        /// Approximation has been applied for that method, which compares the distances of lines and points.
        /// </summary>
        /// <param name="segment1"></param>
        /// <param name="segment2"></param>
        /// <param name="apx"></param>
        /// <returns></returns>

        public static Intersection IntersectByLevi(this LineSegment2 segment1, LineSegment2 segment2, ref ApproximateComparer apx)
        {
            // A segment of near-zero length is handled as a point, because S or R would be too
            // short to divide by.
            if (segment1.IsNullSegmentByDefaultApx)
                return PointAndSegment(segment1.Start, segment2, ref apx);
            if (segment2.IsNullSegmentByDefaultApx)
                return SegmentAndPoint(segment1, segment2.Start, ref apx);

            Vect2 P0 = segment1.Start;
            Vect2 P1 = segment1.End;
            Vect2 Q0 = segment2.Start;
            Vect2 Q1 = segment2.End;

            Vect2 S = P1 - P0;
            Vect2 R = Q1 - Q0;


            // Parallelism is tested with the default comparer, while the overlap is measured with
            // apx.
            if (S.IsParallelTo(R, ref ApproximateComparer.Default))
            {
                return ParallelSegments(segment1, segment2, S, ref apx);
            }


            Vect2 D = P0 - Q0;

            double l_S, l_R;

            /* if segments parameters lies in [0, X] then we decrease the approximation, a common 
             * problem which arise if we look for a light segment on a long line we have problems
             * with the epislons the more the line length changes the less the parametrical intersection param.
             * So those cases will be false for LevICrossParameter test */
            LWApproximateComparer apx_s = new LWApproximateComparer(System.Math.Max(1E-07, apx.Eps / S.Length));
            LWApproximateComparer apx_r = new LWApproximateComparer(System.Math.Max(1E-07, apx.Eps / R.Length));

            // When R.x is zero, the x equation D.x + lS·S.x = 0 fixes lS directly. S.x cannot also
            // be zero here, because the segments are not parallel.
            if (ApproximateComparer.Default.IsZero(R.x))
            {
                l_S = -D.x / S.x;
                if (IsOutOfBounds(l_S, ref apx_s))
                    return Intersection.None;

                l_R = (D.y + S.y * l_S) / R.y;

                if (IsOutOfBounds(l_R, ref apx_r))
                    return Intersection.None;

                return IntersectsInPoint(P0, S, l_S, l_R, ref apx_s, ref apx_r);


            }
            if (ApproximateComparer.Default.IsZero(R.y))
            {
                l_S = -D.y / S.y;

                if (IsOutOfBounds(l_S, ref apx_s))
                    return Intersection.None;

                l_R = (D.x + S.x * l_S) / R.x;

                if (IsOutOfBounds(l_R, ref apx_r))
                    return Intersection.None;
                return IntersectsInPoint(P0, S, l_S, l_R, ref apx_s, ref apx_r);

            }

            // This is the general case, solved by Cramer's rule on the x and y equations. R.x is
            // known to be non-zero here, so it is safe to divide by it for lR.
            var DetL_TheSolution = R.y * S.x - R.x * S.y;
            l_S = (R.x * D.y - R.y * D.x) / DetL_TheSolution;

            if (IsOutOfBounds(l_S, ref apx_s))
                return Intersection.None;

            l_R = (D.x + S.x * l_S) / R.x;

            if (IsOutOfBounds(l_R, ref apx_r))
                return Intersection.None;


            return IntersectsInPoint(P0, S, l_S, l_R, ref apx_s, ref apx_r);
        }
        /// <summary>
        /// Returns the intersection when one of the segments is a single point.
        /// </summary>
        /// <param name="singularPoint"></param>
        /// <param name="segment"></param>
        /// <param name="apx"></param>
        /// <returns></returns>
        private static Intersection PointAndSegment(Vect2 singularPoint, LineSegment2 segment, ref ApproximateComparer apx)
        {
            /* singular point & segment */

            /* segment contains that point within epsilon distance*/
            if (segment.ContainsPoint(singularPoint, apx.Eps))
            {
                // The flag names read from the first argument's side. In PointAndSegment the point
                // is the first segment, and in SegmentAndPoint it is the second.
                if (!apx.Equals(singularPoint, segment.Start) && !apx.Equals(singularPoint, segment.End))
                    return new Intersection(IntersectionType.Point, singularPoint, IntersectionInfo.EndPointOnInnerPoint);
                else
                    return new Intersection(IntersectionType.Point, singularPoint, IntersectionInfo.EndPointOnEndPoint);
            }
            else
                return Intersection.None;
        }
        /// <summary>
        /// Returns the intersection when one of the segments is a single point.
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="singularPoint"></param>
        /// <param name="apx"></param>
        /// <returns></returns>
        private static Intersection SegmentAndPoint(LineSegment2 segment, Vect2 singularPoint, ref ApproximateComparer apx)
        {
            /* singular point & segment */

            /* segment contains that point within epsilon distance*/
            if (segment.ContainsPoint(singularPoint, apx.Eps))
            {
                if (!apx.Equals(singularPoint, segment.Start) && !apx.Equals(singularPoint, segment.End))
                    return new Intersection(IntersectionType.Point, singularPoint, IntersectionInfo.InnerPointOnEndPoint);
                else
                    return new Intersection(IntersectionType.Point, singularPoint, IntersectionInfo.EndPointOnEndPoint);
            }
            else
                return Intersection.None;
        }
        /// <summary>
        /// If the input segments are parallel then this method computes their intersection.
        /// </summary>
        /// <param name="segment1"></param>
        /// <param name="segment2"></param>
        /// <param name="commonDir"></param>
        /// <param name="apx"></param>
        /// <returns></returns>
        private static Intersection ParallelSegments(LineSegment2 segment1, LineSegment2 segment2, Vect2 commonDir, ref ApproximateComparer apx)
        {
            // Parallel segments overlap only if they lie on one line. Testing segment2.Start
            // against segment1's line is enough, since the two are parallel.
            if (segment1.Line.CurveContainsPoint(segment2.Start, ref apx))
            {
                /* segment 2 starts in line of segment1 */
                Axis majorAxis = commonDir.MajorAxis;
                bool segment_1_switch_ends;
                var I1 = segment1.IntervalOnAxis(majorAxis, out segment_1_switch_ends);
                var I2 = segment2.IntervalOnAxis(majorAxis);
                var intersectionI = Interval.Intersect(I1, I2, ref ApproximateComparer.Default);
                if (intersectionI.IsEmpty())
                    return new Intersection(IntersectionType.None, null, IntersectionInfo.CommonLine);
                else
                {
                    // IntervalOnAxis reports whether segment1 was reversed to make its interval
                    // increase. The base point must be the end with the smaller coordinate.
                    var startPoint = (segment_1_switch_ends) ? segment1.End : segment1.Start;
                    var startCoord = startPoint.GetCoord(majorAxis);
                    // The direction is scaled so that its major-axis coordinate is 1. A difference
                    // in that coordinate then becomes a step along the line. Example: commonDir
                    // (4,2) on x becomes (1,0.5), and moving 2 in x moves 1 in y.
                    var scaledCommonDir = commonDir / commonDir.GetCoord(majorAxis);

                    if (intersectionI.IsZeroInterval(ref apx))
                    {
                        var p = intersectionI.Min - startCoord;
                        var ip = startPoint + scaledCommonDir * p;
                        return new Intersection(IntersectionType.Point, ip, IntersectionInfo.EndPointOnEndPoint | IntersectionInfo.CommonLine);
                    }
                    else
                    {
                        var Pmin = intersectionI.Min - startCoord;
                        var Pmax = intersectionI.Max - startCoord;
                        var ipMin = startPoint + Pmin * scaledCommonDir;
                        var ipMax = startPoint + Pmax * scaledCommonDir;
                        return new Intersection(IntersectionType.LineSegment, (new LineSegment2(ipMin, ipMax)), IntersectionInfo.CommonLine);
                    }
                }
            }
            else
                return Intersection.None;
        }
        /// <summary>
        /// Computes the final value of intersections of two segments with the leviated parametrical line model.
        /// </summary>
        /// <param name="P"></param>
        /// <param name="Dir"></param>
        /// <param name="r"></param>
        /// <param name="t"></param>
        /// <param name="apxR"></param>
        /// <param name="apxT"></param>
        /// <returns></returns>
        private static Intersection IntersectsInPoint(Vect2 P, Vect2 Dir, double r, double t, ref LWApproximateComparer apxR, ref LWApproximateComparer apxT)
        {
            // r and t are segment parameters. A value of 0 or 1 (within tolerance) marks an
            // endpoint, and that drives the EndPoint/InnerPoint flags.
            Vect2 IP = P + r * Dir;

            if (IsOnBounds(r, ref apxR))
            {
                if (IsOnBounds(t, ref apxT))
                    return new Intersection(IntersectionType.Point, IP, IntersectionInfo.EndPointOnEndPoint);
                else
                    return new Intersection(IntersectionType.Point, IP, IntersectionInfo.EndPointOnInnerPoint);

            }
            else
                if (IsOnBounds(t, ref apxT))
                return new Intersection(IntersectionType.Point, IP, IntersectionInfo.InnerPointOnEndPoint);
            return new Intersection(IntersectionType.Point, IP);
        }


        /// <summary>
        /// Finds intersection point of a two 3D segments with Leviated parametric line formulation.
        /// Derivation of this method was created and checked with MATHEMATICA software:
        /// https://www.wolframalpha.com/input/?x=23&y=19&i=Solve%5B(Determinant%5B%7B%7B%7Dboldx%20-%20boldx1%2C%20boldx2%20-%20boldx1%7D%2C%20%7Bboldx%20-%20boldx3%2C%20boldx4%20-%20boldx3%20%7D%7D%5D%20%3D%200%2C%20Determinant%5B%7B%7B%7Dboldx%20-%20boldx1%2C%20boldx2%20-%20boldx1%7D%2C%20%7Bboldx%20-%20boldx3%2C%20boldx4%20-%20boldx3%20%7D%7D%5D%20%3D%200%7D%2CInequalityTuples%5B%7B%7B%7D0%20%3C%3D%20boldx1%2B%20boldx%20(%20boldx2%20-%20boldx1%20)%20%3C%3D%201%2C%200%20%3C%3D%20boldx3%20%2B%20boldx3%20(%20boldx4%20-%20boldx3%20)%20%3C%3D%201%20%2C%200%20%3C%3D%20y1%2B%20y%20(%20y2-y1%20)%20%3C%3D1%2C%200%20%3C%3D%20y4%2B%20y%20(y4-y3)%20%3C%3D%201%20%7D%5D%5D(let's%20draw%20it)
        /// </summary>
        /// <param name="segment1"></param>
        /// <param name="segment2"></param>
        /// <returns></returns>
        public static Intersection Intersect(this LineSegment3 segment1, LineSegment3 segment2)
        {
            return Intersect(segment1, segment2, ref IntersectionUtil.SegmentIntersectionApx);
        }
        /// <summary>
        /// Finds intersection point of a two 3D segments with Leviated parametric line formulation.
        /// Derivation of this method was created and checked with MATHEMATICA software:
        /// https://www.wolframalpha.com/input/?x=23&y=19&i=Solve%5B(Determinant%5B%7B%7B%7Dboldx%20-%20boldx1%2C%20boldx2%20-%20boldx1%7D%2C%20%7Bboldx%20-%20boldx3%2C%20boldx4%20-%20boldx3%20%7D%7D%5D%20%3D%200%2C%20Determinant%5B%7B%7B%7Dboldx%20-%20boldx1%2C%20boldx2%20-%20boldx1%7D%2C%20%7Bboldx%20-%20boldx3%2C%20boldx4%20-%20boldx3%20%7D%7D%5D%20%3D%200%7D%2CInequalityTuples%5B%7B%7B%7D0%20%3C%3D%20boldx1%2B%20boldx%20(%20boldx2%20-%20boldx1%20)%20%3C%3D%201%2C%200%20%3C%3D%20boldx3%20%2B%20boldx3%20(%20boldx4%20-%20boldx3%20)%20%3C%3D%201%20%2C%200%20%3C%3D%20y1%2B%20y%20(%20y2-y1%20)%20%3C%3D1%2C%200%20%3C%3D%20y4%2B%20y%20(y4-y3)%20%3C%3D%201%20%7D%5D%5D(let's%20draw%20it)
        /// Approximation has been applied for that method, which compares the distances of lines and points.
        /// </summary>
        /// <param name="segment1"></param>
        /// <param name="segment2"></param>
        /// <param name="apx"></param>
        /// <returns></returns>
        public static Intersection Intersect(this LineSegment3 segment1, LineSegment3 segment2, ref ApproximateComparer apx)
        {
            if (segment1.IsNullSegment)
                return PointAndSegment(segment1.Start, segment2, ref apx);
            if (segment2.IsNullSegment)
                return SegmentAndPoint(segment1, segment2.Start, ref apx);

            Vect3 P0 = segment1.Start;
            Vect3 P1 = segment1.End;
            Vect3 Q0 = segment2.Start;
            Vect3 Q1 = segment2.End;

            Vect3 S = P1 - P0;
            Vect3 R = Q1 - Q0;


            if (S.IsParallelTo(R, ref apx))
            {
                return ParallelSegments(segment1, segment2, S, ref apx);
            }


            Vect3 D = P0 - Q0;

            double lS, lR;

            /* if segments parameters lies in [0, X] then we decrease the approximation, a common 
             * problem which arise if we look for a light segment on a long line we have problems
             * with the epislons the more the line length changes the less the parametrical intersection param.
             * So those cases will be false for LevICrossParameter test
             */
            LWApproximateComparer apx_s = new LWApproximateComparer(System.Math.Max(1E-07, apx.Eps / S.Length));
            LWApproximateComparer apx_r = new LWApproximateComparer(System.Math.Max(1E-07, apx.Eps / R.Length));

            // A zero R.x with a zero S.x leaves the x equation as D.x = 0. If that fails, the
            // segments are in different x planes. If it holds, the method falls through to the
            // other axes.
            if (ApproximateComparer.Default.IsZero(R.x))
            {
                if (ApproximateComparer.Default.IsZero(S.x))
                {
                    /* both lines parallel with that eveR.x */
                    if (!apx.IsZero(D.x))
                        return Intersection.None;
                }
                else /* S.x != 0.0*/
                {
                    lS = -D.x / S.x;
                    if (IsOutOfBounds(lS, ref apx_s))
                        return Intersection.None;


                    if (ApproximateComparer.Default.IsZero(R.y))
                    {
                        // we have a plane where mag(S) contains both x and y
                        lR = (D.z + S.z * lS) / R.z;
                        /* for them the condition comes from the k vector coord*/
                        if (!apx.Equals(R.y * lR, D.y + S.y * lS) || IsOutOfBounds(lR,ref apx_r))
                            return Intersection.None;

                    }
                    else // R.y != 0.0
                    {
                        // The larger of R.y and R.z is used as the divisor for lR to limit
                        // rounding. The other component is then checked for consistency.
                        if (System.Math.Abs(R.z) > System.Math.Abs(R.y))
                        {
                            lR = (D.z + S.z * lS) / R.z;
                            if (!apx.Equals(R.y * lR, D.y + S.y * lS) || IsOutOfBounds(lR, ref apx_r))
                                return Intersection.None;

                        }
                        else // mag(R.y) > mag(R.z)
                        {
                            lR = (D.y + S.y * lS) / R.y;

                            /* cond. comes from k vector component.*/
                            if (!apx.Equals(R.z * lR, D.z + S.z * lS) || IsOutOfBounds(lR, ref apx_r))
                                return Intersection.None;
                        }
                    }

                    return IntersectsInPoint(P0, S, lS, lR, ref apx_s, ref apx_r);

                }
            }

            if (ApproximateComparer.Default.IsZero(R.y))
            {
                if (ApproximateComparer.Default.IsZero(S.y))
                {
                    /* both lines parallel with that eveR.y */
                    if (!apx.IsZero(D.y))
                        return Intersection.None;
                }
                else /* S.y != 0.0*/
                {
                    lS = -D.y / S.y;
                    if (IsOutOfBounds(lS, ref apx_s))
                        return Intersection.None;

                    if (ApproximateComparer.Default.IsZero(R.x))
                    {
                        // we have a plane where mag(S) contains both x and y
                        lR = (D.z + S.z * lS) / R.z;
                        /* for them the condition comes from the k vector coord*/
                        if (!apx.Equals(R.x * lR, D.x + S.x * lS) || IsOutOfBounds(lR, ref apx_r))
                            return Intersection.None;
                    }

                    else
                        if (System.Math.Abs(R.z) > System.Math.Abs(R.x))
                    {
                        lR = (D.z + S.z * lS) / R.z;
                        if (!apx.Equals(R.x * lR, D.x + S.x * lS) || IsOutOfBounds(lR, ref apx_r))
                            return Intersection.None;
                    }
                    else // mag(R.x) > mag(R.z)
                    {
                        lR = (D.x + S.x * lS) / R.x;
                        /* cond. comes from k vector component.*/
                        if (!apx.Equals(R.z * lR, D.z + S.z * lS) || IsOutOfBounds(lR, ref apx_r))
                            return Intersection.None;
                    }

                    return IntersectsInPoint(P0, S, lS, lR, ref apx_s, ref apx_r);
                }
            }

            if (ApproximateComparer.Default.IsZero(R.z))
            {
                if (ApproximateComparer.Default.IsZero(S.z))
                {
                    /* both lines parallel with that eveR.x */
                    if (!apx.IsZero(D.z))
                        return Intersection.None;
                }
                else /* S.z != 0.0*/
                {
                    lS = -D.z / S.z;
                    if (IsOutOfBounds(lS, ref apx_s))
                        return Intersection.None;


                    if (ApproximateComparer.Default.IsZero(R.x))
                    {
                        // we have a plane where mag(S) contains both x and y
                        lR = (D.y + S.y * lS) / R.y;
                        /* for them the condition comes from the k vector coord*/
                        if (!apx.Equals(R.x * lR, D.x + S.x * lS) || IsOutOfBounds(lR, ref apx_r))
                            return Intersection.None;

                    }

                    else  if (System.Math.Abs(R.y) > System.Math.Abs(R.x))
                        // mag(R.y) > mag(R.x)
                    {
                        // R.y is dominant
                        lR = (D.y + S.y * lS) / R.y;
                        if (!apx.Equals(R.x * lR, D.x + S.x * lS) || IsOutOfBounds(lR, ref apx_r))
                            return Intersection.None;
                    } // mag(R.x) > mag(R.y)
                    else
                    {

                        lR = (D.x + S.x * lS) / R.x;
                        /* cond. comes from k vector component.*/
                        if (!apx.Equals(R.y * lR, D.y + S.y * lS) || IsOutOfBounds(lR, ref apx_r))
                            return Intersection.None;
                    }
                    return IntersectsInPoint(P0, S, lS, lR, ref apx_s, ref apx_r);
                }
            }

            // From here on exactly one component of R may still be zero. The two components that
            // remain non-zero give lS by Cramer's rule, and lR comes from one of them.
            if (ApproximateComparer.Default.IsZero(R.x))
            {
                var DetL_TheSolution1 = R.y * S.z - R.z * S.y;

                lS = (R.z * D.y - R.y * D.z) / DetL_TheSolution1;

                if (IsOutOfBounds(lS, ref apx_s))
                    return Intersection.None;

                lR = (D.y + S.y * lS) / R.y;

                if (IsOutOfBounds(lR, ref apx_r))
                    return Intersection.None;

                return IntersectsInPoint(P0, S, lS, lR, ref apx_s, ref apx_r);
            }

            if (ApproximateComparer.Default.IsZero(R.y))
            {
                var DetL_TheSolution2 = R.x * S.z - R.z * S.x;

                lS = (R.z * D.x - R.x * D.z) / DetL_TheSolution2;

                if (IsOutOfBounds(lS, ref apx_s))
                    return Intersection.None;

                lR = (D.x + S.x * lS) / R.x;

                if (IsOutOfBounds(lR, ref apx_r))
                    return Intersection.None;

                return IntersectsInPoint(P0, S, lS, lR, ref apx_s, ref apx_r);
            }

            if (ApproximateComparer.Default.IsZero(R.z))
            {
                var DetL_TheSolution3 = R.y * S.x - R.x * S.y;

                lS = (R.x * D.y - R.y * D.x) / DetL_TheSolution3;

                if (IsOutOfBounds(lS, ref apx_s))
                    return Intersection.None;

                lR = (D.x + S.x * lS) / R.x;

                if (IsOutOfBounds(lR, ref apx_r))
                    return Intersection.None;

                return IntersectsInPoint(P0, S, lS, lR, ref apx_s, ref apx_r);
            }

            // When the xy determinant vanishes, lS is taken from the xz pair instead, and the y
            // component becomes the consistency check.
            var DetL_Solution = R.y * S.x - R.x * S.y;
            if (ApproximateComparer.Default.IsZero(DetL_Solution))
            {
                DetL_Solution = R.z * S.x - R.x * S.z;
                lS = (R.x * D.z - R.z * D.x) / DetL_Solution;

                if (IsOutOfBounds(lS, ref apx_s))
                    return Intersection.None;

                lR = (D.x + S.x * lS) / R.x;

                if (!apx.Equals(R.y * lR, D.y + S.y * lS) || IsOutOfBounds(lR, ref apx_r))
                    return Intersection.None;

                return IntersectsInPoint(P0, S, lS, lR, ref apx_s, ref apx_r);
            }

            lS = (R.x * D.y - R.y * D.x) / DetL_Solution;

            if (IsOutOfBounds(lS, ref apx_s))
                return Intersection.None;

            lR = (D.x + S.x * lS) / R.x;

            // The z component is not used to solve, so it is checked here to reject skew lines.
            if (!apx.Equals(R.z * lR, D.z + S.z * lS) || IsOutOfBounds(lR, ref apx_r))
                return Intersection.None;


            return IntersectsInPoint(P0, S, lS, lR, ref apx_s, ref apx_r);

        }
        /// <summary>
        /// The bounds test is tolerant, so a parameter just outside [0,1] by less than the scaled
        /// eps still counts as on the segment.
        /// </summary>
        private static bool IsOutOfBounds(this double parameter, ref LWApproximateComparer apx)
        {
            return apx.IsLess(parameter, 0.0) || apx.IsGreater(parameter, 1.0);
        }
        private static bool IsOnBounds(this double parameter, ref LWApproximateComparer apx)
        {
            return apx.IsZero(parameter) || apx.Equals(1, parameter);
        }
        /// <summary>
        /// Returns the intersection when one of the segments is a single point.
        /// </summary>
        /// <param name="singularPoint"></param>
        /// <param name="segment"></param>
        /// <param name="apx"></param>
        /// <returns></returns>
        private static Intersection PointAndSegment(Vect3 singularPoint, LineSegment3 segment, ref ApproximateComparer apx)
        {
            /* singular point & segment */

            /* segment contains that point within epsilon distance*/
            if (segment.ContainsPoint(singularPoint, ref apx))
            {
                if (!apx.Equals(singularPoint, segment.Start) && !apx.Equals(singularPoint, segment.End))
                    return new Intersection(IntersectionType.Point, singularPoint, IntersectionInfo.EndPointOnInnerPoint);
                else
                    return new Intersection(IntersectionType.Point, singularPoint, IntersectionInfo.EndPointOnEndPoint);
            }
            else
                return Intersection.None;
        }
        /// <summary>
        /// Returns the intersection when one of the segments is a single point.
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="singularPoint"></param>
        /// <param name="apx"></param>
        /// <returns></returns>
        private static Intersection SegmentAndPoint(LineSegment3 segment, Vect3 singularPoint, ref ApproximateComparer apx)
        {
            /* singular point & segment */

            /* segment contains that point within epsilon distance*/
            if (segment.ContainsPoint(singularPoint, ref apx))
            {
                if (!apx.Equals(singularPoint, segment.Start) && !apx.Equals(singularPoint, segment.End))
                    return new Intersection(IntersectionType.Point, singularPoint, IntersectionInfo.InnerPointOnEndPoint);
                else
                    return new Intersection(IntersectionType.Point, singularPoint, IntersectionInfo.EndPointOnEndPoint);
            }
            else
                return Intersection.None;
        }
        /// <summary>
        /// If the input segments are parallel then this method computes their intersection.
        /// </summary>
        /// <param name="segment1"></param>
        /// <param name="segment2"></param>
        /// <param name="commonDir"></param>
        /// <param name="apx"></param>
        /// <returns></returns>
        private static Intersection ParallelSegments(LineSegment3 segment1, LineSegment3 segment2, Vect3 commonDir, ref ApproximateComparer apx)
        {
            if (segment1.Line.ContainsPoint(segment2.Start, ref apx))
            {
                /* segment 2 starts in line of segment1 */
                Axis majorAxis = commonDir.MajorAxis;
                bool segment_1_switch_ends;
                var I1 = segment1.IntervalOnAxis(majorAxis, out segment_1_switch_ends);
                var I2 = segment2.IntervalOnAxis(majorAxis);
                var intersectionI = Interval.Intersect(I1, I2, ref ApproximateComparer.Default);
                if (intersectionI.IsEmpty())
                    return new Intersection(IntersectionType.None, null, IntersectionInfo.CommonLine);
                else
                {
                    var startPoint = (segment_1_switch_ends) ? segment1.End : segment1.Start;
                    var startCoord = startPoint.GetCoord(majorAxis);
                    var scaledCommonDir = commonDir / commonDir.GetCoord(majorAxis);

                    if (intersectionI.IsZeroInterval(ref apx))
                    {
                        var p = intersectionI.Min - startCoord;
                        var ip = startPoint + scaledCommonDir * p;
                        return new Intersection(IntersectionType.Point, ip, IntersectionInfo.EndPointOnEndPoint | IntersectionInfo.CommonLine);
                    }
                    else
                    {
                        var Pmin = intersectionI.Min - startCoord;
                        var Pmax = intersectionI.Max - startCoord;
                        var ipMin = startPoint + Pmin * scaledCommonDir;
                        var ipMax = startPoint + Pmax * scaledCommonDir;
                        return new Intersection(IntersectionType.LineSegment, (new LineSegment3(ipMin, ipMax)), IntersectionInfo.CommonLine);
                    }
                }
            }
            else
                return Intersection.None;
        }
        /// <summary>
        /// Computes the final value of intersections of two segments with the leviated parametrical line model.
        /// </summary>
        /// <param name="P"></param>
        /// <param name="Dir"></param>
        /// <param name="r"></param>
        /// <param name="t"></param>
        /// <param name="apxR"></param>
        /// <param name="apxT"></param>
        /// <returns></returns>
        private static Intersection IntersectsInPoint(Vect3 P, Vect3 Dir, double r, double t, ref LWApproximateComparer apxR, ref LWApproximateComparer apxT)
        {
            Vect3 IP = P + r * Dir;

            if (IsOnBounds(r, ref apxR))
            {

                if (IsOnBounds(t, ref apxT))
                    return new Intersection(IntersectionType.Point, IP, IntersectionInfo.EndPointOnEndPoint);
                else
                    return new Intersection(IntersectionType.Point, IP, IntersectionInfo.EndPointOnInnerPoint);

            }

            if (IsOnBounds(t, ref apxT))
                return new Intersection(IntersectionType.Point, IP, IntersectionInfo.InnerPointOnEndPoint);
            return new Intersection(IntersectionType.Point, IP);
        }

        /// <summary>
        /// Finds the intersection of a plane and a line segment.
        /// </summary>
        /// <param name="plane"></param>
        /// <param name="lineSegment"></param>
        /// <returns>PointType if plane and line intersect in a point. NoneType, if plane and line don't intersect in a point. SegmentType, if line lies on the plane. In this case the intersection is the line segment itself.</returns>
        public static Intersection Intersect(Plane3 plane, LineSegment3 lineSegment)
        {
            return Intersect(plane, lineSegment.Start, lineSegment.End);
        }
        /// <summary>
        /// Finds the intersection of a plane and a line segment.
        /// </summary>
        /// <param name="lineSegment"></param>
        /// <param name="plane"></param>
        /// <returns>PointType if plane and line intersect in a point. NoneType, if plane and line don't intersect in a point. SegmentType, if line lies on the plane. In this case the intersection is the line segment itself.</returns>
        public static Intersection Intersect(LineSegment3 lineSegment, Plane3 plane)
        {
            return Intersect(plane, lineSegment);
        }
        /// <summary>
        /// Finds the intersection of a plane and an edge.
        /// </summary>
        /// <param name="edge"></param>
        /// <param name="plane"></param>
        public static Intersection Intersect(Plane3 plane, IEdge3 edge)
        {
            return Intersect(plane, edge.StartVertex.Coords, edge.EndVertex.Coords);
        }
        /// <summary>
        /// Finds the intersection of a plane and a line segment given with its start and end coordinates.
        /// </summary>
        /// <param name="plane"></param>
        /// <param name="pStart"></param>
        /// <param name="pEnd"></param>
        public static Intersection Intersect(Plane3 plane, Vect3 pStart, Vect3 pEnd)
        {
            Vect3 lnormal = pEnd - pStart;
            Vect3 L0mP1 = pStart - plane.NearestPointToOrigo;
            double normalDotL = plane.Normal * lnormal;
            double normalDotL0mP1 = -plane.Normal * L0mP1;
            if (ApproximateComparer.Default.IsZero(normalDotL))
            {
                // For a segment parallel to the plane, only an exact zero distance counts as lying
                // in the plane. This check does not use the comparer.
                if (normalDotL0mP1 != 0)
                {
                    return Intersection.None;
                }
                return Intersection.LineSegment(new LineSegment3(pStart, pEnd));
            }
            double t = normalDotL0mP1 / normalDotL;
            if (ApproximateComparer.Default.IsNegative(t) || ApproximateComparer.Default.IsGreater(t, 1))
            {
                return Intersection.None;
            }

            return Intersection.Point(pStart + t * lnormal);
        }
        /// <summary>
        /// Finds the intersection of a plane and a ray.
        /// </summary>
        /// <param name="plane"></param>
        /// <param name="pRay"></param>
        public static Intersection Intersect(Plane3 plane, Ray3 pRay)
        {
            return Intersect(plane, pRay, ref ApproximateComparer.Default);
        }
        /// <summary>
        /// Finds the intersection of a plane and a ray.
        /// </summary>
        /// <param name="plane"></param>
        /// <param name="pRay"></param>
        /// <param name="apx"></param>
        public static Intersection Intersect(Plane3 plane, Ray3 pRay, ref ApproximateComparer apx)
        {
            Vect3 lnormal = pRay.Direction;
            Vect3 L0mP1 = pRay.Start - plane.NearestPointToOrigo;
            double denom = plane.Normal * lnormal;
            double num = -plane.Normal * L0mP1;
            if (apx.IsZero(denom))
            {
                if (num != 0)
                {
                    return Intersection.None;
                }
                return Intersection.Ray(pRay);
            }
            double t = num / denom;
            // A ray accepts any t ≥ 0, within tolerance. There is no upper bound.
            if (apx.IsNegative(t))
            {
                return Intersection.None;
            }
            return Intersection.Point(pRay.Start + t * lnormal);
        }
        /// <summary>
        /// Finds the intersection of a plane and a ray.
        /// </summary>
        /// <param name="pRay"></param>
        /// <param name="plane"></param>
        public static Intersection Intersect(Ray3 pRay, Plane3 plane)
        {
            return Intersect(plane, pRay, ref ApproximateComparer.Default);
        }
        /// <summary>
        /// Finds the intersection of a plane and a ray.
        /// </summary>
        /// <param name="pRay"></param>
        /// <param name="plane"></param>
        /// <param name="apx"></param>
        public static Intersection Intersect(Ray3 pRay, Plane3 plane, ref ApproximateComparer apx)
        {
            return Intersect(plane, pRay, ref apx);
        }
        /// <summary>
        /// Finds the intersection of a plane and an line.
        /// </summary>
        /// <param name="plane"></param>
        /// <param name="line"></param>
        public static Intersection Intersect(Plane3 plane, Line3 line)
        {
            Vect3 lnormal = line.DirectionVector;
            Vect3 L0mP1 = line.PointOnLine - plane.NearestPointToOrigo;
            double normalDotL = plane.Normal * lnormal;
            double normalDotL0mP1 = -plane.Normal * L0mP1;
            if (ApproximateComparer.Default.IsZero(normalDotL))
            {
                if (normalDotL0mP1 != 0)
                {
                    return Intersection.None;
                }
                return Intersection.Line(line);
            }
            double t = normalDotL0mP1 / normalDotL;

            // An infinite line has no bound on t, so any non-parallel line hits the plane.
            return Intersection.Point(line.PointOnLine + t * lnormal);
        }
        /// <summary>
        /// Finds the intersection of a plane and an line.
        /// </summary>
        /// <param name="line"></param>
        /// <param name="plane"></param>
        public static Intersection Intersect(Line3 line, Plane3 plane)
        {
            return Intersect(plane, line);
        }
        /// <summary>
        /// Finds the intersection of two planes.
        /// </summary>
        /// <param name="plane1"></param>
        /// <param name="plane2"></param>
        public static Intersection Intersect(Plane3 plane1, Plane3 plane2)
        {
            double n1n2 = plane1.Normal * plane2.Normal;
            double d1 = -plane1.D;
            double d2 = -plane2.D;
            double div = 1 - n1n2 * n1n2;
            // A zero div means the planes are parallel. Only planes that also match return a Plane
            // result; otherwise the result is None.
            if (ApproximateComparer.Default.IsZero(div))
            {
                if (plane1.ApproximateEquals(plane2))
                {
                    return Intersection.Plane(new Plane3(plane1));
                }
                return Intersection.None;
            }
            double c1 = (d1 - d2 * n1n2) / div;
            double c2 = (d2 - d1 * n1n2) / div;
            Vect3 A = c1 * plane1.Normal + c2 * plane2.Normal;
            Vect3 v = Vect3.Cross(ref plane1.Normal, ref plane2.Normal);
            return Intersection.Line(new Line3(A, v));
        }
        /// <summary>
        /// Finds Intersection of a Ray and a line segment. If intersections are infinite in count then
        /// Intersection.LineSegment is going to accured. Use with caution. If the intersection is a
        /// Point that belongs to both ray and segment, the the Point Is returned. In other cases
        /// if the result is exactly one point then it is possible that the result will be LineSegment
        /// type which is degenerated with that point. (because of restrictions in  ApproximateComparer)
        /// </summary>
        /// <param name="pRay"></param>
        /// <param name="pSegment"></param>
        /// <param name="apx"></param>
        public static Intersection Intersect(Ray2 pRay, LineSegment2 pSegment, ref ApproximateComparer apx)
        {
            var ci = Intersect(new Line2((LineSegment2)pRay), pSegment, ref apx);
            if (ci != IntersectionType.Point)
            {
                return ci;
            }
            if (ToRay(ci.GetVect2(), pRay))
            {
                return ci;
            }
            return Intersection.None;
        }
        /// <summary>
        /// Metszéspont-keresés ray és kör között.
        /// </summary>
        /// <returns></returns>
        public static Intersection Intersect(Ray2 ray, Circle circle)
        {
            return EvalRayIsec(Intersect(new Line2((LineSegment2)ray), circle), ray);
        }
        /// <summary>
        /// Metszéspont-keresés kör és ray között.
        /// </summary>
        /// <returns></returns>
        public static Intersection Intersect(Circle circle, Ray2 ray)
        {
            return Intersect(ray, circle);
        }
        /// <summary>
        /// Metszéspont-keresés ray és ív között.
        /// </summary>
        /// <returns></returns>
        public static Intersection Intersect(Ray2 ray, Arc arc)
        {
            return EvalRayIsec(Intersect(new Line2((LineSegment2)ray), arc), ray);
        }
        /// <summary>
        /// Metszéspont-keresés ív és ray között.
        /// </summary>
        /// <returns></returns>
        public static Intersection Intersect(Arc arc, Ray2 ray)
        {
            return Intersect(ray, arc);
        }
        /// <summary>
        /// Körök és rayek metszéspontja után a metszéspontkapásakor kiszűrjük azokat amelyek
        /// nem ráynek felelnek meg.
        /// </summary>
        private static Intersection EvalRayIsec(Intersection ci, Ray2 ray)
        {
            if (ci == IntersectionType.Point)
            {
                if (ToRay(ci.GetVect2(), ray))
                {
                    return ci;
                }
                return Intersection.None;
            }
            else if (ci == IntersectionType.LineSegment)
            {
                LineSegment2 seg = ci.GetLineSegment2();
                bool start_in_ray = ToRay(seg.Start, ray);
                bool end_in_ray = ToRay(seg.End, ray);
                if (start_in_ray)
                {
                    if (!end_in_ray)
                    {
                        return Intersection.Point(seg.Start);
                    }
                    return ci;
                }
                else if (end_in_ray)
                {
                    return Intersection.Point(seg.End);
                }
            }
            return Intersection.None;
        }
        /// <summary>
        /// Evaulates if an intersection point is located a start ST, dir vector Dir ray
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="ray"></param>
        /// <returns></returns>
        private static bool ToRay(Vect2 ip, Ray2 ray)
        {
            Vect2 Dir = ray.DirectionVector;
            Vect2 IPT = ip - ray.Start;
            Dir.NormalizeInplace();
            IPT.Normalize();
            return Dir.ApproximateEquals(ref IPT);
        }
        /// <summary>
        /// metszéspontkeresés ray és egyenes között.
        /// </summary>
        /// <returns></returns>
        public static Intersection Intersect(Ray2 ray, Line2 line)
        {
            return Intersect(ray, line, ref ApproximateComparer.Default);
        }
        /// <summary>
        /// metszéspontkeresés ray és egyenes között.
        /// </summary>
        /// <returns></returns>
        public static Intersection Intersect(Ray2 ray, Line2 line, ref ApproximateComparer apx)
        {
            // A ray whose start lies on the line returns only its start, even when the whole ray
            // lies along the line.
            if (line.CurveContainsPoint(ray.Start, ref apx))
            {
                return new Intersection(IntersectionType.Point, ray.Start);
            }
            Intersection ci = Intersect(new Line2((LineSegment2)ray), line, ref apx);
            if (ci != IntersectionType.Point)
            {
                return ci;
            }
            Vect2 ip = ci.GetVect2();
            Vect2 v1 = ray.End - ray.Start;
            Vect2 v2 = ip - ray.Start;
            v1.NormalizeInplace();
            v2.Normalize();
            // A positive dot product means the crossing lies ahead of the start, not behind it.
            if (Vect2.Dot(v1, v2) > 0)
            {
                return ci;
            }
            return Intersection.None;
        }
        /// <summary>
        /// Only the first contour edge that meets the segment is returned, in ContourLines order.
        /// Later crossings are not reported.
        /// </summary>
        public static Intersection Intersect(SimplePolygon2 pPolygon, LineSegment2 pSegment)
        {
            foreach (LineSegment2 ls in pPolygon.ContourLines)
            {
                Intersection i = Intersect(pSegment, ls);
                if (i.IntersectionType != IntersectionType.None)
                    return i;
            }
            return Intersection.None;
        }
        public static Intersection Intersect(LineSegment2 pSegment, SimplePolygon2 pPolygon)
        {
            return Intersect(pPolygon, pSegment);
        }
        [Obsolete("SimplePolygon3 is full of mathematical errors. If you just want a planar 3D polygon, use PlanarSimplePolygon3 instead!")]
        public static Intersection Intersect(SimplePolygon3 pPolygon, LineSegment3 pSegment)
        {
            // This method uses the same plane-frame approach as the PlanarSimplePolygon3 overload,
            // but works through the polygon's own Transformation pair.
            LineSegment3 ls =  new LineSegment3(Vect3.Transform(pSegment.Start, pPolygon.InverseTransformation), Vect3.Transform(pSegment.End, pPolygon.InverseTransformation));

            if (ls.End.z * ls.Start.z > 0)
                return Intersection.None;
            // Exact z equality marks a segment parallel to the plane.
            if (ls.End.z == ls.Start.z)
                if (ApproximateComparer.Default.IsZero(ls.Start.z))
                {
                    var pl2_intersect = Intersect(pPolygon.Polygon2, new LineSegment2(ls.Start.XY, ls.End.XY));
                    if (pl2_intersect.IntersectionType != IntersectionType.None)
                        if (pl2_intersect.IntersectionType == IntersectionType.Point)
                            return new Intersection(IntersectionType.Point, Vect3.Transform(new Vect3(pl2_intersect.GetVect2(), 0), pPolygon.Transformation));
                        else return pl2_intersect;
                }
                else
                    return Intersection.None;

            /* general case*/
            double t = -ls.Start.z / (ls.End.z - ls.Start.z);
            Vect3 ip = ls.Start + ls.DirectionVector * t;

            if (!pPolygon.Polygon2.ContainsPoint(ip.XY))
                return Intersection.None;
            return new Intersection(IntersectionType.Point, Vect3.Transform(ip, pPolygon.Transformation));
        }
        [Obsolete("SimplePolygon3 is full of mathematical errors. If you just want a planar 3D polygon, use PlanarSimplePolygon3 instead!")]
        public static Intersection Intersect(LineSegment3 pSegment, SimplePolygon3 pPolygon)
        { return Intersect(pPolygon, pSegment); }

        /// <summary>
        /// Ray és egy gömb metszéspontját adja meg. PointType vagy none visszatérés lehetséges.
        /// </summary>
        /// <param name="ray"></param>
        /// <param name="sphere"></param>
        /// <returns></returns>
        public static Intersection Intersect(Ray3 ray, Sphere sphere)
        {
            /* Transforms the model to use relative coordinates.*/
            ray.Start -= sphere.Center;
            /* Computing the multipliers of the quadric equation*/
            double l = Vect3.Dot(ref ray.Direction, ref ray.Direction);
            double p = 2 * Vect3.Dot(ref ray.Direction, ref ray.Start);
            double c = Vect3.Dot(ref ray.Start, ref ray.Start) - sphere.Radius * sphere.Radius;
            /* Checking if a solution exists. */
            double s = p * p - 4 * l * c;
            if (s < 0)
                return Intersection.None;
            /* Computing the param values. */
            /* Solution 1*/
            double r1, r2;
            double sqrt_s = System.Math.Sqrt(s);

            // The sign of sqrt_s is chosen to match the sign of -p, so -p ± sqrt_s never subtracts
            // two nearly equal numbers.
            if (p < 0)
            {
                r1 = (-p - sqrt_s) / 2;

            }
            else
            {
                r1 = (-p + sqrt_s) / 2;

            }
            r2 = c / r1;
            r1 /= l;

            // The two roots are ordered so that r1 is the nearer one along the ray.
            if (r1 > r2)
            {
                var temp = r1;
                r1 = r2;
                r2 = temp;
            }

            // Both roots lie behind the start, so the sphere is entirely behind the ray.
            if (r2 < 0)
            {
                return Intersection.None;
            }
            // A negative r1 means the start is inside the sphere, so only the exit point is ahead
            // of it.
            if (r1 < 0)
            {
                return new Intersection(IntersectionType.Point, ray.Start + r2 * ray.Direction + sphere.Center);
            }
            // The roots are found in the cancellation-free form: r1 = q/l and r2 = c/q, where q =
            // (-p ∓ sqrt_s)/2 takes the sign that adds magnitudes. Example: Direction (1,0,0),
            // Start (-5,0,0) relative to the centre, Radius 1 gives l=1, p=-10, c=24, s=4 and
            // q=-6. The roots are r1=4 and r2=6, and the nearer hit is at x=-1.
            return new Intersection(IntersectionType.Point, ray.Start + r1 * ray.Direction + sphere.Center);
        }
    }
}
