using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.GridManager;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;
using RenviRen.Structure.GridManager;
using RenviRen.Structure.GridManager.GridObjects;

namespace RenviRen.Structure.Templates.Curved
{
    /// <summary> 
    /// provides data useful for 3D-positioning in 2-dimensional coordinate system
    ///</summary>
    public class CurvingData
    {
        #region ** fields and properties


        /// <summary>
        /// Tolerance copied from the group in the constructor; passed by ref to SimplifyInplace, so
        /// that call may replace it.
        /// </summary>
        public ApproximateComparer Apx;

    private IntervalSeparator[] _separators;
   
    private List<CurvingInterval> _intervals = new List<CurvingInterval>();


        /// <summary>
        /// Taken from the group's AngleChangeableNetComponentHandles, Vertical when that is null.
        /// Decides whether x or y is the coordinate along the bend.
        /// </summary>
        public Orientation NetComponentsOrientation { get; private set; }

        /// <summary> 
    /// Contour in 2D coordinates (outside contour of all CristsInterval's).
    ///</summary>
    public Vect2[] Contour2D { get; private set; }
    #endregion

    #region ** public methods

    /// <summary>
    /// Ordered as built: first handle, the kinked handles, last handle. Interval i runs from
    /// separator i to separator i+1.
    /// </summary>
    public IEnumerable<IntervalSeparator> Separators
    {
      get{return _separators;}
    }

    public int SeparatorsCount
    {
      get { return _separators.Length; }
    }

    public IEnumerable<CurvingInterval> Intervals
    {
      get { return _intervals; }
    }

    public int IntervalsCount
    {
      get { return _intervals.Count; }
    }

    /// <summary> 
    /// Finds the interval that contains the 2D-position.
    /// </summary> 
    /// <param name="pos2D">2D positon.</param> 
    /// <returns>Interval containing the position.</returns> 
    public CurvingInterval FindInterval(Vect2 pos2D)
    {
        // With vertical net components the bend runs along x, otherwise along y.
        var pos1D = NetComponentsOrientation == Orientation.Vertical ? pos2D.x : pos2D.y;
        // Adjacent intervals share a separator, so a position on a bend matches both and the
        // earlier interval wins. Throws InvalidOperationException when no interval holds the
        // position.
        return _intervals.First(i => i.Contains(pos1D));
    }

    /// <summary> 
    /// Finds the interval that belongs to the CoveringPlane.
    /// </summary> 
    /// <param name="cp">CoveringPlane.</param> 
    /// <returns>Interval belonging to the CoveringPlane.</returns> 
    public CurvingInterval GetInterval(CoveringPlane cp)
    {
        // Throws InvalidOperationException if no interval has this plane; AssignCoveringPlanes
        // must have run first.
        return _intervals.First(i => i.Belongs2CP(cp));
    }

   

    /// <summary>
    /// verifies CurvingData has no intersections between IntervalSeparators
    /// </summary>
    public bool IsValid
    {
        get
        {
            
            var separatorLines = new List<LineSegment2>();
            // Joins consecutive separator points into a polyline of n-1 segments; with fewer than
            // two separators no segments result and the check returns true.
            for (int i = 0; i < _separators.Length - 1; i++)
            {
                
                var curPos = _separators[i].Pos2D;
                var nextPos = _separators[i+1].Pos2D;
                var line = new LineSegment2(curPos, nextPos);
                separatorLines.Add(line);
            }

            for (int i = 0; i < separatorLines.Count; i++)
            {
                var direct = separatorLines[i];
                // Starts at i+2 because neighbouring segments always share an end point and would
                // always report an intersection.
                for (int c = i+2; c < separatorLines.Count; c++)
                {
                    var cross = separatorLines[c];
                    var isec = IntersectionUtil.Intersect(direct, cross);
                   if( isec.IntersectionType != IntersectionType.NoIntersection)
                       return false;
                }
            }
            return true;
        }
    }


    protected CurvingData()
    {
    }

    public CurvingData(RenviRenCurvedGpGroup gpGroup)
    {
      Apx = gpGroup.Apx;
        var writeableGpGroup = gpGroup;
      // First() runs before the count check, so an empty group throws InvalidOperationException
      // instead of the message below.
      var gridPoly = writeableGpGroup.First();
        if (writeableGpGroup.Count != 1)
            throw new Exception("Only 1 GridPolygon is allowed here!");
      
      NetComponentsOrientation = writeableGpGroup.AngleChangeableNetComponentHandles ?? Orientation.Vertical;
      var nchs = NetComponentsOrientation == Orientation.Horizontal ? writeableGpGroup.HoriziontalNCHandles : writeableGpGroup.VerticalNCHandles;

      // Keeps only handles whose first component is complete and whose angle differs from PI; a
      // handle at PI is straight and does not split the panel.
      var inbetweenNCHsPositions = nchs.Skip(1).Take(nchs.Count() - 2).Select(nch => nch.AttachedNetComponents.First()).Where(nc => nc.IsComplete).Select(nc => (RenviRenCurvedNetComponentHandle) nc.Handle)
        .Where(nch => !ApproximateComparer.Default.IsZero(System.Math.PI - nch.Angle)).ToArray();

      // The first and last handles are always added as outer bounds, even at PI.
      inbetweenNCHsPositions = Enumerable.Repeat((RenviRenCurvedNetComponentHandle) nchs.First(),1)
        .Concat(inbetweenNCHsPositions)
        .Concat(Enumerable.Repeat((RenviRenCurvedNetComponentHandle)nchs.Last(),1))
        .ToArray();

      _separators = inbetweenNCHsPositions.Select(nch => new IntervalSeparator(this, nch)).ToArray();
      // The first separator anchors the flat layout: identity transform and zero accumulated
      // angle.
      _separators[0].CalcPositionsAndTotalAngle(Matrix3x3.Identity, 0);

      // Order matters: each separator's transform needs its own Pos2D and TotalAngle, which are
      // only set once the previous separator's transform exists.
      for (int i = 1; i < _separators.Length; i++)
      {
        var prev = _separators[i-1];
        var next = _separators[i];
        prev.CalcTransform2D();
        next.CalcPositionsAndTotalAngle(prev.Transform2D, prev.TotalAngle);

        var interval = new CurvingInterval(prev, next, this, gridPoly);
        _intervals.Add(interval);
      }

      // calc Contour2D
      var simpleClone = (SimplePolygon2)gridPoly.ContourPolygon.Clone();
      // Apx is passed by ref, so this call may change the shared tolerance.
      simpleClone.SimplifyInplace(ref Apx, false,false);
      Contour2D = simpleClone.Vertices.ToArray();
    }

    public Vect3 Pos3D(Vect2 pos2d)
    {
      return FindInterval(pos2d).Pos3D(pos2d);
    }


    public Vect2 Pos2D(WireframeVertex vertex)
    {
        // Uses the plane of the first visible face; throws if the vertex has no visible face.
        CoveringPlane cp = vertex.FacesVisible.First().CoveringPlane;
        return GetInterval(cp).Pos2D(vertex.Coords);
    }
    

    public Arc GetArcInCoveringPlaneCoordsys(Arc arc)
    {
        // The arc end coordinates do not depend on the loop variable, so they could be computed
        // once before it. The first interval holding both ends is used.
        foreach (var curvingInterval in _intervals)
        {
            var startpos = GetDominantCoord(arc.StartVect);
            var endpos = GetDominantCoord(arc.EndVect);
            if(Apx.IsGreaterOrEqual(startpos,curvingInterval.Start.Position)
                && Apx.IsGreaterOrEqual(endpos,curvingInterval.Start.Position)
                && Apx.IsLessOrEqual(startpos,curvingInterval.End.Position)
                && Apx.IsLessOrEqual(endpos,curvingInterval.End.Position))
                return curvingInterval.GetArcInCoveringPlaneCoordsys(arc);
        }
        throw new Exception("CurvingData.GetArcInCpCoordsys(): interval not found for arc!" );
    }
    
    public Arc GetArcInGridManagerCoordsys(WireframeSegmentedArc wfArc)
    {
        return GetInterval(wfArc.CoveringPlane).GetArcInGridManagerCoordsys(wfArc.Arc);
    }

    private double GetDominantCoord(Vect2 pos)
    {
        if (NetComponentsOrientation != Orientation.Vertical)
            return pos.y;
        return pos.x;

    }

    /// <summary>
    /// Uses the bounding box of the region along the bend coordinate; the region must fit inside
    /// one interval or First() throws.
    /// </summary>
    public CurvingInterval GetIntervalForRegion(IEnumerable<IVertex2> region)
    {
        double min, max;
        var aabb = new AABB2(region.Select(v => v.Position));
        if (NetComponentsOrientation == Orientation.Vertical)
        {
            min = aabb.Min.x;
            max = aabb.Max.x;
        }
        else
        {
            min = aabb.Min.y;
            max = aabb.Max.y;
        }
        return _intervals.First(i => i.Contains(min) && i.Contains(max));
    }

    /// <summary>
    /// Leaves out the first and last separators, which only bound the layout. Empty when there are
    /// two or fewer.
    /// </summary>
    public List<IntervalSeparator> GetInnerSeparators()
    {
      var innerSeparators = new List<IntervalSeparator>();

      for (int i = 1; i < _separators.Length-1; i++)
      {
        innerSeparators.Add(_separators[i]);
      }
      return innerSeparators;
    }

    #endregion
  }


  /// <summary> 
  /// Represents one part (interval) of one curved element (inputs, etc.) 
  /// </summary> 
  public class CurvingInterval
  {
    #region ** fields and properties

    /// <summary>
    /// Maps (x,y,z) to (x,z,y), so the flat y axis becomes the vertical z.
    /// </summary>
    private static readonly Matrix4x4 RaisingTransform = Matrix4x4.CreateTransform(
      Vect3.UnitX, Vect3.UnitZ, Vect3.UnitY, Vect3.Zero);
    /// <summary>
    /// Swaps x and z; used on both sides of the 2D transform so it acts on the other axis.
    /// </summary>
    private static readonly Matrix4x4 SwapCoords = Matrix4x4.CreateTransform(
      Vect3.UnitZ, Vect3.UnitY, Vect3.UnitX, Vect3.Zero);

    [Ref]
    public IntervalSeparator Start { get; internal set; }

    [Ref]
    public IntervalSeparator End { get; internal set; }

    public Matrix4x4 Transform3D { get; private set; }

    public Matrix4x4 Inverse3D { get; private set; }

    [Ref]
    public CurvingData CurvingData { get; private set; }
    #endregion

    #region ** public methods


    /// <summary>
    /// Throws NullReferenceException if AssignCoveringPlanes was never called.
    /// </summary>
    public bool Belongs2CP(CoveringPlane cp)
    {
      return _coveringPlanes.Contains(cp);
    }

    [WeakCollection(WeaknessMode.NonPersStrong)]
    private List<CoveringPlane> _coveringPlanes;

    public void AssignCoveringPlanes(IEnumerable<CoveringPlane> coveringPlanes)
    {
      _coveringPlanes = new List<CoveringPlane>(coveringPlanes);
    }

    /// <summary> 
    /// Transformation of CoveringPlane-coordinate system onto position of CurvingInterval.
    /// The origin of this coordinate system lies on the envelope of the glass centered at the starting IntervalSeparator.
    /// </summary> 
    public Matrix3x3 Transform2D
    {
      get{return Start.Transform2D;}
    }
    #endregion

    #region ** non-public methods

    protected CurvingInterval()
    {
    }

    /// <summary> 
    /// Bends in curvingData.NetComponentOrientation-direction.'.
    /// </summary> 
    /// <param name="start">IntervalSeparator that starts this interval.</param> 
    /// <param name="end">IntervalSeparator that ends this interval.</param> 
    /// <param name="curvingData"></param> 
    /// <param name="gp"></param> 
    public CurvingInterval(IntervalSeparator start, IntervalSeparator end, CurvingData curvingData, GridPolygon gp )
    {
      Start = start;
      End = end;
      CurvingData = curvingData;
      CalcTransform3D();
    }

    /// <summary>
    /// Lifts the 3x3 affine transform into 4x4: the rotation stays in the upper-left block, the
    /// translation goes in the last row and z passes through unchanged. Inverse3D is cached so
    /// Pos2D does not invert on every call.
    /// </summary>
    private void CalcTransform3D()
    {
      var coverTransform = Transform2D;
      var tr2d = new Matrix4x4(coverTransform.m11, coverTransform.m12, 0, 0,
        coverTransform.m21, coverTransform.m22, 0, 0,
        0, 0, 1, 0,
        coverTransform.m31, coverTransform.m32, 0, 1);

      if (CurvingData.NetComponentsOrientation == Orientation.Vertical)
      {
        Transform3D = RaisingTransform*tr2d;
      }
      else
      {
        // We have glasses parallel to x-axis --> swap elements of tr2d-matrix
        tr2d = SwapCoords * tr2d * SwapCoords;
        Transform3D = RaisingTransform * tr2d;
      }
      Inverse3D = Transform3D.Inverse;
    }


    /// <summary>
    /// Holds half-open: the point at a matches and the point at b does not, so a point on a shared
    /// end belongs to only one segment.
    /// </summary>
    private static bool Found(Vect2 a, Vect2 b, Vect2 v, ref ApproximateComparer apx)
    {
      if (apx.Equals(ref a, ref v))
        return true;

      return (new LineSegment2(a, b).CurveContainsPoint(v, ref apx)
              && !apx.Equals(ref v, ref b));
    }

    #endregion

    #region ** public methods

    /// <summary> 
    /// Contains position between start and end.
    /// 'position' is in x or y depending on 'CurvingData.NetComponentsOrientation'.
    /// </summary> 
    /// <param name="position"></param> 
    /// <returns></returns> 
    public bool Contains(double position)
    {
     var apx= this.CurvingData.Apx;
     // Closed at both ends within tolerance, so a separator position lies in both neighbouring
     // intervals.
     return apx.IsGreaterOrEqual(position, Start.Position)
             && apx.IsLessOrEqual(position, End.Position);
    }

    /// <summary> 
    /// Convert 2D-position to 3D-coordinate.
    /// Pos2d must fit into the interval.
    /// </summary> 
    /// <param name="pos2d"></param> 
    /// <returns></returns> 
    public Vect3 Pos3D(Vect2 pos2d)
    {
      return Transform3D.HomogeneTransform(new Vect3(pos2d, 0));
    }

    /// <summary> 
    /// Convert 3D-position to 2D-coordinate.
    /// Does not check whether pos3d fits into the interval.
    /// </summary> 
    /// <param name="pos3d"></param> 
    /// <returns></returns> 
    public Vect2 Pos2D(Vect3 pos3d)
    {
      // Drops the z part of the result, which is the distance off the plane.
      return Inverse3D.HomogeneTransform(pos3d).XY;
    }

    /// <summary>
    /// Shifts arc to coordinates relative to start of interval.
    /// </summary>
    /// <param name="arc"></param>
    /// <returns></returns>
    public Arc GetArcInCoveringPlaneCoordsys(Arc arc)
    {
        var retArc = new Arc(arc);
        // Shifts along the bend coordinate: x for vertical net components, y otherwise.
        retArc.Center -= CurvingData.NetComponentsOrientation == Orientation.Vertical ? Start.LinearPosition : Vect2.UnitY * Start.Position;
        return retArc;
    }

    /// <summary>
    /// Returns coordinates relative to start of adjacent gridpolygon.
    /// </summary>
    /// <param name="arc"></param>
    /// <returns></returns>
    public Arc GetArcInGridManagerCoordsys(Arc arc)
    {
        var retArc = new Arc(arc);
        retArc.Center += CurvingData.NetComponentsOrientation == Orientation.Vertical ? Start.LinearPosition : Vect2.UnitY * Start.Position;
        return retArc;
    }
    #endregion

    public override string ToString()
    {
      return string.Format("(CurvingInterval {0}->{1})",Start.Position,End.Position);
    }
  }


  public class IntervalSeparator
  {
    public double Position { get; private set; }

    public Vect2 Pos2D { get; private set; }
    public double Angle { get; private set; }
    public double TotalAngle { get; private set; }

    /// <summary> 
    /// Transformation of CoveringPlane and CurvingInterval onto position of CurvingInterval end.
    /// The origin of this coordinate system lies on the envelope of the glass centered at the end NetComponetHandle.
    /// </summary> 
    public Matrix3x3 Transform2D { get; private set; }

    [Ref]
    public CurvingData CurvingData { get; private set; }

    public Vect2 LinearPosition
    {
      // Always along x. Example: Position 1200 gives (1200, 0).
      get { return Vect2.UnitX * Position; }
    }

    private IntervalSeparator(){}
    
    private Orientation NcOrientation
    {
      get{ return CurvingData.NetComponentsOrientation; }
    }


    public IntervalSeparator(CurvingData curvingData, RenviRenCurvedNetComponentHandle nch)
    {
      CurvingData = curvingData;
      Position = nch.Position;
      //Real angle (NOT the drawn angle) is determined by the difference of the angle and PI.
      Angle = System.Math.PI - nch.Angle;
      var nc = nch.AttachedNetComponents.First();

      NetNode node1, node2;
      nc.FirstLast(out node1, out node2);

      var apx = curvingData.Apx;
    }

    private bool CompareNodesBottomUp(NetNode nn, NetNode opp)
    {
      var apx = CurvingData.Apx;
      if (NcOrientation == Orientation.Vertical)
      {

        var x = nn.VerticalNetComponent;
        return apx.Equals(opp.Position.x, x.Position) && opp.Position.y > nn.Position.y;
      }


      var y = nn.HorizontalNetComponent;
      return apx.Equals(opp.Position.y, y.Position) && opp.Position.x > nn.Position.x;
    }
    private bool CompareNodesTopDown(NetNode nn, NetNode opp)
    {
      var apx = CurvingData.Apx;
      if (NcOrientation == Orientation.Vertical)
      {
        var x = nn.VerticalNetComponent;
        return apx.Equals(opp.Position.x, x.Position) && opp.Position.y < nn.Position.y;
      }


      var y = nn.HorizontalNetComponent;
      return apx.Equals(opp.Position.y, y.Position) && opp.Position.x < nn.Position.x;
    }

    public void CalcTransform2D()
    {
      // The sign is flipped for vertical orientation, so both orientations turn the same way after
      // the coordinate swap.
      var angle = NcOrientation == Orientation.Vertical ? -TotalAngle : TotalAngle;
      Transform2D = Matrix3x3.CreateTranslation(-LinearPosition)
        * Matrix3x3.CreateAffineTransform(Pos2D, angle);
    }

    private Vect3 To3D(Vect2 pos2, double height)
    {
      if (NcOrientation == Orientation.Vertical)
        return new Vect3(pos2, height);

      return new Vect3(height, pos2.y, pos2.x);
    }

    /// <summary>
    /// Maps the flat position through the previous transform to its place in the unfolded layout,
    /// and adds this bend to the running total.
    /// </summary>
    public void CalcPositionsAndTotalAngle(Matrix3x3 startTransform, double prevTotalAngle)
    {
      
      Pos2D = startTransform.HomogeneTransform(LinearPosition);
      TotalAngle = prevTotalAngle + Angle;
    }

    public override string ToString()
    {
      return string.Format("(IntervalSeparator pos:{0})", Position);
    }

    public Line2 Line
    {
        get
        {
            return new Line2(CurvingData.NetComponentsOrientation, Position);
        }
    }
  }
}
