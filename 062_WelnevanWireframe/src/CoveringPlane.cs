/*
 * Groups neighbouring coplanar wireframe faces into one planar region and sorts the region's edges
 * into contour edges, internal straight edges and internal arcs. It then unions the face outlines
 * into a 2D polygon in the plane's own frame and orders the contour edges into a counter-clockwise
 * vertex ring. The constructor and Update run the same sequence: collect faces, collect edges,
 * create the contour (which sets Transform and InverseTransform), then find the contour vertices,
 * which needs InverseTransform already set. BindElements and ReleaseElements add and remove this
 * plane's back references on faces, vertices, edges and arcs. Mementos capture this state and can
 * restore it later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.GenericPolygonClipping;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;

namespace Welnevan.Wireframe
{
	public class CoveringPlane : WireframeComponent, IFace3D
    {
        #region ValidityState

        /// <summary>
        /// The constructor and Update set Valid, and DeepCopyFrom copies the state from its source.
        /// </summary>
        public enum CoveringPlaneStates
        {
            Valid = 0,
            Invalidated = 1
        }

        public CoveringPlaneStates ValidityState { get; internal set; }

        #endregion

        #region Properties

        /// <summary>
        /// Maps plane coordinates, where the outline lies at z = 0, to world space;
        /// InverseTransform maps world points into that frame.
        /// </summary>
        public Matrix4x4 Transform { get; private set; }

        public Matrix4x4 InverseTransform { get; private set; } 

        /// <summary>
        /// Outline in plane coordinates, shifted by CreateContour so its bounding box minimum sits
        /// at the origin.
        /// </summary>
        [Child("Contour")]
        public SimplePolygon2 Polygon2D { get; private set; }
        
        [Ref]
        public WireframeGroup Group { get; protected set; }

        /// <summary>
        /// Boundary edges, which have one face, a second face outside Faces, or three or more
        /// faces.
        /// </summary>
        [WeakCollection(WeaknessMode.Strong)] 
        public List<WireframeEdge> ContourEdges { get; private set; }

        [WeakCollection(WeaknessMode.Strong)] 
        public List<WireframeEdge> InternalStraightEdges { get; private set; }

        [WeakCollection(WeaknessMode.Strong)] 
        public List<WireframeSegmentedArc> Arcs { get; private set; }

        [WeakCollection(WeaknessMode.Strong)]
        public List<WireframeFace> Faces { get; private set; }

        /// <summary>
        /// Rebuilt from the contour vertices on every read.
        /// </summary>
        public AABB3 BoundingBox
        {
            get { return new AABB3(ContourVerticesCCW); }
        }

        /// <summary>
        /// Reads only the first face, because CollectFace admits only neighbours whose normal
        /// approximately equals that of the face they join from.
        /// </summary>
        public bool IsVertical
        {
            get { return Faces[0].IsVertical; }
        }

        public bool IsHorizontal
        {
            get { return Faces[0].IsHorizontal; }
        }

        public bool LiesOnGround
        {
            get { return Faces[0].LiesOnGround; }
        }

        /// <summary>
        /// Ordered boundary ring, or an empty array when the contour edges do not chain into one
        /// loop.
        /// </summary>
        [WeakCollection(WeaknessMode.Strong)]
        public WireframeVertex[] ContourVerticesCCW { get; private set; }

        /// <summary>
        /// Plane-space unit Z carried through Transform; it is set only after CreateContour has
        /// produced Transform.
        /// </summary>
        public Vect3 Normal { get; private set; }

        public string InitialFaceId { get; set; }

        public IEnumerable<WireframeEdge> InternalArcEdges
        {
            get { return Arcs.SelectMany(a => a.Edges); }
        }

        public IEnumerable<WireframeEdge> AllInternalEdges
        {
            // Union drops any edge that appears both as a straight edge and inside an arc.
            get { return InternalStraightEdges.Union(Arcs.SelectMany(a => a.Edges)); }
        }

        /// <summary>
        /// Anchored at the first face's centre, so Faces must not be empty.
        /// </summary>
        public Plane3 Plane
        {
            get { return new Plane3(Faces[0].Center, Normal); }
        } 

        #endregion

        #region Constructors

        protected CoveringPlane()
        {
        }

        /// <summary>
        /// With bCollectFaces false only initialFace is used, with no flood fill over neighbours.
        /// The constructor does not call BindElements.
        /// </summary>
        public CoveringPlane(WireframeFace initialFace, IViewContext viewContext, bool bCollectFaces = true)
            : base(viewContext)
        {
            Group = initialFace.Group;

            Faces = new List<WireframeFace>();
            if (bCollectFaces)
            {
                CollectFace(initialFace);
            }
            else
            {
                Faces.Add(initialFace);
            }

            CollectEdges();
            CreateContour();
            FindContourVertices();

            Normal = Vect3.TransformNormal(Vect3.UnitZ, Transform);

            InitialFaceId = initialFace.CustomId.Id;

            ValidityState = CoveringPlaneStates.Valid;
        }
        
        protected override void AfterFullDeserializationImpl(DeserializationContext ctx)
        {
            base.AfterFullDeserializationImpl(ctx);

            // The outline and both transforms are recomputed from the faces after loading, while
            // the vertex ring is rebuilt only when it was not restored.
            CreateContour();
            if (ContourVerticesCCW == null)
            {
                FindContourVertices();
            }
        } 

        #endregion
        
        #region Clipping

        /// <summary>
        /// Inputs are in plane coordinates; each segment is clipped by the outline and may yield
        /// zero or several pieces.
        /// </summary>
        public IEnumerable<LineSegment2> CutEdges(IEnumerable<LineSegment2> edges)
        {
            var cutEdges = new List<LineSegment2>();
            foreach (var e in edges)
            {
                cutEdges.AddRange(Polygon2D.CutByContour(e));
            }

            return cutEdges;
        }

        /// <summary>
        /// Lazily lifts plane-space segments to world space by placing them at z = 0 and applying
        /// Transform.
        /// </summary>
        public IEnumerable<LineSegment3> TransformEdges(IEnumerable<LineSegment2> edges)
        {
            foreach (var e in edges)
            {
                yield return new LineSegment3(
                    Vect3.Transform(new Vect3(e.Start, 0d), Transform),
                    Vect3.Transform(new Vect3(e.End, 0d), Transform));
            }
        } 

        #endregion

        #region IDuplicable

        /// <summary>
        /// Object references go through the duplication context, so the copy refers to the
        /// duplicated group, polygon, edges, arcs and faces.
        /// </summary>
        protected override void DeepCopyFrom(WireframeComponent other, DuplicationContext context)
        {
            var cp = (CoveringPlane) other;
            Group = context.Duplicate(cp.Group);
            
            Transform = cp.Transform;
            InverseTransform = cp.InverseTransform;
            Polygon2D = context.Duplicate(cp.Polygon2D);
            ContourVerticesCCW = context.Duplicate(cp.ContourVerticesCCW);
            ContourEdges = context.Duplicate(cp.ContourEdges);
            InternalStraightEdges = context.Duplicate(cp.InternalStraightEdges);
            Arcs = context.Duplicate(cp.Arcs);
            Normal = cp.Normal;
            Faces = context.Duplicate(cp.Faces);
            ValidityState = cp.ValidityState;
        } 

        #endregion

        #region Wireframe References

        /// <summary>
        /// Vertices are checked before adding because one vertex is usually shared by several
        /// faces; faces, edges and arcs are bound without such a check.
        /// </summary>
        internal void BindElements()
        {
            foreach (var face in Faces)
            {
                face.AddCoveringPlaneRef(this);
                foreach (var v in face.Verts)
                {
                    if (!v.CoveringPlanes.Contains(this))
                    {
                        v.AddCoveringPlaneRef(this);
                    }
                }
            }
            foreach (var ce in ContourEdges)
            {
                ce.AddCoveringPlaneRef(this);
            }
            foreach (var e in InternalStraightEdges)
            {
                e.AddCoveringPlaneRef(this);
            }
            foreach (var a in Arcs)
            {
                a.CoveringPlane = this;
            }
        }

        internal void ReleaseElements()
        {
            foreach (var face in Faces)
            {
                face.RemoveCoveringPlaneRef(this);
                foreach (var v in face.Verts)
                {
                    v.RemoveCoveringPlaneRef(this);
                }
            }
            foreach (var ce in ContourEdges)
            {
                ce.RemoveCoveringPlaneRef(this);
            }
            foreach (var e in InternalStraightEdges)
            {
                e.RemoveCoveringPlaneRef(this);
            }
            foreach (var a in Arcs)
            {
                a.CoveringPlane = null;
            }
        }

        /// <summary>
        /// Releases before clearing, because ReleaseElements walks these same lists.
        /// </summary>
        private void ClearWireframeReferences()
        {
            ReleaseElements();
            Faces.Clear();
            ContourEdges.Clear();
            InternalStraightEdges.Clear();
            Arcs.Clear();
        } 

        #endregion

        #region Build Plane

        /// <summary>
        /// Recursive flood fill: a neighbour joins when its normal approximately equals this face's
        /// normal and the two share at least one edge not flagged IsCoveringPlaneBreaking. The
        /// Contains check stops revisits and cycles.
        /// </summary>
        private void CollectFace(WireframeFace face)
        {
            if (Faces.Contains(face))
            {
                return;
            }
            Faces.Add(face);
            foreach (var nb in face.Neighbours)
            {
                if (nb.Normal.ApproximateEquals(face.Normal)
                    && nb.AllEdges.Where(e => face.AllEdges.Contains(e)).Any(e => !e.IsCoveringPlaneBreaking))
                {
                    CollectFace(nb);
                }
            }
        }

        /// <summary>
        /// Existing lists are cleared, not replaced, so the same list objects are kept across
        /// Update.
        /// </summary>
        private void CollectEdges()
        {
            if (ContourEdges == null)
            {
                ContourEdges = new List<WireframeEdge>();
            }
            else
            {
                ContourEdges.Clear();
            }
            if (InternalStraightEdges == null)
            {
                InternalStraightEdges = new List<WireframeEdge>();
            }
            else
            {
                InternalStraightEdges.Clear();
            }
            if (Arcs == null)
            {
                Arcs = new List<WireframeSegmentedArc>();
            }
            else
            {
                Arcs.Clear();
            }

            foreach (var f in Faces)
            {
                foreach (var wfEdge in f.AllEdges)
                {
                    // An edge with one face is always on the outer boundary.
                    if (wfEdge.FaceCount == 1)
                    {
                        if (!ContourEdges.Contains(wfEdge))
                        {
                            ContourEdges.Add(wfEdge);
                        }
                    }
                    else if (wfEdge.FaceCount == 2)
                    {
                        // With two faces, the edge is internal only when both faces are in this
                        // plane.
                        var f2 = wfEdge.AnotherFace(f);
                        var isInternalEdge = Faces.Contains(f2);
                        if (isInternalEdge)
                        {
                            // Arc edges are recorded by their arc, so an arc made of many edges is
                            // listed once.
                            if (wfEdge.Arc != null)
                            {
                                if (!Arcs.Contains(wfEdge.Arc))
                                {
                                    Arcs.Add(wfEdge.Arc);
                                }
                            }
                            else
                            {
                                if (!InternalStraightEdges.Contains(wfEdge))
                                {
                                    InternalStraightEdges.Add(wfEdge);
                                }
                            }
                        }
                        else
                        {
                            if (!ContourEdges.Contains(wfEdge))
                            {
                                ContourEdges.Add(wfEdge);
                            }
                        }
                    }
                    else if (wfEdge.FaceCount >= 3)
                    {
                        // Edges shared by three or more faces are always treated as contour edges.
                        if (!ContourEdges.Contains(wfEdge))
                        {
                            ContourEdges.Add(wfEdge);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requires at least one contour edge. The walk starts at the first edge's start vertex and
        /// keeps taking any unused edge that touches the last vertex. For example, with edges AB,
        /// BC and CA it starts at A, takes CA to add C, then BC to add B, giving ring A, C, B; the
        /// first edge's far end comes last.
        /// </summary>
        private void FindContourVertices()
        {
            var verts = new List<WireframeVertex>();
            var edges = new HashSet<WireframeEdge>(ContourEdges);
            var e = edges.First();
            verts.Add(e.StartVertex);
            edges.Remove(e);

            var last = verts.Last();
            while (edges.Any())
            {
                var nextEdge = edges.FirstOrDefault(ed => ed.StartVertex == last || ed.EndVertex == last);
                if (nextEdge == null)
                {
                    ContourVerticesCCW = new WireframeVertex[0];
                    return;
                }
                edges.Remove(nextEdge);
                var oppVertex = nextEdge.OppositeVertex(last);
                verts.Add(oppVertex);
                last = oppVertex;
            }

            // Copied to a local before it is captured by the lambda below.
            var invTrans = InverseTransform;
            
            // The ring is projected into the plane's 2D frame only to test its winding; a
            // clockwise ring is reversed.
            var poly2 = new SimplePolygon2(verts.Select(v => invTrans.HomogeneTransform(v.Coords).XY));
            if (poly2.IsClockwise)
            {
                verts.Reverse();
            }

            ContourVerticesCCW = verts.ToArray();
        } 

        #endregion

        #region Create Contour

        /// <summary>
        /// Only the matrices change; Polygon2D, Normal and the vertex ring stay as they are.
        /// </summary>
        internal void ApplyTransform(Matrix4x4 transf)
        {
            Transform *= transf;
            InverseTransform = Matrix4x4.Invert(Transform);
        }

        private void CreateContour()
        {
            // Every face outline is projected with the first face's inverse transform, so all
            // outlines share one 2D frame.
            var inverseTransform = Faces[0].InverseTransform;

            var contours = Faces.Select(face => face.GetPolygon2D(inverseTransform)).ToList();
            Polygon2D = GetContour(contours);

            // shift contour into first quadrant
            var offset = -Polygon2D.BoundingBox.Min;
            var translationMatrix = Matrix3x3.CreateTranslation(offset);
            Polygon2D.Transform(ref translationMatrix);
            // The shift is appended to the world-to-plane matrix, so Transform, its inverse,
            // undoes the shift. For example, a minimum of (-2, 3) gives an offset of (2, -3),
            // which moves the minimum to the origin.
            inverseTransform = inverseTransform
                               * Matrix4x4.CreateTranslation(new Vect3(offset, 0d));

            InverseTransform = inverseTransform;
            Transform = InverseTransform.Inverse;
        }

        /// <summary>
        /// Outlines are unioned one after another, and only contour index 0 of the result is kept,
        /// so any other piece or hole is dropped. The first point is repeated to close the loop
        /// before simplifying. A simplified result with fewer than four vertices raises an
        /// exception.
        /// </summary>
        private SimplePolygon2 GetContour(List<SimplePolygon2> contours)
        {
            if (contours.Count == 0)
            {
                throw new ArgumentException("At least one contour is required.");
            }

            var pc = new PolygonClipping();
            var basePolygon = Vect2.CreatePolygonClippingPolygon(contours[0].Vertices);
            for (var i = 1; i < contours.Count; ++i)
            {
                var curPolygon = Vect2.CreatePolygonClippingPolygon(contours[i].Vertices);
                var intersection = new PolygonClipping.Polygon();
                pc.PolygonClip(PolygonClipping.Operation.UNION, ref basePolygon,
                    ref curPolygon, ref intersection);
                basePolygon = intersection;
            }

            var optimizedPolygonEdges = Vect2.GetPolygonClippingPolygonContour(0, basePolygon);
            if (optimizedPolygonEdges.Count > 0)
            {
                optimizedPolygonEdges.Add(optimizedPolygonEdges[0]);
            }

            var polyVertices = SimplePolygon2.Simplify(optimizedPolygonEdges, true);
            if (polyVertices.Length < 4)
            {
                polyVertices = SimplePolygon2.Simplify(
                    optimizedPolygonEdges, true);
                throw new Exception("CoveringPlane.GetContour() SimplePolygon2.Simplify() " +
                                    "produced an invalid result!");
            }

            return new SimplePolygon2(polyVertices);
        } 

        #endregion

        #region Contour Shift

        /// <summary>
        /// Maps each outline corner back to a wireframe vertex and checks that each consecutive
        /// pair, wrapping from last to first, is joined by a straight run of edges; otherwise it
        /// returns false. Candidate faces are taken only from the first run that yields any. The
        /// chosen face is the first candidate whose centre lies inside the outline; if none does,
        /// the result is false.
        /// </summary>
        internal bool CanUpdate(out WireframeFace newInitialFace)
        {
            newInitialFace = null;
            var contourVertices = GetActualVerticesBasedOnContourGeometry();
            if (contourVertices == null)
            {
                return false;
            }

            var foundNewInitialFaces = new List<WireframeFace>();
            for (var i = 0; i < contourVertices.Count; ++i)
            {
                var sIdx = i;
                var tIdx = (i == contourVertices.Count - 1) ? 0 : i + 1;

                var path = GetPath(contourVertices[sIdx], contourVertices[tIdx]);
                if (path == null || path.Count == 0)
                {
                    return false;
                }

                if (newInitialFace == null)
                {
                    foreach (var ce in path)
                    {
                        foreach (var cf in ce.FacesVisible)
                        {
                            // Compares the absolute dot product with 1, so a face facing opposite
                            // to Normal is accepted too.
                            if (ApproximateComparer.LegacyEpsilonApx.Equals(1.0,
                                System.Math.Abs(Vect3.Dot(cf.Normal, Normal))))
                            {
                                newInitialFace = cf;

                                foundNewInitialFaces.Add(newInitialFace);
                            }
                        }
                    }
                }
            }

            if (foundNewInitialFaces.Any())
            {
                newInitialFace = foundNewInitialFaces.FirstOrDefault(
                    f => new SimplePolygon3(Polygon2D,
                        Vect3.Zero, Normal, Transform).ContainsPoint(f.Center));
                if (newInitialFace == null)
                {
                    foundNewInitialFaces.Clear();
                }
            }

            return foundNewInitialFaces.Any();
        }

        /// <summary>
        /// The old references are released and the lists cleared before collecting from the new
        /// face. Elements are rebound before the contour is rebuilt, and views are invalidated
        /// last.
        /// </summary>
        internal void Update(WireframeFace newInitialFace)
        {
            ClearWireframeReferences();

            CollectFace(newInitialFace);
            CollectEdges();

            BindElements();

            CreateContour();

            FindContourVertices();

            ValidityState = CoveringPlaneStates.Valid;

            InvalidateViews();
        }
        
        private List<WireframeVertex> GetActualVerticesBasedOnContourGeometry()
        {
            var newVertices = new List<WireframeVertex>();
            // Stops before the last stored outline vertex. The method returns null as soon as any
            // corner has no wireframe vertex at its world position within Group.
            for (var i = 0; i < Polygon2D.Vertices.Count - 1; ++i)
            {
                var wv = Group.Wireframe.FindVertex(
                    Vect3.Transform(new Vect3(Polygon2D.Vertices[i], 0d), Transform),
                    Group);
                if (wv == null)
                {
                    return null;
                }
                newVertices.Add(wv);
            }

            return newVertices;
        }

        /// <summary>
        /// Follows edges whose direction approximately equals the direction from s to t. For
        /// example, from (0,0,0) to (2,0,0) through a vertex at (1,0,0) it returns two edges. It
        /// returns null when no edge continues in that direction.
        /// </summary>
        private List<WireframeEdge> GetPath(WireframeVertex s, WireframeVertex t)
        {
            var path = new List<WireframeEdge>();
            var seg = new LineSegment3(s.Coords, t.Coords);
            var segNormal = Vect3.Normalize(t.Coords - s.Coords);
            var curVertex = s;
            bool foundNextEdge;
            do
            {
                foundNextEdge = false;
                foreach (var ce in curVertex.AllEdges)
                {
                    var oppositeVertex = ce.OppositeVertex(curVertex);
                    if (ApproximateComparer.LegacyEpsilonApx.Equals(
                        Vect3.Normalize(oppositeVertex.Coords - curVertex.Coords), segNormal))
                    {
                        path.Add(ce);
                        if (oppositeVertex == t)
                        {
                            return path;
                        }

                        foundNextEdge = true;
                        curVertex = oppositeVertex;
                        break;
                    }
                }
            } while (foundNextEdge);

            return null;
        } 

        #endregion

        /// <summary>
        /// The memento copies each list into an array, so clearing these lists later does not empty
        /// the snapshot; Polygon2D is passed as it is.
        /// </summary>
        internal CoveringPlaneMemento CreateMemento()
        {
            return new CoveringPlaneMemento(Transform, InverseTransform, Polygon2D, ContourEdges, 
                ContourVerticesCCW, InternalStraightEdges, Arcs, Faces);
        }

        /// <summary>
        /// Normal and ValidityState are not restored. The cleared lists are refilled from the
        /// snapshot and then rebound.
        /// </summary>
        internal void SetMemento(CoveringPlaneMemento m)
        {
            ClearWireframeReferences();

            Transform = m.Transform;
            InverseTransform = m.InverseTransform;
            Polygon2D = m.Contour;
            ContourEdges.AddRange(m.ContourEdges);
            ContourVerticesCCW = m.ContourVertices.ToArray();
            InternalStraightEdges.AddRange(m.InternalStraightEdges);
            Arcs.AddRange(m.Arcs);
            Faces.AddRange(m.Faces);

            BindElements();
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("normal: ");
            sb.Append(Normal.ToString("0.##"));
            sb.Append(" guid: ");
            sb.Append(Id);
            return sb.ToString();
        }
    }
}
