/*
 * Defines parameter holders for net component handles, dimensions and bay handles, plus a
 * configurator that builds grid objects. Each public Create method calls a protected virtual
 * factory method and then PostConstruct on its result, casting it back with as. Subclasses
 * override only the factory methods to return derived types, while the post-construction step
 * stays in one place. The handle factories take their graphic parameters from the optional
 * ViewConfiguratorFactory and pass null when none is set. Virtual properties supply product
 * defaults, and two helpers look up half-profile dimensions and decide whether a straight segment
 * should be flipped.
 */
using System.Collections.Generic;

using VisualDrawing;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.GridObjects.Subdivision;
using Welnevan.Math.Geometry;
using Welnevan.Math.Topology;
using Welnevan.Math;

namespace Welnevan.GridManager.Configuration
{
	/// <summary>
	/// Settings for net component handles. When not given, the placements default to LeftOrBottom
	/// for vertical handles and RightOrTop for horizontal handles, and the line is hidden.
	/// </summary>
	public class GraphicNCHandleParameters
	{
		public double				HandleDistance;
		public double				HandleLineLength;
		public double				HandleCircleRadius;
		public BoxPlacementType		VerticalNCHPlacement;
		public BoxPlacementType		HorizontalNCHPlacement;
		public bool					ShowLine;


		public GraphicNCHandleParameters(double handleDistance, double handleLineLength,
			double handleCircleRadius,
			BoxPlacementType verticalPlacement = BoxPlacementType.LeftOrBottom,
			BoxPlacementType horizontalPlacement = BoxPlacementType.RightOrTop, bool showLine = false)
		{
			this.HandleDistance = handleDistance;
			HandleLineLength = handleLineLength;
			HandleCircleRadius = handleCircleRadius;
			this.VerticalNCHPlacement = verticalPlacement;
			this.HorizontalNCHPlacement = horizontalPlacement;
			this.ShowLine = showLine;
		}
	}

	/// <summary>
	/// Plain holder for dimension appearance; the values are stored without any checks.
	/// </summary>
	public class GraphicDimensionParameters
	{
		public double		DistanceFromBox;
		public double		HangOut;
		public double		EdgeHangOut;
		public double		TextScale;
		public double		DimensionMultiplier;
		public string		DimensionFormat;
		public double		IgnoreTextShorterThan;

		public GraphicDimensionParameters(double distanceFromBox, double hangOut, double edgeHangOut,
			double textScale, double dimensionMultiplier, string dimensionFormat, double ignoreTextBelowDistance)
		{
			this.DistanceFromBox = distanceFromBox;
			this.HangOut = hangOut;
			this.EdgeHangOut = edgeHangOut;
			this.TextScale = textScale;
			this.DimensionMultiplier = dimensionMultiplier;
			this.DimensionFormat = dimensionFormat;
			// The constructor argument ignoreTextBelowDistance ends up in IgnoreTextShorterThan.
			this.IgnoreTextShorterThan = ignoreTextBelowDistance;
		}
	}

	/// <summary>
	/// Bay handle geometry; it implements IDuplicatable so that copies can be made through the
	/// product modeling duplication mechanism.
	/// </summary>
	public class GraphicBayHandleParameters :
		Welnevan.ProductModeling.IDuplicatable
	{
		public double		HandleDistance;

		public double		TriangleBaseLength;

		public double		TriangleHeight;

		public GraphicBayHandleParameters(double handleDistance, double triangleBaseLength, double triangleHeight)
		{
			this.HandleDistance			= handleDistance;
			this.TriangleBaseLength		=	triangleBaseLength;
			this.TriangleHeight			=	triangleHeight;
		}


		#region IDuplicatable Members

		/// <summary>
		/// Returns a new instance with the same three values; the context is not read because the
		/// object holds only doubles.
		/// </summary>
		public object Duplicate(Welnevan.ProductModeling.DuplicationContext ctx)
		{
			return new GraphicBayHandleParameters(HandleDistance, TriangleBaseLength, TriangleHeight);
		}

		#endregion
	}

	public class GridObjectConfigurator
	{
		public ViewConfiguratorFactory	ViewConfigurator
		{
			get;
		}

		/// <summary>
		/// Without a view configurator, BayHandle and NetComponentHandle receive null graphic
		/// parameters.
		/// </summary>
		public GridObjectConfigurator() :

			this(null)
		{
			
		}

		public GridObjectConfigurator(ViewConfiguratorFactory pViewConfigurator)
		{
			ViewConfigurator	=	pViewConfigurator;
		}

		/// <summary>
		/// PostConstruct runs on whatever the virtual factory method returns, so overriding types
		/// also get it; the as cast restores the concrete type.
		/// </summary>
		public StraightSegment CreateStraightSegment(
			GridPolygon pOwnerPolygon, 
			NetNode pStartNetNode, 
			NetNode pEndNetNode)
		{
			return ImplCreateStraightSegment(pOwnerPolygon, pStartNetNode, pEndNetNode).PostConstruct() as StraightSegment;
		}

		public ContourSegment CreateContourSegment(
			GridPolygon pOwnerPolygon, 
			NetNode pStartNetNode, 
			NetNode pEndNetNode)
		{
			return ImplCreateContourSegment(pOwnerPolygon, pStartNetNode, pEndNetNode).PostConstruct() as ContourSegment;
		}

		public ArcSegment CreateArcSegment(
			GridPolygon pOwnerPolygon, 
			NetNode pStartNetNode, 
			NetNode pEndNetNode,
			Arc pArc)
		{
			return ImplCreateArcSegment(pOwnerPolygon, pStartNetNode, pEndNetNode, pArc).PostConstruct() as ArcSegment;
		}

		public ExternConnection CreateExternConnection(GridPolygon pOwnerPolygon, Vect2 pPosition)
		{
			return ImplCreateExternConnection(pOwnerPolygon, pPosition).PostConstruct() as ExternConnection;	
		}

		public NetComponent CreateNetComponent(
			GridPolygon pOwnerPolygon, 
			Orientation pOrientation, 
			double pPosition)
		{
			return ImplCreateNetComponent(pOwnerPolygon, pOrientation, pPosition).PostConstruct() as NetComponent;	
		}

		public NetComponentHandle CreateNetComponentHandle(GridPolygonGroup pGpGroup, 
			Orientation pOrientation, double pPosition, bool pTemporal)
		{
			return ImpCreateNetComponentHandle(pGpGroup, pOrientation, pPosition).PostConstruct() as NetComponentHandle;
		}

		public NetNode CreateNetNode(GridPolygon pOwnerPolygon, NetComponent pHorizontalNc, NetComponent pVerticalNc)
		{
			return ImplCreateNetNode(pOwnerPolygon, pHorizontalNc, pVerticalNc).PostConstruct() as NetNode;	
		}

		public ArcSubdivisionNode CreateArcSubdivisionNode(ArcSegment pOwnerArcSegment, Vect2 pPosition)
		{
			return ImplCreateArcSubdivisionNode(pOwnerArcSegment, pPosition).PostConstruct() as ArcSubdivisionNode;	
		}

		public ArcSubdivisionSegment CreateArcSubdivisionSegment(
			ArcSegment pOwnerArcSegment, 
			IVertex2 pStartNode, 
			IVertex2 pEndNode)
		{
			return ImplCreateArcSubdivisionSegment(pOwnerArcSegment, pStartNode, pEndNode).PostConstruct() as ArcSubdivisionSegment;
		}

		public PolygonShape CreatePolygonShape(GridPolygon pGridPolygon)
		{
			return ImplCreatePolygonShape(pGridPolygon).PostConstruct() as PolygonShape;
		}

		public OverallDimension CreateOverallDimension(GridPolygonGroup pGroup, Orientation pOrientation)
		{
			return ImplCreateOverallDimension(pGroup, pOrientation).PostConstruct() as OverallDimension;
		}

		public DetailedDimension CreateDetailedDimension(GridPolygonGroup pOwnerGroup, Orientation pOrientation)
		{
			return ImplCreateDetailedDimension(pOwnerGroup, pOrientation).PostConstruct() as DetailedDimension;
		}

		public GridPolygonInfill CreateInfill(GridPolygon pOwnerPolygon, IEnumerable<IVertex2> pContourNodes)
		{
			return ImplCreateInfill(pOwnerPolygon, pContourNodes).PostConstruct() as GridPolygonInfill;
		}

		public BayHandle CreateBayHandle(
			GridPolygonGroup pOwnerGroup,
			Orientation pOrientation,
			int pIndex,
			double pBayStart,
			double pBayEnd)
		{
			return ImplCreateBayHandle(pOwnerGroup, pOrientation, pIndex, pBayStart, pBayEnd).PostConstruct() as BayHandle;
		}

		
		/// <summary>
		/// Base implementation; the triangle sizes and distance come from the view configurator's
		/// GraphicBayHandleParameters, or null if there is no view configurator.
		/// </summary>
		protected virtual BayHandle ImplCreateBayHandle(
				GridPolygonGroup pOwnerGroup, 
				Orientation pOrientation, 
				int pIndex, 
				double pBayStart, 
				double pBayEnd)
		{
			return new BayHandle(pOwnerGroup, pOrientation, pIndex, pBayStart, pBayEnd, ViewConfigurator != null ? ViewConfigurator.GraphicBayHandleParameters : null);
		}

		protected virtual GridPolygonInfill ImplCreateInfill(GridPolygon pOwnerPolygon, IEnumerable<IVertex2> pContourNodes)
		{
			return new GridPolygonInfill(pOwnerPolygon, pContourNodes);
		}

		protected virtual DetailedDimension ImplCreateDetailedDimension(GridPolygonGroup pOwnerGroup, Orientation pOrientation)
		{
			return new DetailedDimension(pOwnerGroup, pOrientation);
		}


		protected virtual OverallDimension ImplCreateOverallDimension(GridPolygonGroup pGroup, Orientation pOrientation)
		{
			return new OverallDimension(pGroup, pOrientation);
		}

		

		protected virtual PolygonShape ImplCreatePolygonShape(GridPolygon pGridPolygon)
		{
			return new PolygonShape(pGridPolygon);
		}

		protected virtual ArcSubdivisionSegment ImplCreateArcSubdivisionSegment(
			ArcSegment pOwnerArcSegment, 
			IVertex2 pStartNode, 
			IVertex2 pEndNode)
		{
			return new ArcSubdivisionSegment(pOwnerArcSegment, pStartNode, pEndNode);	
		}

		protected virtual ArcSubdivisionNode ImplCreateArcSubdivisionNode(ArcSegment pOwnerArcSegment, Vect2 pPosition)
		{
			return new ArcSubdivisionNode(pOwnerArcSegment, pPosition);
		}

		protected virtual NetNode ImplCreateNetNode(GridPolygon pOwnerPolygon, NetComponent pHorizontalNc, NetComponent pVerticalNc)
		{
			return new NetNode(pOwnerPolygon, pHorizontalNc, pVerticalNc);
		}

		protected virtual NetComponentHandle ImpCreateNetComponentHandle(GridPolygonGroup pGpGroup, 
			Orientation pOrientation, double pPosition)
		{
			// Handle geometry comes from the view configurator's GraphicNCHandleParameters, or
			// null if there is no view configurator.
			return new NetComponentHandle(pGpGroup, pOrientation, pPosition, ViewConfigurator != null ? ViewConfigurator.GraphicNCHandleParameters : null);
		}

		protected virtual NetComponent ImplCreateNetComponent(GridPolygon pOwnerPolygon, Orientation pOrientation, double pPosition)
		{
			return new NetComponent(pOwnerPolygon, pOrientation, pPosition);
		}

		protected virtual ExternConnection ImplCreateExternConnection(GridPolygon pOwnerPolygon, Vect2 pPosition)
		{
			return new ExternConnection(pOwnerPolygon, pPosition);
		}

		protected virtual ArcSegment ImplCreateArcSegment(GridPolygon pOwnerPolygon, 
			NetNode pStartNetNode, 
			NetNode pEndNetNode,
			Arc pArc)
		{
			return new ArcSegment(pOwnerPolygon, pStartNetNode, pEndNetNode, pArc);
		}

		protected virtual StraightSegment ImplCreateStraightSegment(GridPolygon pOwnerPolygon, 
			NetNode pStartNetNode, 
			NetNode pEndNetNode)
		{
			return new StraightSegment(pOwnerPolygon, pStartNetNode, pEndNetNode);
		}

		

		protected virtual ContourSegment ImplCreateContourSegment(GridPolygon pOwnerPolygon, 
			NetNode pStartNetNode, 
			NetNode pEndNetNode)
		{
			return new ContourSegment(pOwnerPolygon, pStartNetNode, pEndNetNode);
		}


		/// <summary>
		/// Default: fixed net component handles are off; subclasses override this to enable them.
		/// </summary>
		public virtual bool EnableFixedNetComponentHandles
		{
			get
			{
				return false;
			}
		}

		public virtual GMEntities EnabledExtensionEntities
		{
			get
			{
				// Flags combined with bitwise OR: extern connection positions and bay handles in
				// both orientations.
				return GMEntities.VerticalXCPositions |
						GMEntities.HorizontalXCPositions |
						GMEntities.HorizontalBayHandles|
						GMEntities.VerticalBayHandles;
			}
		}

		public virtual double MinimalArcSubdivisionSegmentLength
		{
			get
			{
				// Default minimum length for arc subdivision segments.
				return 10;
			}
		}

		public virtual double GridTolerance
		{
			get
			{
				// Default grid tolerance of 1e-5, overridable per subclass.
				return 1e-5;
			}
		}

		public virtual bool IsModelProfiled	
		{
			get
			{
				return false;
			}
		}

		public virtual CalculatedObjects.HalfprofileDimensions GetHalfprofileDimensions(Segment segment, Side side)
		{
			// The valid wireframe resource is used only if it implements IProfileResource; a
			// resource of another type, or none, falls through to an empty default
			// HalfprofileDimensions.
			var resource	=	segment.WireframeResourceCollection.ValidResource as CalculatedObjects.IProfileResource;
			if (resource != null)
				return resource.GetHalfprofileDimensions(segment, side);

			return new CalculatedObjects.HalfprofileDimensions();
		}

		public virtual bool NeedFlipSegment(Segment segment)
		{
			// Only straight segments can need a flip; arcs and all other segment types return
			// false.
			var xSegment = segment as StraightSegment;
			if (xSegment != null)
			{
				// The direction is transformed into a frame where the polygon's up direction is
				// the y axis, so the test does not depend on how the polygon is rotated.
				var m = xSegment.OwnerPolygon.UpDir2YAxis;
				var dir = m.HomogeneTransform(TopologyUtils.Direction(segment));

				// A segment is flipped when it points down, or, when it is horizontal (y is zero
				// under the group's approximation), when it points left. For example (-1, 0) gives
				// true, (0.5, -2) gives true and (0, 3) gives false.
				if (segment.OwnerGroup.Apx.IsZero(dir.y))
				{
					return dir.x < 0;
				}
				else
					return dir.y < 0;
			}
			return false;
		}
	}
}
