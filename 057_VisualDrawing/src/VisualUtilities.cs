/*
 * Copies drawing data, snaps nearly touching line ends together, and supplies equality comparers
 * for graphics resources. The DeepCopy overloads clone each element, element list, resource or hot
 * spot into a new collection. CheckLineIntersection hands a flat element list to a nested static
 * class. That class first joins pairs of lines whose nearest ends lie within the caller's
 * tolerance, then pulls the ends of top-level lines onto nearby straight edges of shapes and poly
 * curves. A shared static flag reports whether anything moved. The resource comparers are built
 * from separate pen, brush and font comparers that match colors approximately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.Math;
using VisualDrawing.Graphics;
using VisualDrawing.Elements;
using System.Drawing.Drawing2D;
using System.Drawing;
namespace VisualDrawing
{
    public class VisualUtilities
    {
        /// <summary>
        /// Each element is replaced by its Clone(), and the result keeps the input order.
        /// </summary>
        public static List<VisualDrawingElement> DeepCopy(List<VisualDrawingElement> pList)
        {
            return pList.Select(element => element.Clone()).ToList();
        }
        public static Dictionary<Guid, VisualDrawingElement> DeepCopy(Dictionary<Guid, VisualDrawingElement> pDictionary)
        {
            // Keys are reused unchanged rather than read from the clones, so each copy stays under
            // its original Guid.
            return pDictionary.ToDictionary(pair => pair.Key, pair => pair.Value.Clone());
        }
        public static Dictionary<Guid, VisualDrawingElementList> DeepCopy(Dictionary<Guid, VisualDrawingElementList> pDictionary)
        {
            // Each nested list copies itself through its own DeepCopy, and that result is cast
            // back to VisualDrawingElementList.
            return pDictionary.ToDictionary(pair => pair.Key, pair => (VisualDrawingElementList)pair.Value.DeepCopy());
        }
        public static Dictionary<Guid, VisualGraphicsResource> DeepCopy(Dictionary<Guid, VisualGraphicsResource> pDictionary)
        {
            // Unlike the element overload, the new dictionary is keyed by each clone's Id.
            // ToDictionary throws ArgumentException if two clones share an Id.
            return pDictionary.Select(pair => pair.Value.Clone()).ToDictionary(rscCopy => rscCopy.Id);
        }
        /// <summary>
        /// Makes the same copy as the overload above, and also fills pRscCopyMap from each original
        /// resource object to its clone, which lets references to an original be swapped for its
        /// copy.
        /// </summary>
        public static Dictionary<Guid, VisualGraphicsResource> DeepCopy(Dictionary<Guid, VisualGraphicsResource> pDictionary, out Dictionary<VisualGraphicsResource, VisualGraphicsResource> pRscCopyMap)
        {
            var result = new Dictionary<Guid, VisualGraphicsResource>();
            pRscCopyMap = new Dictionary<VisualGraphicsResource, VisualGraphicsResource>();
            foreach(var pair in pDictionary)
            {
                var rscCopy = pair.Value.Clone();
                // Add throws on a duplicate clone Id, and at that point the out map is already
                // assigned and partly filled.
                result.Add(rscCopy.Id, rscCopy);
                pRscCopyMap.Add(pair.Value, rscCopy);
            }
            return result;
        }
        public static List<VisualHotSpot> DeepCopy(List<VisualHotSpot> pList)
        {
            // Hot spots are duplicated through Copy rather than Clone.
            return pList.Select(hotSpot => hotSpot.Copy()).ToList();
        }

        /// <summary>
        /// Returns true when any line end was moved. The elements in pList are changed in place,
        /// and apx sets how far apart ends may be and still be joined.
        /// </summary>
        public static bool CheckLineIntersection(List<VisualDrawingElement> pList, ref ApproximateComparer apx)
        {
            return LineIntersectionCheck.Check(pList, ref apx);
        }

        #region Line interseciton check
        private static class LineIntersectionCheck
        {
            /// <summary>
            /// Set by every endpoint move and reset at the start of each Check, so it describes
            /// only the most recent call, and concurrent calls share it.
            /// </summary>
            private static bool modified = false;
            /// <summary>
            /// Distances that count as zero under this tiny tolerance are treated as already
            /// connected. This stops a joined pair from being adjusted again when the loop reaches
            /// it from the other line.
            /// </summary>
            private static ApproximateComparer _smallApx = new ApproximateComparer(0.0000001);

            public static bool Check(List<VisualDrawingElement> pList, ref ApproximateComparer apx)
            {
                modified = false;
                // The first pass takes every VisualLine, with or without a Parent; the second pass
                // takes only lines whose Parent is null.
                var lineList = pList.OfType<VisualLine>();
                foreach(var line in lineList) // first check line with line
                {
                    CheckLineEndPointsIntersection(pList, line, ref apx);
                }
                var lines = pList.Where(element => element is VisualLine && element.Parent == null);
                foreach (var lineElem in lines) // Then check line with other figures
                {
                    CheckLineIntersectionWithPoly(pList, (VisualLine)lineElem, ref apx);
                }
                return modified;
            }
            /// <summary>
            /// Compares pLine with every other line in pList by Id. When their closest pair of ends
            /// is near but not touching, both lines move those ends onto the point where the lines
            /// cross.
            /// </summary>
            private static void CheckLineEndPointsIntersection(List<VisualDrawingElement> pList, VisualLine pLine, ref ApproximateComparer apx)
            {
                foreach(var element in pList)
                {
                    if(element is VisualLine && element.Id != pLine.Id)
                    {
                        var otherLine = element as VisualLine;
                        // The four end-to-end distances: start-start, start-end, end-start and
                        // end-end.
                        var distance1 = Vect2.Distance(pLine.StartVertex, otherLine.StartVertex);
                        var distance2 = Vect2.Distance(pLine.StartVertex, otherLine.EndVertex);
                        var distance3 = Vect2.Distance(pLine.EndVertex, otherLine.StartVertex);
                        var distance4 = Vect2.Distance(pLine.EndVertex, otherLine.EndVertex);
                        var minDist = Math.Min(distance1, distance2);
                        minDist = Math.Min(minDist, distance3);
                        minDist = Math.Min(minDist, distance4);
                        if (apx.IsZero(minDist) && !_smallApx.IsZero(minDist)) // Lines are disconnected but close enough to be connected.
                        {
                            // Both segments are extended to infinite lines, so the meeting point
                            // may lie beyond either segment, lengthening or trimming it.
                            var line1 = new Line2(new LineSegment2(pLine.StartVertex, pLine.EndVertex));
                            var line2 = new Line2(new LineSegment2(otherLine.StartVertex, otherLine.EndVertex));
                            var intersection = IntersectionUtil.Intersect(line1, line2);
                            // The first distance equal to the minimum picks which ends move,
                            // encoded as 0 start-start, 1 start-end, 2 end-start and 3 end-end.
                            // For example, with pLine (0,0)-(10,0), the other line
                            // (10.02,0.02)-(10.02,5) and a tolerance of 0.05, end-start is the
                            // minimum at 0.028. The lines meet at (10.02,0), so type 2 moves
                            // pLine's end and the other line's start there.
                            if(_smallApx.Equals(minDist, distance1))
                            {
                                ExtendLinesToIntersectionPoint(pLine, otherLine, intersection, 0);
                            }
                            else if(_smallApx.Equals(minDist, distance2))
                            {
                                ExtendLinesToIntersectionPoint(pLine, otherLine, intersection, 1);
                            }
                            else if(_smallApx.Equals(minDist, distance3))
                            {
                                ExtendLinesToIntersectionPoint(pLine, otherLine, intersection, 2);
                            }
                            else if(_smallApx.Equals(minDist, distance4))
                            {
                                ExtendLinesToIntersectionPoint(pLine, otherLine, intersection, 3);
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Tries pLine against every VisualShape and VisualPolyCurve in pList. Only pLine's
            /// ends are moved; the contour curves are never changed.
            /// </summary>
            private static void CheckLineIntersectionWithPoly(List<VisualDrawingElement> pList, VisualLine pLine, ref ApproximateComparer apx)
            {
                var shapes = pList.Where(element => element is VisualShape || element is VisualPolyCurve);
                foreach(var element in shapes)
                {
                    if(element is VisualShape)
                    {
                        ExtendLineToIntersectionPoint(element as VisualShape, pLine, ref apx);
                    }
                    else
                    {
                        ExtendLineToIntersectionPoint(element as VisualPolyCurve, pLine, ref apx);
                    }
                }
            }
            /// <summary>
            /// Walks the curves by index. Any curve that is not a VisualLine arrives as null and is
            /// skipped further down.
            /// </summary>
            private static void ExtendLineToIntersectionPoint(VisualPolyCurve pPolyCurve, VisualLine pLine, ref ApproximateComparer apx)
            {
                for(int i = 0; i < pPolyCurve.CurveCount; i++)
                {
                    ExtendLineToIntersectionPoint(pPolyCurve[i] as VisualLine, pLine, ref apx);
                }
            }
            /// <summary>
            /// The outer contour is checked first, then the curves of every hole flattened into one
            /// sequence.
            /// </summary>
            private static void ExtendLineToIntersectionPoint(VisualShape pShape, VisualLine pLine, ref ApproximateComparer apx)
            {
                foreach(var curve in pShape.MainContour)
                {
                    ExtendLineToIntersectionPoint(curve as VisualLine, pLine, ref apx);
                }
                foreach(var curve in pShape.Holes.SelectMany(hole => hole))
                {
                    ExtendLineToIntersectionPoint(curve as VisualLine, pLine, ref apx);
                }
            }
            /// <summary>
            /// Intersects the infinite extensions of both lines. Only the end of pLine nearest the
            /// meeting point may move, and only when its distance is within apx but above the tiny
            /// tolerance. When the lines do not meet in a single point, nothing changes.
            /// </summary>
            private static void ExtendLineToIntersectionPoint(VisualLine pContourLine, VisualLine pLine, ref ApproximateComparer apx)
            {
                // Non-line curves from the as casts end here.
                if (pContourLine == null) return;
                var line1 = new Line2(new LineSegment2(pContourLine.StartVertex, pContourLine.EndVertex));
                var line2 = new Line2(new LineSegment2(pLine.StartVertex, pLine.EndVertex));
                var intersection = IntersectionUtil.Intersect(line1, line2);
                if(intersection.IntersectionType == IntersectionType.Point)
                {
                    var intersectionPoint = intersection.GetVect2();
                    var dist1 = Vect2.Distance(intersectionPoint, pLine.StartVertex);
                    var dist2 = Vect2.Distance(intersectionPoint, pLine.EndVertex);
                    var minDist = Math.Min(dist1, dist2);
                    if (apx.IsZero(minDist) && !_smallApx.IsZero(minDist)) // Adjust only if it is disconnected and close enough to be connected.
                    {
                        // If both ends are equally far from the meeting point, the start is the
                        // one moved.
                        if (_smallApx.Equals(minDist, dist1))
                        {
                            pLine.StartVertex = intersectionPoint;
                        }
                        else if (_smallApx.Equals(minDist, dist2))
                        {
                            pLine.EndVertex = intersectionPoint;
                        }
                        modified = true;
                    }
                }
            }
            /// <summary>
            /// pType chooses which end of each line goes to the meeting point. When the
            /// intersection is not a single point, no end moves and the flag is left as it was.
            /// </summary>
            private static void ExtendLinesToIntersectionPoint(VisualLine pLine1, VisualLine pLine2, Intersection pIntersection, int pType)
            {
                if(pIntersection.IntersectionType == IntersectionType.Point)
                {
                    var vect = pIntersection.GetVect2();
                    switch(pType)
                    {
                        case 0:
                            pLine1.StartVertex = vect;
                            pLine2.StartVertex = vect;
                            break;
                        case 1:
                            pLine1.StartVertex = vect;
                            pLine2.EndVertex = vect;
                            break;
                        case 2:
                            pLine1.EndVertex = vect;
                            pLine2.StartVertex = vect;
                            break;
                        case 3:
                            pLine1.EndVertex = vect;
                            pLine2.EndVertex = vect;
                            break;
                    }
                    modified = true;
                }
            }
        }
        #endregion

        #region Reference comparer
        /// <summary>
        /// Treats two resources as equal when their basic pen, basic brush and font match, ignoring
        /// the selected, hovering and grouped variants.
        /// </summary>
        public class VisualGraphicsResourceComparer : IEqualityComparer<VisualGraphicsResource>
        {
            private readonly VisualBrushComparer _brushComparer;
            private readonly VisualFontComparer _fontComparer;
            private readonly VisualPenComparer _penComparer;

            /// <summary>
            /// Multiplier used to chain the part hashes.
            /// </summary>
            private const int P = 31;
            public VisualGraphicsResourceComparer()
            {
                _brushComparer = new VisualBrushComparer();
                _fontComparer = new VisualFontComparer();
                _penComparer = new VisualPenComparer();
            }
            #region IEqualityComparer<VisualGraphicsResource> Member
            public virtual bool Equals(VisualGraphicsResource x, VisualGraphicsResource y)
            {
                // The returned value is for pen-based graphics resource. 
                // so, it is OK to compare using basic elements 
                return _penComparer.Equals(x.VBasicPen, y.VBasicPen) && _brushComparer.Equals(x.VBasicBrush, y.VBasicBrush)
                       && _fontComparer.Equals(x.VFont, y.VFont);
            }
            /// <summary>
            /// A null resource hashes to 0. Otherwise the basic parts go through the public
            /// overload, so hashing a resource and hashing its parts give the same value.
            /// </summary>
            public virtual int GetHashCode(VisualGraphicsResource obj)
            {
                if (obj != null) return GetHashCode(obj.VBasicPen, obj.VBasicBrush, obj.VFont);
                return 0;
            }
            #endregion

            /// <summary>
            /// Builds a polynomial hash: the pen hash, then times 31 plus the brush hash, then
            /// times 31 plus the font hash, skipping null parts. With a pen hash of 5, a brush hash
            /// of 2 and no font, the result is 5*31+2 = 157. Overflow wraps in the default
            /// unchecked context.
            /// </summary>
            public int GetHashCode(VisualPen p, VisualBrush b = null, VisualFont f = null)
            {
                int result = 0;
                if (p != null) result += _penComparer.GetHashCode(p);
                if (b != null)
                {
                    result *= P;
                    result += _brushComparer.GetHashCode(b);
                }
                if (f != null)
                {
                    result *= P;
                    result += _fontComparer.GetHashCode(f);
                }
                return result;
            }
        }
        /// <summary>
        /// Extends equality to all four pen variants, all four brush variants and the font.
        /// </summary>
        public class ComplexVisualGraphicsResourceComparer : VisualGraphicsResourceComparer
        {
            /// <summary>
            /// These fields hide the base class's private comparers with separate instances of the
            /// same types.
            /// </summary>
            private readonly VisualBrushComparer _brushComparer;
            private readonly VisualFontComparer _fontComparer;
            private readonly VisualPenComparer _penComparer;
            public ComplexVisualGraphicsResourceComparer()
            {
                _brushComparer = new VisualBrushComparer();
                _fontComparer = new VisualFontComparer();
                _penComparer = new VisualPenComparer();
            }

            #region Override from VisualGraphicsResourceComparer
            /// <summary>
            /// Runs the base check of the basic parts first, then compares the selected, hovering
            /// and grouped pens and brushes.
            /// </summary>
            public override bool Equals(VisualGraphicsResource x, VisualGraphicsResource y)
            {
                return base.Equals(x, y) && _penComparer.Equals(x.VSelectedPen, y.VSelectedPen) && _penComparer.Equals(x.VHoveringPen, y.VHoveringPen)
                       && _penComparer.Equals(x.VGroupedPen, y.VGroupedPen) && _brushComparer.Equals(x.VSelectedBrush, y.VSelectedBrush)
                       && _brushComparer.Equals(x.VHoveringBrush, y.VHoveringBrush) && _brushComparer.Equals(x.VGroupedBrush, y.VGroupedBrush);
            }
            /// <summary>
            /// Passes the same nine parts in the same order as the parts-based overload, so a
            /// stored resource and a request built from matching parts hash alike.
            /// </summary>
            public override int GetHashCode(VisualGraphicsResource obj)
            {
                if (obj != null) return GetHashCode(obj.VBasicPen, obj.VSelectedPen, obj.VHoveringPen, obj.VGroupedPen,
                                                    obj.VBasicBrush, obj.VSelectedBrush, obj.VHoveringBrush, obj.VGroupedBrush, obj.VFont);
                return 0;
            }
            #endregion
            /// <summary>
            /// Compares a resource with the parts of a requested one, so no resource has to be built
            /// for the comparison.
            /// </summary>
            public bool Equals(VisualGraphicsResource x, VisualPen p, VisualPen pSel, VisualPen pHov, VisualPen pGro,
                               VisualBrush b, VisualBrush bSel, VisualBrush bHov, VisualBrush bGro, VisualFont f)
            {
                return _penComparer.Equals(x.VBasicPen, p) && _penComparer.Equals(x.VSelectedPen, pSel) && _penComparer.Equals(x.VHoveringPen, pHov)
                       && _penComparer.Equals(x.VGroupedPen, pGro) && _brushComparer.Equals(x.VBasicBrush, b) && _brushComparer.Equals(x.VSelectedBrush, bSel)
                       && _brushComparer.Equals(x.VHoveringBrush, bHov) && _brushComparer.Equals(x.VGroupedBrush, bGro) && _fontComparer.Equals(x.VFont, f);
            }
            /// <summary>
            /// For requests without brushes: all four brush slots are passed as null, so they add
            /// nothing to the hash.
            /// </summary>
            public int GetHashCode(VisualPen p, VisualPen pSel, VisualPen pHov, VisualPen pGro, VisualFont f)
            {
                return GetHashCode(p, pSel, pHov, pGro, null, null, null, null, f);
            }
            public int GetHashCode(VisualPen p, VisualPen pSel, VisualPen pHov, VisualPen pGro,
                                   VisualBrush b = null, VisualBrush bSel = null, VisualBrush bHov = null, VisualBrush bGro = null, VisualFont f = null)
            {
                // Folds each non-null pen hash into a 64-bit accumulator as current XOR (hash +
                // 0x9e3779b9 + current shifted left 6 + current shifted right 2). Because of this,
                // earlier parts affect every later step. The brushes continue from the pen result,
                // then the font is added. Null parts are skipped rather than counted.
                long result = new[] { p, pSel, pHov, pGro }
                                .Where(x => x != null)
                                .Aggregate<VisualPen, long>(0,
                                                            (current, pen) =>
                                                            current ^
                                                            (_penComparer.GetHashCode(pen) + 0x9e3779b9 + (current << 6) +
                                                             (current >> 2)));
                result = new[] { b, bSel, bHov, bGro }
                            .Where(x => x != null)
                            .Aggregate<VisualBrush, long>(result,
                                                          (current, brush) =>
                                                          current ^
                                                          (_brushComparer.GetHashCode(brush) + 0x9e3779b9 +
                                                           (current << 6) + (current >> 2)));
                if (f != null) result ^= _fontComparer.GetHashCode(f) + 0x9e3779b9 + (result << 6) + (result >> 2);
                // The cast keeps only the low 32 bits in the default unchecked context.
                return (int)result;
            }
        }
        public class VisualBrushComparer : IEqualityComparer<VisualBrush>
        {
            #region IEqualityComparer<VisualBrush> Member

            /// <summary>
            /// Two nulls are equal, and one null is not. Colors match approximately and styles
            /// exactly. Images are compared through Image.Equals, and two missing images count as
            /// equal.
            /// </summary>
            public bool Equals(VisualBrush x, VisualBrush y)
            {
                if (x == null && y == null) return true;
                if (x != null && y != null)
                {
                    return x.Color.ApproximateEquals(y.Color) && x.Style == y.Style
                            && (x.Image == null ? y.Image == null : (y.Image != null && x.Image.Equals(y.Image)));
                }
                return false;
            }
            public int GetHashCode(VisualBrush obj)
            {
                if (obj == null)
                {
                    return 0;
                }
                // The image is mixed into the hash only when one is present.
                if (obj.Image != null) return HashCodeUtil.Hash(obj.Color, obj.Style, obj.Image);
                return HashCodeUtil.Hash(obj.Color, obj.Style);
            }
            #endregion
        }
        public class VisualFontComparer : IEqualityComparer<VisualFont>
        {
            #region IEqualityComparer<VisualFont> Member

            /// <summary>
            /// Family names match when both are null or empty, or when they are identical. Size is
            /// compared with ApproximateComparer.Default, and bold, italic and underline must all
            /// agree.
            /// </summary>
            public bool Equals(VisualFont x, VisualFont y)
            {
                if (x == null && y == null) return true;
                if (x != null && y != null)
                {
                    return ((string.IsNullOrEmpty(x.FamilyName) && string.IsNullOrEmpty(y.FamilyName)) || (!string.IsNullOrEmpty(y.FamilyName) && x.FamilyName == y.FamilyName))
                            && ApproximateComparer.Default.Equals(x.Size, y.Size) && x.IsBold == y.IsBold
                            && x.IsItalic == y.IsItalic && x.IsUnderLined == y.IsUnderLined;
                }
                return false;
            }
            public int GetHashCode(VisualFont obj)
            {
                if (obj == null)
                {
                    return 0;
                }
                // The family name is hashed only when it is non-empty, so null and empty names
                // hash alike, in step with Equals.
                if (!string.IsNullOrEmpty(obj.FamilyName)) return HashCodeUtil.Hash(obj.FamilyName, obj.Size, obj.IsBold, obj.IsItalic, obj.IsUnderLined);
                return HashCodeUtil.Hash(obj.Size, obj.IsBold, obj.IsItalic, obj.IsUnderLined);
            }
            #endregion
        }
        public class VisualPenComparer : IEqualityComparer<VisualPen>
        {
            #region IEqualityComparer<VisualPen> Member

            /// <summary>
            /// Colors match approximately, while width and style are compared with ==. Dash
            /// patterns are compared element by element, and two missing patterns count as equal.
            /// </summary>
            public bool Equals(VisualPen x, VisualPen y)
            {
                if (x == null && y == null) return true;
                if (x != null && y != null)
                {
                    return x.Color.ApproximateEquals(y.Color) && x.Width == y.Width && x.Style == y.Style
                            && (x.DashPattern == null ? y.DashPattern == null
                               : (y.DashPattern != null && x.DashPattern.SequenceEqual(y.DashPattern)));
                }
                return false;
            }
            public int GetHashCode(VisualPen obj)
            {
                if (obj == null)
                {
                    return 0;
                }
                // The dash pattern is mixed into the hash only when one is present.
                if (obj.DashPattern != null) return HashCodeUtil.Hash(obj.Color, obj.Width, obj.Style, obj.DashPattern);
                return HashCodeUtil.Hash(obj.Color, obj.Width, obj.Style);
            }
            #endregion
        }
        #endregion

    }
}
