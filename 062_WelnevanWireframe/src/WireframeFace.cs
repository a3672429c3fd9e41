using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;
using Welnevan.ProductModeling;

namespace Welnevan.Wireframe
{
    /// <summary>
    /// A class representing a wireframe model face - a planar set of vertices and edges with information about its neighbouring faces.
    /// </summary>
    [Serializable]
    public class WireframeFace : WireframeElement, IWireframeFace
    {
        #region Enums

        /// <summary>
        /// A set of constants representing different positions of a face in space.
        /// </summary>
        public enum Locations
        {
            /// <summary>A flag representing the edge without specification.</summary>
            NotSet = 0,
            /// <summary>A flag representing an inner face.</summary>
            Inner,
            /// <summary>A flag representing a boundary face.</summary>
            Boundary,
            /// <summary>A flag representing a hole in another face.</summary>
            Hole
        }

        #endregion

        #region Fields

        /// <summary>
        /// A collection of a face's vertices.
        /// </summary>
        [WeakCollection]
        protected List<WireframeVertex> mVerts;

        /// <summary>
        /// A collection of a face's edges.
        /// </summary>
        [WeakCollection]
        protected List<WireframeEdge> mEdges;

        [WeakCollection]
        protected List<WireframeFace> mHoles = new List<WireframeFace>();

        /// <summary>
        /// A face to which a hole is attached.
        /// </summary>
        [Ref]
        protected WireframeFace mContainerFace;

        /// <summary>
        /// A flag indicating whether or not this face will be consired during visualizations.
        /// </summary>
        private bool mIsHidden;

        private double _leftBottomEpsilon = 1d;

        #region derived from vertices and edges only

        /// <summary>
        /// A flag indicating whether the derived properties are up to date.
        /// </summary>
        [Skip]
        protected bool mIsDerivedDataReady;

        /// <summary>
        /// A face's normal.
        /// </summary>
        [Skip]
        protected Vect3 mNormal;

        /// <summary>
        /// A face's geometric center (average of its vertices).
        /// </summary>
        [Skip]
        protected Vect3 mCenter;

        [Skip]
        protected Vect3 mBaseX;

        [Skip]
        protected Vect3 mBaseY;

        [Skip]
        protected Vect3 mBaseZ;

        [Skip]
        protected Vect3 mOrigin;

        [Skip]
        protected Matrix4x4 mTransform;

        [Skip]
        protected Matrix4x4 mInverseTransform;

        /// <summary>
        /// A 2D polygon representing the vertices of a face projected to an axis-aligned plane.
        /// </summary>
        [Skip]
        protected SimplePolygon2 mPolygon2D;

        /// <summary>
        /// A 3D polygon representing the vertices of a face projected to an axis-aligned plane and transformed back to real coordinates.
        /// </summary>
        [Skip]
        protected SimplePolygon3 mPolygon3D;

        /// <summary>
        /// An axis-aligned bounding box.
        /// </summary>
        [Skip]
        protected AABB3 mBoundingBox;
        [Skip]
        protected AABB2 mBoundingBox2;

        #endregion

        /// <summary>
        /// A point that is necessarily inside the face.
        /// </summary>
        [Skip]
        protected Vect3 mInnerPoint;

        /// <summary>
        /// A constant representing the location of this face.
        /// </summary>
        [Skip]
        protected Locations mLocation;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the collection of vertices.
        /// </summary>
        public IEnumerable<WireframeVertex> Verts { get { return mVerts; } }

        /// <summary>
        /// Gets the collection of all edges.
        /// </summary>
        public IEnumerable<WireframeEdge> AllEdges { get { return mEdges; } }

        /// <summary>
        /// Gets the collection of visible edges.
        /// </summary>
        public IEnumerable<WireframeEdge> EdgesVisible { get { return mEdges.Where(edge => { return !edge.IsHidden; }); } }

        /// <summary>
        /// Gets the collection of neighboring faces.
        /// </summary>
        public IEnumerable<WireframeFace> Neighbours
        {
            get
            {
                // Only edges shared by more than one face can have neighbours. A face that touches
                // this one along several edges is yielded once for each such edge.
                foreach (var edge in mEdges.Where(e => e.FaceCount > 1))
                    foreach (var neighbour in edge.AllFaces.Where(h => { return (!ReferenceEquals(h, this)); }))
                        yield return neighbour;
            }
        }

        /// <summary>
        /// Gets the number of this face's vertices.
        /// </summary>
        public int VertexCount { get { return mVerts.Count; } }

        /// <summary>
        /// Gets the face's vertices' coordinates .
        /// </summary>
        public IEnumerable<Vect3> VertexPositions { get { return mVerts.Select(vx => { return vx.Coords; }); } }

        /// <summary>
        /// Gets the collection of holes of this face.
        /// </summary>
        public IEnumerable<WireframeFace> Holes
        {
            get { return mHoles; }
            // Copies the given sequence so that later changes to the caller's collection do not
            // affect this face.
            internal set { mHoles = new List<WireframeFace>(value); }
        }

        public bool IsHole
        {
            get { return ContainerFace != null; }
        }

        /// <summary>
        /// Returns true if the face has at least one hole, false otherwise.
        /// </summary>
        public bool HasHole
        {
            get { return mHoles.Count > 0; }
        }

        /// <summary>
        /// Gets a face of which this face is a hole.
        /// </summary>
        public WireframeFace ContainerFace
        {
            get { return mContainerFace; }
            internal set { mContainerFace = value; }
        }

        /// <summary>
        /// Gets a flag indicating whether or not this face will be considered when computing a visualization.
        /// </summary>
        public bool IsHidden { get { return mIsHidden; } protected internal set { mIsHidden = value; } }

        protected void InvalidateDerivedData()
        {
            // Only clears the flag; the next getter call recomputes everything at once.
            if (mIsDerivedDataReady) mIsDerivedDataReady = false;
        }

        #region derived from vertices and edges only

        /// <summary>
        /// Gets this face's normal.
        /// </summary>
        public Vect3 Normal
        {
            get
            {
                if (!mIsDerivedDataReady)
                    UpdateDerivedProperties();
                return mNormal;
            }
        }

        IEnumerable<IWireframeVertex> IWireframeFace.Vertices
        {
            get { return Verts; } }
        IEnumerable<IWireframeEdge> IWireframeFace.Edges
        {
            get { return AllEdges; }
        }
        public List<Vect3> VertexCoordinates { get { return mVerts.Select(vx => { return vx.Coords; }).ToList(); } }

        public IEnumerable<LineSegment3> Segments
        {
            get
            {
                for (int i = 0; i < mVerts.Count; i++)
                    yield return new LineSegment3(mVerts[i].Coords, mVerts[i == (mVerts.Count - 1) ? 0 : i + 1].Coords);
            }
        }

        /// <summary>
        /// Gets this face's center.
        /// </summary>
        public Vect3 Center
        {
            get
            {
                if (!mIsDerivedDataReady)
                    UpdateDerivedProperties();
                return mCenter;
            }
        }

        public Vect3 BaseX
        {
            get
            {
                if (!mIsDerivedDataReady)
                    UpdateDerivedProperties();
                return mBaseX;
            }
        }

        public Vect3 BaseY
        {
            get
            {
                if (!mIsDerivedDataReady)
                    UpdateDerivedProperties();
                return mBaseY;
            }
        }

        public Vect3 BaseZ
        {
            get
            {
                if (!mIsDerivedDataReady)
                    UpdateDerivedProperties();
                return mBaseZ;
            }
        }
        public Vect3 Origin
        {
            get
            {
                if (!mIsDerivedDataReady)
                    UpdateDerivedProperties();
                return mOrigin;
            }
        }
        public Matrix4x4 Transform
        {
            get
            {
                if (!mIsDerivedDataReady)
                    UpdateDerivedProperties();
                return mTransform;
            }
        }
        public Matrix4x4 InverseTransform
        {
            get
            {
                if (!mIsDerivedDataReady)
                    UpdateDerivedProperties();
                return mInverseTransform;
            }
        }
        /// <summary>
        /// Returns true if the face is horizontal, false otherwise.
        /// </summary>
        public bool IsHorizontal { get { return ApproximateComparer.LegacyEpsilonApx.Equals(Normal, Vect3.UnitZ) || ApproximateComparer.LegacyEpsilonApx.Equals(Normal, new Vect3(0d, 0d, -1d)); } }

        /// <summary>
        /// Returns true if the face is vertical, false otherwise.
        /// </summary>
        public bool IsVertical { get { return ApproximateComparer.LegacyEpsilonApx.IsZero(Normal.z); } }

        /// <summary>
        /// Returns true if the face lies on the ground, false otherwise.
        /// </summary>
        public bool LiesOnGround { get { return IsHorizontal && ApproximateComparer.LegacyEpsilonApx.IsZero(mVerts[0].Coords.z); } }

        /// <summary>
        /// Gets a 2D polygon representing the vertices of a face projected to an axis-aligned plane.
        /// </summary>
        public SimplePolygon2 Polygon2D
        {
            get
            {
                if (!mIsDerivedDataReady)
                    UpdateDerivedProperties();
                return mPolygon2D;
            }
        }

        /// <summary>
        /// Gets a 3D polygon representing the vertices of a face projected to an axis-aligned plane and transformed back to real coordinates.
        /// </summary>
        public SimplePolygon3 Polygon3D
        {
            get
            {
                if (!mIsDerivedDataReady)
                    UpdateDerivedProperties();
                return mPolygon3D;
            }
        }

        /// <summary>
        /// Gets an axis-aligned bounding box.
        /// </summary>
        public override AABB3 BoundingBox
        {
            get
            {
                if (!mIsDerivedDataReady)
                    UpdateDerivedProperties();
                return mBoundingBox;
            }
        }

        public AABB2 BoundingBox2
        {
            get
            {
                if (!mIsDerivedDataReady)
                    UpdateDerivedProperties();
                return mBoundingBox2;
            }
        }

        /// <summary>
        /// Gets a plane that contains this face.
        /// </summary>
        public Plane3 Plane
        {
            get { return new Plane3(Origin, Normal); }
        }

        /// <summary>
        /// Gets a point that is necessarily inside the face.
        /// </summary>
        public Vect3 InnerPoint
        {
            get
            {
                if (!mIsDerivedDataReady)
                    UpdateDerivedProperties();
                return mInnerPoint;
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the face's location.
        /// </summary>
        public Locations Location { get { return mLocation; } set { mLocation = value; } }

        #endregion

        #region Constructors

        /// <summary>
        /// A constructor without parameters for XML serialization purposes.
        /// </summary>
        protected internal WireframeFace() { }

        /// <summary>
        /// A constructor taking a collection of vertices and a collection of edges.
        /// </summary>
        public WireframeFace(IEnumerable<WireframeVertex> pVerts, IEnumerable<WireframeEdge> pEdges, WireframeModel pModel, string pCustomId = null)
            : this(pVerts, pEdges, pModel, null, pCustomId) { }

        public WireframeFace(IEnumerable<WireframeVertex> pVerts, IEnumerable<WireframeEdge> pEdges, WireframeModel pModel, IViewContext pViewContext, string pCustomId = null)
            : base(pModel, pViewContext, pCustomId)
        {
            // Both inputs are copied into new lists before validation, so the face keeps its own
            // lists regardless of later changes to the caller's collections.
            mVerts = new List<WireframeVertex>(pVerts);
            mEdges = new List<WireframeEdge>(pEdges);
            if (mVerts.Count < 3)
                throw new WireframeArgumentException("A face should have at least 3 vertices");

            UpdateDerivedProperties();
        }

        #endregion

        #region Methods

        #region Structure

        /// <summary>
        /// Reversing the edges alone would leave each edge shifted by one place relative to its
        /// vertices. Moving the first edge to the end realigns edge i with the segment from vertex
        /// i to vertex i+1.
        /// </summary>
        internal void Reverse()
        {
            mVerts.Reverse();
            mEdges.Reverse();
            var buffer = mEdges[0];
            mEdges.RemoveAt(0);
            mEdges.Add(buffer);
            // Reverse all edge ends' categorizations
            foreach (var edge in mEdges)
                edge.InvalidateCategory();
            UpdateDerivedProperties();
        }

        /// <summary>
        /// Performs a deep copy of the provided data.
        /// </summary>
        /// <param name="other">The component from which to copy the data.</param>
        /// <param name="context">The computation context of the copy process.</param>
        protected override void DeepCopyFrom(WireframeComponent other, DuplicationContext context)
        {
            WireframeFace wfother = (WireframeFace)other;
            mIsHidden = wfother.mIsHidden;
            // Scalar settings are copied before base.DeepCopyFrom, and the referenced vertices,
            // edges, holes and container are duplicated through the context after it.
            _leftBottomEpsilon = wfother._leftBottomEpsilon;
            base.DeepCopyFrom(other, context);
            mVerts = context.Duplicate(wfother.mVerts);
            mEdges = context.Duplicate(wfother.mEdges);
            mHoles = context.Duplicate(wfother.mHoles);
            mContainerFace = context.Duplicate(wfother.mContainerFace);
        }

        #endregion

        #region Specialized projections

        public SimplePolygon2 Polygon2DOnFirstVertex { get { return GetPolygon2D(mVerts[0]); } }

        public SimplePolygon2 GetPolygon2D(WireframeVertex pVertex)
        {
            int idx = IndexOf(pVertex);
            // The frame starts at the given vertex, with x along its outgoing edge. The output
            // polygon starts at that vertex, so index 0 of the result corresponds to
            // IndexOf(pVertex). A vertex that is not on this face gives an index of -1.
            Vect3 dir1 = Vect3.Normalize(mVerts[(idx + 1) % mVerts.Count].Coords - pVertex.Coords);
            Vect3 normal = Normal;
            Vect3 dir2 = Vect3.Cross(normal, dir1);
            Matrix4x4 m = Matrix4x4.Invert(Matrix4x4.CreateTransform(dir1, dir2, normal, pVertex.Coords));
            return new SimplePolygon2(mVerts.Select((t, i) => m.HomogeneTransform(mVerts[(idx + i) % mVerts.Count].Coords).XY).ToList());
        }

        public SimplePolygon2 GetPolygon2DLeftBottomOrigin(out int originIdx)
        {
            originIdx = 0;
            // A horizontal face, facing either up or down, has no horizontal in-plane axis from Z
            // crossed with the normal, so it falls back to the projection on its first vertex and
            // originIdx stays 0.
            if (Normal.AbsPerCoord().ApproximateEquals(Vect3.UnitZ))
            {
                return Polygon2DOnFirstVertex;
            }
            Vect3 dir1 = Vect3.Normalize(Vect3.Cross(Vect3.UnitZ, Normal));
            Vect3 dir2 = Vect3.Cross(Normal, dir1);
            Matrix4x4 m = Matrix4x4.Invert(Matrix4x4.CreateTransform(dir1, dir2, Normal, mVerts[0].Coords));

            List<Vect2> coords = mVerts.Select(vx => m.HomogeneTransform(vx.Coords).XY).ToList();
            // Picks as origin the last vertex that is not more than _leftBottomEpsilon above or to
            // the right of the current pick. The tolerance of 1 means that near-ties move the pick
            // to later vertices. The coordinates are then shifted so that the origin is at (0,0)
            // and comes first.
            for (int i = 1; i < coords.Count; i++)
                if (coords[i].y - _leftBottomEpsilon <= coords[originIdx].y && coords[i].x - _leftBottomEpsilon <= coords[originIdx].x)
                    originIdx = i;
            Vect2[] normalizedCoords = new Vect2[coords.Count];
            for (int i = 0; i < coords.Count; i++)
                normalizedCoords[i] = coords[(originIdx + i) % coords.Count] - coords[originIdx];
            return new SimplePolygon2(normalizedCoords);

        }


        public SimplePolygon2 GetPolygon2DLeftBottomOriginSimplified(out int originIdx)
        {
            int[] buffer;
            return GetPolygon2DLeftBottomOriginSimplified(out originIdx, out buffer);
        }
        public SimplePolygon2 GetPolygon2DLeftBottomOriginSimplified(out int originIdx, out int[] indicies)
        {
            originIdx = 0;
            if (Normal.AbsPerCoord().ApproximateEquals(Vect3.UnitZ))
            {
                indicies = new int[mVerts.Count];
                for (int i = 0; i < mVerts.Count; i++)
                    indicies[i] = i;
                return Polygon2DOnFirstVertex;
            }
            Vect3 dir1 = Vect3.Normalize(Vect3.Cross(Vect3.UnitZ, Normal));
            Vect3 dir2 = Vect3.Cross(Normal, dir1);
            Matrix4x4 m = Matrix4x4.Invert(Matrix4x4.CreateTransform(dir1, dir2, Normal, mVerts[0].Coords));

            List<Vect2> coords = mVerts.Select(vx => m.HomogeneTransform(vx.Coords).XY).ToList();
            for (int i = 1; i < coords.Count; i++)
                if (coords[i].y - _leftBottomEpsilon <= coords[originIdx].y && coords[i].x - _leftBottomEpsilon <= coords[originIdx].x)
                    originIdx = i;
            Vect2[] normalizedCoords = new Vect2[coords.Count];
            int[] indexMap = new int[coords.Count];
            for (int i = 0; i < coords.Count; i++)
            {
                normalizedCoords[i] = coords[(originIdx + i) % coords.Count] - coords[originIdx];
                indexMap[i] = (originIdx + i) % coords.Count;
            }

            List<int> indexList;
            List<Vect2> sameLine = CollapseInSameLine(normalizedCoords, indexMap, out indexList);
            indicies = indexList.ToArray();
            return new SimplePolygon2(sameLine);
        }

        public SimplePolygon2 GetPolygon2D(Matrix4x4 m)
        {
            return new SimplePolygon2(mVerts.Select(vx => m.HomogeneTransform(vx.Coords).XY).ToList());
        }

        #endregion

        #region Position

        /// <summary>
        ///  Returns a value indicating whether the face is located on the left side of the edge.
        /// </summary>
        /// <param name="pReferenceEdge">a reference edge</param>
        /// <returns>a value indicating whether the face is located on the left side of the edge</returns>
        public bool IsOnLeft(WireframeEdge pReferenceEdge)
        {
            return IsOnLeft(pReferenceEdge.Segment);
        }


        /// <summary>
        /// Builds a frame whose local x axis is perpendicular to the edge within the face plane,
        /// then tests which side of that axis the face centre falls on. It reads the cached fields
        /// directly, so derived data must already be up to date.
        /// </summary>
        public bool IsOnLeft(LineSegment3 pReferenceEdge)
        {
            Vect3 referencePoint = pReferenceEdge.Start;
            Vect3 xAxis = Vect3.Normalize(pReferenceEdge.DirectionVector);
            Vect3 yAxis = Vect3.Cross(xAxis, mNormal);
            Matrix4x4 matrix = Matrix4x4.CreateTransform(yAxis, xAxis, mNormal, referencePoint);
            matrix = Matrix4x4.Invert(matrix);
            var transformedCenter = matrix.HomogeneTransform(mCenter);
            return transformedCenter.x < 0;
        }

        public Side SideRelativeToEdge(WireframeEdge edge)
        {
            if (IsOnLeft(edge))
                return Side.Left;
            else
                return Side.Right;
        }

        /// <summary>
        /// Drops a vertex whenever it lies on the line through its two neighbours, keeping the
        /// index list in step with the points. The last two checks close the loop by testing the
        /// wrap-around points. At least two points are needed.
        /// </summary>
        private List<Vect2> CollapseInSameLine(Vect2[] verts, int[] indicies, out List<int> newIndicies)
        {
            List<Vect2> result = new List<Vect2> { verts[0], verts[1] };
            newIndicies = new List<int> { indicies[0], indicies[1] };
            for (int i = 2; i < verts.Length; i++)
            {
                // The line passes through the last two kept points; if the new point lies on it,
                // the middle point adds no corner and is removed.
                if (new Line2(new LineSegment2(result[result.Count - 1], result[result.Count - 2])).ContainsPoint(verts[i]))
                {
                    result.RemoveAt(result.Count - 1);
                    newIndicies.RemoveAt(newIndicies.Count - 1);
                }
                result.Add(verts[i]);
                newIndicies.Add(indicies[i]);
            }
            if (new Line2(new LineSegment2(result[result.Count - 1], result[result.Count - 2])).ContainsPoint(result[0]))
            {
                result.RemoveAt(result.Count - 1);
                newIndicies.RemoveAt(newIndicies.Count - 1);
            }
            if (new Line2(new LineSegment2(result[result.Count - 1], result[0])).ContainsPoint(result[1]))
            {
                result.RemoveAt(0);
                newIndicies.RemoveAt(0);
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Checks if the point lies inside or on the boundary of the face.
        /// </summary>
        public bool ContainsPoint(Vect3 position3D, ref ApproximateComparer apx) => ContainsPoint(ref position3D, ref apx);

        /// <summary>
        /// Checks if the point lies inside or on the boundary of the face.
        /// </summary>
        public bool ContainsPoint(ref Vect3 position3D, ref ApproximateComparer apx)
        {
            // The bounding-box and plane checks run first so the more expensive polygon test is
            // reached only for points near the face.
            if (!this.BoundingBox.Contains(position3D, ref apx))
                return false;
            if (!this.Plane.ContainsPoint(position3D))
                return false;

            Matrix4x4 inverseTransform;
            // The frame built for horizontal faces must match the one in Calculate2D3DPolygon,
            // since the point is tested against Polygon2D, which was built in that frame.
            if (IsHorizontal)
            {
                var xAxis = mVerts[1].Coords - mVerts[0].Coords;
                xAxis.Normalize();
                var yAxis = Vect3.Cross(mNormal, xAxis);
                inverseTransform = Matrix4x4.CreateTransform(xAxis, yAxis, mNormal, mVerts[0].Coords).Inverse;
            }
            else
            {
                inverseTransform = mInverseTransform;
            }
            Vect3 transformedPosition = inverseTransform.HomogeneTransform(position3D);
            return SimplePolygon2.ContainsPoint(Polygon2D.Vertices, new Vect2(transformedPosition), ref apx);
        }

        /// <summary>
        /// Checks if the point lies strictly inside an axis-aligned face.
        /// </summary>
        public bool ContainsPointInside(Vect3 position3D, ref ApproximateComparer apx) => ContainsPointInside(ref position3D, ref apx);

        /// <summary>
        /// Checks if the point lies strictly inside an axis-aligned face.
        /// </summary>
        public bool ContainsPointInside(ref Vect3 position3D, ref ApproximateComparer apx)
        {
            if (!this.BoundingBox.Contains(position3D, ref apx))
                return false;
            if (!this.Plane.ContainsPoint(position3D))
                return false;

            Matrix4x4 inverseTransform;
            if (IsHorizontal)
            {
                Vect3 xAxis = mVerts[1].Coords - mVerts[0].Coords;
                xAxis.Normalize();
                Vect3 yAxis = Vect3.Cross(mNormal, xAxis);
                inverseTransform = Matrix4x4.CreateTransform(xAxis, yAxis, mNormal, mVerts[0].Coords).Inverse;
            }
            else
            {
                inverseTransform = mInverseTransform;
            }
            Vect3 transformedPosition = inverseTransform.HomogeneTransform(position3D);
            return SimplePolygon2.ContainsPointInside(Polygon2D.Vertices, new Vect2(transformedPosition), ref apx);
        }

        /// <summary>
        /// Gets the vertex at a given index.
        /// </summary>
        /// <param name="i">An index.</param>
        public WireframeVertex GetVertex(int i) { return mVerts[i]; }

        /// <summary>
        /// Gets an index of a given vertex.
        /// </summary>
        /// <param name="pVertex">A vertex</param>
        /// <returns>An index of the vertex.</returns>
        public int IndexOf(WireframeVertex pVertex) { return mVerts.IndexOf(pVertex); }

        /// <summary>
        /// Gets an index of a given point.
        /// </summary>
        /// <param name="pCoords">A point.</param>
        /// <returns>An index of the point or -1 if not found in the face.</returns>
        public int IndexOf(Vect3 pCoords)
        {
            for (int i = 0; i < mVerts.Count; i++)
                if (ApproximateComparer.LegacyEpsilonApx.IsZero(Vect3.Distance(pCoords, mVerts[i].Coords)))
                    return i;
            return -1;
        }

        /// <summary>
        /// Gets a flag indicating whether the face has the given vertex.
        /// </summary>
        /// <param name="pVertex">A vertex.</param>
        /// <returns>True if the face has the given vertex, false otherwise.</returns>
        public bool HasVertex(WireframeVertex pVertex) { return mVerts.Contains(pVertex); }

        /// <summary>
        /// Finds the vertex of this face lying at the given point.
        /// </summary>
        /// <param name="pCoords">A point.</param>
        /// <returns>The vertex at the point or null if there is none.</returns>
        public WireframeVertex FindVertex(Vect3 pCoords)
        {
            return Verts.FirstOrDefault(vx => vx.Coords.ApproximateEquals(pCoords));
        }

        /// <summary>
        /// Gets a flag indicating whether the face contains the given edge.
        /// </summary>
        /// <param name="pEdge">An edge.</param>
        /// <returns>True if the face conatins the given edge, false otherwise.</returns>
        public bool HasEdge(WireframeEdge pEdge) { return mEdges.Contains(pEdge); }

        /// <summary>
        /// Gets a flag indicating whether pFace is a neighbour of this face or not.
        /// </summary>
        /// <param name="pFace">a face</param>
        /// <returns>true if they are, false otherwise</returns>
        public bool IsNeighbour(WireframeFace pFace)
        {
            foreach (WireframeEdge edge in mEdges)
            {
                if (edge.HasFace(pFace))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a hole to this face.
        /// </summary>
        /// <param name="pFace">A face tu turn into a hole.</param>
        internal void AddHole(WireframeFace pFace)
        {
            // Set the reference to this face and add the given face to hole collection.
            pFace.mContainerFace = this;
            // A hole takes its container's group, and RemoveHole sets it back to null.
            pFace.SetGroupImpl(Group);
            mHoles.Add(pFace);
        }

        /// <summary>
        /// Removes the hole from this face's collection.
        /// </summary>
        /// <param name="pFace">A hole to remove.</param>
        internal void RemoveHole(WireframeFace pFace)
        {
            // Remove the reference to this face and remove the given face from hole collection.
            pFace.mContainerFace = null;
            pFace.SetGroupImpl(null);
            mHoles.Remove(pFace);
        }

        /// <summary>
        /// Gets a flag indicating whether the face has the same vertices as the list provided.
        /// </summary>
        public bool Equals(List<Vect3> pVects)
        {
            // First try to compare with vertices of the list.
            if (pVects.Count != mVerts.Count)
                return false;

            int sourceVertIdx = -1;
            bool clockwise = true;
            // Matches the list against this face's vertex cycle in either direction. The first
            // point fixes the starting vertex. At the second point, a failed forward step switches
            // to walking backwards, and the step of minus 2 undoes the +1 and takes the previous
            // vertex. When the same coordinates occur more than once, only the first match is
            // tried.
            foreach (Vect3 curVertExtern in pVects)
            {
                // Find the first vertex that equals curVertExtern;
                // the first iteration is certain thing, while the rest will be done dependently on the sense 
                // of rotation
                if (sourceVertIdx == -1)
                {
                    for (int j = 0; j < mVerts.Count; j++)
                    {
                        if (curVertExtern.ApproximateEquals(mVerts[j].Coords))
                        {
                            sourceVertIdx = j;
                            break;
                        }
                    }
                    if (sourceVertIdx == -1)
                        return false;
                }
                else
                {
                    // if the sense of rotation is still the same, use increment
                    if (clockwise)
                    {
                        sourceVertIdx = (sourceVertIdx + 1) % pVects.Count;
                    }
                    // otherwise use decrement with normalization (sum with "pVects.Count", % pVects.Count)
                    else
                    {
                        sourceVertIdx = (sourceVertIdx - 1 + pVects.Count) % pVects.Count;
                    }
                    //decide of the sense of rotation since the second iteration
                    if (clockwise && !curVertExtern.ApproximateEquals(mVerts[sourceVertIdx].Coords))
                    {
                        clockwise = false;
                        sourceVertIdx = (sourceVertIdx - 2 + pVects.Count) % pVects.Count;
                    }
                }
                // compare vertex coords
                if (!curVertExtern.ApproximateEquals(mVerts[sourceVertIdx].Coords))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Gets a flag indicating whether the face has the same vertices as the list provided.
        /// </summary>
        public bool Equals(List<WireframeVertex> pVerts)
        {
            List<Vect3> coords = pVerts.Select(vx => { return vx.Coords; }).ToList();
            return Equals(coords);
        }

        /// <summary>
        /// Inverts the normal of the face.
        /// </summary>
        public virtual void InvertNormal()
        {
            Reverse();
            UpdateDerivedProperties();
        }

        #region Derived properties

        /// <summary>
        /// Updates the derived properties of the face.
        /// </summary>
        protected internal virtual void UpdateDerivedProperties()
        {
            // The flag is set before the calculations because the steps below read properties such
            // as IsHorizontal, whose getters would otherwise call this method again and recurse.
            mIsDerivedDataReady = true;
            //update normal
            mNormal = CalculateNormalNewell();
            //update center
            mCenter = CalculateCenter();

            // Order matters here: BaseY is the cross product of BaseZ and BaseX, so both must be
            // set first, and the transforms need all three axes and the origin.
            mBaseX = CalculateBaseX();
            mBaseZ = CalculateBaseZ();
            mBaseY = CalculateBaseY();
            mOrigin = CalculateOrigin();
            mTransform = CalculateTransform();
            mInverseTransform = CalculateInverseTransform();

            Calculate2D3DPolygon();
            mBoundingBox = CalculateBoundingBox();
            mBoundingBox2 = CalculateBoundingBox2();
            mInnerPoint = CalculateInnerPoint();
        }

        #region calculation methods

        /// <summary>
        /// Gets the normal of the face by Newell's method.
        /// </summary>
        /// <returns></returns>
        private Vect3 CalculateNormalNewell()
        {
            return CalculateNormalNewell(mVerts);
        }

        /// <summary>
        /// Newell's method sums the cross terms over consecutive vertex pairs, wrapping round from
        /// the last vertex to the first. It is robust to slightly non-planar or concave loops, and
        /// the direction follows the vertex winding. If all vertices lie on one line, the sum is
        /// zero before normalising.
        /// </summary>
        internal static Vect3 CalculateNormalNewell(List<WireframeVertex> pVerts)
        {
            Vect3 normal = Vect3.Zero;
            for (int i = 0; i < pVerts.Count; i++)
            {
                var cur = pVerts[i].Coords;
                var next = pVerts[(i + 1) % pVerts.Count].Coords;

                normal.x += (cur.y - next.y) * (cur.z + next.z);
                normal.y += (cur.z - next.z) * (cur.x + next.x);
                normal.z += (cur.x - next.x) * (cur.y + next.y);
            }
            return Vect3.Normalize(normal);
        }

        private Vect3 CalculateCenter()
        {
            if (mVerts.Count == 0) return Vect3.Zero;

            int numVerts = 0;
            Vect3 center = Vect3.Zero;
            foreach (var vert in mVerts)
            {
                center += vert.Coords;
                ++numVerts;
            }
            return center / numVerts;
        }

        private Vect3 CalculateBaseX()
        {
            // For a horizontal face, Z crossed with the normal is zero and cannot be normalised,
            // so the world X axis is used instead. For any other face, BaseX is horizontal and
            // lies in the face plane.
            if (!mNormal.AbsPerCoord().ApproximateEquals(Vect3.UnitZ))
                return Vect3.Normalize(Vect3.Cross(Vect3.UnitZ, mNormal));
            else
                return Vect3.UnitX;
        }

        private Vect3 CalculateBaseY()
        {
            return Vect3.Cross(mBaseZ, mBaseX);
        }

        private Vect3 CalculateBaseZ()
        {
            return mNormal;
        }

        private Vect3 CalculateOrigin()
        {
            return mVerts[0].Coords;
        }

        private Matrix4x4 CalculateTransform()
        {
            return Matrix4x4.CreateTransform(mBaseX, mBaseY, mBaseZ, mOrigin);
        }

        private Matrix4x4 CalculateInverseTransform()
        {
            return Matrix4x4.Invert(mTransform);
        }

        private void Calculate2D3DPolygon()
        {
            Vect3 normal = mNormal;

            Matrix4x4 transform;
            // A horizontal face gets a local frame along its first edge instead of the
            // world-aligned BaseX. The 2D polygon coordinates of horizontal faces therefore depend
            // on the first edge, and ContainsPoint must build the same frame to match them.
            if (IsHorizontal)
            {
                Vect3 xAxis = this.mVerts[1].Coords - this.mVerts[0].Coords;
                xAxis.Normalize();
                Vect3 yAxis = Vect3.Cross(normal, xAxis);
                transform = Matrix4x4.CreateTransform(xAxis, yAxis, normal, this.mVerts[0].Coords);
            }
            else
            {
                transform = mTransform;
            }
            Matrix4x4 inverseTransform = Matrix4x4.Invert(transform);

            List<Vect2> transformedVertices = (from vert in this.mVerts
                                               select inverseTransform.HomogeneTransform(vert.Coords) into transformedVertex
                                               select new Vect2(transformedVertex.x, transformedVertex.y)).ToList();

            // The vertex list is rotated so that it starts at the vertex with the lowest x, using
            // the last one found when several tie. The rotation only happens when that minimum is
            // strictly below vertex 0's x, so a tie with vertex 0 keeps the original order.
            // Polygon2D indices therefore need not match mVerts indices.
            Vect2 min2 = transformedVertices[0];
            int minIdx = 0;
            for (int i = 0; i < transformedVertices.Count; i++)
                if (transformedVertices[i].x <= min2.x)
                {
                    min2 = transformedVertices[i];
                    minIdx = i;
                }
            if (min2.x < transformedVertices[0].x)
            {
                for (int i = 0; i < minIdx; i++)
                {
                    transformedVertices.Add(transformedVertices[0]);
                    transformedVertices.RemoveAt(0);
                }
            }
            this.mPolygon2D = new SimplePolygon2(transformedVertices);
            this.mPolygon3D = new SimplePolygon3(mPolygon2D, mOrigin, mNormal, transform);
        }

        private AABB3 CalculateBoundingBox()
        {
            return new AABB3(this.VertexCoordinates);
        }

        private AABB2 CalculateBoundingBox2()
        {
            return mPolygon2D.BoundingBox;
        }

        private Vect3 CalculateInnerPoint()
        {
            // A small step inward from vertex 0: along the first edge plus the same direction
            // turned a quarter-turn about the normal, scaled by 0.1. For example, with first edge
            // direction (1,0,0) and normal +Z, this gives vertex 0 plus (0.1, 0.1, 0). Whether the
            // point is really inside depends on vertex 0 being convex and on the sense of the
            // rotation matching the winding.
            var res = Vect3.Normalize(this.mVerts[1].Coords - this.mVerts[0].Coords);
            var res2 = Vect3.Rotate(res, System.Math.PI / 2, this.mNormal);
            // The offset is 0.1 in model units and does not depend on the face size.
            return mVerts[0].Coords + (res + res2) * 0.1;
        }
        #endregion
        #endregion

        #region Equalities

        /// Returns whether all edges of this face are in the list. 
        protected bool EqualsOld(List<LineSegment3> pSegments)
        {
            // first, compare by the number of edges
            if (pSegments.Count != mEdges.Count)
                return false;

            int sourceEdgeIdx = -1;
            foreach (LineSegment3 edgeExtern in pSegments)
            {
                // Find such edge which is the same ott the given
                if (sourceEdgeIdx == -1)
                {
                    for (int i = 0; i < mEdges.Count; i++)
                    {
                        if (mEdges[i].EqualsUndirected(edgeExtern)) // this comparison should be enough since this class is supposedly closed solid
                        {
                            sourceEdgeIdx = i;
                            break;
                        }
                    }
                    if (sourceEdgeIdx == -1)
                        return false;
                }
                else
                {
                    sourceEdgeIdx = (sourceEdgeIdx + 1) % pSegments.Count;
                }
                // compare edges
                if (!mEdges[sourceEdgeIdx].EqualsUndirected(edgeExtern))
                    return false;
            }
            return true;

        }
        public bool Equals(List<LineSegment3> pSegments)
        {
            if (pSegments.Count < 3)
                throw new WireframeArgumentException("A face must have at least 3 edges.");


            List<Vect3> verticies = new List<Vect3>();

            Vect3 start = pSegments[0].Start;
            verticies.Add(start);

            // The walk goes forward if segment 1 touches the start point of segment 0; otherwise
            // it goes backwards through the list. Each segment may face either way. The loop stops
            // when a segment closes back on the first vertex; segments that never close it return
            // false once every pairing of segment and last vertex could have been visited.
            bool forward = ((pSegments[1].Start.ApproximateEquals(start)) || pSegments[1].End.ApproximateEquals(start));
            int next = forward ? 1 : pSegments.Count - 1;
            int steps = 0;
            while (true)
            {
                if (++steps > 2 * pSegments.Count * pSegments.Count)
                    return false;
                var curr = pSegments[next];
                if (curr.Start.ApproximateEquals(verticies[verticies.Count - 1]))
                {
                    if (curr.End.ApproximateEquals(verticies[0]))
                        break;

                    verticies.Add(curr.End);
                }
                else
                    if (curr.End.ApproximateEquals(verticies[verticies.Count - 1]))
                {
                    if (curr.Start.ApproximateEquals(verticies[0]))
                        break;

                    verticies.Add(curr.Start);
                }

                if (forward)
                    next = (next + 1) % pSegments.Count;
                else
                    next = (next - 1 + pSegments.Count) % pSegments.Count;
            }

            return Equals(verticies);
        }

        /// <summary>
        /// Compares normal and vertices index by index, with no rotation of the start, so the same
        /// loop started at a different vertex counts as different. It reads mNormal without
        /// refreshing it.
        /// </summary>
        public bool EqualsByCoords(WireframeFace pFace)
        {
            if (!mNormal.ApproximateEquals(pFace.Normal))
                return false;
            if (mVerts.Count != pFace.mVerts.Count)
                return false;
            for (int i = 0; i < mVerts.Count; i++)
                if (!mVerts[i].Coords.ApproximateEquals(pFace.mVerts[i].Coords))
                    return false;
            return true;
        }

        #region Debugging

        /// <summary>
        /// Returns a string representation of the face.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("FACE: ");
            sb.Append(" Vertices: ");
            sb.Append(mVerts.Count);
            sb.Append(" Normal: ");
            sb.Append(mNormal.ToString("0.##"));
            sb.Append(" Location: ");
            sb.AppendLine(this.mLocation.ToString());
            foreach (WireframeVertex vert in mVerts)
                sb.AppendLine(vert.ToString());
            return sb.ToString();
        }

        #endregion
        #endregion
        #endregion

        #region Static methods
        #region unionize

        /// <summary>
        /// Merges two faces sharing pEdge into a new face added to pFaceA's model. The result
        /// starts with A's vertices before the shared edge, continues with B's vertices after its
        /// end of the edge and wraps round, then finishes with A's remaining vertices. Vertices
        /// taken from B are looked up in A's model by coordinates, so a position with no vertex in
        /// that model adds null to the list.
        /// </summary>
        public static WireframeFace Unify(WireframeFace pFaceA, WireframeFace pFaceB, WireframeEdge pEdge)
        {
            var faceA = new List<WireframeVertex>(pFaceA.Verts);
            var faceB = new List<WireframeVertex>(pFaceB.Verts);

            //the edges may be of opposite direction. Thus, the start and end vertices of the edge in terms of the face may differ
            int edgeStartIdxA = GetIndex(pEdge, pFaceA);
            // The shared edge may run the other way round in B than in A, so each face gets its
            // own index for the edge rather than one reused index.
            int edgeEndIdxB = GetIndex(pEdge, pFaceB);

            // Create new vertices and edges list combining both faces
            var verts = new List<WireframeVertex>();
            for (int idx = 0; idx < edgeStartIdxA; idx++)
                verts.Add(faceA[idx]);
            // When the edge ends at B's last vertex there is nothing after it, and the loop below
            // would start past the end of the list.
            if (edgeEndIdxB < faceB.Count - 1)
                for (int idx = edgeEndIdxB + 1; idx < faceB.Count; idx++)
                {
                    WireframeVertex v = pFaceA.mModel.FindVertex(faceB[idx].Coords);
                    verts.Add(v);
                }
            for (int idx = 0; idx < edgeEndIdxB; idx++)
            {
                WireframeVertex v = pFaceA.mModel.FindVertex(faceB[idx].Coords);
                verts.Add(v);
            }
            if (edgeStartIdxA < faceA.Count - 1)
                for (int idx = edgeStartIdxA + 1; idx < faceA.Count; idx++)
                    verts.Add(faceA[idx]);

            return pFaceA.mModel.AddFace(verts);
        }
        /// <summary>
        /// Returns the index in pFace at which pEdge begins when walked in the face's own vertex
        /// order. If the vertex after the edge's start vertex is its end vertex, that index is the
        /// start's; otherwise the edge is taken to run backwards in this face and the previous
        /// index is returned. Returns -1 when no vertex matches the edge's start vertex. For
        /// example, with 4 vertices and the start vertex at index 0 but not followed by the end
        /// vertex, the result is 3.
        /// </summary>
        private static int GetIndex(WireframeEdge pEdge, WireframeFace pFace)
        {
            int res = -1;
            var thatVerts = new List<WireframeVertex>(pFace.Verts);
            for (int i = 0; i < thatVerts.Count; i++)
            {
                int iNext = ((i + 1) % thatVerts.Count);
                int iPrev = (i == 0) ? thatVerts.Count - 1 : i - 1;
                if (ApproximateComparer.LegacyEpsilonApx.Equals(thatVerts[i].Coords, pEdge.StartVertex.Coords))
                {
                    if (ApproximateComparer.LegacyEpsilonApx.Equals(thatVerts[iNext].Coords, pEdge.EndVertex.Coords))
                    {
                        res = i;
                        break;
                    }
                    else
                    {
                        res = iPrev;
                        break;
                    }
                }
            }
            return res;

        }
        public static bool EqualsByCoords(WireframeFace faceA, WireframeFace faceB)
        {
            if (!ApproximateComparer.LegacyEpsilonApx.SameNormals(faceA.Normal, faceB.Normal))
                return false;
            var thisVerts = new List<WireframeVertex>(faceA.Verts);
            var thatVerts = new List<WireframeVertex>(faceB.Verts);
            if (thisVerts.Count != thatVerts.Count)
                return false;
            // Two faces with no vertices compare as not equal.
            if (thisVerts.Count == 0)
                return false;
            int count = thisVerts.Count;
            for (int i = 0; i < count; i++)
                if (!ApproximateComparer.LegacyEpsilonApx.Equals(thatVerts[i].Coords, thisVerts[i].Coords))
                    return false;
            return true;
        }
        /// <summary>
        /// Merges two faces that share several edges, skipping from the lowest to the highest
        /// shared-edge index in A and dropping B's vertices that start shared edges. The outcome
        /// depends on the shared edges lying next to each other in both faces. An empty pEdges
        /// makes Max and Min throw.
        /// </summary>
        public static WireframeFace UnifyAlongMultipleCommonEdges(WireframeFace pFaceA, WireframeFace pFaceB, IEnumerable<WireframeEdge> pEdges)
        {
            var faceA = new List<WireframeVertex>(pFaceA.Verts);
            var faceB = new List<WireframeVertex>(pFaceB.Verts);

            int[] edgeStartIdxA = pEdges.Select(e => GetIndex(e, pFaceA)).ToArray();
            int[] edgeEndIdxB = pEdges.Select(e => GetIndex(e, pFaceB)).ToArray();
            // maxEdgeEnd and minEdgeStart both come from A's indices, and maxEdgeStart from B's;
            // the names do not follow the face each value belongs to.
            int maxEdgeEnd = edgeStartIdxA.Max();
            int minEdgeStart = edgeStartIdxA.Min();
            int maxEdgeStart = edgeEndIdxB.Max();


            // Create new vertices and edges list combining both faces
            var verts = new List<WireframeVertex>();
            for (int idx = 0; idx < minEdgeStart; idx++)
                verts.Add(faceA[idx]);
            if (maxEdgeStart < faceB.Count - 1)
                for (int idx = maxEdgeStart + 1; idx < faceB.Count; idx++)
                {
                    WireframeVertex v = pFaceA.mModel.FindVertex(faceB[idx].Coords);
                    verts.Add(v);
                }
            for (int idx = 0; idx < maxEdgeStart; idx++)
            {
                if (!edgeEndIdxB.Contains(idx))
                {
                    WireframeVertex v = pFaceA.mModel.FindVertex(faceB[idx].Coords);
                    verts.Add(v);
                }
            }
            // When the shared run reaches A's last vertex, the vertices kept from A are those
            // strictly between the lowest and highest shared-edge indices instead of the tail.
            if (maxEdgeEnd < faceA.Count - 1)
                for (int idx = maxEdgeEnd + 1; idx < faceA.Count; idx++)
                    verts.Add(faceA[idx]);
            else
                for (int idx = minEdgeStart + 1; idx < maxEdgeEnd; idx++)
                    verts.Add(faceA[idx]);

            return pFaceA.mModel.AddFace(verts);

        }
        #endregion

        #endregion
    }
}
