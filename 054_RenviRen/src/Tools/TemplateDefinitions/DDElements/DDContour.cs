/*
 * Holds a closed outline as an ordered list of elements, each a vertex where an edge starts plus
 * an optional arc that replaces the straight segment to the next vertex. The outline is built from
 * the first contour of a VisualShape, with nearly horizontal or vertical edges snapped straight,
 * and CreateShape turns it back into a filled VisualShape. Arcs whose source sweep was negative
 * are tracked in mReversedArcs so CreateShape can restore their direction. Offseted and
 * OrientCounterClockwise rebuild that list whenever arcs are copied or moved between elements.
 * Equality compares only vertices, position by position, with approximate tolerance.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math;
using Welnevan.Math.Algorithms;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

namespace RenviRen.Tools.TemplateDefinitions.DDElements
{
    public class DDContour : IEquatable<DDContour>, IEquatable<VisualShape>
    {
        /// <summary>
        /// Tolerance given to the ApproximateComparer in HackLines when testing whether a line
        /// endpoint lies on a contour edge.
        /// </summary>
        private const double HackEps = 20.0;
        public IList<DDContourElement> Elements
        {
            get { return mElements; }
        }

        /// <summary>
        /// Yields one edge per element and closes the loop: element i gives its arc if set, else a
        /// segment to vertex i+1, and the last element wraps to vertex 0. For three straight
        /// elements A, B, C this yields A-B, B-C, C-A. At least one element is required.
        /// </summary>
        public IEnumerable<IBoundedCurve2> Edges
        {
            get
            {
                for (int i = 0; i < mElements.Count - 1; i++)
                {
                    if (mElements[i].Arc != null)
                        yield return mElements[i].Arc;
                    else
                        yield return new LineSegment2(mElements[i].Vertex, mElements[i + 1].Vertex);
                }
                DDContourElement last = mElements[mElements.Count - 1];
                if (last.Arc != null)
                    yield return last.Arc;
                else
                    yield return new LineSegment2(last.Vertex, mElements[0].Vertex);
            }
        }

        /// <summary>
        /// Membership is decided by List.Contains, that is, by Arc's Equals.
        /// </summary>
        public bool IsReversedArc(Arc arc)
        {
            return mReversedArcs.Contains(arc);
        }

        private List<DDContourElement> mElements = new List<DDContourElement>();

        /// <summary>
        /// Arcs whose source sweep angle was negative; CreateShape emits these with swapped
        /// endpoints and negated sweep.
        /// </summary>
        [WeakCollection]
        private List<Arc> mReversedArcs = new List<Arc>();

        /// <summary>
        /// Reads only the first contour of the shape; each curve contributes its start vertex, and
        /// simple arcs are rebuilt from their GDI start and sweep angles.
        /// </summary>
        public DDContour(VisualShape pShape)
        {
            IEnumerator<List<VisualCurve>> contours = pShape.Contours.GetEnumerator();
            contours.MoveNext();
            foreach (VisualCurve curve in contours.Current)
            {
                DDContourElement el = new DDContourElement(curve.GetStartVertex());
                VisualSimpleArc arc = curve as VisualSimpleArc;
                if (arc != null)
                {
                    el.Arc = new Arc(arc.GetCenter(), arc.Radius, arc.GdiStartAngle, arc.GdiSweepAngle);
                    if (arc.SweepAngle < 0)
                        mReversedArcs.Add(el.Arc);
                }
                mElements.Add(el);
            }

            // Runs after every element is added because each edge needs its following vertex,
            // including the wrap to the first one.
            EnforceHorizontalVertical();
        }

        /// <summary>
        /// Leaves the contour empty; Offseted fills mElements directly.
        /// </summary>
        public DDContour()
        {
        }

        /// <summary>
        /// Counts must match and vertices must match pairwise in the same order, so the same
        /// polygon with a different starting vertex is unequal; arcs are not compared.
        /// </summary>
        public bool Equals(DDContour other)
        {
            if (mElements.Count != other.mElements.Count)
                return false;

            for (int i = 0; i < mElements.Count; i++)
            {
                if (!mElements[i].Vertex.ApproximateEquals(other.mElements[i].Vertex))
                    return false;
            }

            return true;
        }

        public bool Equals(VisualShape shape)
        {
            if (mElements.Count != shape.MainContourVertexCount)
                return false;

            // MoveNext is called once before the loop so Current is the first curve, then once at
            // the end of each iteration.
            IEnumerator<VisualCurve> ie = shape.MainContour.GetEnumerator();
            ie.MoveNext();
            for (int i = 0; i < mElements.Count; i++)
            {
                if (!mElements[i].Vertex.ApproximateEquals(ie.Current.GetStartVertex()))
                    return false;
                ie.MoveNext();
            }

            return true;
        }

        /// <summary>
        /// Same comparison as Equals(VisualShape), but each shape vertex is passed through
        /// transform first; this contour's vertices are used as they are.
        /// </summary>
        public bool EqualsTransformed(VisualShape shape, Matrix3x3 transform)
        {
            if (mElements.Count != shape.MainContourVertexCount)
                return false;

            IEnumerator<VisualCurve> ie = shape.MainContour.GetEnumerator();
            ie.MoveNext();
            for (int i = 0; i < mElements.Count; i++)
            {
                if (!mElements[i].Vertex.ApproximateEquals(Vect2.Transform(ie.Current.GetStartVertex(), ref transform)))
                    return false;
                ie.MoveNext();
            }

            return true;
        }

        public DDContour Offseted(Vect2 offset)
        {
            DDContour res = new DDContour();
            foreach (DDContourElement el in mElements)
            {
                DDContourElement added = el.Offseted(offset);
                res.mElements.Add(added);
                // The copy has new Arc objects, so the reversed flag is carried over to the copy's
                // own arc.
                if (el.Arc != null && mReversedArcs.Contains(el.Arc))
                    res.mReversedArcs.Add(added.Arc);
            }
            return res;
        }

        public DDContour OffsetedToOrigo
        {
            get
            {
                // For vertices (5,3), (9,3), (9,7) the minimum is (5,3), so the result has
                // vertices (0,0), (4,0), (4,4).
                return Offseted(-BoundingBox.Min);
            }
        }

        public IEnumerable<Vect2> Vertices
        {
            get
            {
                foreach (DDContourElement el in mElements)
                    yield return el.Vertex;
            }
        }

        public AABB2 BoundingBox
        {
            get
            {
                // Built from vertices only, so an arc bulging past its endpoints is not included.
                return new AABB2(Vertices);
            }
        }

        /// <summary>
        /// Translates each line by offset, then for every edge that an endpoint lies on within
        /// HackEps, moves that endpoint to the unique intersection of the line's ray with the edge.
        /// Later edges see the already moved endpoints, and a missing or ambiguous intersection
        /// leaves the point unchanged.
        /// </summary>
        public IEnumerable<LineBase2> HackLines(IEnumerable<LineSegment2> pOriginalLines, Vect2 offset)
        {
            foreach (LineSegment2 ls in pOriginalLines)
            {
                Vect2 start = ls.Start + offset, end = ls.End + offset;
                ApproximateComparer ec = new ApproximateComparer(HackEps);

                foreach (ICurve2 c in Edges)
                {
                    if (c.CurveContainsPoint(start, ref ec))
                    {
                        // The ray is built from the line's own endpoints, so start slides along
                        // the line onto the edge rather than across it.
                        Intersection rs = IntersectionUtil.Intersect(new Ray2(end, start), c);
                        if (rs.IntersectionType == IntersectionType.Unambiguous)
                            start = rs.GetVect2();
                    }
                    if (c.CurveContainsPoint(end, ref ec))
                    {
                        Intersection rs = IntersectionUtil.Intersect(new Ray2(start, end), c);
                        if (rs.IntersectionType == IntersectionType.Unambiguous)
                            end = rs.GetVect2();
                    }
                }

                yield return new LineSegment2(start, end);
            }
        }

        /// <summary>
        /// Every curve is parented to the new shape with an identity transform and gets a hotspot
        /// at (0.5, 0); the curves become the main contour in Edges order.
        /// </summary>
        public VisualShape CreateShape(VisualDrawingDatabase pDrawing, Guid pLayerId, VisualGraphicsResource pResource, int pPriority)
        {
            VisualShape shape = pDrawing.Factory.GetVisualShape(pLayerId, pPriority, null, Matrix3x3.Identity, pResource);

            shape.Filled = true;
            shape.ShowContour = true;

            List<VisualCurve> curves = new List<VisualCurve>();

            foreach (ICurve2 curve in Edges)
            {
                // Edges yields only LineSegment2 or Arc, so the else branch casts to Arc.
                if (curve is LineSegment2)
                {
                    LineSegment2 ls = (LineSegment2) curve;
                    VisualLine vl = pDrawing.Factory.GetVisualLine(pLayerId, pPriority, shape, Matrix3x3.Identity,
                                                                   pResource, ls.Start, ls.End);
                    vl.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0)));
                    curves.Add(vl);
                }
                else
                {
                    Arc arc = (Arc) curve;
                    Vect2 start;
                    Vect2 end;

                    double sweep;

                    if (!mReversedArcs.Contains(arc))
                    {
                        start = arc.StartVect;
                        end = arc.EndVect;
                        sweep = arc.Drag;
                    }
                    else
                    {
                        // Swapping endpoints and negating the sweep reproduces the negative sweep
                        // the arc had in the source shape.
                        start = arc.EndVect;
                        end = arc.StartVect;
                        sweep = -arc.Drag;
                    }
                    VisualSimpleArc vc = pDrawing.Factory.GetVisualSimpleArc(pLayerId, pPriority, shape, Matrix3x3.Identity,
                                                                             pResource, start, end, sweep);
                    vc.AddHotSpot(new VisualHotSpot(new Vect2(0.5, 0)));
                    curves.Add(vc);
                }
            }

            shape.SetMainContour(curves);

            return shape;
        }

        public void OrientCounterClockwise()
        {
            List<Vect2> verts = new List<Vect2>(Vertices);
            verts.Add(verts[0]);
            // The first vertex is repeated to close the polygon; arcs are ignored, so only the
            // vertex polygon decides orientation.
            double p = GeometryUtils.SignedPolygonArea(verts);

            if (p < 0)
            {
                // For A, B, C this gives A', C, B, A after reversing. Each element then takes the
                // arc of the element after it, so A' gets C's arc, which now runs A' to C.
                mElements.Add(mElements[0].Clone());
                mElements.Reverse();

                List<Arc> rr = new List<Arc>();
                // Ascending order reads each following arc before the next iteration overwrites
                // it.
                for (int i = 0; i < mElements.Count - 1; i++)
                {
                    DDContourElement el = mElements[i], nel = mElements[i+1];
                    if (nel.Arc != null)
                    {
                        el.Arc = nel.Arc;
                        // Every moved arc is now traversed the other way, so its reversed flag
                        // toggles: arcs not reversed before become reversed, and reversed ones
                        // drop out.
                        if (!mReversedArcs.Contains(el.Arc))
                            rr.Add(el.Arc);
                    }
                    else
                    {
                        el.Arc = null;
                    }
                }

                // Drops the original first element; the clone at the front keeps its vertex.
                mElements.RemoveAt(mElements.Count - 1);

                mReversedArcs = rr;
            }
        }

        /// <summary>
        /// For each edge, including the wrap from the last vertex to the first, the end vertex is
        /// moved onto the start vertex's y for mostly horizontal edges, or onto its x for mostly
        /// vertical ones, when the off-axis difference is under 1. Example: (0,0) to (10,0.4) moves
        /// the second vertex to (10,0), and the next edge then starts from the snapped vertex.
        /// </summary>
        private void EnforceHorizontalVertical()
        {
            double epsilon = 1;
            for (int i = 0; i < mElements.Count; i++)
            {
                int ni = (i == mElements.Count-1) ? 0 : i+1;

                Vect2 v = mElements[i].Vertex;
                Vect2 d = mElements[ni].Vertex - v;

                // Ties, where the x and y differences are equal, take the vertical branch.
                if (Math.Abs(d.x) > Math.Abs(d.y))
                {
                    if (Math.Abs(d.y) < epsilon)
                        mElements[ni].Vertex = new Vect2(mElements[ni].Vertex.x, mElements[i].Vertex.y);
                }
                else
                {
                    if (Math.Abs(d.x) < epsilon)
                        mElements[ni].Vertex = new Vect2(mElements[i].Vertex.x, mElements[ni].Vertex.y);
                }
           }
        }
    }
}
