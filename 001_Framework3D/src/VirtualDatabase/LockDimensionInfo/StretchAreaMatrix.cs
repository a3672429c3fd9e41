/*
 * Splits a four-cornered outline into a 3×3 grid of stretch areas around an inner box, and keeps
 * wireframe vertices tied to those areas so the outline can be resized. InitPolygones crosses
 * lines through the inner box edges with the outline and stitches the crossings into nine area
 * quads. InitVertices then gives every area the shared vertices that fall in its region, tagged by
 * side. Stretch and StretchSubdivision move areas and vertices toward a new shape: middle areas
 * scale by ratios of free, unlocked width and height, and corner areas take their target quads
 * directly. CanStretch and CompatibleWith test a new outline beforehand, and the SubDivide
 * overloads cut areas into sub polygons; vertex objects are shared by reference between the matrix
 * lists and the area lists, so moving one moves both.
 */
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Framework3D.VirtualDatabase.LockDimensionInfo
{
    /// <summary>
    /// Every constructor that classifies vertices fills the StretchArea grid first, because vertex
    /// classification reads the middle area to find its regions.
    /// </summary>
    public class StretchAreaMatrix
    {
        /// <summary>
        /// Grid of the nine areas: the first index is the column (0 left, 1 middle, 2 right) and
        /// the second the row (0 bottom, 1 middle, 2 top), as the Location values given in
        /// InitPolygones show; [1, 1] is the middle area whose box bounds all the others.
        /// </summary>
        public StretchArea[,] StretchArea { get; set; }
        /// <summary>
        /// Outline the grid was built from; the code treats points 0 to 3 as bottom-left,
        /// bottom-right, top-right and top-left, which Stretch relies on when it pairs each edge
        /// with a projection direction.
        /// </summary>
        public List<Vect2> Polygon { get; set; }
        public List<WireframeVertex2D> Vertices
        {
            get
            {
                return _vertices;
            }
            // Assigning re-runs InitVertices, so the grid and all six category lists must already
            // be set; only the copy constructor goes through this setter.
            private set
            {
                _vertices = value;
                InitVertices();
            }
        }
        /// <summary>
        /// Indexed in step with the outline: Stretch writes polygon[i] into CornerVertices[i], so
        /// this list needs at least as many entries as the outline has points.
        /// </summary>
        public List<WireframeVertex2D> CornerVertices { get; private set; }
        /// <summary>
        /// Each side list is copied into the areas whose region holds its vertices, and Stretch
        /// slides these vertices along a fixed axis onto the matching new edge.
        /// </summary>
        public List<WireframeVertex2D> LeftVertices { get; private set; }
        public List<WireframeVertex2D> RightVertices { get; private set; }
        public List<WireframeVertex2D> TopVertices { get; private set; }
        public List<WireframeVertex2D> BottomVertices { get; private set; }
        public List<WireframeVertex2D> InternalVertices { get; private set; }
        /// <summary>
        /// Rebuilt from the middle area's polygon on every read, so it reflects any change Stretch
        /// made to that area.
        /// </summary>
        public AABB2 InternalBBox 
        {
            get
            {
                return new AABB2(StretchArea[1, 1].Polygon);
            }
        }
        /// <summary>
        /// Backing list for Vertices; the second constructor fills it directly and calls
        /// InitVertices itself instead of using the setter.
        /// </summary>
        protected List<WireframeVertex2D> _vertices = new List<WireframeVertex2D>();

        /// <summary>
        /// Builds only the nine area polygons and leaves the vertex lists null; Stretch and
        /// CompatibleWith use this form just to get the area shapes of a target outline.
        /// </summary>
        public StretchAreaMatrix(List<Vect2> polygon)
        {
            StretchArea = new StretchArea[3, 3];

            this.Polygon = polygon;
            InitPolygones(polygon);            
        }

        public StretchAreaMatrix(List<Vect2> polygon, List<WireframeVertex2D> cornerVertices, List<WireframeVertex2D> leftVertices, List<WireframeVertex2D> rightVertices,
                                 List<WireframeVertex2D> topVertices, List<WireframeVertex2D> bottomVertices, List<WireframeVertex2D> internalVertices)
        {
            StretchArea = new StretchArea[3, 3];

            this.Polygon = polygon;
            CornerVertices = cornerVertices;
            LeftVertices = leftVertices;
            RightVertices = rightVertices;
            TopVertices = topVertices;
            BottomVertices = bottomVertices;
            InternalVertices = internalVertices;

            // InitPolygones must run before InitVertices, which reads the middle area to build its
            // nine regions.
            InitPolygones(polygon);
            _vertices = new List<WireframeVertex2D>();
            // Concatenated in category order corner, left, right, top, bottom, internal; a vertex
            // passed in two categories appears twice.
            _vertices.AddRange(cornerVertices);
            _vertices.AddRange(leftVertices);
            _vertices.AddRange(rightVertices);
            _vertices.AddRange(topVertices);
            _vertices.AddRange(bottomVertices);
            _vertices.AddRange(internalVertices);
            InitVertices();            
        }

        public StretchAreaMatrix(StretchAreaMatrix source, List<Vect2> polygon)
        {
            StretchArea = new StretchArea[3, 3];

            // Each area is rebuilt from its counterpart through a StretchArea constructor, while
            // the outline and category lists below are the same list objects as the source's, so
            // both matrices move the same vertex objects.
            StretchArea[0, 0] = new StretchArea(source.StretchArea[0, 0]);
            StretchArea[1, 0] = new StretchArea(source.StretchArea[1, 0]);
            StretchArea[2, 0] = new StretchArea(source.StretchArea[2, 0]);
            StretchArea[0, 1] = new StretchArea(source.StretchArea[0, 1]);
            StretchArea[1, 1] = new StretchArea(source.StretchArea[1, 1]);
            StretchArea[2, 1] = new StretchArea(source.StretchArea[2, 1]);
            StretchArea[0, 2] = new StretchArea(source.StretchArea[0, 2]);
            StretchArea[1, 2] = new StretchArea(source.StretchArea[1, 2]);
            StretchArea[2, 2] = new StretchArea(source.StretchArea[2, 2]);

            Polygon = source.Polygon;
            CornerVertices = source.CornerVertices;
            LeftVertices = source.LeftVertices;
            RightVertices = source.RightVertices;
            TopVertices = source.TopVertices;
            BottomVertices = source.BottomVertices;
            InternalVertices = source.InternalVertices;
            // A new list over the same vertex objects; going through the setter re-classifies them
            // into this matrix's rebuilt areas.
            Vertices = new List<WireframeVertex2D>(source._vertices);
        }

        /// <summary>
        /// Ratio of the middle area's new free width to its old one, where free means width minus
        /// the summed widths of its LockedXPolygon entries. Example: old width 100 with locked
        /// parts 20 and 10 leaves 70; a new box 130 wide leaves 100, so the ratio is 100 / 70 ≈
        /// 1.43. A new box no wider than the locked sum gives zero or less, which CanStretch and
        /// Stretch reject.
        /// </summary>
        private double GetWidthRatio(List<Vect2> polygon)
        {
            double sumLockedWidth = 0;
            StretchArea[1, 1].LockedXPolygon.ForEach(poly => sumLockedWidth += poly.Width);
            double oldWidth = StretchArea[1, 1].Width - sumLockedWidth;
            // The new width is taken from the box Utility.GetInternalBoundingBox returns for the
            // new outline, matching how the old width comes from the middle area.
            AABB2 bbox = Utility.GetInternalBoundingBox(polygon);
            double newWidth = bbox.Max.x - bbox.Min.x - sumLockedWidth;
            return newWidth / oldWidth;
        }

        /// <summary>
        /// Same computation as GetWidthRatio along y, subtracting the heights of LockedYPolygon
        /// entries.
        /// </summary>
        private double GetHeightRatio(List<Vect2> polygon)
        {
            double sumLockedHeight = 0;
            StretchArea[1, 1].LockedYPolygon.ForEach(poly => sumLockedHeight += poly.Height);
            double oldHeight = StretchArea[1, 1].Height - sumLockedHeight;
            AABB2 bbox = Utility.GetInternalBoundingBox(polygon);
            double newHeight = bbox.Max.y - bbox.Min.y - sumLockedHeight;
            return newHeight / oldHeight;
        }

        /// <summary>
        /// Succeeds only when both ratios stay positive, so the new outline leaves free room beyond
        /// the locked parts in each direction; it changes nothing and can be called before Stretch
        /// with the same outline.
        /// </summary>
        public Boolean CanStretch(List<Vect2> polygon)
        {
            double widthRatio = GetWidthRatio(polygon);
            double heightRatio = GetHeightRatio(polygon);

            if (widthRatio <= 0 || heightRatio <= 0)
                return false;
            else return true;
        }

        public Boolean Stretch(List<Vect2> polygon)
        {
            // A separate matrix built on the target outline supplies the target quad of every
            // area.
            StretchAreaMatrix newAreas = new StretchAreaMatrix(polygon);

            double widthRatio = GetWidthRatio(polygon);
            double heightRatio = GetHeightRatio(polygon);

            // Nothing has been changed yet when this returns false, so a rejected outline leaves
            // the matrix as it was.
            if (widthRatio <= 0 || heightRatio <= 0)
                return false;

            // The middle area scales on both axes, the bottom and top areas only in x, and the
            // left and right areas only in y; the corner areas get their target quads through the
            // plain Stretch with no ratios.
            StretchArea[1, 1].XYLockStretch(newAreas.StretchArea[1, 1].Polygon4, widthRatio, heightRatio);
            StretchArea[1, 0].XYLockStretch(newAreas.StretchArea[1, 0].Polygon4, widthRatio, 1);
            StretchArea[1, 2].XYLockStretch(newAreas.StretchArea[1, 2].Polygon4, widthRatio, 1);
            StretchArea[0, 1].XYLockStretch(newAreas.StretchArea[0, 1].Polygon4, 1, heightRatio);
            StretchArea[2, 1].XYLockStretch(newAreas.StretchArea[2, 1].Polygon4, 1, heightRatio);
            StretchArea[0, 0].Stretch(newAreas.StretchArea[0, 0].Polygon4);
            StretchArea[2, 0].Stretch(newAreas.StretchArea[2, 0].Polygon4);
            StretchArea[0, 2].Stretch(newAreas.StretchArea[0, 2].Polygon4);
            StretchArea[2, 2].Stretch(newAreas.StretchArea[2, 2].Polygon4);

            // Corner vertices snap to the new outline points; side vertices then move along one
            // axis until they meet the matching new edge, keeping their position along that edge.
            for (int i = 0; i < polygon.Count; i++)
                CornerVertices[i].Coordinate = polygon[i];

            // Edges pair with directions by outline order: 0→1 is the bottom (down), 1→2 the
            // right, 2→3 the top and 3→0 the left.
            ProjectSideVertices(BottomVertices, new Vect2(0, -1), new Line2(polygon[0], polygon[1] - polygon[0]));
            ProjectSideVertices(RightVertices, new Vect2(1, 0), new Line2(polygon[1], polygon[2] - polygon[1]));
            ProjectSideVertices(TopVertices, new Vect2(0, 1), new Line2(polygon[2], polygon[3] - polygon[2]));
            ProjectSideVertices(LeftVertices, new Vect2(-1, 0), new Line2(polygon[3], polygon[0] - polygon[3]));


            return true;
        }

        /// <summary>
        /// Moves each vertex in place to where a line through it along Dir crosses l; if the two
        /// lines are parallel there is no single crossing and the vertex keeps its coordinate.
        /// Example: a bottom vertex at (40, 5) with Dir (0, -1) and a new bottom edge along y = 0
        /// moves to (40, 0). Because the area lists hold the same objects, the areas see the new
        /// positions too.
        /// </summary>
        private void ProjectSideVertices(List<WireframeVertex2D> vertices, Vect2 Dir, Line2 l)
        {
            foreach (WireframeVertex2D v in vertices)
            {
                Line2 yl = new Line2(v.Coordinate, Dir);
                var res = IntersectionUtil.Intersect(yl, l);

                if (res.IntersectionType == IntersectionType.ExactlyOne)
                    v.Coordinate = res.GetVect2();
            }
        }
        public StretchAreaMatrix(List<Vect3> sashCorners, List<Vect3> internalVertices)
        {
            StretchArea = new StretchArea[3, 3];
            if (internalVertices != null)
                InitVertices();

        }

        /// <summary>
        /// Rebuilds one area's vertex lists from the matrix-wide category lists. Every vertex
        /// inside bbox, within a 0.01 tolerance, joins the area's Vertices, and it gets side tags
        /// when it lies within 0.01 of a bbox edge. Neighbouring regions share edges, so one vertex
        /// can land in two or more areas. The area's InternalVertices list is cleared here but not
        /// filled.
        /// </summary>
        private void InitVertices(StretchArea stretchArea, AABB2 bbox)
        {
            stretchArea.Vertices.Clear();
            stretchArea.LeftVertices.Clear();
            stretchArea.RightVertices.Clear();
            stretchArea.TopVertices.Clear();
            stretchArea.BottomVertices.Clear();
            stretchArea.InternalVertices.Clear();
            //Corner
            foreach (WireframeVertex2D directionalVertex in CornerVertices)
            {
                // Corner vertices join only the general list and get no side tag.
                if (bbox.Contains(directionalVertex.Coordinate, 0.01))
                    stretchArea.Vertices.Add(directionalVertex);
            }

            //Left                        
            foreach (WireframeVertex2D directionalVertex in LeftVertices)
                if (bbox.Contains(directionalVertex.Coordinate, 0.01))
                {
                    stretchArea.Vertices.Add(directionalVertex);
                    stretchArea.LeftVertices.Add(directionalVertex);
                    // A left or right vertex is also tagged bottom or top when it sits at the
                    // region's lower or upper edge; the else-if gives bottom priority when the
                    // region is thinner than 0.01. For outer regions an edge at double.MinValue or
                    // double.MaxValue is never that close, so only finite edges can tag.
                    if (directionalVertex.Coordinate.y - bbox.Min.y < 0.01)
                        stretchArea.BottomVertices.Add(directionalVertex);
                    else if (bbox.Max.y - directionalVertex.Coordinate.y < 0.01)
                        stretchArea.TopVertices.Add(directionalVertex);
                }
            //Right
            foreach (WireframeVertex2D directionalVertex in RightVertices)
                if (bbox.Contains(directionalVertex.Coordinate, 0.01))
                {
                    stretchArea.Vertices.Add(directionalVertex);
                    stretchArea.RightVertices.Add(directionalVertex);
                    if (directionalVertex.Coordinate.y - bbox.Min.y < 0.01)
                        stretchArea.BottomVertices.Add(directionalVertex);
                    else if (bbox.Max.y - directionalVertex.Coordinate.y < 0.01)
                        stretchArea.TopVertices.Add(directionalVertex);
                }

            //Top
            foreach (WireframeVertex2D directionalVertex in TopVertices)
                if (bbox.Contains(directionalVertex.Coordinate, 0.01))
                {
                    stretchArea.Vertices.Add(directionalVertex);
                    stretchArea.TopVertices.Add(directionalVertex);
                    // Top and bottom vertices get the cross tag on x instead: left near Min.x,
                    // right near Max.x.
                    if (directionalVertex.Coordinate.x - bbox.Min.x < 0.01)
                        stretchArea.LeftVertices.Add(directionalVertex);
                    else if (bbox.Max.x - directionalVertex.Coordinate.x < 0.01)
                        stretchArea.RightVertices.Add(directionalVertex);
                }

            foreach (WireframeVertex2D directionalVertex in BottomVertices)
                if (bbox.Contains(directionalVertex.Coordinate, 0.01))
                {
                    stretchArea.Vertices.Add(directionalVertex);
                    stretchArea.BottomVertices.Add(directionalVertex);
                    if (directionalVertex.Coordinate.x - bbox.Min.x < 0.01)
                        stretchArea.LeftVertices.Add(directionalVertex);
                    else if (bbox.Max.x - directionalVertex.Coordinate.x < 0.01)
                        stretchArea.RightVertices.Add(directionalVertex);
                }

            //Internal
            foreach (WireframeVertex2D directionalVertex in InternalVertices)
                if (bbox.Contains(directionalVertex.Coordinate, 0.01))
                {
                    stretchArea.Vertices.Add(directionalVertex);
                    // Internal vertices are tested on both axes, so one in a region corner gets
                    // one x tag and one y tag. Example: with the middle box from (10, 10) to (90,
                    // 60), an internal vertex at (90, 35) falls in region [1, 1] tagged right and
                    // in region [2, 1] tagged left.
                    if (directionalVertex.Coordinate.x - bbox.Min.x < 0.01)
                        stretchArea.LeftVertices.Add(directionalVertex);
                    else if (bbox.Max.x - directionalVertex.Coordinate.x < 0.01)
                        stretchArea.RightVertices.Add(directionalVertex);
                    if (directionalVertex.Coordinate.y - bbox.Min.y < 0.01)
                        stretchArea.BottomVertices.Add(directionalVertex);
                    else if (bbox.Max.y - directionalVertex.Coordinate.y < 0.01)
                        stretchArea.TopVertices.Add(directionalVertex);
                }
        }

        /// <summary>
        /// Cuts the plane into nine regions with the four edges of the middle area's box, opening
        /// the outer ones to double.MinValue or double.MaxValue, and re-classifies each area in the
        /// same [column, row] layout as the grid. All nine areas and all six category lists must be
        /// set.
        /// </summary>
        private void InitVertices()
        {
            AABB2 internalBBox = new AABB2(StretchArea[1, 1].Polygon);
            InitVertices(StretchArea[0, 0], new AABB2(double.MinValue, double.MinValue, internalBBox.Min.x, internalBBox.Min.y));
            InitVertices(StretchArea[1, 0], new AABB2(internalBBox.Min.x, double.MinValue, internalBBox.Max.x, internalBBox.Min.y));
            InitVertices(StretchArea[2, 0], new AABB2(internalBBox.Max.x, double.MinValue, double.MaxValue, internalBBox.Min.y));

            InitVertices(StretchArea[0, 1], new AABB2(double.MinValue, internalBBox.Min.y, internalBBox.Min.x, internalBBox.Max.y));
            InitVertices(StretchArea[1, 1], new AABB2(internalBBox.Min.x, internalBBox.Min.y, internalBBox.Max.x, internalBBox.Max.y));
            InitVertices(StretchArea[2, 1], new AABB2(internalBBox.Max.x, internalBBox.Min.y, double.MaxValue, internalBBox.Max.y));

            InitVertices(StretchArea[0, 2], new AABB2(double.MinValue, internalBBox.Max.y, internalBBox.Min.x, double.MaxValue));
            InitVertices(StretchArea[1, 2], new AABB2(internalBBox.Min.x, internalBBox.Max.y, internalBBox.Max.x, double.MaxValue));
            InitVertices(StretchArea[2, 2], new AABB2(internalBBox.Max.x, internalBBox.Max.y, double.MaxValue, double.MaxValue));

        }

        /// <summary>
        /// Builds the nine area quads for an outline: the four internal corners give four lines,
        /// each line is crossed with the outline's edges, and the crossings, outline corners and
        /// internal corners are stitched into quads. Every line must cross the outline at two
        /// distinct points, since index 1 of each crossing list is read, and outline points 0 to 3
        /// are used as its corners.
        /// </summary>
        private void InitPolygones(List<Vect2> sashCorners)
        {
            var allInternalCorners = Utility.CalculatePolygonInternalBoundingBox(sashCorners);
            List<Vect2> internal2D = new List<Vect2>();
            // Keeps just x and y of each internal corner for use as quad points.
            allInternalCorners.ForEach(point => internal2D.Add(new Vect2(point.x, point.y)));

            // l0 to l3 run along the inner box edges 0→1, 1→2, 2→3 and 3→0 and extend past the
            // box, so they reach the outline.
            Line2 l0 = new Line2(allInternalCorners[0], allInternalCorners[1] - allInternalCorners[0]);
            Line2 l1 = new Line2(allInternalCorners[1], allInternalCorners[2] - allInternalCorners[1]);
            Line2 l2 = new Line2(allInternalCorners[2], allInternalCorners[3] - allInternalCorners[2]);
            Line2 l3 = new Line2(allInternalCorners[3], allInternalCorners[0] - allInternalCorners[3]);

            // Each list holds the crossings of the line passed in: bottomIntersections those of
            // l2, rightIntersections those of l1, leftIntersections those of l3, and
            // topIntersections those of l0.
            var bottomIntersections = intersectionWith(l2, sashCorners);
            var rightIntersections = intersectionWith(l1, sashCorners);
            var leftIntersections = intersectionWith(l3, sashCorners);
            var topIntersections = intersectionWith(l0, sashCorners);

            // Sorting puts index 0 at the low x or low y end. Example: with outline point 0 at (0,
            // 0) and l0 at y = 10, topIntersections[0] is the left-edge point at y = 10, which
            // closes the [0, 0] quad.
            bottomIntersections = bottomIntersections.OrderBy(point => point.x).ToList();
            topIntersections = topIntersections.OrderBy(point => point.x).ToList();
            leftIntersections = leftIntersections.OrderBy(point => point.y).ToList();
            rightIntersections = rightIntersections.OrderBy(point => point.y).ToList();

            // Neighbouring quads reuse the same points; for example, leftIntersections[0] is
            // shared by [0, 0] and [1, 0], and internal2D[0] by four areas.
            StretchArea[0, 0] = new StretchArea(new List<Vect2>() { sashCorners[0], leftIntersections[0], internal2D[0], topIntersections[0] }, Location.BottomLeft);
            StretchArea[1, 0] = new StretchArea(new List<Vect2>() { leftIntersections[0], rightIntersections[0], internal2D[1], internal2D[0] }, Location.Bottom);
            StretchArea[2, 0] = new StretchArea(new List<Vect2>() { rightIntersections[0], sashCorners[1], topIntersections[1], internal2D[1] }, Location.BottomRight);
            StretchArea[0, 1] = new StretchArea(new List<Vect2>() { topIntersections[0], internal2D[0], internal2D[3], bottomIntersections[0] }, Location.Left);
            StretchArea[1, 1] = new StretchArea(new List<Vect2>(internal2D), Location.Middle);
            StretchArea[2, 1] = new StretchArea(new List<Vect2>() { internal2D[1], topIntersections[1], bottomIntersections[1], internal2D[2] }, Location.Right);
            StretchArea[0, 2] = new StretchArea(new List<Vect2>() { bottomIntersections[0], internal2D[3], leftIntersections[1], sashCorners[3] }, Location.TopLeft);
            StretchArea[1, 2] = new StretchArea(new List<Vect2>() { internal2D[3], internal2D[2], rightIntersections[1], leftIntersections[1] }, Location.Top);
            StretchArea[2, 2] = new StretchArea(new List<Vect2>() { internal2D[2], bottomIntersections[1], sashCorners[2], rightIntersections[1] }, Location.TopRight);


        }

        /// <summary>
        /// Crosses a line with each edge of a closed polygon, wrapping the last point back to the
        /// first, and returns each distinct crossing once. A line through a polygon vertex meets
        /// two edges there, and ApproximateEquals keeps one copy. Edges giving no single crossing
        /// add nothing, and results come in edge order, so callers sort them when order matters.
        /// </summary>
        private List<Vect2> intersectionWith(Line2 line, List<Vect2> listPoints)
        {
            List<Vect2> result = new List<Vect2>();
            for (int i = 0; i < listPoints.Count; i++)
                {

                    var j = listPoints.Count == i + 1 ? 0 : i + 1;
                    LineSegment2 l = new LineSegment2(listPoints[i], listPoints[j]);
                    var inter = IntersectionUtil.Intersect(line, l);
                    if (inter.IntersectionType.Equals(IntersectionType.ExactlyOne))
                    {
                        var intP = inter.GetVect2();
                        if (result.Exists(v => v.ApproximateEquals(intP)) == false)
                            result.Add(intP);
                    }

                }
            return result;
        }

        /// <summary>
        /// Subdivide this areas with sub polygons
        /// </summary>
        /// <param name="sub"></param>
        /// <param name="orientation"></param>
        public void SubDivide(List<double> sub, LockOrientation orientation)
        {
            // Horizontal cuts the middle column ([1, 0], [1, 1], [1, 2]) along x; any other
            // orientation cuts the middle row ([0, 1], [1, 1], [2, 1]) along y. Corner areas are
            // never cut, and areas whose polygon has fewer than three points are skipped.
            if (orientation == LockOrientation.Horizontal)
            {
                if (StretchArea[1, 0].Polygon.Count > 2)
                    StretchArea[1, 0].SubDivideX(sub);
                if (StretchArea[1, 1].Polygon.Count > 2)
                    StretchArea[1, 1].SubDivideX(sub);
                if (StretchArea[1, 2].Polygon.Count > 2)
                    StretchArea[1, 2].SubDivideX(sub);
            }
            else
            {
                if (StretchArea[0, 1].Polygon.Count > 2)
                    StretchArea[0, 1].SubDivideY(sub);
                if (StretchArea[1, 1].Polygon.Count > 2)
                    StretchArea[1, 1].SubDivideY(sub);
                if (StretchArea[2, 1].Polygon.Count > 2)
                    StretchArea[2, 1].SubDivideY(sub);
            }
        }

        public void SubDivide(List<double> xsub, List<double> ysub)
        {
            // The middle area takes both cut lists at once; the bottom and top areas take only
            // xsub, and a null ysub leaves the left and right areas uncut.
            if (StretchArea[1, 0].Polygon.Count > 2)
                StretchArea[1, 0].SubDivideX(xsub);
            if (StretchArea[1, 1].Polygon.Count > 2)
                StretchArea[1, 1].SubDivideXY(xsub, ysub);
            if (StretchArea[1, 2].Polygon.Count > 2)
                StretchArea[1, 2].SubDivideX(xsub);
            if (ysub != null)
            {
                if (StretchArea[0, 1].Polygon.Count > 2)
                    StretchArea[0, 1].SubDivideY(ysub);
                if (StretchArea[2, 1].Polygon.Count > 2)
                    StretchArea[2, 1].SubDivideY(ysub);
            }
        }

        /// <summary>
        /// Subdivision areas in dimension
        /// </summary>
        /// <param name="tree"></param>
        public void SubDivide(LockDimensionTree tree)
        {
            // For each area with at least three points, a lock node spanning the area's bounding
            // box is locked into the tree. If that node then has children, the area is cut by
            // vertical lines at x = 0, at the node's Distance and at each child's two plane
            // distances from the origin. Each pair of neighbouring lines then bounds one sub
            // polygon.
            StretchArea[,] stretchAreas = StretchArea;
            int width = stretchAreas.GetUpperBound(0);
            int height = stretchAreas.GetUpperBound(1);
            for (var x = stretchAreas.GetLowerBound(0); x <= width; x++)
            {
                for (var y = stretchAreas.GetLowerBound(1); y <= height; y++)
                {
                    var stretchArea = stretchAreas[x, y];            
                    if (stretchArea.Polygon.Count > 2)
                    {

                        AABB2 aabb = new AABB2(stretchArea.Polygon);
                        var newNode = new LockDimensionNode(aabb.Min.ToVect3(), aabb.Max.ToVect3(), new Vect3(1, 0, 0), tree.Root.Orientation);
                        // Checked before LockDimension so that a node added only for this pass can
                        // be removed at the end; a node equal to one already present stays.
                        bool firstTime = tree.getEqualNode(newNode) == null;
                        tree.LockDimension(newNode);

                        if (newNode.Children.Count() != 0)
                        {
                            // SortedDictionary keeps cut positions in ascending x, and Add throws
                            // ArgumentException on a repeated key, such as two child planes at the
                            // same distance.
                            var norderedDistances = new SortedDictionary<double, List<Vect2>>();
                            Vect2 p0 = new Vect2(0, 0);
                            Vect2 p1 = new Vect2(newNode.Distance, 0);
                            Line2 l1 = new Line2(p0, new Vect2(0, 1));
                            var i1 = intersectionWith(l1, stretchArea.Polygon);
                            norderedDistances.Add(0, i1);
                            Line2 l2 = new Line2(p1, new Vect2(0, 1));
                            var i2 = intersectionWith(l2, stretchArea.Polygon);
                            norderedDistances.Add(newNode.Distance, i2);
                            foreach (var child in newNode.Children)
                            {
                                Vect2 p2 = new Vect2(child.Plane1.Distance(new Vect3(0, 0, 0)), 0);
                                Vect2 p3 = new Vect2(child.Plane2.Distance(new Vect3(0, 0, 0)), 0);
                                Line2 l3 = new Line2(p2, new Vect2(0, 1));
                                var i3 = intersectionWith(l3, stretchArea.Polygon);
                                norderedDistances.Add(p2.x, i3);

                                Line2 l4 = new Line2(p3, new Vect2(0, 1));
                                var i4 = intersectionWith(l4, stretchArea.Polygon);
                                norderedDistances.Add(p3.x, i4);
                            }
                            // Example: Distance 100 and one child with planes at 30 and 50 give
                            // keys 0, 30, 50 and 100, and three sub polygons built from the
                            // crossing points of 0 and 30, 30 and 50, and 50 and 100.
                            for (int i = 0; i < norderedDistances.Count - 1; i++)
                            {
                                List<Vect2> dd = new List<Vect2>();
                                dd.AddRange(norderedDistances.ElementAt(i).Value);
                                dd.AddRange(norderedDistances.ElementAt(i + 1).Value);
                                stretchArea.AddSubPolygon(dd);
                            }
                        }

                        if (firstTime)
                            tree.removeNode(newNode);
                    }
                }
            }
        }

        /// <summary>
        /// Only the new middle area is checked: it must still be a quadrilateral.
        /// </summary>
        private bool AreCompatible(StretchArea src, StretchArea target)
        {
            return target.Polygon.Count == 4;
        }

        /// <summary>
        /// Corner areas use the same rule as side areas.
        /// </summary>
        private bool AreCornerCompatible(StretchArea src, StretchArea target)
        {
            if (AreSideCompatible(src, target))
                return true;
            return false;
        }

        /// <summary>
        /// Passes at once when the new area has at least as many points as the old one. Otherwise
        /// the sides whose edges collapsed are found. With exactly one such side and a four-point
        /// old area, the list src.GetList returns for that side must be empty. Otherwise, with at
        /// most two sides, src.GetGoodList must be empty for them and the old area must have no
        /// internal vertices. With more, only the internal-vertex test applies.
        /// </summary>
        private bool AreSideCompatible(StretchArea src, StretchArea target)
        {
            if (src.Polygon.Count > target.Polygon.Count)
                {
                    List<Location> ogm = GetRemoved(src, target);
                    if(ogm.Count==1 && src.Polygon.Count == 4 && src.Polygon.Count == 4)
                    {
                        return src.GetList(ogm[0]).Count == 0;
                    }else if (ogm.Count <= 2)
                    {
                        if(src.GetGoodList(ogm).Count > 0)
                        {
                            return false;
                        }
                        
                        return src.InternalVertices.Count == 0;
                    }
                    return src.InternalVertices.Count == 0;

                }
                return true;
        }

        /// <summary>
        /// Lists the sides whose edge has collapsed in the target, with endpoints NearEqual, while
        /// still open in the source: 0→1 maps to Bottom, 1→2 to Right, 2→3 to Top and 3→0 to Left.
        /// Example: a target with points 2 and 3 equal, where the source has them apart, gives
        /// [Top].
        /// </summary>
        private List<Location> GetRemoved(StretchArea src, StretchArea target)
        {
            int swidth = src.Polygon4.Count;
            List<Location> removed = new List<Location>();
            if (Utility.NearEqual(target.Polygon4[0], target.Polygon4[1]) && !Utility.NearEqual(src.Polygon4[0], src.Polygon4[1]))
                removed.Add(Location.Bottom);                
            if (Utility.NearEqual(target.Polygon4[1], target.Polygon4[2]) && !Utility.NearEqual(src.Polygon4[1], src.Polygon4[2]))
                removed.Add(Location.Right);
            if (Utility.NearEqual(target.Polygon4[2], target.Polygon4[3]) && !Utility.NearEqual(src.Polygon4[2], src.Polygon4[3]))
                removed.Add(Location.Top);
            if (Utility.NearEqual(target.Polygon4[3], target.Polygon4[0]) && !Utility.NearEqual(src.Polygon4[3], src.Polygon4[0]))
                removed.Add(Location.Left);

            return removed;
        }

        /// <summary>
        /// Builds the areas the new outline would have and compares all nine with the current ones;
        /// the || chain stops at the first failing pair, and the current matrix is not modified.
        /// </summary>
        internal bool CompatibleWith(List<Vect2> newSashPolygon)
        {
            StretchAreaMatrix newArea = new StretchAreaMatrix(newSashPolygon);
            
            if(!AreCompatible(this.StretchArea[1, 1], newArea.StretchArea[1, 1]) || !AreCornerCompatible(this.StretchArea[0, 0], newArea.StretchArea[0, 0]) || 
                !AreCornerCompatible(this.StretchArea[2, 0], newArea.StretchArea[2, 0]) || !AreCornerCompatible(this.StretchArea[0, 2], newArea.StretchArea[0, 2]) || 
                !AreCornerCompatible(this.StretchArea[2, 2], newArea.StretchArea[2, 2]) || !AreSideCompatible(this.StretchArea[1, 0], newArea.StretchArea[1, 0]) || 
                !AreSideCompatible(this.StretchArea[0, 1], newArea.StretchArea[0, 1]) || !AreSideCompatible(this.StretchArea[2, 1], newArea.StretchArea[2, 1]) || 
                !AreSideCompatible(this.StretchArea[1, 2], newArea.StretchArea[1, 2]))
                return false;
            return true;
        }

        /// <summary>
        /// Horizontal applies the sub polygons for list to the middle column and Vertical to the
        /// middle row, each area only when its polygon has more than two points. Any other
        /// orientation changes nothing.
        /// </summary>
        public void StretchSubdivision(List<double> list, LockOrientation orientation)
        {
            List<StretchAreaSubPolygon> stuff = null;
            if (orientation == LockOrientation.Horizontal)
            {
                if (StretchArea[1, 0].Polygon.Count > 2)
                {
                    stuff = StretchArea[1, 0].GetSubPolygons(list, LockOrientation.Horizontal);
                    StretchArea[1, 0].Stretch(stuff);
                }
                if (StretchArea[1, 1].Polygon.Count > 2)
                {
                    stuff = StretchArea[1, 1].GetSubPolygons(list, LockOrientation.Horizontal);
                    StretchArea[1, 1].Stretch(stuff);
                }
                if (StretchArea[1, 2].Polygon.Count > 2)
                {
                    stuff = StretchArea[1, 2].GetSubPolygons(list, LockOrientation.Horizontal);
                    StretchArea[1, 2].Stretch(stuff);
                }
                // Uses the stored Polygon rather than a new outline, so this realigns corner,
                // bottom and top vertices with the outline the matrix already holds.
                for (int i = 0; i < Polygon.Count; i++)
                    CornerVertices[i].Coordinate = Polygon[i];
                ProjectSideVertices(BottomVertices, new Vect2(0, -1), new Line2(Polygon[0], Polygon[1] - Polygon[0]));
                ProjectSideVertices( TopVertices, new Vect2(0, 1), new Line2(Polygon[2], Polygon[3] - Polygon[2]));
            }
            else if (orientation == LockOrientation.Vertical)
            {
                if (StretchArea[0, 1].Polygon.Count > 2)
                {
                    stuff = StretchArea[0, 1].GetSubPolygons(list, LockOrientation.Vertical);
                    StretchArea[0, 1].Stretch(stuff);
                }
                if (StretchArea[1, 1].Polygon.Count > 2)
                {
                    stuff = StretchArea[1, 1].GetSubPolygons(list, LockOrientation.Vertical);
                    StretchArea[1, 1].Stretch(stuff);
                }
                if (StretchArea[2, 1].Polygon.Count > 2)
                {
                    stuff = StretchArea[2, 1].GetSubPolygons(list, LockOrientation.Vertical);
                    StretchArea[2, 1].Stretch(stuff);
                }
                for (int i = 0; i < Polygon.Count; i++)
                    CornerVertices[i].Coordinate = Polygon[i];
                ProjectSideVertices(BottomVertices, new Vect2(0, -1), new Line2(Polygon[0], Polygon[1] - Polygon[0]));
                ProjectSideVertices(TopVertices, new Vect2(0, 1), new Line2(Polygon[2], Polygon[3] - Polygon[2]));
            }

        }
    }
}
