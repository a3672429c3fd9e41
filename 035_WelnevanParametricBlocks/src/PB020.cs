/*
 * Models a corner block whose plan runs from (0,-Depth) around to (Depth,0) and back through the
 * corner (0,0), with one connection face on each straight edge, both sized by the single Depth.
 * GenerateVerticesImpl lays out that plan, CreateWireframe raises the (0,0) corner to the ridge,
 * and CreateDimensions measures along the same edges. Depth, the eave and ridge heights and the
 * segment count are kept in fields, written and read as XML attributes and copied by ShallowSet.
 * Face changes arrive unchecked through UpdateParametersImpl or clamped through
 * UpdateCheckedParametersImpl, and SetParameterImpl pushes direct edits to both faces.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Welnevan.Utils;
using Welnevan.Wireframe;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.ParametricBlocks
{
  /// <summary>
  /// Octagonal parametric block with 3 sides
  /// </summary>
  public class PB020 : BuildingBlock
  {
    /// <summary>
    /// Depth of the building block
    /// </summary>
    public double Depth
    {
      get { return mDepth; }
      set { mDepth = value; }
    }

    /// <summary>
    /// Number of extra segments
    /// </summary>
    public int NoOfSegments
    {
      get { return mNoOfSegments; }
      set { mNoOfSegments = value; }
    }

    private double mDepth = 3000;
    private int mNoOfSegments = 3;
    /// <summary>
    /// Because the minimum and maximum are both 3, the reported SegmentsNo range allows only three
    /// segments; the NoOfSegments setter does not check it.
    /// </summary>
    public readonly int segmentsMinVal = 3;
    public readonly int segmentsMaxVal = 3;

    public PB020(IViewContext pViewContext = null) : base(pViewContext)
    {
      // The left face points along -x and the right face along +y; both start with Depth, 3000 by
      // default, as their width.
      var face01 = new Face01(0, new Vect2(-1, 0), ConnectionSide.Left, this);
      face01.RidgeHeight = RidgeHeight;
      face01.EveHeight = EveHeight;
      face01.Width = Depth;

      // add left connection face
      AddConnectionFace(face01, new OffsetCalculator(LeftTrapezoidFaceOrigo));

      // add right connection face
      Face01 face02 = new Face01(0, new Vect2(0, 1), ConnectionSide.Right, this);
      face02.RidgeHeight = RidgeHeight;
      face02.EveHeight = EveHeight;
      face02.Width = Depth;

      AddConnectionFace(face02, new OffsetCalculator(RightTrapezoidFaceOrigo));
    }

    protected override void AfterFullDeserializationImpl(Serialization.DeserializationContext deserializationContext)
    {
      base.AfterFullDeserializationImpl(deserializationContext);

      // add offset calculators
      mOffsetCalculators.Clear();
      // Index 0 is bound to the left origin and index 1 to the right one, in the constructor's
      // order.
      mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(LeftTrapezoidFaceOrigo));
      mOffsetCalculators.Add(mConnectionFaces[1], new OffsetCalculator(RightTrapezoidFaceOrigo));
    }

    /// <summary>
    /// The attribute names written here must match the ones Deserialize reads.
    /// </summary>
    public override XmlNode Serialize(XmlDocument pDocument)
    {
      // serialize parent
      XmlNode xmlObject = base.Serialize(pDocument);

      // add own attributes
      XmlHelper.AddAttribute(xmlObject, "depth", mDepth);
      XmlHelper.AddAttribute(xmlObject, "eveHeight", mEveHeight);
      XmlHelper.AddAttribute(xmlObject, "ridgeHeight", mRidgeHeight);
      XmlHelper.AddAttribute(xmlObject, "noOfSegments", mNoOfSegments);

      return xmlObject;
    }

    public override void Deserialize(XmlNode pNode)
    {
      // deserialize the parent
      base.Deserialize(pNode);

      // deserialize own attributes
      mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
      mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
      mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
      mNoOfSegments = XmlHelper.GetIntAttribute(pNode, "noOfSegments");     
    }

    /// <summary>
    /// Gives the midpoint of the left connection edge from (0,0) to (0,-Depth); with Depth 3000 the
    /// local point is (0,-1500,0).
    /// </summary>
    private Vect3 LeftTrapezoidFaceOrigo()
    {
      return Transform(new Vect3(0, -Depth / 2, 0));
    }

    /// <summary>
    /// Gives the midpoint of the right connection edge from (Depth,0) to (0,0); with Depth 3000 the
    /// local point is (1500,0,0).
    /// </summary>
    private Vect3 RightTrapezoidFaceOrigo()
    {
      return Transform(new Vect3(Depth / 2, 0, 0));
    }

    /// <summary>
    /// pObject must be a PB020, or the casts throw.
    /// </summary>
    public override void ShallowSet(ParametricObject pObject)
    {
      base.ShallowSet(pObject);
      mDepth = ((PB020)pObject).mDepth;
      mRidgeHeight = ((PB020)pObject).mRidgeHeight;
      mEveHeight = ((PB020)pObject).mEveHeight;
      mNoOfSegments = ((PB020)pObject).mNoOfSegments;
    }

    public override ParametricObject ShallowCopy()
    {
      PB020 copy = new PB020(ViewContext);
      copy.ShallowSet(this);
      return copy;
    }

    /// <summary>
    /// Copies the values without range checks and then synchronises both faces; faces that are not
    /// Face01 change nothing.
    /// </summary>
    protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
    {
      Face01 selectedConnectionFace = pConnectionFace as Face01;
      if (selectedConnectionFace != null)
      {
        Depth = selectedConnectionFace.Width;
        EveHeight = selectedConnectionFace.EveHeight;
        RidgeHeight = selectedConnectionFace.RidgeHeight;
        TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

        foreach (ConnectionFace face in ConnectionFaces)
        {
          face.SynchronizeParameters(selectedConnectionFace);
        }
      }
    }

    /// <summary>
    /// Clamps Depth, then eave, then ridge, and returns this if any value was clamped, otherwise
    /// null. The order matters because the limits are linked. The eave maximum is the ridge minus
    /// RidgeEveMinimumDifference, so the ridge is first raised towards the request. The ridge
    /// minimum is the eave plus that difference, so it is read after the new eave is set. With a
    /// ridge of 5000, for example, the eave cannot exceed 5000 minus the difference, or
    /// MaximumEveHeight if that is lower.
    /// </summary>
    protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
    {
      BuildingBlock result = null;

      Face01 selectedConnectionFace = pConnectionFace as Face01;

      if (selectedConnectionFace != null)
      {
        if (selectedConnectionFace.Width > (double)GetMaxValue(ObjectParameter.Depth))
        {
          Depth = (double)GetMaxValue(ObjectParameter.Depth);
          result = this;
        }
        else if (selectedConnectionFace.Width < (double)GetMinValue(ObjectParameter.Depth))
        {
          Depth = (double)GetMinValue(ObjectParameter.Depth);
          result = this;
        }
        else
          Depth = selectedConnectionFace.Width;

        //Eves
        this.RaiseRidgeTowards(selectedConnectionFace.RidgeHeight);
        if (selectedConnectionFace.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight))
        {
          this.EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
          result = this;
        }
        else if (selectedConnectionFace.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight))
        {
          this.EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
          result = this;
        }
        else
          this.EveHeight = selectedConnectionFace.EveHeight;

        //Ridge
        if (selectedConnectionFace.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
        {
          this.RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
          result = this;
        }
        else if (selectedConnectionFace.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight))
        {
          this.RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
          result = this;
        }
        else
          this.RidgeHeight = selectedConnectionFace.RidgeHeight;

        TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

        // Unclamped values are copied from the selected face; clamped ones are pushed to each face
        // one parameter at a time.
        if (result == null)
        {
          foreach (ConnectionFace face in ConnectionFaces)
          {
            face.SynchronizeParameters(selectedConnectionFace);
          }
        }
        else
        {
          foreach (ConnectionFace face in ConnectionFaces)
          {
            face.UpdateParameters(ObjectParameter.Depth, this.Depth);
            face.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
            face.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
          }
        }
      }

      return result;
    }

    /// <summary>
    /// TotalHeight shares the ridge limits, and any parameter not listed here returns null.
    /// </summary>
    public override object GetMinValue(ObjectParameter paramType)
    {
      switch (paramType)
      {
        case ObjectParameter.Depth:
          return BuildingBlockConfiguration.Instance.MinimumDepth;
        case ObjectParameter.EveHeight:
          return BuildingBlockConfiguration.Instance.MinimumEveHeight;
        case ObjectParameter.RidgeHeight:
        case ObjectParameter.TotalHeight:
          return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + RidgeEveMinimumDifference);
        case ObjectParameter.SegmentsNo:
          return segmentsMinVal;
      }
      return null;
    }

    /// <summary>
    /// The eave ceiling falls with the ridge, so at least RidgeEveMinimumDifference always stays
    /// between them.
    /// </summary>
    public override object GetMaxValue(ObjectParameter paramType)
    {
      switch (paramType)
      {
        case ObjectParameter.Depth:
          return BuildingBlockConfiguration.Instance.MaximumDepth;
        case ObjectParameter.EveHeight:
          return System.Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight, RidgeHeight - RidgeEveMinimumDifference);
        case ObjectParameter.RidgeHeight:
        case ObjectParameter.TotalHeight:
          return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
        case ObjectParameter.SegmentsNo:
          return segmentsMaxVal;
      }
      return null;
    }

    public override object GetParameter(ObjectParameter paramType)
    {
      switch (paramType)
      {
        case ObjectParameter.Depth:
          return mDepth;
        case ObjectParameter.SegmentsNo:
          return mNoOfSegments;

      }
      return base.GetParameter(paramType);
    }

    /// <summary>
    /// The segment count is not part of this set.
    /// </summary>
    public override Dictionary<ObjectParameter, object> GetParameters()
    {
      Dictionary<ObjectParameter, object> parameters = new Dictionary<ObjectParameter, object>();
      parameters.Add(ObjectParameter.Depth, (Depth));
      parameters.Add(ObjectParameter.RidgeHeight, RidgeHeight);
      parameters.Add(ObjectParameter.EveHeight, EveHeight);
      parameters.Add(ObjectParameter.TotalHeight, TotalHeight);

      return parameters;
    }

    /// <summary>
    /// value must be a boxed double, because unboxing anything else throws. Only a ridge change
    /// recomputes TotalHeight, and parameters not listed here are ignored.
    /// </summary>
    protected override void SetParameterImpl(ObjectParameter param, object value)
    {
      switch (param)
      {
        case ObjectParameter.Depth:
          Depth = (double)value;
          foreach (ConnectionFace face in ConnectionFaces)
          {
            face.UpdateParameters(param, (double)value);
          }
          break;
        case ObjectParameter.RidgeHeight:
          RidgeHeight = (double)value;
          TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
          foreach (ConnectionFace face in ConnectionFaces)
          {
            face.UpdateParameters(param, (double)value);
          }
          break;
        case ObjectParameter.EveHeight:
          EveHeight = (double)value;
          foreach (ConnectionFace face in ConnectionFaces)
          {
            face.UpdateParameters(param, (double)value);
          }
          break;
      }
    }

    /// <summary>
    /// The list is left open, so users wrap from the last vertex back to the first. With three
    /// segments, a = Depth / (2·cos 15°), since cos 15° + sin 15° + cos 45° equals 2·cos 15°. For
    /// Depth 3000, a is about 1552.9 and the middle points are about (1500,-2598.1) and
    /// (2598.1,-1500). All four curve points then lie 3000 from (0,0), and each segment has length
    /// a.
    /// </summary>
    protected override void GenerateVerticesImpl()
    {
      mActVertices = new List<Vect2>();
      mActVertices.Add(Transform(new Vect2(0, -Depth)));

      if (NoOfSegments == 3)
      {
        double a = Depth / (System.Math.Cos(BaseMath.Deg2Rad(15)) + System.Math.Sin(BaseMath.Deg2Rad(15)) + System.Math.Cos(BaseMath.Deg2Rad(45)));
        mActVertices.Add(Transform(new Vect2(a * System.Math.Cos(BaseMath.Deg2Rad(15)), -Depth + a * System.Math.Sin(BaseMath.Deg2Rad(15)))));
        mActVertices.Add(Transform(new Vect2(Depth - a * System.Math.Sin(BaseMath.Deg2Rad(15)), -a * System.Math.Cos(BaseMath.Deg2Rad(15)))));
      }
      else
      {
        // Here a = Depth·tan 15°, about 803.8 for a Depth of 3000, which gives four segments of
        // length a, 2a, 2a and a.
        double a = Depth / (2 + System.Math.Sqrt(3));
        mActVertices.Add(Transform(new Vect2(a, -Depth)));
        mActVertices.Add(Transform(new Vect2(Depth - a, -Depth + a)));
        mActVertices.Add(Transform(new Vect2(Depth, -a)));
      }
      // The final vertex (0,0) is the corner that CreateWireframe lifts to the ridge.
      mActVertices.Add(Transform(new Vect2(Depth, 0)));
      mActVertices.Add(Transform(new Vect2(0, 0)));


    }

    /// <summary>
    /// All three dimensions are offset by Spacing towards -x: Depth runs along the left edge, the
    /// eave height stands at (0,-Depth) and the ridge height at (0,0).
    /// </summary>
    public override void CreateDimensions()
    {
      mDimensions.Clear();

      // depth
      Vect2 start2D = Transform(new Vect2(0, 0));
      Vect2 end2D = Transform(new Vect2(0, -Depth));

      mDimensions.Add(new ParametricObjectDimension(new Vect3(start2D, 0), new Vect3(end2D, 0),
                                                    TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)),
                                                    ObjectParameter.Depth, this, false, false));

      start2D = Transform(new Vect2(0, -Depth));
      end2D = start2D;

      mDimensions.Add(new ParametricObjectDimension(new Vect3(start2D, 0), new Vect3(end2D, EveHeight),
                                                    TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)),
                                                    ObjectParameter.EveHeight, this, false, false));

      start2D = Transform(new Vect2(0, 0));
      end2D = start2D;

      mDimensions.Add(new ParametricObjectDimension(new Vect3(start2D, 0), new Vect3(end2D, RidgeHeight),
                                                    TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)),
                                                    ObjectParameter.RidgeHeight, this, false, false));
    }


    /// <summary>
    /// The ground ring 0..n-1 follows mActVertices in order and also forms gableWall; the upper
    /// ring n..2n-1 is at eave height except vertex 2n-1, above (0,0), which is at the ridge.
    /// </summary>
    public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
    {
      var mainWalls = new List<WireframeVertex>();
      var gableWall = new List<WireframeVertex>();

      wireframe.BeginOperation(group);
      EnsureVerticesGenerated();

      WireframeVertex tmpVertex;

      foreach (var vect in mActVertices)
      {
        tmpVertex = wireframe.AddVertex(new Vect3(vect.x, vect.y, 0), null);
        mainWalls.Add(tmpVertex);
        gableWall.Add(tmpVertex);
      }
      int tmpVertCount = mActVertices.Count;
      for (int i = 0; i < mActVertices.Count; ++i)
      {
        if (i == mActVertices.Count - 1)
          tmpVertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight), null);
        else
          tmpVertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, EveHeight), null);
        mainWalls.Add(tmpVertex);
      }

      // connectionA belongs to the left edge, n-1 to 0, and connectionB to the right edge, n-2 to
      // n-1.
      var connectionA = GetConnection(mConnectionFaces[0]);
      var connectionB = GetConnection(mConnectionFaces[1]);
      var connection = connectionA == null ? connectionB : connectionA; //One of them has to be not null and that is the wall connection

      AddEdge(mainWalls[mActVertices.Count - 1], mainWalls[0], ConnectionFaceEdgeType.GroundEdge, connectionA, wireframe);

      for (int i = 0; i < mActVertices.Count - 2; ++i)
      {
        AddEdge(mainWalls[i], mainWalls[i + 1], wireframe);
      }

      AddEdge(mainWalls[tmpVertCount - 2], mainWalls[tmpVertCount - 1], ConnectionFaceEdgeType.GroundEdge, connectionB, wireframe);

      // Both connection sides' roof edges start at the ridge vertex 2n-1.
      AddEdge(mainWalls[2 * mActVertices.Count - 1], mainWalls[mActVertices.Count], ConnectionFaceEdgeType.RoofEdge, connectionA,
              wireframe);
      AddEdge(mainWalls[2 * mActVertices.Count - 1], mainWalls[2 * mActVertices.Count - 2], ConnectionFaceEdgeType.RoofEdge, connectionB,
              wireframe);

      for (int i = mActVertices.Count; i < 2 * mActVertices.Count - 2; ++i)
      {
        AddEdge(mainWalls[i], mainWalls[i + 1], wireframe);
      }

      // These are the hips from the inner upper corners; the outer two are the roof edges above.
      for (int i = 1; i < mActVertices.Count - 2; ++i)
      {
        AddEdge(mainWalls[mActVertices.Count + i], mainWalls[2 * mActVertices.Count - 1], wireframe);
      }

      AddEdge(mainWalls[mActVertices.Count - 1], mainWalls[2 * mActVertices.Count - 1], ConnectionFaceEdgeType.BackEdge, connection, wireframe);

      // These are the outer verticals of the left and right connection sides.
      AddEdge(mainWalls[0], mainWalls[mActVertices.Count], ConnectionFaceEdgeType.WallEdge, connectionA, wireframe);
      AddEdge(mainWalls[tmpVertCount - 2], mainWalls[2 * mActVertices.Count - 2], ConnectionFaceEdgeType.WallEdge, connectionB, wireframe);

      for (int i = 1; i < mActVertices.Count - 2; ++i)
      {
        AddEdge(mainWalls[i], mainWalls[mActVertices.Count + i], wireframe);
      }

      // Walls cover only the curved sides; neither connection edge gets a wall.
      for (int i = 0; i < mActVertices.Count - 2; ++i)
        CreateFace(wireframe, mainWalls, new[]
        {
          i,
          i + 1,
          i + 1 + mActVertices.Count,
          i + mActVertices.Count
        });

      // With n = 5 the roof triangles are (5,6,9), (6,7,9) and (7,8,9).
      for (int i = 0; i < mNoOfSegments; ++i)
        CreateFace(wireframe, mainWalls, new[]
                                         {
                                           mActVertices.Count + i, 
                                           mActVertices.Count + i + 1, 
                                           2 * mActVertices.Count - 1
                                         });
      // Reversing the ground ring gives the floor face the opposite winding.
      gableWall.Reverse();

      wireframe.AddFace(gableWall, null);

      wireframe.EndOperation(EndOperationTasks.Shade);
    }

    public override ParametricObjectType GetObjectType()
    {
      return ParametricObjectType.PB020;
    }
  }
}
