/*
 * Models one rectangular cell of a stretch grid, identified by its Location, and moves the
 * wireframe vertices inside it when the cell is resized. The area is cut into strips along X, Y or
 * both by boundary coordinates, and each strip is flagged as locked or free by alternating the
 * flag across the boundaries. AssignVertices then places each movable vertex into the first strip
 * that contains it. XLockStretch and YLockStretch rebuild the boundaries so that locked strips
 * keep their size and free strips scale by a ratio. Stretch then maps vertices bilinearly from the
 * old corners to the new ones, either for the whole area or strip by strip, pairing strips by
 * index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Framework3D.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;

namespace Framework3D.VirtualDatabase.LockDimensionInfo
{
    public class StretchArea
    {
        protected Location Location { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// Keeps one strip per X column, because after an XY subdivision several strips share the
        /// same X coordinates; two lists match within 0.0001, and the first strip met for a column
        /// is kept. The list is rebuilt on every read.
        /// </summary>
        public List<StretchAreaSubPolygon> XDistinctsSubPolygons
        {
            get
            {
                List<StretchAreaSubPolygon> result = new List<StretchAreaSubPolygon>();
                List<List<double>> coordinates = new List<List<double>>();
                foreach (StretchAreaSubPolygon sp in SubPolygons)
                {
                    if (!Utility.Contains(coordinates, sp.XCoordinates, 0.0001))
                    {
                        result.Add(sp);
                        coordinates.Add(sp.XCoordinates);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Same as XDistinctsSubPolygons but deduplicates on Y coordinates, giving one strip per
        /// row. YLockStretch walks these rows to rebuild the Y boundaries.
        /// </summary>
        public List<StretchAreaSubPolygon> YDistinctsSubPolygons
        {
            get
            {
                List<StretchAreaSubPolygon> result = new List<StretchAreaSubPolygon>();
                List<List<double>> coordinates = new List<List<double>>();
                foreach (StretchAreaSubPolygon sp in SubPolygons)
                {
                    if (!Utility.Contains(coordinates, sp.YCoordinates, 0.0001))
                    {
                        result.Add(sp);
                        coordinates.Add(sp.YCoordinates);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Locked X columns, taken from the distinct columns so that a column split into several
        /// rows counts once.
        /// </summary>
        public List<StretchAreaSubPolygon> LockedXPolygon
        {
            get
            {
                List<StretchAreaSubPolygon> result = new List<StretchAreaSubPolygon>();
                foreach (StretchAreaSubPolygon sp in XDistinctsSubPolygons)
                {
                    if (sp.LockedX)
                    {
                        result.Add(sp);
                    }
                }
                return result;
            }
        }

        public List<StretchAreaSubPolygon> LockedYPolygon
        {
            get
            {
                List<StretchAreaSubPolygon> result = new List<StretchAreaSubPolygon>();
                foreach (StretchAreaSubPolygon sp in YDistinctsSubPolygons)
                {
                    if (sp.LockedY)
                    {
                        result.Add(sp);
                    }
                }
                return result;
            }
        }
        
        /// <summary>
        /// Corner list with approximately equal points merged; it is empty when fewer than three
        /// distinct points remain. Stretch and the size updates test its count to skip degenerate
        /// areas.
        /// </summary>
        public List<Vect2> Polygon { get; private set; } = new List<Vect2>();
        /// <summary>
        /// The original corner list as given, kept unmerged. The bilinear mapping and all splits
        /// use it, so they index it as four corners.
        /// </summary>
        public List<Vect2> Polygon4 { get; private set; } = new List<Vect2>();
        internal List<WireframeVertex2D> Vertices { get; private set; } =new List<WireframeVertex2D>();
        internal List<WireframeVertex2D> LeftVertices { get; private set; } = new List<WireframeVertex2D>();
        internal List<WireframeVertex2D> RightVertices { get; private set; } = new List<WireframeVertex2D>();
        internal List<WireframeVertex2D> TopVertices { get; private set; } = new List<WireframeVertex2D>();
        internal List<WireframeVertex2D> BottomVertices { get; private set; } = new List<WireframeVertex2D>();
        internal List<WireframeVertex2D> InternalVertices { get; private set; } = new List<WireframeVertex2D>();
        public List<StretchAreaSubPolygon> SubPolygons { get; private set; } = new List<StretchAreaSubPolygon>();

        /// <summary>
        /// Width and Height are measured on the merged polygon. Vertices and SubPolygons start
        /// empty here, so AssignVertices has nothing to place until they are filled.
        /// </summary>
        public StretchArea(List<Vect2> polygon, Location location)
        {
            this.Polygon4 = polygon;
            this.Polygon = FillPolygon(polygon);
            this.Width = Utility.Width(this.Polygon);
            this.Height = Utility.Height(this.Polygon);
            this.Location = location;
        }

        /// <summary>
        /// The lists are new but hold the same vertex objects, and SubPolygons is cloned.
        /// AssignVertices then spreads the vertices over the cloned strips. The side vertex lists
        /// are not copied and start empty.
        /// </summary>
        public StretchArea(StretchArea stretchArea)
        {
            this.Polygon4 = new List<Vect2>(stretchArea.Polygon4);
            this.Polygon = new List<Vect2>(stretchArea.Polygon);
            this.Vertices = new List<WireframeVertex2D>(stretchArea.Vertices);
            this.SubPolygons = Utility.Clone(stretchArea.SubPolygons);
            this.Location = stretchArea.Location;
            this.Width = stretchArea.Width;
            this.Height = stretchArea.Height;
            AssignVertices();
        }

        /// <summary>
        /// Example: corners (0,0),(2,0),(2,0),(0,0) reduce to two points and give an empty list,
        /// which marks a zero-area area for later count checks.
        /// </summary>
        private List<Vect2> FillPolygon(List<Vect2> polygon4)
        {
            List<Vect2> p = new List<Vect2>();

            foreach (var pt in polygon4)
            {
                if (!p.Exists(delegate(Vect2 pt2) { return pt2.ApproximateEquals(pt); }))
                    p.Add(pt);
            }

            if (p.Count <= 2)
                p.Clear();

            return p;
        }

        internal void AddSubPolygon(List<Vect2> poly)
        {
            SubPolygons.Add(new StretchAreaSubPolygon(poly));
        }

        internal List<StretchAreaSubPolygon> GetSubPolygons(List<double> sub, LockOrientation orientation)
        {
            return GetSubPolygons(Polygon4, sub, orientation);
        }
        
        /// <summary>
        /// Horizontal orientation cuts with vertical lines (X boundaries); any other value cuts
        /// with horizontal lines (Y boundaries).
        /// </summary>
        private List<StretchAreaSubPolygon> GetSubPolygons(List<Vect2> polygon, List<double> sub, LockOrientation orientation)
        {
            if(orientation == LockOrientation.Horizontal)
            {
                return GetSubPolygonsX(polygon, sub);
            }
            else
            {
                return GetSubPolygonsY(polygon, sub);

            }
        }

        /// <summary>
        /// The loop skips the first and last boundaries because they are the outer edges; only the
        /// inner ones cut. Strips alternate free, locked, free…, starting free. Two boundaries
        /// closer than 0.001 do not cut but flip the flag, so a zero-width strip still keeps the
        /// alternation. Example: xsub [0,0,2,5] flips at i=1, cuts at 2, and yields a locked strip
        /// up to x=2, then a free remainder.
        /// </summary>
        private List<StretchAreaSubPolygon> GetSubPolygonsX(List<Vect2> polygon, List<double> xsub)
        {
            List<StretchAreaSubPolygon> result = new List<StretchAreaSubPolygon>();
            StretchAreaSubPolygon subPolygon;
            bool locked = false;
            for (int i = 1; i < xsub.Count-1; i++)
            {
                if (Math.Abs(xsub[i]-xsub[i-1])>=0.001)
                {
                    Line2 l2 = new Line2(new Vect2(xsub[i]), new Vect2(0, 1));
                    // The piece at index 0 is kept as the finished strip and the piece at index 1
                    // is cut further, so the boundaries must be in increasing order for the pieces
                    // to come out left to right. When the split does not yield exactly two pieces,
                    // nothing is cut and the flag stays as it is.
                    List<List<Vect2>> listPolygons = Utility.Split(polygon, l2);
                    if (listPolygons.Count == 2)
                    {
                        subPolygon = new StretchAreaSubPolygon(listPolygons[0]);
                        subPolygon.LockedX = locked;
                        result.Add(subPolygon);
                        polygon = listPolygons[1];
                        locked = !locked;
                    }
                }
                else
                {
                    locked = !locked;
                }
            }

            // Whatever remains after the last cut becomes the final strip, even when no cut
            // happened, so the result always has at least one strip.
            subPolygon = new StretchAreaSubPolygon(polygon);
            subPolygon.LockedX = locked;
            result.Add(subPolygon);
            return result;
        }

        /// <summary>
        /// Mirrors GetSubPolygonsX with horizontal cut lines and the LockedY flag; the parameter
        /// holds Y boundaries despite its name.
        /// </summary>
        private List<StretchAreaSubPolygon> GetSubPolygonsY(List<Vect2> polygon, List<double> xsub)
        {
            List<StretchAreaSubPolygon> result = new List<StretchAreaSubPolygon>();
            bool locked = false;
            for (int i = 1; i < xsub.Count - 1; i++)
            {
                if (Math.Abs(xsub[i] - xsub[i - 1]) >= 0.001)
                {
                    Line2 l2 = new Line2(new Vect2(xsub[i]), new Vect2(1, 0));
                    List<List<Vect2>> listPolygons = Utility.Split(polygon, l2);
                    if (listPolygons.Count == 2)
                    {
                        StretchAreaSubPolygon subPolygon = new StretchAreaSubPolygon(listPolygons[0]);
                        subPolygon.LockedY = locked;
                        result.Add(subPolygon);
                        polygon = listPolygons[1];
                        locked = !locked;
                        
                        // Moves the last vertex of the remaining piece to the front after each
                        // cut, which rotates its corner order before the next split and before the
                        // piece is used as a strip.
                        Vect2 pt = polygon[polygon.Count - 1];
                        polygon.RemoveAt(polygon.Count-1);
                        polygon.Insert(0, pt);
                    }
                }
                else
                {
                    locked = !locked;
                }
            }

            // Unlike the X version, the final remainder is dropped when it has three points or
            // fewer, so this result can be shorter than the number of intervals.
            if (polygon.Count > 3)
            {
                StretchAreaSubPolygon subPolygon = new StretchAreaSubPolygon(polygon);
                subPolygon.LockedY = locked;
                result.Add(subPolygon);
            }
            return result;
        }

        internal void SubDivideX(List<double> xsub)
        {
            this.SubPolygons = GetSubPolygons(Polygon4, xsub, LockOrientation.Horizontal);
            AssignVertices();
        }

        /// <summary>
        /// Each strip's list is cleared first so that repeated subdivisions do not add a vertex
        /// twice. A vertex goes to the first strip that contains it, and only if it is stretchable.
        /// Because IsStretchable does not depend on the strip, a non-stretchable vertex is placed
        /// in no strip at all. The stack makes vertices pop in reverse list order.
        /// </summary>
        private void AssignVertices()
        {
            foreach (var sp in SubPolygons)
            {
                sp.Vertices.Clear();
            }

            Stack<WireframeVertex2D> vertices = new Stack<WireframeVertex2D>(Vertices);
            while (vertices.Count > 0)
            {
                WireframeVertex2D v = vertices.Pop();
                foreach (var sp in SubPolygons)
                {
                    if (sp.Contains(v))
                    {
                        if (IsStretchable(v))
                        {
                            sp.Vertices.Add(v);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leaves out vertices lying on the inner sides of the bounding box of Polygon4. For a
        /// Bottom location that is the top side (max y); for a Left location it is the right side
        /// (max x). Corner locations test both sides, and Middle accepts every vertex.
        /// </summary>
        private bool IsStretchable(WireframeVertex2D vertex)
        {
            AABB2 aabb = new AABB2(Polygon4);
            bool condition = true;
            switch (Location)
            {
                case Location.BottomLeft:
                case Location.Bottom:
                case Location.BottomRight:
                    condition = !Utility.NearEqual(vertex.Coordinate.y, aabb.Max.y);
                    break;
                case Location.TopLeft:
                case Location.Top:
                case Location.TopRight:
                    condition = !Utility.NearEqual(vertex.Coordinate.y, aabb.Min.y);
                    break;
            }

            switch (Location)
            {
                case Location.BottomLeft:
                case Location.Left:
                case Location.TopLeft:
                    condition &= !Utility.NearEqual(vertex.Coordinate.x, aabb.Max.x);
                    break;
                case Location.BottomRight:
                case Location.Right:
                case Location.TopRight:
                    condition &= !Utility.NearEqual(vertex.Coordinate.x, aabb.Min.x);
                    break;
            }

            return condition;
        }       

        /// <summary>
        /// A null ysub falls back to X only. Otherwise the strips are ordered column by column and,
        /// inside each column, by row. Each row piece inherits the LockedX flag of its column,
        /// while LockedY comes from the Y split.
        /// </summary>
        internal void SubDivideXY(List<double> xsub, List<double> ysub)
        {
            if (ysub == null)
            {
                SubDivideX(xsub);
                return;
            }

            List<StretchAreaSubPolygon> result = new List<StretchAreaSubPolygon>();
            List<StretchAreaSubPolygon> subPolygonsX = GetSubPolygons(Polygon4, xsub, LockOrientation.Horizontal);
            foreach (var subPolygon in subPolygonsX)
            {

                List<StretchAreaSubPolygon> subPolygonsY = GetSubPolygons(subPolygon.Polygon, ysub, LockOrientation.Vertical);
                subPolygonsY.ForEach(delegate(StretchAreaSubPolygon subPol) { subPol.LockedX = subPolygon.LockedX; });
                result.AddRange(subPolygonsY);
            }
            this.SubPolygons = result;
            AssignVertices();
        }

        internal void SubDivideY(List<double> ysub)
        {
            this.SubPolygons = GetSubPolygons(Polygon4, ysub, LockOrientation.Vertical);
            AssignVertices();
        }

        /// <summary>
        /// Pairs strips by index, so polygons must hold at least as many entries as SubPolygons, in
        /// the same column-then-row order.
        /// </summary>
        internal void Stretch(List<StretchAreaSubPolygon> polygons)
        {
            for (int i = 0; i < SubPolygons.Count; i++)
            {
                SubPolygons[i].Stretch(polygons[i].Polygon);
            }
        }

        /// <summary>
        /// For each stretchable vertex, inverseBilerp finds its parameters inside the old quad
        /// Polygon4, and bilerp places it at the same parameters in the new quad. Both lists are
        /// indexed 0–3, so both must have four corners. Coordinates are changed in place.
        /// </summary>
        internal void Stretch(List<Vect2> polygon)
        {
            if (Polygon.Count > 2)
            {
                foreach (var vertex in Vertices)
                {
                    if (IsStretchable(vertex))
                    {
                        vertex.Coordinate = Utility.bilerp(polygon[0], polygon[1], polygon[2], polygon[3], Utility.inverseBilerp(Polygon4[0], Polygon4[1], Polygon4[2], Polygon4[3], vertex.Coordinate));
                    }
                }
            }
        }

        /// <summary>
        /// Builds the X columns on the target polygon, then cuts each column into rows. The
        /// resulting order matches SubDivideXY, which lets Stretch pair each new strip with the old
        /// one by index.
        /// </summary>
        internal void XYLockStretch(List<Vect2> polygon, double ratioX, double ratioY)
        {
            List<StretchAreaSubPolygon> xpolygons = XLockStretch(polygon, ratioX);
            xpolygons = YLockStretch(polygon, ratioY, xpolygons);
            Stretch(xpolygons);
        }

        /// <summary>
        /// Rebuilds the Y boundaries from the bottom of the target: locked rows keep their height
        /// and free rows are multiplied by ratio. Example: heights 2 (free), 1 (locked), 2 (free)
        /// with ratio 1.5 from y=0 give [0,3,4,7].
        /// </summary>
        internal List<StretchAreaSubPolygon> YLockStretch(List<Vect2> polygon, double ratio, List<StretchAreaSubPolygon> subPolygons = null)
        {
            List<StretchAreaSubPolygon> result = new List<StretchAreaSubPolygon>();
            if (Polygon.Count == 4 || Polygon.Count == 3)
            {
                List<double> ysub = new List<double>();
                double pos = Utility.Min(polygon).y;
                ysub.Add(pos);
                foreach (var sp in YDistinctsSubPolygons)
                {
                    if (sp.LockedY)
                    {
                        pos += sp.Height;
                    }
                    else
                    {
                        pos += sp.Height * ratio;
                    }
                    ysub.Add(pos);
                }
                // With no X columns given, the whole target polygon is cut; otherwise each column
                // is cut by the same row boundaries.
                if(subPolygons == null || subPolygons.Count ==0)
                { 
                    result = GetSubPolygons(polygon, ysub, LockOrientation.Vertical);
                }
                else
                {
                    foreach (var sub in subPolygons)
                    {
                        List<StretchAreaSubPolygon> subs = GetSubPolygons(sub.Polygon, ysub, LockOrientation.Vertical);
                        result.AddRange(subs);
                    }
                }
                // Height is measured from the lowest point of the stored polygon, not of the
                // target, up to the last computed boundary.
                this.Height = pos - Utility.Min(Polygon).y;
            }

            return result;
        }

        /// <summary>
        /// Same scheme as YLockStretch for columns. Example: widths 2 (free), 1 (locked), 2 (free)
        /// with ratio 2 from x=0 give boundaries [0,4,5,9], and Width becomes 9 when the stored
        /// polygon also starts at x=0.
        /// </summary>
        internal List<StretchAreaSubPolygon> XLockStretch(List<Vect2> polygon, double ratio, List<StretchAreaSubPolygon> subPolygons = null)
        {
            List<StretchAreaSubPolygon> result = new List<StretchAreaSubPolygon>();
            // For polygons with fewer than three or more than four merged points, this returns an
            // empty list and leaves Width unchanged.
            if (Polygon.Count == 4 || Polygon.Count == 3)
            {
                List<double> xsub = new List<double>();
                double pos = Utility.Min(polygon).x;
                xsub.Add(pos);
                foreach (var sp in XDistinctsSubPolygons)
                {
                    if (sp.LockedX)
                    {
                        pos += sp.Width;
                    }
                    else
                    {
                        pos += sp.Width * ratio;
                    }
                    xsub.Add(pos);
                }
                if (subPolygons == null || subPolygons.Count == 0)
                {
                    result = GetSubPolygons(polygon, xsub, LockOrientation.Horizontal);
                }
                else
                {
                    foreach (var sub in subPolygons)
                    {
                        List<StretchAreaSubPolygon> subs = GetSubPolygons(sub.Polygon, xsub, LockOrientation.Horizontal);
                        result.AddRange(subs);
                    }
                }
                this.Width = pos - Utility.Min(Polygon).x;
            }
            return result;
        }

        /// <summary>
        /// Corner areas are compatible only when they hold no vertex. Side areas are compatible
        /// when no vertex lies on the infinite line through one side of the polygon, with corners
        /// read in the order 0 bottom-left, 1 bottom-right, 2 top-right, 3 top-left. Those cases
        /// index Polygon up to 3. Middle and any unlisted location pass.
        /// </summary>
        internal bool IsCompatible()
        {
            Line2 line = null;
            switch (this.Location)
            {
                case Location.BottomLeft:
                    return Vertices.Count == 0;
                case Location.Bottom:
                    line = new Line2(new LineSegment2(Polygon[0], Polygon[1]));
                    foreach (var v in Vertices)
                    {
                        if (line.ContainsPoint(v.Coordinate))
                            return false;
                    }
                    break;
                case Location.BottomRight:
                    return Vertices.Count == 0;
                case Location.Left:
                    line = new Line2(new LineSegment2(Polygon[3], Polygon[0]));
                    foreach (var v in Vertices)
                    {
                        if (line.ContainsPoint(v.Coordinate))
                            return false;
                    }
                    break;
                case Location.Middle:
                    return true;
                case Location.Right:
                    line = new Line2(new LineSegment2(Polygon[1], Polygon[2]));
                    foreach (var v in Vertices)
                    {
                        if (line.ContainsPoint(v.Coordinate))
                            return false;
                    }
                    break;
                case Location.TopLeft:
                    return Vertices.Count == 0;
                case Location.Top:
                    line = new Line2(new LineSegment2(Polygon[2], Polygon[3]));
                    foreach (var v in Vertices)
                    {
                        if (line.ContainsPoint(v.Coordinate))
                            return false;
                    }
                    break;
                case Location.TopRight:
                    return Vertices.Count == 0;
            }
            return true;
        }

        /// <summary>
        /// Returns the side vertex list for a side location, and null for corners, Middle or any
        /// other value.
        /// </summary>
        internal List<WireframeVertex2D> GetList(Location location)
        {
            switch (location)
            {
                case Location.Bottom:
                    return this.BottomVertices;
                case Location.Right:
                    return this.RightVertices;
                case Location.Top:
                    return this.TopVertices;
                case Location.Left:
                    return this.LeftVertices;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Side locations return the opposite side's list. Corner locations read removed[0], so the
        /// list must not be empty. When the first removed location is Left or Right, the vertically
        /// opposite side is used; otherwise the horizontally opposite one is used. Example:
        /// BottomLeft with removed [Left] returns TopVertices. Middle gives null.
        /// </summary>
        internal List<WireframeVertex2D> GetGoodList(List<Location> removed)
        {
            switch (this.Location)
            {
                case Location.BottomLeft:
                    if (removed[0] == Location.Left || removed[0] == Location.Right)
                        return this.TopVertices;
                    return this.RightVertices;
                case Location.Bottom:
                    return this.TopVertices;
                case Location.BottomRight:
                    if (removed[0] == Location.Left || removed[0] == Location.Right)
                        return this.TopVertices;
                    return this.LeftVertices;
                case Location.Left:
                    return this.RightVertices;
                case Location.Middle:
                    return null;
                case Location.Right:
                    return this.LeftVertices;
                case Location.TopLeft:
                    if (removed[0] == Location.Left || removed[0] == Location.Right)
                        return this.BottomVertices;
                    return this.RightVertices;
                case Location.Top:
                    return this.BottomVertices;
                case Location.TopRight:
                    if (removed[0] == Location.Left || removed[0] == Location.Right)
                        return this.BottomVertices;
                    return this.LeftVertices;
                default:
                    return null;
            }
        }
    }
}
