/*
 * Models a straight grid edge between two net nodes, with its line rebuilt from the nodes' current
 * positions on every access so it follows node moves. It answers orientation and connectivity
 * questions and hands intersection tests to a shared utility, choosing the routine by the other
 * shape's type. It exposes its end nodes as vertices for both the geometric edge interface and the
 * graph edge interface. It can also build a transform that rotates the grid so this edge lies
 * along an axis, and can then shift every active polygon contour so its bounding box starts at the
 * origin.
 */
using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.ProductModeling;
using VisualDrawing.Elements;

namespace Welnevan.GridManager.GridObjects
{
  public class StraightSegment : Segment, IEdge2, IGraphEdge
  {
    protected VisualLine mSegmentVisualLine;


    #region Construction
    public StraightSegment() { }

    protected internal StraightSegment(GridPolygon pOwnerPolygon, NetNode pStartNetNode, NetNode pEndNetNode) : base(pOwnerPolygon, pStartNetNode, pEndNetNode)
    {
    }
    #endregion

    public override GMEntities EntityType
    {
      get { return GMEntities.InnerStraightSegments; }
    }

    public override IBoundedCurve2 RepresentingGeometric { get { return SegmentLine; } }

    /// <summary>
    /// Nothing is cached: each call builds a new LineSegment2 from the node positions, so callers
    /// that hold the result keep a snapshot.
    /// </summary>
    public LineSegment2 SegmentLine { get { return new LineSegment2(StartNetNode.Position, EndNetNode.Position); } }

    #region is
    public bool IsVertical { get { return Apx.IsVertical(this); } }

    public bool IsHorizontal { get { return Apx.IsHorizontal(this); } }

    public bool HasOrientation(Orientation pOrientation) { return Apx.HasOrientation(this, pOrientation); }

    /// <summary>
    /// True when either end node has exactly three inner straight segments and another of them is
    /// parallel to this one.
    /// </summary>
    public bool ViolatesRectanglesOnMoving { get { return IsViolentMove(StartNetNode) || IsViolentMove(EndNetNode); } }

    /// <summary>
    /// A count of 1 means this segment is the only one at that node, so one dangling end is enough
    /// to count as unconnected.
    /// </summary>
    public bool IsUnconnected { get { return StartNetNode.AllSegmentCount == 1 || EndNetNode.AllSegmentCount == 1; } }

    private bool IsViolentMove(NetNode pNn)
    {
      // Nodes with any other count, such as 2 or 4, are never checked. For example, at a
      // T-junction where this segment and a collinear neighbour run straight through, the
      // neighbour is parallel and the result is true.
      if(pNn.InnerStraightSegmentCount == 3)
      {
        foreach(StraightSegment ss in pNn.InnerStraightSegments)
          if((ss != this) && SegmentLine.IsParallelTo(ss.SegmentLine))
            return true;
      }
      return false;
    }
    #endregion
    #region Visuals
    public VisualLine SegmentVisualLine { get { return mSegmentVisualLine; } }
    #endregion

    #region intersection
    public Intersection Intersect(StraightSegment pOther) { return IntersectionUtil.Intersect(SegmentLine, pOther.SegmentLine); }

    public Intersection Intersect(NetComponent pNc) { return IntersectionUtil.Intersect(SegmentLine, pNc.Orientation, pNc.Position); }

    public override string ToString()
    {
      return string.Format("[StraightSegment {0} -> {1}]", StartNetNode.Position, EndNetNode.Position);
    }

    public override Intersection Intersect(Segment pOther)
    {
      // Double dispatch: the other segment's override picks the routine for its own shape and
      // receives this line.
      return pOther.Intersect(SegmentLine);
    }

    public override Intersection Intersect(Arc pArc)
    {
      // The comparer is copied into a local because the utility takes it by ref.
      ApproximateComparer approx = OwnerGroup.Apx;
      return IntersectionUtil.Intersect(pArc, SegmentLine, ref approx);
    }

    public override Intersection Intersect(LineSegment2 pLs2)
    {
      ApproximateComparer approx = OwnerGroup.Apx;
      return IntersectionUtil.Intersect(pLs2, SegmentLine, ref approx);
    }
    #endregion


    #region Transformations
    /// <summary>
    /// The edge direction becomes the first axis for Horizontal and the second otherwise. Both bases are
    /// orthonormal with determinant 1, so the result is a rotation about Start without mirroring.
    /// </summary>
    public Matrix3x3 GetMakeAxisTransform(Orientation orientation, bool alignToBB = true)
    {
      // The vector from start to end.
      Vect2 a = TopologyUtils.Direction(this);
      a.Normalize();

      // The other vector, aka orthogonal, defined by the orientation.
      Vect2 b, c;
      if (orientation == Orientation.Horizontal)
      {
        b = a;
        c = Vect2.RotateCounterClockwise90(b);
      }
      else
      {
        c = a;
        b = -Vect2.RotateCounterClockwise90(c);
      }

      // Transform to Origin.
      Matrix3x3 t = Matrix3x3.CreateTranslation(-this.Start);
      // The translations before and after the basis change keep Start fixed while the grid turns
      // around it.
      t *= new Matrix3x3(b, c).Inverse;

      // Back to Start.
      t *= Matrix3x3.CreateTranslation(this.Start);

      // The contours are transformed in an array made by ToArray, then the box's minimum corner is
      // moved to the origin. For example, a minimum of (-3, 2) adds a shift of (3, -2).
      if (alignToBB == true)
      {
        // Align to bounding box.

        // Get all Polygon contour vertices.
        Vect2[] contourVertices =
          this.OwnerGroup.ActiveGridPolygons.SelectMany(gp => gp.ContourPolygon.Vertices).ToArray();

        // transform them.
        t.HomogeneTransformAllInplace(contourVertices);

        // Calculate the BB.
        AABB2 bb = new AABB2(contourVertices);

        // Align X and Y axes to be the axes of the BB.
        Vect2 delta = -bb.Min;

        t *= Matrix3x3.CreateTranslation(delta);
      }
      return t;
    }
    #endregion

    #region IEdge2 Members

    /// <summary>
    /// The edge interface and the graph interface both resolve to the same start and end net nodes.
    /// </summary>
    IVertex2 IEdge2.StartVertex { get { return StartNetNode; } }

    IVertex2 IEdge2.EndVertex { get { return EndNetNode; } }

    #endregion

    IGraphVertex IGraphEdge.StartVertex { get { return StartNetNode; } }

    IGraphVertex IGraphEdge.EndVertex { get { return EndNetNode; } }

    public override void CopyTo(ProjectElement other, DuplicationContext ctx)
    {
      base.CopyTo(other, ctx);
    }
  }
}
