/*
 * Keeps a curved template's 2D grid polygon group and its 3D wireframe in step, converting in both
 * directions through a CurvingData object that maps 2D positions to 3D and back. Update builds a
 * fresh 2D group from the template definition and then calls Create3DFrom2D. After
 * deserialization, Create2DFrom3D rebuilds the 2D group from the wireframe. Create3DFrom2D first
 * adds temporary faces to get covering planes for each curving interval, then removes them and
 * adds the real edges, arcs, infill faces and vertex resources. State changes go through the
 * command processor as do/undo pairs so they can be reverted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.GridObjects.Subdivision;
using Welnevan.GridManager.ResourcePreservation;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;
using RenviRen.Structure.GridManager;
using RenviRen.Structure.GridManager.Commands;
using RenviRen.Structure.GridManager.GridObjects;
using RenviRen.Structure.Templates.Curved;
namespace RenviRen.Structure.Templates {
	public class CurvedTemplateProduct : TemplateProduct {

		private Matrix4x4 _projection;
		private Matrix4x4 _unprojection;

		private CurvingData _curvingData;

		[Skip]
		public RenviRenCurvedGpGroup GridPolygonGroup { get; internal set; }
		/// <summary>
		/// Only the first polygon of the group is read by the conversions in this class.
		/// </summary>
		private GridPolygon GridPolygon {
			get { return GridPolygonGroup.First(); }
		}

		public Matrix4x4 Projection {
			get { return _projection; }
			// The inverse is computed once here so Unprojection always matches the last Projection
			// set.
			set {
				_projection = value;
				_unprojection = value.Inverse;
			}
		}
		public Matrix4x4 Unprojection {
			get { return _unprojection; }
		}

		private new CurvedTemplateDefinition TemplateDefinition {
			get { return (CurvedTemplateDefinition)base.TemplateDefinition; }
		}

		public bool IsValid {
			get {
				// Builds a fresh CurvingData from the current group rather than reading the cached
				// _curvingData, so the result reflects the group as it is now.
				return new CurvingData( GridPolygonGroup ).IsValid;
			}
		}
		public override void Update( ICommandProcessor commandProcessor ) {
			// The previous group is captured so the undo half of the action can restore it.
			var gpGroupBefore = GridPolygonGroup;
			var gpGroupAfter = TemplateDefinition.Create2D();
			gpGroupAfter.InvalidateInfills();
			gpGroupAfter.CalculateInfills();
			commandProcessor.ProcessAction( () => { GridPolygonGroup = gpGroupAfter; }, () => { GridPolygonGroup = gpGroupBefore; } );

			Create3DFrom2D( commandProcessor, null );
		}

		/// <summary>
		/// Clones the segment's resource collection instead of sharing it, so edits to the edge
		/// leave the segment's resources unchanged.
		/// </summary>
		private WireframeEdge AddEdge( StraightSegment ss ) {
			var e = AddEdge( ss.Start, ss.End );
			if( ss.WireframeResourceCollection != null ) {
				e.ResourceCollection = ss.WireframeResourceCollection.Clone();
			}
			return e;
		}

		private WireframeEdge AddEdge( Vect2 start2D, Vect2 end2D ) {
			var start = Pos3D( start2D );
			var end = Pos3D( end2D );
			return AddEdge( start, end );
		}

		private WireframeEdge AddEdge( Vect3 start, Vect3 end ) {
			var e = Wireframe.AddEdge( start, end );
			e.Group = WireframeObject;
			return e;
		}

		public void Create3DFrom2D( ICommandProcessor commandProcessor,
								GridPolygonGroupSnapshot resourceSnapshot ) {
			// Unfixed segments are deleted and infills recalculated before the new CurvingData is
			// built, so the intervals are derived from the cleaned group.
			Command deleteUnfixedSegmentsCommand = new GDeleteUnfixedSegmentsCommand(
								GridPolygonGroup );
			commandProcessor.ProcessCommand( deleteUnfixedSegmentsCommand );

			commandProcessor.ProcessAction( () => {
				GridPolygonGroup.InvalidateInfills();
				GridPolygonGroup.CalculateInfills();
			} );

			if( resourceSnapshot != null ) {
				commandProcessor.ProcessAction( () => {
					resourceSnapshot.RestoreResourcesInto(
										GridPolygonGroup,
										false );
				} );
			}

			// Keeping the old CurvingData lets undo put it back; Pos3D and Pos2D use whichever one
			// is current.
			var prevCurvingData = _curvingData;
			var newCurvingData = new CurvingData( GridPolygonGroup );

			commandProcessor.ProcessAction( () => {
				_curvingData = newCurvingData;
			}, () => {
				_curvingData = prevCurvingData;
			} );

			// Wireframe changes are recorded through the same processor until the pop at the end
			// of the method.
			Wireframe.PushCommandProcessor( commandProcessor );
			Wireframe.BeginOperation( WireframeObject );

			Wireframe.RemoveGroupLocalElements( WireframeObject );

			SimplePolygon2 contour = GridPolygon.ContourPolygon;
			List<IntervalSeparator> allSeparators = _curvingData.GetInnerSeparators();
			List<WireframeEdge> innerEdges = new List<WireframeEdge>();

			// Contour edges enter the graph flagged true, separator pieces false; the graph's
			// regions become the temporary faces.
			var graph = new SimplePlanarGraph( GridPolygonGroup.Apx );

			foreach( ContourSegment s in GridPolygon.ContourSegments ) {
				graph.FindOrAddEdge( s.Start, s.End, true );
				AddEdge( s );
			}

			foreach( IntervalSeparator sep in allSeparators ) {
				// Each separator line is clipped by the contour, so only its pieces inside the
				// polygon become edges.
				IEnumerable<LineSegment2> subs = contour.CutByContour( sep.Line );
				foreach( LineSegment2 sub in subs ) {
					graph.FindOrAddEdge( sub.Start, sub.End, false );
					WireframeEdge innerEdge = AddEdge( sub.Start, sub.End );
					innerEdges.Add( innerEdge );
				}
			}

			// GetIntervalForRegion must return one of these intervals as a key; any other value
			// makes the indexer throw.
			var coveringPlaneBuildingList = _curvingData.Intervals.ToDictionary( i => i, i => new List<WireframeFace>() );

			foreach( SimpleVertex2[] region in graph.FindRegions() ) {

				var v3Region = region.Select( v => Pos3D( v.Position ) ).ToList();
				// The face is built from every region vertex except the last one.
				v3Region.RemoveAt( v3Region.Count - 1 );
				WireframeFace face = Wireframe.AddFace( v3Region );
				face.Group = WireframeObject;

				CurvingInterval interval = _curvingData.GetIntervalForRegion( region );
				coveringPlaneBuildingList[interval].Add( face );
			}

			// Ending the operation and forcing a covering plane update gives each temporary face
			// the covering planes read below.
			Wireframe.EndOperation();
			WireframeObject.ForceUpdateCoveringPlanes();

			Wireframe.BeginOperation( WireframeObject );

			// Each interval takes the first covering plane of each of its faces; the faces are
			// then removed because they were only needed to obtain those planes.
			foreach( var pair in coveringPlaneBuildingList ) {
				CurvingInterval interval = pair.Key;
				IEnumerable<CoveringPlane> coveringPlanes =
									pair.Value.Select( f => f.CoveringPlanes.First() );
				interval.AssignCoveringPlanes( coveringPlanes );
				foreach( var face in pair.Value ) {
					Wireframe.RemoveFace( face );
				}
			}

			// Separator edges served only to split the contour into regions and are removed as
			// well.
			foreach( var innerEdge in innerEdges ) {
				Wireframe.RemoveEdge( innerEdge );
			}

			foreach( StraightSegment innerStraightSegment in GridPolygon.InnerStraightSegments ) {
				AddEdge( innerStraightSegment );
			}

			foreach( ArcSegment arcSegment in GridPolygon.ArcSegments ) {
				// The arc is placed in its covering plane's coordinate system, while its 2D
				// subdivision segments, lifted to 3D, give the segmented polyline.
				Arc arcIn3D = _curvingData.GetArcInCoveringPlaneCoordsys( arcSegment.Arc );
				IEnumerable<LineSegment3> segments =
					arcSegment.SubdivisionSegments.Select( s =>
						new LineSegment3( Pos3D( s.Start ), Pos3D( s.End ) ) );
				Wireframe.AddSegmentedArc( arcIn3D, segments );
			}

			foreach( GridPolygonInfill infill in GridPolygon.Infills ) {
				// Infill corners are matched to existing wireframe vertices by mapping each 2D
				// position to 3D.
				List<WireframeVertex> polygon = RenviRenGridPolygonGroup.GetInfillVertices(
					infill,
					FindVertex );

				WireframeFace newInfill = Wireframe.AddFace( polygon );
				newInfill.Group = WireframeObject;
				if( infill.WireframeResourceCollection != null ) {
					newInfill.ResourceCollection = infill.WireframeResourceCollection.Clone();
				}
			}

			foreach( NetNode nn in GridPolygon.NetNodes ) {
				Vect3 pos3d = Pos3D( nn.Position );
				WireframeVertex wireframeNode = Wireframe.FindVertex( pos3d,
									WireframeObject );
				// Net nodes with no matching wireframe vertex, or no resources, are skipped.
				if( wireframeNode != null && nn.WireframeResourceCollection != null ) {
					wireframeNode.ResourceCollection =
										nn.WireframeResourceCollection.Clone();
				}
			}

			Wireframe.EndOperation();

			WireframeObject.ForceUpdateCoveringPlanes();

			// Throws if any covering plane ended up belonging to no curving interval.
			CheckCoveringPlaneConsistency();

			Wireframe.PopCommandProcessor();
		}

		private void CheckCoveringPlaneConsistency() {
			foreach( CoveringPlane cp in WireframeObject.CoveringPlanes ) {
				var isContained =
					_curvingData.Intervals.Any( i => i.Belongs2CP( cp ) );
				if( !isContained ) {
					throw new Exception( "CoveringPlane lost!" );
				}
			}
		}

		private void AddEdges( IList<Vect3> vertexList ) {
			// Joins consecutive points into an open polyline: n points give n-1 edges, and fewer
			// than two give none.
			for( var vIndex = 0; vIndex < vertexList.Count - 1; vIndex++ ) {
				AddEdge( vertexList[vIndex], vertexList[vIndex + 1] );
			}
		}

		private IEnumerable<WireframeEdge> StraightEdges {
			// Edges with no arc are the straight ones.
			get { return WireframeObject.Edges.Where( ee => ee.Arc == null ); }
		}

		/// <summary>
		/// Builds a new group from the stored 2D contour; only the group swap and the import step
		/// go through the processor, while the edges are added by executing commands directly.
		/// </summary>
		public void Create2DFrom3D( ICommandProcessor commandProcessor ) {
			RenviRenCurvedGpGroup prevGpGroup = GridPolygonGroup;
			var gpGroup = new RenviRenCurvedGpGroup( TemplateDefinition.GridObjectFactory );
			GridPolygon gp = gpGroup.AddGridPolygon( _curvingData.Contour2D );
			commandProcessor.ProcessAction( () => { GridPolygonGroup = gpGroup; },
									() => { GridPolygonGroup = prevGpGroup; }   );

			AddEdges( gpGroup, gp );
			commandProcessor.ProcessAction( ImportResourcesAndAngleData );
		}

		private void ImportResourcesAndAngleData() {
			foreach( WireframeEdge e in StraightEdges ) {
				Vect2 start = Pos2D( e.StartVertex );
				Vect2 end = Pos2D( e.EndVertex );
				var segment = new LineSegment2( start, end );
				StraightSegment ss = GridPolygon.FindStraightSegment( segment );
				if( ss != null ) {
					ss.WireframeResourceCollection = e.ResourceCollection.Clone();
				}
			}

			// Each separator's handle gets the supplement of the separator angle; for example, a
			// separator angle of 2π/3 gives a handle angle of π/3.
			foreach( IntervalSeparator innerSeparator in _curvingData.Separators ) {
				var handle = (RenviRenCurvedNetComponentHandle)GridPolygonGroup.GetHandle(
					_curvingData.NetComponentsOrientation, innerSeparator.Position );
				handle.Angle = Math.PI - innerSeparator.Angle;
			}

			// Handles stay angle-changeable only while some angle in that orientation differs from
			// 180 degrees.
			if( !GridPolygonGroup.AllAngles180For( _curvingData.NetComponentsOrientation ) ) {
				GridPolygonGroup.AngleChangeableNetComponentHandles =
									_curvingData.NetComponentsOrientation;
			} else {
				GridPolygonGroup.AngleChangeableNetComponentHandles = null;
			}

			// Existing infills are cleared first, so the per-plane import below does not stack on
			// old ones.
			GridPolygon.ClearInfills();
			foreach( CoveringPlane cp in WireframeObject.CoveringPlanes ) {
				RenviRenGridPolygonGroup.ImportInfills( GridPolygon, cp,
													FindNetNode );
			}

			// Resources go back to a net node only when the 2D position of a vertex finds one.
			foreach( WireframeVertex v in WireframeObject.Verts ) {
				Vect2 pos2d = Pos2D( v );
				NetNode netNode = GridPolygon.FindNetNode( pos2d );
				if( netNode != null && v.ResourceCollection != null ) {
					netNode.WireframeResourceCollection = v.ResourceCollection.Clone();
				}
			}

			GridPolygonGroup.UpdateDrawingElements( GMEntities.Inside );
		}
		private void AddEdges( RenviRenCurvedGpGroup gpGroup, GridPolygon gp ) {
			var allSegments = new List<LineSegment2>();
			foreach( WireframeEdge e in StraightEdges ) {
				Vect2 start = Pos2D( e.StartVertex );
				Vect2 end = Pos2D( e.EndVertex );
				allSegments.Add( new LineSegment2( start, end ) );
			}

			new GAddStraightSegmentGroupCommand( gpGroup, -1, allSegments ).Execute();


			var gmArcs = new List<Arc>();
			// Arcs are gathered from every covering plane and converted to grid manager
			// coordinates before being added to the polygon in one action.
			foreach( CoveringPlane cp in WireframeObject.CoveringPlanes ) {
				IEnumerable<Arc> arcs =
					cp.Arcs.Select( wfArc => _curvingData.GetArcInGridManagerCoordsys(
											wfArc ) );
				gmArcs.AddRange( arcs );
			}
			new AddArcSegmentGroupAction( gp, gmArcs ).Execute();
		}

		protected override void AfterFullDeserializationImpl(
							DeserializationContext deserializationContext ) {
			base.AfterFullDeserializationImpl( deserializationContext );

			// The 2D group is rebuilt from the deserialized wireframe through a
			// SimpleCommandProcessor.
			Create2DFrom3D( new SimpleCommandProcessor() );

		}
		/// <summary>
		/// The 2D position is mapped to 3D and then looked up among this template's wireframe
		/// vertices.
		/// </summary>
		private WireframeVertex FindVertex( Vect2 pos2d ) {
			Vect3 pos3D = _curvingData.Pos3D( pos2d );
			return Wireframe.FindVertex( pos3D, WireframeObject );
		}
		private WireframeVertex FindVertex(  IVertex2 v ) {
			return FindVertex( v.Position );
		}

		private Vect3 Pos3D( Vect2 pos2d ) {
			return _curvingData.Pos3D( pos2d );
		}
		private Vect2 Pos2D( WireframeVertex v ) {
			return _curvingData.Pos2D( v );
		}

		public NetNode FindNetNode( WireframeVertex v ) {
			Vect2 pos2d = Pos2D( v );
			return GridPolygon.FindNetNode( pos2d );
		}
	}
}
