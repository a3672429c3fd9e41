/*
 * Keeps a planar graph of net nodes joined by contour, inner straight and arc segments, bounded by
 * a contour polygon that is made counter-clockwise and simplified. Every node sits on one vertical
 * net component, keyed by its x, and one horizontal net component, keyed by its y.
 * FindOrAddNetNode is the single place that creates nodes and their net components, and
 * DestroyIsolated is the single place that deletes them once no segment uses them, so every add,
 * remove, subdivide and merge path runs through these two. The constructor builds the contour
 * segments. Infills are regions found on this graph and can be read only after CalculateInfills or
 * ImportInfills has run. Snap tests entity kinds in a fixed priority order and returns the first
 * hit.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.GridManager.Configuration;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Algorithms;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.ProductModeling;
using Welnevan.Wireframe;
using VisualDrawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.GridManager {
    /// <summary>
    /// Implements the planar graph interfaces so that RegionDetector2D can walk the net nodes as
    /// vertices and the segments as edges, and so that infills are exposed as regions.
    /// </summary>
    public class GridPolygon : ProjectElement, IPlanarGeometricGraphExt<NetNode>, IPlanarGeometricGraphExt, IPlanarGeometricGraph {
        /// <summary>
        /// Tolerance comparer copied from the owner group. It is passed by ref to SimplifyInplace,
        /// and the constructor, UpdateContour and CopyTo all refer to it.
        /// </summary>
        private ApproximateComparer _apx;

        public ApproximateComparer Apx => this._apx;

        /// <summary>
        /// Counter-clockwise, simplified contour. Its vertex list is read as closed, with the last
        /// entry repeating the first, which is why the loops in ContourLines and CreateContour stop
        /// one vertex early. UpdateContour replaces it.
        /// </summary>
        protected SimplePolygon2 mContourPolygon;
        protected VisualDrawingDatabase mDrawing;
        protected GridPolygonGroup mOwnerGroup;
        /// <summary>
        /// Defaults to 0 until the setter runs. Init passes this value to the owner group when it
        /// registers the polygon.
        /// </summary>
        protected int mCmdGroupId;

        protected GridObjectConfigurator mObjectFactory;

        /// <summary>
        /// Cached from the contour polygon in Init and UpdateContour. It is the clipping frame in
        /// CutByContourAndSelectedNetComponents and the fallback bound in GetNearestNcPositions.
        /// </summary>
        protected AABB2 mBoundingBox;

        protected bool mShowDebugDrawings;
        protected bool mIsSelected;
        /// <summary>
        /// True only while Init runs inside the constructor. CopyTo copies it onto the clone.
        /// </summary>
        protected bool mInitializing;

        /// <summary>
        /// Vertical net components are keyed by x and horizontal ones by y, as FindOrAddNetNode
        /// shows. Both stay null until Init runs.
        /// </summary>
        protected NetComponentCollection mVerticalNCs;
        protected NetComponentCollection mHorizontalNCs;

        /// <summary>
        /// Null means the infills have not been calculated or have been cleared. The Infills getter
        /// throws in that state and InfillsCalculated reports it.
        /// </summary>
        protected HashSet<GridPolygonInfill> mInfills;

        /// <summary>
        /// Holds every straight segment, contour segments included. mContourSegments is the subset
        /// that forms the boundary, so add and remove paths must update both sets together.
        /// </summary>
        protected HashSet<StraightSegment> mStraightSegments = new HashSet<StraightSegment>();
        protected HashSet<ContourSegment> mContourSegments = new HashSet<ContourSegment>();
        protected HashSet<NetNode> mNetNodes = new HashSet<NetNode>();
        protected HashSet<ArcSegment> mArcSegments = new HashSet<ArcSegment>();
        protected HashSet<ExternConnection> mExternConnections = new HashSet<ExternConnection>();

        /// <summary>
        /// Counted in VertexCount, and duplicated by CopyTo. No method shown here adds to it.
        /// </summary>
        protected internal HashSet<GridObjects.Subdivision.ArcSubdivisionNode> mSubdivisionNodes = new HashSet<GridObjects.Subdivision.ArcSubdivisionNode>();
        protected internal HashSet<GridObjects.Subdivision.ArcSubdivisionSegment> mSubdivisionSegments = new HashSet<GridObjects.Subdivision.ArcSubdivisionSegment>();

        public Vect2 ModelUpDir { get; }

        public Matrix3x3 UpDir2YAxis { get; }

        public ObjectDictionary Data { get; }

        /// <summary>
        /// Leaves the contour, the owner group and the net component collections null. Only the
        /// sets initialised at their declarations exist afterwards.
        /// </summary>
        public GridPolygon()
        {
                
        }

        /// <summary>
        /// Uses the +Y axis as the model up direction.
        /// </summary>
        internal GridPolygon( GridPolygonGroup ownerGroup, IEnumerable<Vect2> contour )
                : this( ownerGroup, contour, Vect2.UnitY )
        {

        }

        internal GridPolygon( GridPolygonGroup ownerGroup, IEnumerable<Vect2> contour, Vect2 modelUpDir ) {

            // Fewer than three points cannot enclose an area. The exception's message is just the
            // parameter name.
            if ( contour.ContainsAtMostNElements( 2 ) ) {
                throw new ArgumentException( nameof( contour ) );
            }

            // Data starts as an empty dictionary for each polygon.
            this.Data = new ObjectDictionary();

            this.ModelUpDir = modelUpDir = modelUpDir;
            // The inverse matrix is computed once here and stored in the read-only UpDir2YAxis.
            var p = modelUpDir;
            // Inverse of the matrix built from the up direction; with the default up (0,1) the
            // matrix is the identity, whose inverse is itself.
            this.UpDir2YAxis = new Matrix3x3( p.y, -p.x, 0, p.x, p.y, 0, 0, 0, 1 ).Inverse;

            // The owner-derived fields must be set before Init runs, because Init, CreateContour
            // and FindOrAddNetNode read mOwnerGroup, mDrawing and mObjectFactory.
            this._apx = ownerGroup.Apx;
            this.mOwnerGroup = ownerGroup;
            this.mDrawing = ownerGroup.Drawing;
            this.mObjectFactory = ownerGroup.GridObjectConfigurator;
            this.mContourPolygon = new SimplePolygon2( contour );
            // The orientation is fixed before simplification so that every later reader sees
            // counter-clockwise vertices, as the doc comment of GetNodesOnContour expects.
            this.mContourPolygon.SetVerticesToCounterClockwise();
            this.mContourPolygon.SimplifyInplace( ref this._apx, false, false );

            // The flag brackets Init so that objects created during construction can tell they are
            // being built.
            this.mInitializing = true;
            this.Init();
            this.mInitializing = false;
        }

        /// <summary>
        /// The order matters. The net component collections must exist before CreateContour calls
        /// FindOrAddNetNode, and the bounding box is taken from the already simplified contour.
        /// </summary>
        private void Init()
        {
            this.mBoundingBox = this.mContourPolygon.BoundingBox;

            // The Contains check keeps a polygon that is already in the group from being
            // registered twice.
            if ( !this.mOwnerGroup.Contains( this ) ) {
                this.mOwnerGroup.Add( this, this.mCmdGroupId );
            }

            this.mVerticalNCs = new NetComponentCollection( Orientation.Vertical, this );
            this.mHorizontalNCs = new NetComponentCollection( Orientation.Horizontal, this );

            // A group without a drawing gets no layer. When a drawing exists, the layer is keyed
            // by the element Id, and RemoveDrawingElements later clears that same layer.
            this.mDrawing?.CreateEmptyLayer( this.Id );

            this.CreateContour();
        }

        public SimplePolygon2 ContourPolygon => this.mContourPolygon;

        public GridPolygonGroup OwnerGroup => this.mOwnerGroup;

        /// <summary>
        /// Setting the value also re-registers the polygon under the new command group in the owner
        /// group, so the two stay in step.
        /// </summary>
        public int CommandGroupId {
            get => this.mCmdGroupId;
            set {
                this.mCmdGroupId = value;
                this.mOwnerGroup.SetCommandGroupFor( this, this.mCmdGroupId );
            }
        }

        public VisualDrawingDatabase Drawing => this.mDrawing;
        public GridObjectConfigurator ObjectFactory => this.mObjectFactory;
        public ViewConfiguratorFactory ViewConfigurator => this.mObjectFactory.ViewConfigurator;

        /// <summary>
        /// The new state is pushed down only to the contour segments, and only when it actually
        /// changes. Inner segments, arcs and net components keep their own selection.
        /// </summary>
        public bool IsSelected {
            get => this.mIsSelected;
            protected internal set {
                if ( this.mIsSelected != value ) {
                    foreach ( var netNode in this.mContourSegments ) {
                        netNode.IsSelected = value;
                    }
                }
                this.mIsSelected = value;
            }
        }

        public AABB2 BoundingBox => this.mBoundingBox;

        public bool ShowDebugDrawings {
            get => this.mShowDebugDrawings;
            set => this.mShowDebugDrawings = value;
        }

        /// <summary>
        /// Combines inner straight segments (contour ones excluded) with arc subdivision segments.
        /// Arc segments themselves are not included; their subdivision pieces stand in for them.
        /// </summary>
        public IEnumerable<IEdge2> SubdividedModelSegments {
            get {
                foreach ( IEdge2 edge in this.mStraightSegments ) {
                    if(!(edge is ContourSegment)) {
                        yield return edge;
                    }                    
                }
                foreach ( IEdge2 edge in this.mSubdivisionSegments ) {
                    yield return edge;
                }
            }
        }

        /// <summary>
        /// A closed list of n vertices yields n-1 lines. For example, a square stored as five
        /// vertices with the first repeated yields four lines.
        /// </summary>
        public IEnumerable<LineSegment2> ContourLines
        {
            get
            {
                for ( int i = 0; i < this.mContourPolygon.Vertices.Count - 1; i++ ) {
                    yield return new LineSegment2( this.mContourPolygon.Vertices[i],
                        this.mContourPolygon.Vertices[i + 1] );
                }
            }
        }

        public IEnumerable<StraightSegment> StraightSegments => this.mStraightSegments;
        public IEnumerable<ContourSegment> ContourSegments => this.mContourSegments;

        /// <summary>
        /// Filters out contour segments by type, because mStraightSegments holds both kinds.
        /// </summary>
        public IEnumerable<StraightSegment> InnerStraightSegments
            => this.mStraightSegments.Where( ss => !(ss is ContourSegment) );

        /// <summary>
        /// Yields the inner straight segments first and then every arc segment.
        /// </summary>
        public IEnumerable<Segment> InnerSegments {
            get {
                foreach ( Segment segment in this.InnerStraightSegments ) {
                    yield return segment;
                }
                foreach ( var arcSeg in this.mArcSegments ) {
                    yield return arcSeg;
                }
            }
        }
        
        public IEnumerable<ArcSegment> ArcSegments => this.mArcSegments;
        /// <summary>
        /// Contour, inner straight and arc segments, without arc subdivision segments. The graph
        /// interface exposes this as its edge list.
        /// </summary>
        public IEnumerable<Segment> AllSegments => this.StraightSegments.Cast<Segment>().Concat( this.ArcSegments );
        /// <summary>
        /// Compares the endpoint y values with the default comparer, not with this polygon's _apx.
        /// </summary>
        public bool HasHorizontalInnerSegments =>
            this.mStraightSegments.Any( ss => !(ss is ContourSegment) && ApproximateComparer.Default.Equals( ss.Start.y, ss.End.y ) );

        /// <summary>
        /// Yields the vertical collection first, then the horizontal one.
        /// </summary>
        public IEnumerable<NetComponent> AllNetComponents {
            get {
                foreach ( var nc in this.mVerticalNCs ) {
                    yield return nc;
                }
                foreach ( var nc in this.mHorizontalNCs ) {
                    yield return nc;
                }
            }
        }

        public IEnumerable<NetComponent> VerticalNetComponents => this.mVerticalNCs;
        public bool HasVerticalNetComponents => this.mVerticalNCs.Count > 0;

        public IEnumerable<NetComponent> HorizontalNetComponents => this.mHorizontalNCs;
        public bool HasHorizontalNetComponents => this.mHorizontalNCs.Count > 0;

        /// <summary>
        /// Contour segments are never included, even when they are selected.
        /// </summary>
        public IEnumerable<StraightSegment> SelectedInnerSegments
            => this.mStraightSegments.Where( ss => !(ss is ContourSegment) && ss.IsSelected );

        public IEnumerable<ArcSegment> SelectedArcSegments => this.mArcSegments.Where( arcs => arcs.IsSelected );

        public IEnumerable<Segment> AllSelectedSegments {
            get {
                foreach ( var segment in this.SelectedInnerSegments ) {
                    yield return segment;
                }
                foreach ( var segment in this.SelectedArcSegments ) {
                    yield return segment;
                }
            }
        }

        /// <summary>
        /// Filters AllNetComponents, so selected vertical components come before selected
        /// horizontal ones.
        /// </summary>
        public IEnumerable<NetComponent> SelectedNetComponents => this.AllNetComponents.Where( nc => nc.IsSelected );
        
        public IEnumerable<NetNode> NetNodes => this.mNetNodes;
        public IEnumerable<ExternConnection> ExternConnections => this.mExternConnections;

        /// <summary>
        /// Does nothing unless the owner group enables the ExternConnections entity. Otherwise
        /// every existing connection is removed and the set is rebuilt from the given positions, so
        /// an empty sequence leaves none.
        /// </summary>
        public void SetExternConnections( IEnumerable<Vect2> pExternConnectionPositions )
        {
            // CHECK passes only when every bit of GMEntities.ExternConnections is set in the
            // group's flags.
            if(!CHECK( this.OwnerGroup.EnabledExtensionEntities, GMEntities.ExternConnections )) {
                return;
            }

            foreach ( var externConnection in this.mExternConnections ) {
                externConnection.Remove();
            }
            this.mExternConnections.Clear();

            foreach ( var p in pExternConnectionPositions ) {
                var xc = this.ObjectFactory.CreateExternConnection( this, p );
                this.mExternConnections.Add( xc );
            }
        }

        /// <summary>
        /// Clips the line to the bounding box, splits that piece at every selected net component of
        /// the given orientation, keeps the sub-piece around pActPos, and finally cuts it by the
        /// real contour. For example, with selected vertical components at x=2 and x=5, a clipped
        /// line from x=0 to x=10 and pActPos.x=3, the pieces are [0,2], [2,5] and [5,10], and [2,5]
        /// is kept.
        /// </summary>
        public List<LineSegment2> CutByContourAndSelectedNetComponents( LineBase2 line, Vect2 pActPos, Orientation pNcOrientation )
        {
            var bb = this.BoundingBox;
            var c0 = bb.Min;
            var c1 = new Vect2( bb.Max.x, bb.Min.y );
            var c2 = bb.Max;
            var c3 = new Vect2( bb.Min.x, bb.Max.y );

            // The four corners are listed counter-clockwise, and c0 is repeated to close the
            // rectangle.
            var r = SimplePolygon2
                .WrapVertexList( new Vect2[] {c0, c1, c2, c3, c0} )
                .CutByContour( line );
            // A line that misses the bounding box returns the empty list unchanged.
            if ( r.Count == 0 ) {return r;}

            // Only the first clipped piece is used for the net component split.
            var l = r[0];
            var ptsNC = new List<Vect2>();
            foreach ( var nc in this.GetNcCollectionFor( pNcOrientation ) ) {
                if ( nc.IsSelected ) {
                    // Only point intersections count. A net component lying along the line gives
                    // no split point.
                    var rr = IntersectionUtil.Intersect( l, nc.NetComponentLine );
                    if ( rr == IntersectionType.Point ) {
                        ptsNC.Add( rr.GetVect2() );
                    }
                }
            }
            
            // With no selected crossing components, l stays the whole clipped piece. Otherwise
            // both ends are added so that the sorted points cover the piece from end to end.
            if(ptsNC.Count > 0) {
                ptsNC.Add( l.Start );
                ptsNC.Add( l.End );
                ptsNC = Vect2.SortOnLine( l.Start, l.End, ptsNC );

                for ( int i = 0; i < ptsNC.Count - 1; i++ ) {
                    var ll = new LineSegment2( ptsNC[i], ptsNC[i + 1] );
                    // Uses the x coordinate for vertical components and y for horizontal ones.
                    // When pActPos lies exactly on a split point, both neighbouring pieces match
                    // and the later one wins.
                    if ( ( pNcOrientation == Orientation.Vertical
                           && ApproximateComparer.Default.IsGreaterOrEqual( pActPos.x, ll.Start.x )
                           && ApproximateComparer.Default.IsLessOrEqual( pActPos.x, ll.End.x ) )
                         || ( pNcOrientation == Orientation.Horizontal
                              && ApproximateComparer.Default.IsGreaterOrEqual( pActPos.y, ll.Start.y )
                              && ApproximateComparer.Default.IsLessOrEqual( pActPos.y, ll.End.y ) ) ) {

                        l = ll;
                    }
                }
            }

            // The contour may be non-convex, so the final cut can return several segments.
            return this.ContourPolygon.CutByContour( l );
        }

        /// <summary>
        /// Fails when the endpoints coincide within _apx. Endpoints that match existing nodes reuse
        /// them, so the new segment joins the graph there.
        /// </summary>
        public StraightSegment AddStraightSegment( Vect2 startPos, Vect2 endPos )
        {
            if ( this.Apx.Equals( ref startPos, ref endPos ) ) {
                throw new Exception( "Zero length StraightSegment!" );
            }

            var sn = this.FindOrAddNetNode( startPos );
            var en = this.FindOrAddNetNode( endPos );
            return this.AddStraightSegment( sn, en );
        }

        /// <summary>
        /// Both nodes join the segment before the factory decides whether its vertex order must be
        /// flipped, so the flip happens on a segment that is already linked.
        /// </summary>
        private StraightSegment AddStraightSegment( NetNode startNn, NetNode endNn )
        {
            var straightSegment = this.ObjectFactory.CreateStraightSegment( this, startNn, endNn );
            startNn.JoinStraightSegment( straightSegment );
            endNn.JoinStraightSegment( straightSegment );
            this.mStraightSegments.Add( straightSegment );

            if ( this.ObjectFactory.NeedFlipSegment( straightSegment ) ) {
                straightSegment.FlipVertexOrder();
            }

            return straightSegment;
        }

        /// <summary>
        /// Delegates to the position overload, so the same zero-length check and node reuse apply.
        /// </summary>
        public StraightSegment AddStraightSegment( LineSegment2 pDestination )
        {
            return this.AddStraightSegment( pDestination.Start, pDestination.End );
        }

        /// <summary>
        /// The segment is detached from both nodes before DestroyIsolated runs, so the node counts
        /// already exclude it. A node left with no straight or arc segment is deleted, together
        /// with any net component that becomes empty.
        /// </summary>
        public void RemoveStraightSegment( StraightSegment pSegment )
        {
            var sn = pSegment.StartNetNode;
            var en = pSegment.EndNetNode;

            sn.DetachStraightSegment( pSegment );
            en.DetachStraightSegment( pSegment );
            this.mStraightSegments.Remove( pSegment );

            // A contour segment is also taken out of the contour subset, keeping the two sets
            // consistent.
            if ( pSegment is ContourSegment cSegment ) {
                this.mContourSegments.Remove( cSegment );
            }

            this.DestroyIsolated( sn );
            this.DestroyIsolated( en );

            pSegment.Remove();
        }

        /// <summary>
        /// Looks the segment up by its endpoint positions and throws if no segment joins nodes at
        /// both ends.
        /// </summary>
        public void RemoveStraightSegment( LineSegment2 pSegmentLine )
        {
            var sSegment = this.FindStraightSegment( pSegmentLine );
            if ( sSegment == null ) {
                throw new Exception( "No StraightSegment found on the given position" );
            }

            this.RemoveStraightSegment( sSegment );
        }

        public NetNode SubdivideContourSegment( LineSegment2 pTarget, Vect2 pPoint )
        {
            // The cast yields null both when no segment is found and when the one found is not
            // part of the contour. Both cases throw.
            var target = this.FindStraightSegment( pTarget ) as ContourSegment;
            if ( target == null ) {
                throw new Exception( "Target is not a contour!" );
            }
            return this.SubdivideContourSegment( target, pPoint );
        }

        /// <summary>
        /// Replaces one contour segment with two contour segments that meet at a new or existing
        /// node. For example, (0,0)-(4,0) split at (1,0) becomes (0,0)-(1,0) and (1,0)-(4,0).
        /// </summary>
        public NetNode SubdivideContourSegment( ContourSegment pTarget, Vect2 pPoint )
        {
            // The point must lie on the segment and differ from both endpoints, so that neither
            // piece has zero length.
            if ( !pTarget.SegmentLine.ContainsPoint( pPoint ) ) {
                throw new Exception( "Subdivision point is not on target segment!" );
            }
            if ( pTarget.Start.ApproximateEquals( ref pPoint ) || pTarget.End.ApproximateEquals( ref pPoint ) ) {
                throw new Exception( "Subdivision point is a segment endpoint!" );
            }

            //inserting a new node 
            var sn = pTarget.StartNetNode;
            // The endpoints are captured before removal. CreateContour joins each contour node to
            // two contour segments, so DestroyIsolated leaves sn and en in place for the two new
            // pieces.
            var en = pTarget.EndNetNode;
            // The split node is created before the old segment is removed. RemoveStraightSegment
            // only examines the old endpoints, so the new node is not cleaned up.
            var nn = this.FindOrAddNetNode( pPoint );

            this.RemoveStraightSegment( pTarget );
            _ = this.AddContourSegment( sn, nn );
            _ = this.AddContourSegment( nn, en );

            return nn;
        }

        /// <summary>
        /// Finds the segment by its endpoints and delegates.
        /// </summary>
        public void SubdivideStraightSegment( LineSegment2 pTarget, Vect2 pPoint )
        {
            var target = this.FindStraightSegment( pTarget );
            this.SubdivideStraightSegment( target, pPoint );
        }

        /// <summary>
        /// Re-adds the two halves through the public position-based AddStraightSegment, so they are
        /// plain straight segments even when the target was a contour segment. SubdivideSegment
        /// sends contour segments to SubdivideContourSegment instead.
        /// </summary>
        public void SubdivideStraightSegment( StraightSegment pTarget, Vect2 pPoint )
        {
            if ( !pTarget.SegmentLine.ContainsPoint( pPoint ) ) {
                throw new Exception( "Subdivision point is not on target segment!" );
            }
            if ( pTarget.Start.ApproximateEquals( ref pPoint ) || pTarget.End.ApproximateEquals( ref pPoint ) ) {
                throw new Exception( "Subdivision point is a segment endpoint!" );
            }

            //inserting a new node 
            var interval = pTarget.SegmentLine;
            // An endpoint used by no other segment is destroyed by this removal, and the re-add
            // then creates a new node object at the same position.
            this.RemoveStraightSegment( pTarget.SegmentLine );
            _ = this.AddStraightSegment( interval.Start, pPoint );
            _ = this.AddStraightSegment( pPoint, interval.End );
        }

        /// <summary>
        /// Chooses the contour or the plain split by the type of the segment found at the given
        /// endpoints.
        /// </summary>
        public void SubdivideSegment( LineSegment2 pTarget, Vect2 pPoint )
        {
            var target = this.FindStraightSegment( pTarget );
            if ( target is ContourSegment contour ) {
                this.SubdivideContourSegment( contour, pPoint );
                return;
            }
            this.SubdivideStraightSegment( target, pPoint );
        }

        /// <summary>
        /// Undoes a subdivision. A node with exactly two straight segments meeting on a common line
        /// is removed, and its two outer neighbours are joined by one segment. Arc segments at the
        /// node are not counted, and they keep the node alive afterwards.
        /// </summary>
        public StraightSegment MergeSegments( Vect2 pNetNodePos )
        {
            var nn = this.FindNetNode( pNetNodePos );
            if ( nn == null ) {
                throw new Exception( "No NetNode on the given position!" );
            }

            if ( nn.StraightSegmentCount != 2 ) {
                throw new Exception( "StraightSegmentCount!=2" );
            }

            StraightSegment s1, s2;
            // The count is already known to be two. These checks only guard against null entries
            // from the enumerator.
            using ( var enu = nn.StraightSegments.GetEnumerator() ) {
                if ( enu.MoveNext() ) {
                    s1 = enu.Current ?? throw new Exception( "Not a single contour node" );
                }
                else {
                    throw new Exception( "Not a single contour node" );
                }

                if ( enu.MoveNext() ) {
                    s2 = enu.Current ?? throw new Exception( "Not a single contour node" );
                }
                else {
                    throw new Exception( "Not a single contour node" );
                }
            }


            var r = IntersectionUtil.Intersect( s1.SegmentLine, s2.SegmentLine );
            // A node where the two segments do not meet as a point on a common line is a corner,
            // and it is rejected.
            if ( !r.IsPointOnCommonLine() ) {
                throw new Exception( "Not a single contour node" );
            }

            // Picks the far end of each segment, whichever direction the segment was stored in.
            var n1 = ( s1.StartNetNode == nn ) ? s1.EndNetNode : s1.StartNetNode;
            var n2 = ( s2.StartNetNode == nn ) ? s2.EndNetNode : s2.StartNetNode;

            this.RemoveStraightSegment( s1 );
            this.RemoveStraightSegment( s2 );

            // Two contour halves merge back into a contour segment. In a closed contour n1 and n2
            // still hold their other contour segment, so they survive the removals and can be
            // passed as nodes.
            if ( s1 is ContourSegment && s2 is ContourSegment ) {
                return this.AddContourSegment( n1, n2 );
            }
            else {
                // Positions are passed instead of nodes, because n1 or n2 may have been destroyed
                // as isolated by the removals and must be recreated.
                return this.AddStraightSegment( n1.Position, n2.Position );
            }
        }

        /// <summary>
        /// Both endpoints must hit existing nodes. The match then comes from the straight segment
        /// the two nodes share, so a segment whose endpoints only lie near nodes is not found.
        /// </summary>
        public StraightSegment FindStraightSegment( LineSegment2 pSegmentLine )
        {
            var sn = this.FindNetNode( pSegmentLine.Start );
            var en = this.FindNetNode( pSegmentLine.End );

            if ( sn != null && en != null ) {
                return sn.FindCommonStraightSegment( en );
            }
            return null;
        }

        /// <summary>
        /// Uses the default comparer for the zero-length check, unlike the straight segment
        /// overload, which uses _apx. The arc is built from the chord between the endpoints and the
        /// given drag.
        /// </summary>
        public ArcSegment AddArcSegment( Vect2 pStartPos, Vect2 pEndPos, double pDrag )
        {
            if ( ApproximateComparer.Default.Equals( ref pStartPos, ref pEndPos ) ) {
                throw new Exception( "Zero length ArcSegment!" );
            }

            var sn = this.FindOrAddNetNode( pStartPos );
            var en = this.FindOrAddNetNode( pEndPos );
            return this.AddArcSegment( sn, en, new Arc( new LineSegment2( pStartPos, pEndPos ), pDrag ) );
        }

        /// <summary>
        /// Creates or reuses nodes at the arc's own end vectors.
        /// </summary>
        public ArcSegment AddArcSegment( Arc pArc )
        {
            var sn = this.FindOrAddNetNode( pArc.StartVect );
            var en = this.FindOrAddNetNode( pArc.EndVect );
            return this.AddArcSegment( sn, en, pArc );
        }

        /// <summary>
        /// Two arcs between the same pair of nodes are allowed, but an arc from a node back to
        /// itself is not. Arcs are never flipped, unlike straight segments.
        /// </summary>
        private ArcSegment AddArcSegment( NetNode startNn, NetNode endNn, Arc pArc )
        {
            if ( startNn.Equals( endNn ) ) {
                throw new Exception( "startNn and endNn can not be the same!" );
            }

            var arcSegment = this.ObjectFactory.CreateArcSegment( this, startNn, endNn, pArc );
            startNn.JoinArcSegment( arcSegment );
            endNn.JoinArcSegment( arcSegment );
            this.mArcSegments.Add( arcSegment );
            return arcSegment;
        }

        /// <summary>
        /// Mirrors RemoveStraightSegment. The arc is detached before the isolation checks so that
        /// the node counts exclude it.
        /// </summary>
        public void RemoveArcSegment( ArcSegment pSegment )
        {
            var sn = pSegment.StartNetNode;
            var en = pSegment.EndNetNode;

            sn.DetachArcSegment( pSegment );
            en.DetachArcSegment( pSegment );
            this.mArcSegments.Remove( pSegment );

            this.DestroyIsolated( sn );
            this.DestroyIsolated( en );

            pSegment.Remove();
        }

        /// <summary>
        /// Throws when no arc matches, and otherwise returns the removed arc to the caller.
        /// </summary>
        public ArcSegment RemoveArcSegment( Arc pTarget )
        {
            var arc = this.FindArcSegment( pTarget );
            if ( arc == null ) {
                throw new Exception( "No ArcSegment on the given position!" );
            }

            this.RemoveArcSegment( arc );
            return arc;
        }

        /// <summary>
        /// The arc is passed along because two nodes can share several arcs, so the nodes alone do
        /// not identify one.
        /// </summary>
        public ArcSegment FindArcSegment( Arc pArc )
        {
            var sn = this.FindNetNode( pArc.StartVect );
            var en = this.FindNetNode( pArc.EndVect );

            if ( sn != null && en != null ) {
                return sn.FindCommonArcSegment( en, pArc );
            }

            return null;
        }

        /// <summary>
        /// Finds the stored arc that a sub-arc lies on. At least one end of the sub-arc must
        /// coincide with an existing node, the start being tried first, and only arcs at that node
        /// are tested for a duplicate (overlapping) intersection.
        /// </summary>
        public ArcSegment FindContainingArcSegment( Arc pSubArc )
        {
            var nn = this.FindNetNode( pSubArc.StartVect );
            if ( nn == null ) {
                nn = this.FindNetNode( pSubArc.EndVect );
            }

            if ( nn == null ) return null;

            foreach ( var arc in nn.ArcSegments ) {
                if ( IntersectionUtil.Intersect( arc.mArc, pSubArc ) == IntersectionType.Duplicate ) {
                    return arc;
                }
            }

            return null;
        }

        /// <summary>
        /// Throws rather than returning an empty sequence, so that callers cannot mistake "not
        /// calculated" for "no regions".
        /// </summary>
        public IEnumerable<GridPolygonInfill> Infills {
            get {
                if(this.mInfills == null ) {
                    throw new Exception("Infills are not calculated or invalid, call CalculateInfills() first!");
                }
                return this.mInfills;
            }
        }

        public bool InfillsCalculated => this.mInfills != null;

        /// <summary>
        /// Recomputes from scratch. Existing infills are removed first, then regions are detected
        /// on this graph and imported in the default DropAllExisting mode.
        /// </summary>
        public void CalculateInfills() {
            if(this.InfillsCalculated)
                this.ClearInfills();
            var regions = new RegionDetector2D<NetNode>(this).FindRegions( true );
            var convertedRegions = regions;
            this.ImportInfills( convertedRegions );            
        }
                
        /// <summary>
        /// DropAllExisting starts a new set. KeepSimilar keeps an existing infill that matches a
        /// region and skips that region. Any other mode replaces the matching infill with a new
        /// one. When resources are given, region i receives a clone of resources[i].
        /// </summary>
        public void ImportInfills( IVertex2[][] regions, IList<WireframeResourceCollection> resources = null, InfillImportMode importMode = InfillImportMode.DropAllExisting ) {
            if ( this.mInfills == null || importMode == InfillImportMode.DropAllExisting) {
                this.mInfills = new HashSet<GridPolygonInfill>();
            }
            // A resource list must have exactly one entry per region.
            if ( resources != null && regions.Length != resources.Count ) {
                throw new ArgumentException( "ImportInfills: regions.Count != resources.Count!" );
            }
            for ( int i = 0; i < regions.Length; i++ ) {
                // Regions are aligned to a bottom-left origin before any match, so that the same
                // region given with a different starting vertex can still be compared.
                var region = TopologyUtils.AlignRegionOrigoToBottomLeft( regions[i] );
                if ( importMode != InfillImportMode.DropAllExisting ) {
                    var similar = this.FindInfillByVertexReferences( region );
                    // KeepSimilar keeps the old infill and adds no new one for that region.
                    if ( similar != null && importMode == InfillImportMode.KeepSimilar ) {
                        continue;
                    }
                    // Outside KeepSimilar, the old matching infill is dropped from the set and
                    // removed before its replacement is created.
                    if ( similar != null && importMode != InfillImportMode.KeepSimilar ) {
                        this.mInfills.Remove( similar );
                        similar.Remove();
                    }
                }
                
                var infill = this.ObjectFactory.CreateInfill( this, region );
                this.mInfills.Add( infill );
                // Cloning gives each infill its own resource collection, separate from the
                // caller's list.
                if ( resources != null )
                    infill.WireframeResourceCollection = resources[i].Clone();
            }
        }

        /// <summary>
        /// Computes the region's bounding box once and passes it to every SameVertices test.
        /// Because it reads through the Infills getter, it throws when infills are not calculated.
        /// </summary>
        public GridPolygonInfill FindInfillByVertexReferences( IList<IVertex2> region ) {
            AABB2 bb = new AABB2( region );
            return this.Infills.FirstOrDefault( infill => {
                return infill.SameVertices( region, ref bb );
            } );
        }

        /// <summary>
        /// Removes each infill, then sets the field to null so that InfillsCalculated turns false
        /// and the Infills getter throws.
        /// </summary>
        public void ClearInfills() {
            if ( this.mInfills != null )
                foreach ( var infill in this.mInfills ) {
                    infill.Remove();
                }
            this.mInfills = null;
        }
                
        /// <summary>
        /// Lets the region detector tell boundary edges apart by segment type alone.
        /// </summary>
        bool IPlanarGeometricGraphExt.IsContourEdge( IEdge2 pEdge ) {
            return ( pEdge is ContourSegment );
        }

        /// <summary>
        /// Assumes every edge handed in is a Segment. Any other IEdge2 makes the cast throw.
        /// </summary>
        IBoundedCurve2 IPlanarGeometricGraphExt<NetNode>.GetEdgeCurve( IEdge2 edge ) {
            return ( (Segment)edge ).RepresentingGeometric;
        }

        /// <summary>
        /// Tests kinds in a fixed order and returns the first hit: nodes, extern connections, net
        /// component crossings, arcs, segments or infills, net component lines, extern connection
        /// axes, arc tangents. A kind is tested only when all of its bits are set in pSnapFlags.
        /// With no hit it returns Intersection.None.
        /// </summary>
        public Intersection Snap( Vect2 pWorldPosition, GMEntities pSnapFlags, double pEpsInWorld, Orientation? orientation = null )
        {
            // This flag only limits the net component line snapping further down.
            var onlyVisibleNcs = CHECK( pSnapFlags, GMEntities.OnlyVisibleNc );

            if ( CHECK( pSnapFlags, GMEntities.NetNodes ) ) {
                // The first node within the radius in set order wins, which is not necessarily the
                // nearest one.
                var q = from nn in this.mNetNodes
                        where Vect2.Distance( pWorldPosition, nn.Position ) < pEpsInWorld
                        select nn;
                foreach ( var nn in q ) {
                    return Intersection.Point( nn.Position );
                }
            }

            if ( CHECK( pSnapFlags, GMEntities.ExternConnections ) ) {
                // The whole offset vector must be near zero within the tolerance.
                var q = from xc in this.mExternConnections
                        where BaseMath.NearZero( xc.Position - pWorldPosition, pEpsInWorld )
                        select xc;
                foreach ( var xc in q ) {
                    return Intersection.Point( xc.Position );
                }
            }

            if ( CHECK( pSnapFlags, GMEntities.Intersections ) ) {
                // Picks a vertical component near the cursor's x and a horizontal one near its y.
                var ncV = this.mVerticalNCs.PickOne( pWorldPosition.x, pEpsInWorld );
                var ncH = this.mHorizontalNCs.PickOne( pWorldPosition.y, pEpsInWorld );

                // When both are near, the crossing point of the two lines is returned, even if no
                // node sits there.
                if ( ncH != null && ncV != null ) {
                    return Intersection.Point( new Vect2( ncV.Position, ncH.Position ) );
                }

                // With only a horizontal line near, the cursor snaps to where a straight segment
                // crosses that line, and only if that crossing is within the radius.
                if ( ncH != null ) {
                    foreach ( var seg in this.mStraightSegments ) {
                        var r = IntersectionUtil.Intersect( seg.SegmentLine, Orientation.Horizontal, ncH.Position );
                        if ( r == IntersectionType.Point ) {
                            var p = r.GetVect2();
                            if ( Vect2.Distance( pWorldPosition, p ) < pEpsInWorld ) {
                                return r;
                            }
                        }
                    }
                }

                if ( ncV != null ) {
                    foreach ( var seg in this.mStraightSegments ) {
                        var r = IntersectionUtil.Intersect( seg.SegmentLine, Orientation.Vertical, ncV.Position );
                        if ( r == IntersectionType.Point ) {
                            var p = r.GetVect2();
                            if ( Vect2.Distance( pWorldPosition, p ) < pEpsInWorld ) {
                                return r;
                            }
                        }
                    }
                }
            }

            // Each arc snaps by its own geometry, and the first arc that accepts the point wins.
            if(CHECK(pSnapFlags, GMEntities.ArcSegments)) {
                foreach ( var seg in this.mArcSegments ) {
                    if ( seg.mArc.Snap( pWorldPosition, pEpsInWorld, out var vect ) ) {
                        return Intersection.Point( vect );
                    }
                }
            }

            // This is an else-if chain. Contour segments alone are tried only when
            // InnerStraightSegments is not set, and infills only when neither segment flag is set.
            if ( CHECK(pSnapFlags, GMEntities.InnerStraightSegments )) {
                var alsoContour = CHECK( pSnapFlags, GMEntities.Contour );
                foreach ( var seg in this.mStraightSegments ) {
                    // With both flags set, contour segments are snapped in the same pass as inner
                    // ones.
                    if ( !( seg is ContourSegment ) || alsoContour ) {
                        if ( seg.SegmentLine.Snap( pWorldPosition, pEpsInWorld, out var vect ) ) {
                            return Intersection.Point( vect );
                        }
                    }
                }
            }
            else if ( CHECK( pSnapFlags, GMEntities.Contour ) ) {
                foreach ( var seg in this.mContourSegments ) {
                    if ( seg.SegmentLine.Snap( pWorldPosition, pEpsInWorld, out var vect ) ) {
                        return Intersection.Point( vect );
                    }
                }
            }
            else if ( CHECK( pSnapFlags, GMEntities.Infills ) ) {
                // Takes the first infill whose bounding box contains the cursor. An orientation is
                // required, and without one nothing snaps here.
                var infill = this.mInfills?.FirstOrDefault( x => x.BoundingBox.Contains( pWorldPosition ) );
                if ( infill != null && orientation != null ) {
                    AABB2 bb;
                    var m = infill.BoundingBox.Center;
                    switch ( orientation ) {
                        // Horizontal gives a band of the infill's full width and 2*eps height
                        // through its centre. For example, a box from (0,0) to (10,4) with eps 0.5
                        // gives a band from (0,1.5) to (10,2.5), so the point (7,2.2) snaps to
                        // (5,2).
                        case Orientation.Horizontal: {
                            var m2m = m.x - infill.BoundingBox.Min.x;  
                            var p2p = pEpsInWorld;
                            bb = new AABB2( new Vect2(m.x - m2m, m.y - p2p), new Vect2( m.x + m2m, m.y + p2p ) );
                        } break;
                        // Any other orientation swaps the roles and gives a band 2*eps wide and
                        // the box's full height.
                        default: {                            
                            var m2m = pEpsInWorld;
                            var p2p = m.y - infill.BoundingBox.Min.y;  
                            bb = new AABB2( new Vect2(m.x - m2m, m.y - p2p), new Vect2( m.x + m2m, m.y + p2p ) );
                        }
                        break;
                    }

                    if(bb.Contains(pWorldPosition)) {
                        return Intersection.Point( infill.BoundingBox.Center );
                    }
                }
            }

            // Only y is snapped to the line and the cursor's x is kept. With OnlyVisibleNc set,
            // components that do not show a handle are skipped.
            if ( CHECK( pSnapFlags, GMEntities.HorizontalNetComponents ) ) {
                foreach ( var nc in this.mHorizontalNCs ) {
                    if ( !nc.NeedShowHandle && onlyVisibleNcs ) continue;
                    if ( BaseMath.NearZero( nc.Position - pWorldPosition.y, pEpsInWorld ) ) {
                        return Intersection.Point( new Vect2( pWorldPosition.x, nc.Position ) );
                    }
                }
            }
            // Only x is snapped here and the cursor's y is kept.
            if ( CHECK( pSnapFlags, GMEntities.VerticalNetComponents ) ) {
                foreach ( var nc in this.mVerticalNCs ) {
                    if ( !nc.NeedShowHandle && onlyVisibleNcs ) continue;
                    if ( BaseMath.NearZero( nc.Position - pWorldPosition.x, pEpsInWorld ) ) {
                        return Intersection.Point( new Vect2( nc.Position, pWorldPosition.y ) );
                    }
                }
            }

            // For each connection, its vertical axis is tested before its horizontal one.
            foreach ( var xct in this.mExternConnections ) {
                if ( CHECK( pSnapFlags, GMEntities.VerticalXCPositions ) ) {
                    if ( BaseMath.NearZero( xct.Position.x - pWorldPosition.x, pEpsInWorld ) ) {
                        return Intersection.Point( new Vect2( xct.Position.x, pWorldPosition.y ) );
                    }
                }
                if ( CHECK( pSnapFlags, GMEntities.HorizontalXCPositions ) ) {
                    if ( BaseMath.NearZero( xct.Position.y - pWorldPosition.y, pEpsInWorld ) ) {
                        return Intersection.Point( new Vect2( pWorldPosition.x, xct.Position.y ) );
                    }
                }
            }

            // Snaps to the extreme points of an arc's circle. The top and bottom lie at y =
            // center.y ± radius and the left and right at x = center.x ± radius, and an extreme
            // counts only when it falls inside the arc's sweep. For example, an arc with centre
            // (0,0) and radius 2 offers y=2 only if the point (0,2) is on the arc.
            var snapHArcTangents = CHECK( pSnapFlags, GMEntities.HorizontalArcTangents );
            var snapVArcTangents = CHECK( pSnapFlags, GMEntities.VerticalArcTangents );

            if(snapHArcTangents || snapVArcTangents ) {

                foreach(var evArc in this.mArcSegments ) {
                    var arc = evArc.Arc;

                    if(snapHArcTangents) {
                        var htan = arc.Center.y + arc.Radius;
                        if ( BaseMath.NearZero( htan - pWorldPosition.y, pEpsInWorld ) ) {
                            var ipoint = new Vect2( arc.Center.x, htan );
                            if ( arc.IsInSweepAngle( ipoint ) ) {
                                return Intersection.Point( new Vect2( pWorldPosition.x, htan ) );
                            }
                        }
                        var hbtan = evArc.Arc.Center.y - evArc.Arc.Radius;
                        if ( BaseMath.NearZero( hbtan - pWorldPosition.y, pEpsInWorld ) ) {
                            var ipoint = new Vect2( arc.Center.x, hbtan );
                            if ( arc.IsInSweepAngle( ipoint ) ) {
                                return Intersection.Point( new Vect2( pWorldPosition.x, hbtan ) );
                            }
                        }
                    }

                    if(snapVArcTangents) {                        
                        var vltan = arc.Center.x - arc.Radius;
                        if ( BaseMath.NearZero( vltan - pWorldPosition.x, pEpsInWorld ) ) {
                            var ipoint = new Vect2( vltan, arc.Center.y );
                            if ( arc.IsInSweepAngle( ipoint ) ) {
                                return Intersection.Point( new Vect2( vltan, pWorldPosition.y ) );
                            }
                        }

                        var vrtan = arc.Center.x + arc.Radius;
                        if ( BaseMath.NearZero( vrtan - pWorldPosition.x, pEpsInWorld ) ) {
                            var ipoint = new Vect2( vrtan, arc.Center.y );
                            if ( arc.IsInSweepAngle( ipoint ) ) {
                                return Intersection.Point( new Vect2( vrtan, pWorldPosition.y ) );
                            }
                        }
                    }

                }

            }

            return Intersection.None;
        }

        /// <summary>
        /// Yields in this order: contour segments, inner straight segments, arcs, horizontal
        /// components, vertical components, infills. Infills are skipped while they are not
        /// calculated.
        /// </summary>
        public virtual IEnumerable<GridPolygonObject> GetGridPolygonObjects( GMEntities pFilter )
        {
            if ( CHECK( pFilter, GMEntities.Contour ) ) {
                foreach ( var cs in this.ContourSegments ) {
                    yield return cs;
                }
            }

            if ( CHECK( pFilter, GMEntities.InnerStraightSegments ) ) {
                foreach ( var ss in this.InnerStraightSegments ) {
                    yield return ss;
                }
            }

            if ( CHECK( pFilter, GMEntities.ArcSegments ) ) {
                foreach ( var seg in this.mArcSegments ) {
                    yield return seg;
                }
            }

            if ( CHECK( pFilter, GMEntities.HorizontalNetComponents ) ) {
                foreach ( var nc in this.mHorizontalNCs ) {
                    yield return nc;
                }
            }

            if ( CHECK( pFilter, GMEntities.VerticalNetComponents ) ) {
                foreach ( var nc in this.mVerticalNCs ) {
                    yield return nc;
                }
            }

            if ( CHECK( pFilter, GMEntities.Infills ) ) {
                if(this.mInfills != null) {
                    foreach ( var infill in this.mInfills ) {
                        yield return infill;
                    }
                }
            }
        }

        /// <summary>
        /// Selection goes through GetGridPolygonObjects, so it covers contour segments and infills
        /// when those flags are set.
        /// </summary>
        public void SelectAll( GMEntities pEntities, bool pIsSelected )
        {
            foreach ( var gpo in this.GetGridPolygonObjects( pEntities ) ) {
                gpo.IsSelected = pIsSelected;
            }
        }

        /// <summary>
        /// Same order as GetGridPolygonObjects, but contour segments and infills are never
        /// returned.
        /// </summary>
        public IEnumerable<GridPolygonObject> GetObjects( GMEntities pEntities )
        {
            if ( CHECK( pEntities, GMEntities.InnerStraightSegments ) ) {
                foreach ( var ss in this.InnerStraightSegments ) {
                    yield return ss;
                }
            }

            if ( CHECK( pEntities, GMEntities.ArcSegments ) ) {
                foreach ( var seg in this.mArcSegments ) {
                    yield return seg;
                }
            }            

            if ( CHECK( pEntities, GMEntities.HorizontalNetComponents ) ) {
                foreach ( var nc in this.mHorizontalNCs ) {
                    yield return nc;
                }
            }

            if ( CHECK( pEntities, GMEntities.VerticalNetComponents ) ) {
                foreach ( var nc in this.mVerticalNCs ) {
                    yield return nc;
                }
            }
        }

        /// <summary>
        /// Clears from sf1 every bit set in sf2, which is the same as sf1 &amp; ~sf2. For example,
        /// 0110 and 0011 give 0101 &amp; 0110 = 0100.
        /// </summary>
        protected static GMEntities FSUB( GMEntities sf1, GMEntities sf2 )
        {
            return ( sf1 ^ sf2 ) & sf1;
        }

        /// <summary>
        /// Every bit of refFlags must be set in flags. For example, flags 0101 passes ref 0100 but
        /// fails ref 0110, and a zero ref always passes.
        /// </summary>
        protected static bool CHECK( GMEntities flags, GMEntities refFlags )
        {
            return ( flags & refFlags ) == refFlags;
        }

        public bool PointInsideGridPolygon( Vect2 pPoint )
        {
            return this.mContourPolygon.ContainsPoint( pPoint );
        }

        /// <summary>
        /// An exact vertex match within the default tolerance. Because the closed list repeats its
        /// first vertex, that vertex is simply tested twice.
        /// </summary>
        public bool IsOnContourVertex( Vect2 pPoint )
        {
            return this.mContourPolygon.Vertices.Any( v => ApproximateComparer.Default.Equals( ref pPoint, ref v ) );
        }

        /// <summary>
        /// Returns true only for points strictly inside a contour edge. As soon as the point equals
        /// an endpoint of a line reached in order, the result is false, so contour vertices give
        /// false.
        /// </summary>
        public bool IsOnContourLine( Vect2 pPoint )
        {
            foreach ( var cl in this.ContourLines ) {
                if ( ApproximateComparer.Default.Equals( ref pPoint, cl.Start )
                     || ApproximateComparer.Default.Equals( ref pPoint, cl.End ) ) {
                    return false;
                }
                if ( cl.ContainsPoint( pPoint ) ) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike IsOnContourLine, vertices count as on the contour here.
        /// </summary>
        public bool IsOnContour( Vect2 pPoint )
        {
            return this.ContourLines.Any( ls => ls.ContainsPoint( pPoint ) );
        }

        /// <summary>
        /// Returns the first node within the radius in set order, or null if there is none.
        /// </summary>
        public NetNode PickNetNode( Vect2 pPosition, double pEpsInWorld )
        {
            return (from nn in this.mNetNodes
                    where Vect2.Distance( nn.Position, pPosition ) < pEpsInWorld
                    select nn).FirstOrDefault();
        }

        /// <summary>
        /// Grows the set breadth-first from start. For a straight start, inner segments that meet a
        /// collected segment on a common line are added. For an arc start, arcs with a truncated
        /// point intersection are added. The start is included even when it is not selected, and
        /// contour segments are never collected.
        /// </summary>
        public IEnumerable<Segment> PickContinousSet( Segment start, bool pOnlySelected )
        {
            List<Segment> segments = new List<Segment>() {start};

            var dictTest = new Dictionary<Segment, int>{{start, 0}};
            
            var isSS = start is StraightSegment;
            // The list grows while it is iterated, so segments found later are expanded too. The
            // dictionary prevents any segment from being added twice.
            for ( int i = 0; i < segments.Count; i++ ) {
                var ss = segments[i];
                if ( isSS ) {
                    foreach ( var seg in ( pOnlySelected ? this.SelectedInnerSegments : this.InnerStraightSegments ) ) {
                        if ( !dictTest.ContainsKey( seg ) ) {
                            var r = IntersectionUtil.Intersect( seg.SegmentLine, ( (StraightSegment)ss ).SegmentLine );
                            if ( r.IsPointOnCommonLine() ) {
                                segments.Add( seg );
                                dictTest.Add( seg, 0 );
                            }
                        }
                    }
                }
                else {
                    foreach ( var seg in ( pOnlySelected ? this.SelectedArcSegments : this.mArcSegments ) ) {
                        if ( !dictTest.ContainsKey( seg ) ) {
                            var r = IntersectionUtil.Intersect( seg.Arc, ( (ArcSegment)ss ).Arc );
                            if ( r == IntersectionType.Point && r.Has( IntersectionInfo.Truncated ) ) {
                                segments.Add( seg );
                                dictTest.Add( seg, 0 );
                            }
                        }
                    }
                }
            }
            
            return dictTest.Keys;
        }

        /// <summary>
        /// Clears the layer that Init created under this element's Id.
        /// </summary>
        public void RemoveDrawingElements()
        {
            this.mDrawing.ClearLayer( this.Id );
        }

        /// <summary>
        /// Casts an axis-aligned line through pPosition and brackets it between the nearest
        /// intersection points with all other straight segments (contour included) and arcs. For
        /// example, with sorted coordinates 0, 3, 7, 10 and pCoord 5, it returns the points at 3
        /// and 7.
        /// </summary>
        public bool TryGetClosestSegmentIntersectionPoints( Vect2 pPosition, StraightSegment pDontCare, Orientation pOrientation, out Vect2 v1, out Vect2 v2 )
        {
            Line2 line = new Line2(pPosition, pOrientation);
            var inters = from ss in this.StraightSegments
                         where !ReferenceEquals( ss, pDontCare )
                         select IntersectionUtil.Intersect( ss.SegmentLine, line );
            
            var ptsStraight = ( from i in inters
                         where i == IntersectionType.Point
                         select i.GetVect2() ).ToList();

            foreach ( var arc in this.mArcSegments ) {
                var inter = IntersectionUtil.Intersect( arc.Arc, line );
                if ( inter == IntersectionType.Point ) {
                    ptsStraight.Add( inter.GetVect2() );
                }
                else if ( inter == IntersectionType.Segment ) {
                    var ls = inter.GetLineSegment2();
                    ptsStraight.Add( ls.Start );
                    ptsStraight.Add( ls.End );
                }
            }

            ptsStraight = Vect2.SortOnLine( line, ptsStraight );
            
            // Fewer than two points cannot bracket anything, so both outputs are zeroed and false
            // is returned.
            if ( ptsStraight.Count < 2 ) {
                v1 = v2 = new Vect2();
                return false;
            }
            
            // A position on the first or last point returns the end pair next to it, instead of
            // failing the range test below.
            if( ptsStraight[0].ApproximateEquals( ref pPosition ) ) {
                v1 = ptsStraight[0];
                v2 = ptsStraight[1];                
            }
            else if( ptsStraight[ptsStraight.Count-1].ApproximateEquals(ref pPosition ) ) {
                v1 = ptsStraight[ptsStraight.Count - 2 ];
                v2 = ptsStraight[ptsStraight.Count - 1];
            }
            else {                
                var apx = ApproximateComparer.Default;
                var pCoord = pPosition.CoordOnAxis( pOrientation );
                var first = ptsStraight.First().CoordOnAxis( pOrientation );
                var last = ptsStraight.Last().CoordOnAxis( pOrientation );

                // Otherwise the position must lie strictly between the first and last point along
                // the axis.
                if ( apx.IsLessOrEqual( pCoord, first ) || apx.IsGreaterOrEqual( pCoord, last ) ) {
                    v1 = v2 = new Vect2();
                    return false;   
                }

                int i;
                // Stops at the first point not strictly below pCoord. The range test above
                // guarantees that i is at least 1 and within the list.
                for ( i = 0; i < ptsStraight.Count && apx.IsLess( ptsStraight[i].CoordOnAxis( pOrientation ), pCoord ); i++ ) ;
                v1 = ptsStraight[i - 1];
                v2 = ptsStraight[i];
            }
            return true;
        }

        /// <summary>
        /// A missing neighbour on either side is replaced by the bounding box edge on that axis, so
        /// the caller always gets two usable bounds.
        /// </summary>
        public void GetNearestNcPositions( NetComponent pNetComponent, bool pOnlyNecessary, out double prev, out double next )
        {
            var nc = this.GetNcCollectionFor( pNetComponent.Orientation );
            nc.GetNeighbours( pNetComponent, pOnlyNecessary, out var pPrev, out var pNext );

            if ( pNetComponent.Orientation == Orientation.Horizontal ) {
                prev = ( pPrev == null ) ? this.BoundingBox.Min.y : pPrev.Position;
                next = ( pNext == null ) ? this.BoundingBox.Max.y : pNext.Position;
            }
            else {
                prev = ( pPrev == null ) ? this.BoundingBox.Min.x : pPrev.Position;
                next = ( pNext == null ) ? this.BoundingBox.Max.x : pNext.Position;
            }
        }

        /// <summary>
        /// A vertical component is located by the point's x and a horizontal one by its y.
        /// </summary>
        public void GetNearestNcPositions( Vect2 pFrom, Orientation pNcOrientation, bool pOnlyNecessary, out double prev, out double next )
        {
            var pos1 = pNcOrientation == Orientation.Vertical ? pFrom.x : pFrom.y;

            this.GetNcCollectionFor( pNcOrientation ).GetNearestNetComponents( pos1, pOnlyNecessary, out var pPrev, out var pNext );

            if ( pNcOrientation == Orientation.Horizontal ) {
                prev = ( pPrev == null ) ? this.BoundingBox.Min.y : pPrev.Position;
                next = ( pNext == null ) ? this.BoundingBox.Max.y : pNext.Position;
            }
            else {
                prev = ( pPrev == null ) ? this.BoundingBox.Min.x : pPrev.Position;
                next = ( pNext == null ) ? this.BoundingBox.Max.x : pNext.Position;
            }
        }

        public NetComponent FindNetComponent( Orientation pOrientation, double pPosition )
        {
            return this.GetNcCollectionFor( pOrientation )[pPosition];
        }
        
        protected internal NetComponentCollection GetNcCollectionFor( Orientation pOrientation )
        {
            return ( pOrientation == Orientation.Vertical ) ? this.mVerticalNCs : this.mHorizontalNCs;
        }
        
        /// <summary>
        /// Looks up the vertical component at the point's x and asks it for the node. With no
        /// component at that x, the result is null without searching further.
        /// </summary>
        public NetNode FindNetNode( Vect2 pPosition )
        {
            var nc = this.mVerticalNCs.GetOnPosition( pPosition.x );

            return nc == null ? null : nc.FindNetNode( pPosition );
        }

        /// <summary>
        /// Compares the point's y with the minimum and maximum y of the contour vertices, within
        /// eps.
        /// </summary>
        public bool IsSnappingToContourHorizontalExtreme( double eps, Vect2 pVect )
        {
            var rbb = Vect2.MinCoords( this.mContourPolygon.Vertices );
            var rtr = Vect2.MaxCoords( this.mContourPolygon.Vertices );
            return BaseMath.NearZero( pVect.y - rtr.y, eps ) || BaseMath.NearZero( pVect.y - rbb.y, eps );
        }

        /// <summary>
        /// The same test on x, for the left and right extremes.
        /// </summary>
        public bool IsSnappingToContourVerticalExtreme( double eps, Vect2 pVect )
        {
            var rbb = Vect2.MinCoords( this.mContourPolygon.Vertices );
            var rtr = Vect2.MaxCoords( this.mContourPolygon.Vertices );
            return BaseMath.NearZero( pVect.x - rtr.x, eps ) || BaseMath.NearZero( pVect.x - rbb.x, eps );
        }

        /// <summary>
        /// Both net components are found or created even when the node already exists, so calling
        /// this can add components.
        /// </summary>
        private NetNode FindOrAddNetNode( Vect2 pPosition )
        {
            var nc1 = this.mVerticalNCs.FindOrAddNew( pPosition.x );
            var nc2 = this.mHorizontalNCs.FindOrAddNew( pPosition.y );

            var nn = nc1.FindNetNode( pPosition );

            if ( nn == null ) {

                // The factory receives the horizontal component first, then the vertical one. The
                // new node then joins both components and the node set.
                nn = this.ObjectFactory.CreateNetNode( this, nc2, nc1 );

                nc1.JoinNetNode( nn );
                nc2.JoinNetNode( nn );

                this.mNetNodes.Add( nn );
            }

            return nn;
        }

        /// <summary>
        /// Does nothing while any straight or arc segment still uses the node. Otherwise the node
        /// leaves the set and both of its components, and a component left with no nodes is removed
        /// as well.
        /// </summary>
        private void DestroyIsolated( NetNode pNetNode )
        {
            if ( pNetNode.StraightSegmentCount == 0 && pNetNode.ArcSegmentCount == 0 ) {

                this.mNetNodes.Remove( pNetNode );

                var ncH = pNetNode.HorizontalNetComponent;
                var ncV = pNetNode.VerticalNetComponent;

                ncH.DeatachNetNode( pNetNode );
                ncV.DeatachNetNode( pNetNode );

                if ( ncH.NetNodeCount == 0 ) {
                    this.mHorizontalNCs.Remove( ncH );
                    ncH.Remove();
                }
                if ( ncV.NetNodeCount == 0 ) {
                    this.mVerticalNCs.Remove( ncV );
                    ncV.Remove();
                }
            }
        }

        /// <summary>
        /// Rebuilds the contour polygon by chaining contour segments end to end, starting from an
        /// arbitrary segment. Each pass appends any segment that touches the last node, from either
        /// end, because flipped segments may be stored in reverse. Passes repeat until every
        /// segment has been used.
        /// </summary>
        internal void UpdateContour()
        {
            var done = new Dictionary<ContourSegment, bool>();
            foreach ( var seg in this.ContourSegments ) {
                done[seg] = false;
            }

            var nodes = new List<NetNode>();
            var kit = done.Keys.GetEnumerator();
            kit.MoveNext();
            nodes.Add( kit.Current.StartNetNode );
            nodes.Add( kit.Current.EndNetNode );
            done[kit.Current] = true;
            bool ende = false;
            while ( !ende ) {
                foreach ( var seg in this.ContourSegments ) {
                    if ( !done[seg] ) {
                        if ( seg.StartNetNode == nodes[nodes.Count - 1] ) {
                            nodes.Add( seg.EndNetNode );
                            done[seg] = true;
                        }
                        else if ( seg.EndNetNode == nodes[nodes.Count - 1] ) {
                            nodes.Add( seg.StartNetNode );
                            done[seg] = true;
                        }
                    }
                }

                ende = true;
                foreach ( bool b in done.Values ) {
                    if ( !b ) {
                        ende = false;
                        break;
                    }
                }
            }

            // The chain ends where it began, so the node list is already closed like the polygon's
            // vertex list.
            var vects = nodes.Select( nn => nn.Position ).ToList();
            this.mContourPolygon = new SimplePolygon2( vects );
            this.mContourPolygon.SetVerticesToCounterClockwise();
            // Recomputed the same way as in the constructor, and the bounding box follows the new
            // contour.
            this.mContourPolygon.SimplifyInplace( ref this._apx, false, false );
            this.mBoundingBox = this.mContourPolygon.BoundingBox;
        }

        internal void UpdateNetComponentCollections()
        {
            // Snapshots are taken first, because Clear empties the collections they are read from.
            var oldHorzNcs = new List<NetComponent>( this.mHorizontalNCs );
            var oldVertNcs = new List<NetComponent>( this.mVerticalNCs );
            this.mHorizontalNCs.Clear();
            this.mVerticalNCs.Clear();

            foreach ( var oldNc in oldHorzNcs ) {
                this.mHorizontalNCs.Add( oldNc );
                oldNc.UpdateNodeCollection();
            }

            foreach ( var oldNc in oldVertNcs ) {
                this.mVerticalNCs.Add( oldNc );
                oldNc.UpdateNodeCollection();
            }
        }

        /// <summary>
        /// Creates one node per contour vertex, closes the ring by repeating the first node, and
        /// links consecutive nodes with contour segments. The polygon shape is created last, once
        /// the whole ring exists.
        /// </summary>
        private void CreateContour()
        {
            var netNodes = new List<NetNode>();
            var vN = this.mContourPolygon.Vertices[this.mContourPolygon.Vertices.Count - 2];
            for ( int i = 0; i < this.mContourPolygon.Vertices.Count - 1; i++ ) {
                var v = this.mContourPolygon.Vertices[i];
                this.IntersectsContourLine( Orientation.Vertical, v.x );
                this.IntersectsContourLine( Orientation.Horizontal, v.y );
                var nn = this.FindOrAddNetNode( this.mContourPolygon.Vertices[i] );
                netNodes.Add( nn );
            }

            // Repeating the first node makes the last loop iteration produce the closing segment.
            netNodes.Add( netNodes[0] );

            for ( int i = 0; i < netNodes.Count - 1; i++ ) {
                this.AddContourSegment( netNodes[i], netNodes[i + 1] );
            }

            this.ObjectFactory.CreatePolygonShape( this );
        }

        /// <summary>
        /// Like the private AddStraightSegment, but the segment is also recorded in the contour
        /// subset.
        /// </summary>
        private ContourSegment AddContourSegment( NetNode startNn, NetNode endNn )
        {
            var seg = this.ObjectFactory.CreateContourSegment( this, startNn, endNn );
            startNn.JoinStraightSegment( seg );
            endNn.JoinStraightSegment( seg );
            this.mStraightSegments.Add( seg );
            this.mContourSegments.Add( seg );

            if ( this.ObjectFactory.NeedFlipSegment( seg ) ) {
                seg.FlipVertexOrder();
            }

            return seg;
        }

        /// <summary>
        /// Returns true when an axis line at pCoord crosses some contour line at a point that is
        /// not one of that line's endpoints.
        /// </summary>
        private bool IntersectsContourLine( Orientation pOrientation, double pCoord )
        {
            foreach ( var l in this.ContourLines ) {
                var axisL = new Line2( pOrientation, pCoord );
                var r = IntersectionUtil.Intersect( l, axisL );
                if ( r.IntersectionType == IntersectionType.Point ) {
                    var v = r.GetVect2();
                    if ( !ApproximateComparer.Default.Equals( l.Start, v ) && !ApproximateComparer.Default.Equals( l.End, v ) ) {
                        return true;
                    }
                }
            }

            return false;
        }


        #region IPlanarGeometricGraphExt<NetNode>

        IEnumerable<NetNode> IPlanarGeometricGraphExt<NetNode>.Vertices => this.NetNodes;

        IEnumerable<IVertex2> IPlanarGeometricGraph.Vertices => this.NetNodes;
        IEnumerable<IEdge2> IPlanarGeometricGraph.Edges => this.AllSegments;
        IEnumerable<IRegion2> IPlanarGeometricGraph.Regions => this.Infills;

        /// <summary>
        /// VertexCount adds arc subdivision nodes to the net nodes. EdgeCount counts straight
        /// segments, contour ones included, plus subdivision segments, but no arc segments.
        /// </summary>
        public int VertexCount => this.mNetNodes.Count + this.mSubdivisionNodes.Count;
        public int EdgeCount => this.mStraightSegments.Count + this.mSubdivisionSegments.Count;
        /// <summary>
        /// Reads mInfills directly, so infills must have been calculated or imported first.
        /// </summary>
        public int RegionCount => this.mInfills.Count;

        /// <summary>
        /// Orders nodes by their position along the edge's start-to-end direction.
        /// </summary>
        IComparer<NetNode> IPlanarGeometricGraphExt<NetNode>.CreatePositionComparer( IEdge2 edge, ref ApproximateComparer apx ) {
            return Vect2.CreatePositionComparer<NetNode>( edge.EndVertex.Position - edge.StartVertex.Position, ref apx );
        }

        /// <summary>
        /// Gets the NetNodes on the Grid Polygons contour starting at the contour idx
        /// and continuing counter clockwise.
        /// </summary>        
        public IList<NetNode> GetNodesOnContour( int contourIdx ) {
            // Vertices[contourIdx + 1] must exist, so contourIdx must be below Count - 1. Both
            // vertices must coincide with existing nodes.
            NetNode startContourNode = this.FindNetNode( this.ContourPolygon.Vertices[contourIdx] );
            NetNode endContourNode = this.FindNetNode( this.ContourPolygon.Vertices[contourIdx + 1] );
            return GetNetNodesOnContour( startContourNode, endContourNode );
        }

        /// <summary>
        /// Walks from the start node through contour neighbours that lie on the chord and have not
        /// been visited, until it reaches the end node. For example, an edge from (0,0) to (6,0)
        /// split at 2 and 4 yields the nodes at 0, 2, 4 and 6. First throws when no neighbour
        /// qualifies.
        /// </summary>
        private static IList<NetNode> GetNetNodesOnContour( NetNode startContourNode, NetNode endContourNode ) {

            var ls = new LineSegment2( startContourNode.Position, endContourNode.Position );
            var curr = startContourNode;
            var result = new List<NetNode>();
            result.Add( curr );
            while ( curr != endContourNode ) {
                curr = curr.NeighbourNodes<NetNode, Segment>( i => i is ContourSegment ).First( n => {
                    return ls.ContainsPoint( n.Position ) && !result.Contains( n );
                } );
                result.Add( curr );
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Iterates over a list copy while removing each component, then empties both collections.
        /// ResurrectNetComponents rebuilds them from the nodes.
        /// </summary>
        internal void KillNetComponents()
        {
            foreach ( var nc in this.AllNetComponents.ToList() ) {
                nc.Remove();
            }
            this.mHorizontalNCs.Clear();
            this.mVerticalNCs.Clear();
        }

        /// <summary>
        /// Each node recreates its components in the two collections. Infills are then
        /// re-initialised and their contour polygons updated against the rebuilt components.
        /// </summary>
        internal void ResurrectNetComponents()
        {
            foreach ( var nn in this.mNetNodes ) {
                nn.RecreateNetComponents( this.mHorizontalNCs, this.mVerticalNCs );
            }
            if ( this.mInfills != null ) {
                foreach ( var infill in this.mInfills ) {
                    infill.Init();
                    infill.UpdateContourPolygon();
                }
            }
        }

        /// <summary>
        /// The target must be a GridPolygon, or the cast throws. The owner group's clone must
        /// already be registered in ctx, because the duplicated children are added to that clone.
        /// </summary>
        public override void CopyTo( ProjectElement other, DuplicationContext ctx ) {
            base.CopyTo( other, ctx );
            GridPolygon cpy = (GridPolygon)other;
            GridPolygonGroup groupClone = ctx.FindClone<GridPolygonGroup>( this.OwnerGroup );

            cpy.mOwnerGroup = groupClone;

            cpy._apx = this.Apx;
            cpy.mArcSegments = new HashSet<ArcSegment>( ProjectElementUtils.DuplicateAddChildAll<ArcSegment>( ctx, this.mArcSegments, groupClone ) );

            cpy.mBoundingBox = this.mBoundingBox;
            cpy.mCmdGroupId = this.mCmdGroupId;
            cpy.mContourPolygon = ctx.Duplicate<SimplePolygon2>( this.mContourPolygon );
            // Contour segments go through ctx.Duplicate, while straight segments, contour ones
            // included, are duplicated by DuplicateAddChildAll further down.
            cpy.mContourSegments = ctx.Duplicate<ContourSegment>( this.mContourSegments );
            cpy.mVerticalNCs = ctx.Duplicate<NetComponentCollection>( this.mVerticalNCs );
            cpy.mHorizontalNCs = ctx.Duplicate<NetComponentCollection>( this.mHorizontalNCs );

            // Net components are duplicated with their collections and then registered as children
            // of the cloned group one by one.
            foreach ( ICoreProjectElement nc in cpy.mVerticalNCs.Concat<NetComponent>( cpy.mHorizontalNCs ) ) {
                groupClone.AddChild( nc );
            }

            cpy.mStraightSegments = new HashSet<StraightSegment>( ProjectElementUtils.DuplicateAddChildAll<StraightSegment>( ctx, this.mStraightSegments, groupClone ) );
            cpy.mExternConnections = new HashSet<ExternConnection>( ProjectElementUtils.DuplicateAddChildAll<ExternConnection>( ctx, this.mExternConnections, groupClone ) );
            cpy.mInfills = new HashSet<GridPolygonInfill>( ProjectElementUtils.DuplicateAddChildAll<GridPolygonInfill>( ctx, this.mInfills, groupClone ) );
            
            cpy.mInitializing = this.mInitializing;
            cpy.mIsSelected = this.mIsSelected;
            cpy.mNetNodes = new HashSet<NetNode>( ProjectElementUtils.DuplicateAddChildAll<NetNode>( ctx, this.mNetNodes, groupClone ) );

            cpy.mShowDebugDrawings = this.mShowDebugDrawings;

            cpy.mSubdivisionNodes = new HashSet<GridObjects.Subdivision.ArcSubdivisionNode>( ProjectElementUtils.DuplicateAddChildAll<GridObjects.Subdivision.ArcSubdivisionNode>( ctx, this.mSubdivisionNodes, groupClone ) );
            cpy.mSubdivisionSegments = new HashSet<GridObjects.Subdivision.ArcSubdivisionSegment>( ProjectElementUtils.DuplicateAddChildAll<GridObjects.Subdivision.ArcSubdivisionSegment>( ctx, this.mSubdivisionSegments, groupClone ) );
        }

    }
}
