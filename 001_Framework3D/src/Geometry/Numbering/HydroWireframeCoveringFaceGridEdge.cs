/*
 * Links two grid nodes and holds the wireframe vertices on their shared boundary, along with an
 * orientation taken from those vertices. SetOrientation looks only at the first and last vertex of
 * the set. An equal z makes the edge a horizontal candidate, and equal x and y make it a vertical
 * candidate. The orientation stays Undefined if every vertex lies on the first or last column (or
 * line) of either node.
 */
namespace Framework3D.Geometry.Numbering
{
  using System.Linq;
  using System.Collections.Generic;
  using Welnevan.Wireframe;

  public class HydroWireframeCoveringFaceGridEdge
  {
    #region properties

    public HydroWireframeCoveringFaceGridNode FirstNode { get;private set; }
    public HydroWireframeCoveringFaceGridNode SecondNode { get;private set; }
    public HashSet<WireframeVertex> Vertices { get;private set; } = new HashSet<WireframeVertex>();
    public EdgeOrientation Orientation { get; set; }

    #endregion

    #region ctor

    public HydroWireframeCoveringFaceGridEdge(HydroWireframeCoveringFaceGridNode fn, HydroWireframeCoveringFaceGridNode sn)
    {
      FirstNode = fn;
      SecondNode = sn;
    }

    #endregion

    #region methods

    internal void SetOrientation()
    {
      this.Orientation = EdgeOrientation.Undefined;
      // With fewer than two vertices the orientation stays Undefined.
      if (this.Vertices.Count > 1)
      {
        // Coordinates whose difference is within 0.0001 count as equal.
        double tol = 0.0001;
        // First and Last follow the HashSet's enumeration order, which is not necessarily the
        // order along the edge.
        WireframeVertex first = this.Vertices.First();
        WireframeVertex last = this.Vertices.Last();

        bool isXY = true;
        var z = first.Coords.z;
        if (System.Math.Abs(last.Coords.z - z) > tol) isXY = false;

        bool isYZ = true;
        var x = first.Coords.x;
        var y = first.Coords.y;
        if (System.Math.Abs(last.Coords.x - x) > tol || System.Math.Abs(last.Coords.y - y) > tol) isYZ = false;

        // If both tests pass, for example when first and last share all three coordinates, only
        // the XY branch runs.
        if (isXY)
        {
          bool isHorizontal = false;
          // An XY edge whose vertices all lie in FirstNode's first column is not marked
          // Horizontal, so it stays Undefined.
          if (FirstNode != null) isHorizontal = Vertices.All(vertex => FirstNode.Columns.First().Contains(vertex)) || Vertices.All(vertex => FirstNode.Columns.Last().Contains(vertex));
          if (!isHorizontal && SecondNode != null) isHorizontal = Vertices.All(vertex => SecondNode.Columns.First().Contains(vertex)) || Vertices.All(vertex => SecondNode.Columns.Last().Contains(vertex));
          if (!isHorizontal) this.Orientation = EdgeOrientation.Horizontal;
        }
        else if (isYZ)
        {
          bool isVertical = false;
          // Here the node's first or last line is checked, the counterpart of the column test used
          // in the XY branch.
          if (FirstNode != null) isVertical = Vertices.All(vertex => FirstNode.Lines.First().Contains(vertex)) || Vertices.All(vertex => FirstNode.Lines.Last().Contains(vertex));
          if (!isVertical && SecondNode != null) isVertical = Vertices.All(vertex => SecondNode.Lines.First().Contains(vertex)) || Vertices.All(vertex => SecondNode.Lines.Last().Contains(vertex));
          if (!isVertical) this.Orientation = EdgeOrientation.Vertical;
        }
      }
    }

    internal void MergeNumbering()
    {

    }
    #endregion
  }
}
