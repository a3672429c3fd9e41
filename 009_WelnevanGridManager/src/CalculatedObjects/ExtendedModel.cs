/*
 * Derives chains, profile view data, axis groupings and dimension collections from a
 * GridPolygonGroup for dimensioning. Calculate runs three steps in order: it builds segment chains
 * per polygon and sets their contour side and dimension data, then builds per-segment view data,
 * the corner box and the horizontal and vertical axis groupings, and finally creates the dimension
 * collections that were requested. GetGaps later reads either the groupings' corner gaps or the
 * chain sections' gaps for a net component handle. Destroy tears the derived objects down, and
 * Duplicate copies the state through a DuplicationContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Algorithms;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.ProductModeling;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.ViewManagement;

using static Welnevan.GridManager.GMUtils;
using static Welnevan.Math.LinearAlgebra.Axis;
using static Welnevan.Math.Geometry.Orientation;


namespace Welnevan.GridManager.CalculatedObjects
{
  public class ExtendedModel : IDuplicatable
  {
    #region properties
    public GridPolygonGroup GpGroup { get; private set; }
    public AABB2 CornerBB { get; private set; }

    public IEnumerable<SegmentChain> Chains => _chains;

    /// <summary>
    /// Filled in CreateSegmentChains and emptied again only by Destroy.
    /// </summary>
    List<SegmentChain> _chains = new List<SegmentChain>();
    /// <summary>
    /// Holds an entry for every segment of the group, including those whose view data is not valid.
    /// </summary>
    Dictionary<Segment, SegmentProfileViewData> _segmentViewData = new Dictionary<Segment, SegmentProfileViewData>();
    /// <summary>
    /// Horizontal groupings are built over the X axis and vertical ones over Y;
    /// CreateSegmentViewDataAndAxisGrouping replaces both lists.
    /// </summary>
    List<AxisGrouping> _horizontalGroupings = new List<AxisGrouping>();
    List<AxisGrouping> _verticalGroupings = new List<AxisGrouping>();


    #endregion

    #region constructors
    /// <summary>
    /// Used only by Duplicate, which sets every field through the object initializer.
    /// </summary>
    ExtendedModel() { }

    public ExtendedModel(GridPolygonGroup gpg)
    {
      GpGroup = gpg;
    }
    #endregion

    #region methodes
    /// <summary>
    /// Each collection stays null unless its target is listed in GpGroup.Dimensions2Calculate when
    /// CreateDimensions runs.
    /// </summary>
    public NCBoundXDimensionCollection Dimensions2CenterLines { get; private set; }
    public NCBoundXDimensionCollection Dimensions2Profiles { get; private set; }
    public NCBoundXDimensionCollection Dimensions2Infills { get; private set; }

    public SegmentProfileViewData GetSegmentViewData(Segment segment)
    {
      SegmentProfileViewData svd = null;
      // TryGetValue leaves svd null for an unknown segment, so callers get null rather than an
      // exception.
      _segmentViewData.TryGetValue(segment, out svd);
      return svd;
    }

    /// <summary>
    /// Bemerkung: es wird verlangt das Positionen nach START und ENDE sind durch den Aufrufenden ermittelt werden.
    /// </summary>
    public NCBoundXDimension FindDimension(Orientation orientation
      , double startNcPos, double endNcPos
      , XDimensionTargets target
      )
    {
      // Start and end positions are compared within the group's tolerance. The collection for the
      // target must have been created, and First throws when no dimension matches.
      var apx = GpGroup.Apx;
      Predicate<NCBoundXDimension> selector = dim =>
      {
        if (dim.Orientation != orientation) return false;

        if (!apx.Equals(dim.Start.Position, startNcPos)) return false;
        if (!apx.Equals(dim.End.Position, endNcPos)) return false;
        return true;
      };

      switch (target)
      {
        case XDimensionTargets.CenterLines:
          return Dimensions2CenterLines.First(dim => selector(dim));
        case XDimensionTargets.Profiles:
          return Dimensions2Profiles.First(dim => selector(dim));
        case XDimensionTargets.Infills:
          return Dimensions2Infills.First(dim => selector(dim));
      }
      // Reached only for a target value other than the three handled ones.
      throw new NotImplementedException();
    }


    public NCBoundXDimension FindDimension(Orientation orientation, int positionId
      , XDimensionTargets target
      )
    {
      // Unlike the overload above, this one matches the position id exactly, with no tolerance.
      Predicate<NCBoundXDimension> selector = dim =>
      {
        if (dim.Orientation != orientation) return false;

        if (dim.PositionId != positionId) return false;

        return true;
      };

      switch (target)
      {
        case XDimensionTargets.CenterLines:
          return Dimensions2CenterLines.First(dim => selector(dim));
        case XDimensionTargets.Profiles:
          return Dimensions2Profiles.First(dim => selector(dim));
        case XDimensionTargets.Infills:
          return Dimensions2Infills.First(dim => selector(dim));
      }
      throw new NotImplementedException();

    }

    

    /// <summary>
    /// Chains get their contour side and dimension data first, view data and groupings follow, and
    /// the dimension collections are created last.
    /// </summary>
    public void Calculate()
    {
      // Add Object and calculate Segment Chains and Dimensions.
      CreateSegmentChains();
      CreateSegmentViewDataAndAxisGrouping();
      CreateDimensions();
    }

    public AxisGrouping FindAxisGrouping(GridPolygon gp, Orientation orientation)
    {
      // Returns the first grouping whose polygons contain gp, or null when none does.
      return (orientation == Horizontal ? _horizontalGroupings : _verticalGroupings)
        .FirstOrDefault(g => g.Contains(gp));
    }


    void CreateSegmentViewDataAndAxisGrouping()
    {
      var allContourPoints = new List<Vect2>();
      foreach (Segment segment in GpGroup.GetObjects(GMEntities.Segments, -1, true))
      {
        var svd = new SegmentProfileViewData(segment);
        _segmentViewData[segment] = svd;
        // Invalid view data is still stored but adds no points to the corner box.
        if (svd.IsValid)
        {
          allContourPoints.AddRange(svd.Contour);
        }
      }
      CornerBB = new AABB2(allContourPoints);

      _horizontalGroupings = CreateGroupings(X);
      _verticalGroupings = CreateGroupings(Y);

    }

    List<AxisGrouping> CreateGroupings(Axis axis)
    {
      var apx = GpGroup.Apx;
      // Overlapping bounding-box intervals of the active polygons are merged, and each merged
      // interval becomes one grouping. For example, X intervals [0,2], [1,3] and [5,6] give [0,3]
      // and [5,6], so the first grouping holds the first two polygons.
      var unionIvs = Interval.Union(GpGroup.ActiveGridPolygons
          .Select(gp => gp.BoundingBox.IntervalOnAxis(axis)).ToList());

      var result = new List<AxisGrouping>();
      foreach (var ivl in unionIvs)
      {
        var gps = GpGroup.ActiveGridPolygons.Where(gp =>
        {
          var gpIvl = gp.BoundingBox.IntervalOnAxis(axis);
          // A polygon joins the grouping if its interval meets the merged interval within
          // tolerance.
          return !Interval.Intersect(gpIvl, ivl, ref apx).IsEmpty();
        });
        var axGrp = new AxisGrouping(axis, ivl, gps);
        // The grouping gets this model to work out its corner interval.
        axGrp.CalculateCornerInterval(this);
        result.Add(axGrp);
      }

      return result;
    }

    void CreateSegmentChains()
    {
      var finder = new EdgeChainFinder2D<NetNode, Segment>(GpGroup.Apx);
      foreach (GridPolygon gp in GpGroup)
      {
        var scs = finder.Find(gp).Select(CreateChain).ToArray();
        _chains.AddRange(scs);
      }

      // In the second pass, each contour line of each polygon is mapped to its chain through the
      // net nodes at its ends. It throws if either end has no net node at that position.
      foreach (GridPolygon gp in GpGroup)
      {
        foreach (LineSegment2 ls in gp.ContourPolygon.ContourLines)
        {
          NetNode nn1 = gp.FindNetNode(ls.Start);
          NetNode nn2 = gp.FindNetNode(ls.End);
          if (nn1 == null || nn2 == null)
            throw new System.Exception("ExtendedModel.CreateSegmentChains(): NetNode not found on requested position!");
          SegmentChain sc = GetChainOfNodes(nn1, nn2);


          // The contour line's direction tells the chain which side is inside the polygon.
          sc.SetContourInsideOutsideInfo(ls.DirectionVector);
        }
      }

      // Dimension data is created only after all chains carry their contour side.
      foreach (SegmentChain sc in Chains)
        sc.CreateDimensionData();
    }



    void CreateDimensions()
    {
      var dims2Calc = GpGroup.Dimensions2Calculate;
      if (dims2Calc.HasAny(XDimensionTargets.CenterLines))
        Dimensions2CenterLines = new NCBoundXDimensionCollection(XDimensionTargets.CenterLines, GpGroup.ActiveGridPolygons);

      if (dims2Calc.HasAny(XDimensionTargets.Profiles))
        Dimensions2Profiles = new NCBoundXDimensionCollection(XDimensionTargets.Profiles, GpGroup.ActiveGridPolygons);

      if (dims2Calc.HasAny(XDimensionTargets.Infills))
        Dimensions2Infills = new NCBoundXDimensionCollection(XDimensionTargets.Infills, GpGroup.ActiveGridPolygons);
    }


    /// <summary>
    /// Removes the chains and dimension collections and clears the lists, while the view data and
    /// CornerBB are left in place.
    /// </summary>
    public void Destroy()
    {
      foreach (var ch in _chains)
        ch.Remove();

      Dimensions2CenterLines?.Remove();
      Dimensions2Profiles?.Remove();
      Dimensions2Infills?.Remove();

      Dimensions2CenterLines = null;
      Dimensions2Profiles = null;
      Dimensions2Infills = null;

      _chains.Clear();
      _horizontalGroupings.Clear();
      _verticalGroupings.Clear();
    }



    #region helper
    private SegmentChain CreateChain(EdgeChainFinder2D<NetNode, Segment>.EdgeChain sg)
    {
      return new SegmentChain(sg.Curve, sg.Vertices, sg.Edges);
    }


    public SegmentChain GetChainOfNodes(NetNode nn1, NetNode nn2)
    {
      // ACHTUNG - zwei exist nach längerem star
      IList<NetNode> ctb = nn1.GetContinousStar(GetEdgeGeometry).First(s => s.Contains(nn2));
      return ((Segment)nn1.EdgeTowards(ctb[0])).Chain;
    }


    public SegmentChain TryGetChainOfNodes(NetNode nn1, NetNode nn2)
    {
      // Same lookup as GetChainOfNodes, but it returns null when no group contains nn2.
      IList<NetNode> ctb = nn1.GetContinousStar(GetEdgeGeometry).FirstOrDefault(s => s.Contains(nn2));
      if (ctb != null && ctb.Any())
        return ((Segment)nn1.EdgeTowards(ctb[0])).Chain;
      return null;
    }

    /// <summary>
    /// Every edge is cast to Segment, so the star must consist of segments.
    /// </summary>
    static ICurve2 GetEdgeGeometry(IEdge2 edge) => ((Segment)edge).RepresentingGeometric.UnboundedCurve;

    static double Abs(double x) => System.Math.Abs(x);

    /// <summary>
    /// Uses the first active net component and the grouping of the opposite orientation. A handle
    /// at the grouping's minimum takes StartCornerGap as the left gap, and one at its maximum takes
    /// EndCornerGap as the right gap.
    /// </summary>
    bool OverrideContourGaps(NetComponentHandle nch, ref double leftGap, ref double rightGap)
    {
      // hier muss an allen NetComponents gearbeitet werden.
      NetComponent nc = nch.AttachedNetComponents
        .FirstOrDefault(n => n.IsActiveGridPolygonObject);

      if (nc == null) return false;
      AxisGrouping axGrp = FindAxisGrouping(nc.OwnerPolygon, BaseMath.OppositeOrientation(nch.Orientation));
      if (axGrp == null)
      {
        FindAxisGrouping(nch.AttachedNetComponents.First().OwnerPolygon, BaseMath.OppositeOrientation(nch.Orientation));
        return false;
      }
      var apx = GpGroup.Apx;
      Interval nchIvl = axGrp.Interval;
      if (apx.Equals(nch.Position, nchIvl.Min))
        leftGap = axGrp.StartCornerGap;
      else if (apx.Equals(nch.Position, nchIvl.Max))
        rightGap = axGrp.EndCornerGap;

      // Example: a horizontal handle at the minimum with StartCornerGap 5 and zero gaps on entry
      // ends with left 0 and right 5 after the swap, and returns true.
      if (leftGap != 0 || rightGap != 0)
      {
        if (nch.Orientation == Horizontal) // WIRD GEDREHT
          BaseMath.Swap(ref leftGap, ref rightGap);
        return true;
      }
      return false;
    }


    public void GetGaps(NetComponentHandle nch, XDimensionTargets target, IEnumerable<GridPolygon> gridPolygons,
      out double leftGap, out double rightGap)
    {
      // Both gaps stay zero when none of the given polygons owns a component of the handle.
      var segment = FindRepresentingSegmentOnNetComponentHandle(nch, gridPolygons);

      leftGap = 0;
      rightGap = 0;
      if (segment == null) return;

      // Override ?
      if (ViewManager.GetViewManager(GpGroup) != null)
      {
        // Corner gaps from the groupings are used only when a view manager exists, its
        // configuration lists the target and the override finds a nonzero gap.
        if (ViewManager.GetViewManager(GpGroup).Configuration.Dim2CornerTargets.HasAny(target)
          && OverrideContourGaps(nch, ref leftGap, ref rightGap)
          || segment == null
          ) return;
      }

      // Assignment is crossed: the left chain section gives the negated right gap and the right
      // section gives the left gap.
      rightGap = -segment.LeftChainSection.GetDimensionGap(target, nch.Orientation);
      leftGap = -segment.RightChainSection.GetDimensionGap(target, nch.Orientation);
    }

    static StraightSegment FindRepresentingSegmentOnNetComponentHandle(NetComponentHandle nch, IEnumerable<GridPolygon> gridPolygons)
    {
      // danach segment mit nodes finden die im gp sind, von denen können dann die dims genommen werden.
      foreach (NetComponent nc in nch.AttachedNetComponents)
        if (gridPolygons.Contains(nc.OwnerPolygon))
          return nc.ParallelStraightSegments.FirstOrDefault();
      return null;
    }
    #endregion
    #endregion
    #region interface implementations
    /// <summary>
    /// CornerBB is assigned as it stands, while every other member goes through the context.
    /// </summary>
    public object Duplicate(DuplicationContext ctx)
    {
      return new ExtendedModel()
      {
        _chains = ctx.Duplicate(_chains),
        _horizontalGroupings = ctx.Duplicate(_horizontalGroupings),
        _verticalGroupings = ctx.Duplicate(_verticalGroupings),
        _segmentViewData = ctx.Duplicate(_segmentViewData),
        CornerBB = CornerBB,
        Dimensions2CenterLines = ctx.Duplicate(Dimensions2CenterLines),
        Dimensions2Infills = ctx.Duplicate(Dimensions2Infills),
        Dimensions2Profiles = ctx.Duplicate(Dimensions2Profiles),
        GpGroup = ctx.Duplicate(GpGroup)
      };
    }
    #endregion
  }
}
